/*
 * Runs the title screen: a two-column, three-row menu driven by the arrow keys, with A, S, D or
 * Return to confirm. Update reads input only while mainMenuActive and canSelect are true. It moves
 * a horseshoe marker to the chosen cell, then either starts a star transition that later loads a
 * level or quits, or plays a camera animation and hands control to the instructions, options,
 * hiscores or about screen. Those screens give control back by setting mainMenuActive again,
 * through ActivateMenu here or directly from OptionsMenuScript. A number-key cheat mode picks
 * which level intro scene a new game loads.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using TMPro;

public class MainMenuScript : MonoBehaviour
{
    /// <summary>
    /// Cheat level choice, kept in 1..5 by the 6 and 8 key handlers. Both the number of lit
    /// cheatSprites and the LevelNIntro scene loaded at start follow it.
    /// </summary>
    int cheatSelect = 1;

    /// <summary>
    /// Which column has focus: true is the left column (start, instructions, options), false is the
    /// right (hiscores, about, exit).
    /// </summary>
    bool left = true;

    public GameObject splort;

    /// <summary>
    /// Set by the 7 key and never cleared in this class. Until then a new game loads Level1Intro,
    /// and the 6 and 8 keys do nothing.
    /// </summary>
    bool cheating = false;
    /// <summary>
    /// UpdateCheatSprites indexes this from 0 to 4, so it needs at least five entries.
    /// </summary>
    public SpriteRenderer[] cheatSprites;

    /// <summary>
    /// Static, so it keeps its value across a scene load. When true, Start opens the final score
    /// screen instead of the menu. Nothing in this class sets it back to false.
    /// </summary>
    public static bool startWithScores = false;

    /// <summary>
    /// Gate for all of Update's menu handling. It is cleared when a submenu opens and set again by
    /// ActivateMenu or by OptionsMenuScript.
    /// </summary>
    public bool mainMenuActive = true;

    /// <summary>
    /// Row index 0..2, clamped by the arrow handlers. Both columns share it, so changing column
    /// keeps the row.
    /// </summary>
    int selection;

    /// <summary>
    /// The highlighted button image gets full alpha; the others drop to alpha 170 of 255.
    /// </summary>
    Color32 activeColor = new Color32(255, 255, 255, 255);
    Color32 inactiveColor = new Color32(255, 255, 255, 170);

    /// <summary>
    /// True while the about screen is shown. Its confirm handling runs outside the mainMenuActive
    /// block, because the menu is inactive then.
    /// </summary>
    bool aboutScreen = false;

    public FinalScoreScript fss;

    public Image s1, s2, s3;
    public TextMeshProUGUI t1, t2, t3;
    

    public Image s4, s5, s6;
    public TextMeshProUGUI t4, t5, t6;

    public Animator cameraAnim;

    public Color32 textActiveColor, textInactiveColor, textDisabledColor;

    public GameObject horseshoes;

    /// <summary>
    /// Marker position captured in Start, used as the left column's top row. Every other cell is an
    /// offset from it.
    /// </summary>
    Vector3 horseshoeStartPos;

    /// <summary>
    /// SmoothDamp's velocity state, carried from frame to frame; it has to persist between calls
    /// for the easing to work.
    /// </summary>
    Vector3 horseshoeVelocity = Vector3.zero;

    public Animator starTrans;
    /// <summary>
    /// Seconds from the confirm press to loading the level or quitting. It counts down only while
    /// starTransitioning is true.
    /// </summary>
    float starTransTimer = 1.6f;
    bool starTransitioning = false;

    public AudioScript menuMusic;

    public GameObject soundClick, soundMove;

    /// <summary>
    /// When true, the exit label is drawn in textDisabledColor and confirming exit does nothing.
    /// </summary>
    public bool exitDisabled = false;

    [Header("The other menu scripts!!")]
    public OptionsMenuScript os;
    public InstructionsMenuScript inS;
    public HiscoresScript hs;

    /// <summary>
    /// Cleared when the star transition starts. This freezes selection, which decides the outcome
    /// when the timer runs out.
    /// </summary>
    bool canSelect = true;

    /// <summary>
    /// Resets the lives, the closest time and the time scale before either screen is shown, then
    /// opens the final score screen or highlights the default cell.
    /// </summary>
    void Start()
    {
        LivesController.lives = 4;
        ScoreController.currentClosestTime = 5;
        // Restores normal speed in case an earlier scene changed the time scale.
        Time.timeScale = 1;

        if (startWithScores)
        {
            CameraAnim("startFinalScore");
            mainMenuActive = false;
            fss.active = true;
        }
        // Runs in both branches, so the button colours match left = true, selection 0 before the
        // first frame.
        ChangeSelection();

        horseshoeStartPos = horseshoes.transform.position;
    }

    /// <summary>
    /// Does nothing while cheating is false. Otherwise it spawns a splort instance, hides every
    /// cheat sprite and lights the first cheatSelect of them; for example, cheatSelect 3 enables
    /// indices 0, 1 and 2.
    /// </summary>
    void UpdateCheatSprites()
    {
        if (cheating)
        {
            Instantiate(splort);
            foreach (SpriteRenderer rend in cheatSprites)
            {
                rend.enabled = false;
            }

            // A value outside 1..5 falls to default and leaves all sprites hidden.
            switch (cheatSelect)
            {
                default:
                    break;

                case 1:
                    cheatSprites[0].enabled = true;
                    break;

                case 2:
                    cheatSprites[0].enabled = true;
                    cheatSprites[1].enabled = true;
                    break;

                case 3:
                    cheatSprites[0].enabled = true;
                    cheatSprites[1].enabled = true;
                    cheatSprites[2].enabled = true;
                    break;

                case 4:
                    cheatSprites[0].enabled = true;
                    cheatSprites[1].enabled = true;
                    cheatSprites[2].enabled = true;
                    cheatSprites[3].enabled = true;
                    break;

                case 5:
                    cheatSprites[0].enabled = true;
                    cheatSprites[1].enabled = true;
                    cheatSprites[2].enabled = true;
                    cheatSprites[3].enabled = true;
                    cheatSprites[4].enabled = true;
                    break;
            }
        } 
    }

    /// <summary>
    /// Spawns the click sound object at the menu's position. OptionsMenuScript uses this method and
    /// SoundMove for its own sounds.
    /// </summary>
    public void SoundClick()
    {
        Instantiate(soundClick, transform.position, Quaternion.identity);
    }
    public void SoundMove()
    {
        Instantiate(soundMove, transform.position, Quaternion.identity);
    }

    void Update()
    {
        if (mainMenuActive)
        {
            // Navigation and cheat keys are read only while canSelect is true. The marker easing
            // and the star countdown below keep running after it clears.
            if (canSelect)
            {
                // CHEATING
                if (Input.GetKeyDown(KeyCode.Alpha7))
                {
                    // Pressing 7 again re-runs UpdateCheatSprites, spawning another splort but
                    // leaving the chosen level unchanged.
                    cheating = true;

                    UpdateCheatSprites();
                }

                // Raises the chosen level, capped at 5.
                if (Input.GetKeyDown(KeyCode.Alpha8) && cheating && cheatSelect < 5)
                {
                    cheatSelect++;
                    UpdateCheatSprites();
                }

                // Lowers the chosen level, but not below 1.
                if (Input.GetKeyDown(KeyCode.Alpha6) && cheating && cheatSelect > 1)
                {
                    cheatSelect--;
                    UpdateCheatSprites();
                }

                // Up down
                if (Input.GetKeyDown(KeyCode.DownArrow))
                {
                    // Clamped rather than wrapped: pressing down on row 2 stays on row 2 but still
                    // plays the move sound.
                    selection++;
                    if (selection > 2)
                    {
                        selection = 2;
                    }
                    ChangeSelection();
                    SoundMove();
                }

                if (Input.GetKeyDown(KeyCode.UpArrow))
                {
                    selection--;
                    if (selection < 0)
                    {
                        selection = 0;
                    }
                    ChangeSelection();
                    SoundMove();
                }

                // LEFT RIGHT
                if (Input.GetKeyDown(KeyCode.LeftArrow))
                {
                    // The column switch keeps selection, so row 1 on the left moves to row 1 on
                    // the right.
                    left = true;
                    ChangeSelection();
                    SoundMove();
                }

                if (Input.GetKeyDown(KeyCode.RightArrow))
                {
                    left = false;
                    ChangeSelection();
                    SoundMove();
                }
            }
            // X is snapped to the column every frame, so the marker jumps sideways at once.
            // SmoothDamp then eases only Y toward the row, 1.05 units per row below the start,
            // with a 0.04 s smoothing time.
            if (left)
            {
                horseshoes.transform.position = new Vector3(horseshoeStartPos.x, horseshoes.transform.position.y, horseshoes.transform.position.z);
                switch (selection)
                {
                    default:
                        break;

                    case 0:
                        horseshoes.transform.position = Vector3.SmoothDamp(horseshoes.transform.position, horseshoeStartPos, ref horseshoeVelocity, 0.04f);
                        break;

                    case 1:
                        horseshoes.transform.position = Vector3.SmoothDamp(horseshoes.transform.position, horseshoeStartPos - new Vector3(0, 1.05f, 0), ref horseshoeVelocity, 0.04f);
                        break;

                    case 2:
                        horseshoes.transform.position = Vector3.SmoothDamp(horseshoes.transform.position, horseshoeStartPos - new Vector3(0, 2.1f, 0), ref horseshoeVelocity, 0.04f);
                        break;

                }
            }
            else
            {
                // The right column sits 5.02 units right of the start; for example, right column
                // row 2 targets start + (5.02, -2.1, 0).
                horseshoes.transform.position = new Vector3(horseshoeStartPos.x + 5.02f, horseshoes.transform.position.y, horseshoes.transform.position.z);

                switch (selection)
                {
                    default:
                        break;

                    case 0:
                        horseshoes.transform.position = Vector3.SmoothDamp(horseshoes.transform.position, horseshoeStartPos + new Vector3(5.02f, 0, 0), ref horseshoeVelocity, 0.04f);
                        break;

                    case 1:
                        horseshoes.transform.position = Vector3.SmoothDamp(horseshoes.transform.position, horseshoeStartPos + new Vector3(5.02f, -1.05f, 0), ref horseshoeVelocity, 0.04f);
                        break;

                    case 2:
                        horseshoes.transform.position = Vector3.SmoothDamp(horseshoes.transform.position, horseshoeStartPos + new Vector3(5.02f, -2.1f, 0), ref horseshoeVelocity, 0.04f);
                       break;

                }
            }
                // Confirm keys are read whenever the main menu is active but acted on only while
                // canSelect is true, so presses during the star transition are ignored.
                if (Input.GetKeyDown(KeyCode.A) || Input.GetKeyDown(KeyCode.S) || Input.GetKeyDown(KeyCode.D) || Input.GetKeyDown(KeyCode.Return))
            {
                if (canSelect)
                {
                    if (left)
                    {
                        // Start game
                        if (selection == 0)
                        {
                            // Start and exit share the star transition. The scene load or quit
                            // itself happens in the countdown below, once starTransTimer reaches
                            // zero.
                            menuMusic.quieten = true;
                            starTransitioning = true;
                            canSelect = false;
                            starTrans.SetTrigger("transition");

                            SoundClick();
                        }

                        // Instructions
                        if (selection == 1)
                        {
                            CameraAnim("goInstructions");
                            // mainMenuActive is cleared at once while the instructions screen is
                            // activated 0.3 s later, so neither screen acts on this same keypress.
                            Invoke("ActivateInstructions", 0.3f);
                            mainMenuActive = false;
                            SoundClick();
                        }

                        // Options
                        if (selection == 2)
                        {
                            // Unlike the other screens, options is activated at once rather than
                            // through Invoke.
                            CameraAnim("goOptions");
                            os.Activate();
                            mainMenuActive = false;
                            SoundClick();
                        }
                    }
                    else
                    {
                        // Hiscores
                        if (selection == 0)
                        {
                            CameraAnim("goHighscores");
                            Invoke("ActivateHiScoresScreen", 0.3f);
                            mainMenuActive = false;
                            SoundClick();
                        }

                        // About
                        if (selection == 1)
                        {
                            CameraAnim("goAbout");
                            // aboutScreen is set 0.3 s later. If it were set now, the about check
                            // further down this Update would see the same confirm press and close
                            // the screen straight away.
                            Invoke("ActivateAboutScreen", 0.3f);
                            mainMenuActive = false;
                            SoundClick();
                        }

                        // Exit
                        if (selection == 2 && !exitDisabled)
                        {
                            // Reached only when exitDisabled is false; otherwise confirming exit
                            // does nothing and plays no sound.
                            menuMusic.quieten = true;
                            starTransitioning = true;
                            canSelect = false;
                            starTrans.SetTrigger("transition");

                            SoundClick();
                        }
                    }
                }
            }

            // Runs inside the mainMenuActive block, which stays true through the transition. After
            // 1.6 s the outcome depends on selection alone. This works because only the left
            // column's start (row 0) and the right column's exit (row 2) set starTransitioning.
            if (starTransitioning)
            {
                starTransTimer -= Time.deltaTime;
                if (starTransTimer <= 0)
                {
                    if (selection == 0)
                    {
                        
                        // With cheating on, cheatSelect picks the scene directly, so 4 loads
                        // Level4Intro. Without it, the game begins at Level1Intro.
                        if (!cheating)
                        {
                            SceneManager.LoadScene("Level1Intro");
                        } else
                        {
                            switch (cheatSelect)
                            {
                                default:
                                    break;

                                case 1:
                                    SceneManager.LoadScene("Level1Intro");
                                    break;

                                case 2:
                                    SceneManager.LoadScene("Level2Intro");
                                    break;

                                case 3:
                                    SceneManager.LoadScene("Level3Intro");
                                    break;

                                case 4:
                                    SceneManager.LoadScene("Level4Intro");
                                    break;

                                case 5:
                                    SceneManager.LoadScene("Level5Intro");
                                    break;
                            }
                        }
                        
                    }

                    if (selection == 2)
                    {
                        // Application.Quit has no effect in the editor, so exit only closes a
                        // built player.
                        Application.Quit();
                    }
                }
            }
        }

        // Closing clears aboutScreen at once but restores the menu 0.3 s later, so the same press
        // isn't read as a menu confirm.
        if (aboutScreen)
        {
            if (Input.GetKeyDown(KeyCode.A) || Input.GetKeyDown(KeyCode.S) || Input.GetKeyDown(KeyCode.D) || Input.GetKeyDown(KeyCode.Return))
            {
                CameraAnim("returnAbout");
                SoundClick();
                Invoke("ActivateMenu", 0.3f);
                aboutScreen = false;
            }
        }
    }

    /// <summary>
    /// These four methods are targets of Invoke, which finds them by their name as a string.
    /// Renaming one means changing the matching string too.
    /// </summary>
    void ActivateInstructions()
    {
        inS.Activate();
    }

    void ActivateMenu()
    {
        mainMenuActive = true;
    }

    void ActivateHiScoresScreen()
    {
        hs.Activate();
    }

    void ActivateAboutScreen()
    {
        aboutScreen = true;
    }

    /// <summary>
    /// Public so OptionsMenuScript can trigger its return animation on the same camera Animator.
    /// </summary>
    public void CameraAnim(string trigger)
    {
        cameraAnim.SetTrigger(trigger);
    }

    /// <summary>
    /// Dims every button in the column without focus, then highlights only the selected row in the
    /// focused one. exitDisabled is applied last so it wins even when exit is highlighted: right
    /// column row 2 gives s6 the active colour but t6 the disabled colour.
    /// </summary>
    private void ChangeSelection()
    {
        if (left)
        {
            s4.color = inactiveColor;
            s5.color = inactiveColor;
            s6.color = inactiveColor;

            t4.color = textInactiveColor;
            t5.color = textInactiveColor;
            t6.color = textInactiveColor;

            if (selection == 0)
            {
                s1.color = activeColor;
                s2.color = inactiveColor;
                s3.color = inactiveColor;

                t1.color = textActiveColor;
                t2.color = textInactiveColor;
                t3.color = textInactiveColor;
            }

            if (selection == 1)
            {
                s1.color = inactiveColor;
                s2.color = activeColor;
                s3.color = inactiveColor;

                t1.color = textInactiveColor;
                t2.color = textActiveColor;
                t3.color = textInactiveColor;
            }

            if (selection == 2)
            {
                s1.color = inactiveColor;
                s2.color = inactiveColor;
                s3.color = activeColor;

                t1.color = textInactiveColor;
                t2.color = textInactiveColor;
                t3.color = textActiveColor;
            }
        }
        else
        {
            s1.color = inactiveColor;
            s2.color = inactiveColor;
            s3.color = inactiveColor;

            t1.color = textInactiveColor;
            t2.color = textInactiveColor;
            t3.color = textInactiveColor;

            if (selection == 0)
            {
                s4.color = activeColor;
                s5.color = inactiveColor;
                s6.color = inactiveColor;

                t4.color = textActiveColor;
                t5.color = textInactiveColor;
                t6.color = textInactiveColor;
            }

            if (selection == 1)
            {
                s4.color = inactiveColor;
                s5.color = activeColor;
                s6.color = inactiveColor;

                t4.color = textInactiveColor;
                t5.color = textActiveColor;
                t6.color = textInactiveColor;
            }

            if (selection == 2)
            {
                s4.color = inactiveColor;
                s5.color = inactiveColor;
                s6.color = activeColor;

                t4.color = textInactiveColor;
                t5.color = textInactiveColor;
                t6.color = textActiveColor;
            }
        }

        if (exitDisabled)
        {
            t6.color = textDisabledColor;
        }
    }
}
