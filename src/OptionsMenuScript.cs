/*
 * Runs the options screen that MainMenuScript opens through Activate: four rows (music, sound
 * effects, control inversion, return) picked with the arrow keys and toggled with A, S, D or
 * Return. The flags are static so other scripts read them directly. Each toggle is saved to
 * PlayerPrefs as 1 or 0 and read back in Start. Return hands control back by setting
 * mms.mainMenuActive after a short delay.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class OptionsMenuScript : MonoBehaviour
{
    bool active = false;

    int selection;
    /// <summary>
    /// Static, so values last across scene loads. Start resets squidMode but leaves the others at
    /// their current values when no saved key exists.
    /// </summary>
    public static bool sfxOn = true, musicOn = true, invertControls = false, squidMode = false;

    public MainMenuScript mms;

    [Header("images")]
    public Image music;
    public Image sound, returnButton;
    public Sprite musicSprite, noMusicSprite, sfxSprite, nosfxSprite, returnSprite, returnHighlightedSprite;
    [Header("texts")]
    public TextMeshProUGUI musicText;
    public TextMeshProUGUI sfxText;
    public TextMeshProUGUI controlsText;
    public Color32 highlightedColor, normalColor;
    [Header("other")]
    public Animator controlsAnim;
    public MusicScript musicScript;
    public GameObject squid;

    void Start()
    {
        squidMode = false;
        // With no saved key, the flag and its sprite stay as they are; a saved 0 turns the setting
        // off and any other value turns it on.
        if (PlayerPrefs.HasKey("music"))
        {
            if (PlayerPrefs.GetInt("music") == 0)
            {
                musicOn = false;
                music.sprite = noMusicSprite;
            }
            else
            {
                musicOn = true;
            }
        }

        if (PlayerPrefs.HasKey("sfx"))
        {
            if (PlayerPrefs.GetInt("sfx") == 0)
            {
                sfxOn = false;
                sound.sprite = nosfxSprite;
            }
            else
            {
                sfxOn = true;
            }
        }

        if (PlayerPrefs.HasKey("invert"))
        {
            if (PlayerPrefs.GetInt("invert") == 0)
            {
                invertControls = false;
            }
            else
            {
                invertControls = true;
            }
            // The controls animator is updated only when a saved value exists.
            controlsAnim.SetBool("invert", invertControls);
        }
    }

    /// <summary>
    /// Called by MainMenuScript; each time, it opens on the music row.
    /// </summary>
    public void Activate()
    {
        active = true;
        selection = 0;
        ChangeSelection();
    }

    void Update()
    {
        if (active)
        {
            // 7 toggles squidMode and shows or hides the squid object. It is the same key as the
            // main menu's cheat, but this handler runs only while this screen is active.
            if (Input.GetKeyDown(KeyCode.Alpha7))
            {
                squidMode = !squidMode;

                squid.SetActive(squidMode);
            }

            // These bounds keep selection in 0..3: up needs at least 1 and down at most 2.
            if (Input.GetKeyDown(KeyCode.UpArrow) && selection >= 1)
            {
                selection -= 1;
                ChangeSelection();
                mms.SoundMove();
            }
            if (Input.GetKeyDown(KeyCode.DownArrow) && selection <= 2)
            {
                selection += 1;
                ChangeSelection();
                mms.SoundMove();
            }



            if (Input.GetKeyDown(KeyCode.A) || Input.GetKeyDown(KeyCode.S) || Input.GetKeyDown(KeyCode.D) || Input.GetKeyDown(KeyCode.Return))
            {
                mms.SoundClick();
                switch (selection)
                {
                    default:
                        break;

                    case 0:
                        // Music changes at once through musicScript. The sound-effect and
                        // inversion flags are only stored for other scripts to read.
                        musicOn = !musicOn;
                        if (musicOn)
                        {
                            // Saved as 1 or 0, matching the == 0 test in Start.
                            PlayerPrefs.SetInt("music", 1);
                            music.sprite = musicSprite;
                            musicScript.ToggleSound(true);
                        }
                        else
                        {
                            PlayerPrefs.SetInt("music", 0);
                            music.sprite = noMusicSprite;
                            musicScript.ToggleSound(false);
                        }
                        break;

                    case 1:
                        sfxOn = !sfxOn;
                        if (sfxOn)
                        {
                            PlayerPrefs.SetInt("sfx", 1);
                            sound.sprite = sfxSprite;
                        }
                        else
                        {
                            PlayerPrefs.SetInt("sfx", 0);
                            sound.sprite = nosfxSprite;
                        }
                        break;

                    case 2:
                        invertControls = !invertControls;

                        if (invertControls)
                        {
                            PlayerPrefs.SetInt("invert", 1);
                        }
                        else
                        {
                            PlayerPrefs.SetInt("invert", 0);
                        }
                        controlsAnim.SetBool("invert", invertControls);
                        break;

                    case 3:
                        // The main menu gets control back after 0.1 s, so MainMenuScript doesn't
                        // read this same confirm press. active is cleared at once so this screen
                        // stops reading input.
                        Invoke("ActivateMainMenu", 0.1f);
                        active = false;
                        mms.CameraAnim("returnOptions");
                        break;

                }
            }
        }
    }

    void ActivateMainMenu()
    {
        mms.mainMenuActive = true;
    }

    /// <summary>
    /// Resets every row to its normal look, then highlights the selected one. The return row swaps
    /// its sprite instead of its text colour.
    /// </summary>
    void ChangeSelection()
    {
        musicText.color = normalColor;
        sfxText.color = normalColor;
        controlsText.color = normalColor;
        returnButton.sprite = returnSprite;

        switch (selection)
        {
            default:
                break;

            case 0:
                musicText.color = highlightedColor;
                break;
            case 1:
                sfxText.color = highlightedColor;
                break;
            case 2:
                controlsText.color = highlightedColor;
                break;
            case 3:
                returnButton.sprite = returnHighlightedSprite;
                break;
        }
    }
}
