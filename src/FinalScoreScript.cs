/*
 * Shows the final score after a run: Update counts the number up on screen, then FinishedCounting
 * either offers name entry for a new high score or lets the player continue with a key. Entering a
 * name saves it to HiscoresScript, and either path ends with a camera animation and, 1.3 s later,
 * HiscoresScript.Activate. Start also resets the static score and lives for the next run.
 */
using UnityEngine;
using TMPro;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class FinalScoreScript : MonoBehaviour
{
    public MainMenuScript mms;
    public HiscoresScript hs;
    public bool active;

    public GameObject newHighScoreObject;
    public TextMeshProUGUI finalScoreNumber;
    public TMP_InputField inputField;

    int finalScore;
    int finalScoreCounting;
    bool counting = true;
    float countTimer = 0.01f;
    bool newHighScore;

    bool canContinue;

    TMP_InputField.SubmitEvent dumbEvent = new TMP_InputField.SubmitEvent();

    public GameObject deParentThis;
    public GameObject canvas;

    public ParticleSystem ps;
    public GameObject partySound;

    public AudioClip aaa;
    public AudioClip normal;
    // Start is called before the first frame update
    void Start()
    {
        if(MainMenuScript.startWithScores == true)
        {
            finalScore = ScoreController.currentScore;
            newHighScoreObject.SetActive(false);



            // onEndEdit is replaced with this event so finishing the name runs DumbEventListener.
            dumbEvent.AddListener(DumbEventListener);
            inputField.onEndEdit = dumbEvent;
        }
        ScoreController.currentScore = 0;

        LivesController.lives = 4;
    }


    /// <summary>
    /// Returns true only for a run of at least sequenceLength lowercase a characters: with 3,
    /// "baaa" reaches a count of 3 at the third a, while "bbb" returns false.
    /// </summary>
    public static bool HasConsecutiveChars(string source, int sequenceLength)
    {
        if (string.IsNullOrEmpty(source))
        {
            return false;
        }

        if(source.Length == 1)
        {
            return false;
        }

        int count = 1;
        for (int i = 0; i < source.Length - 1; i++)
        {
            char c = source[i];
            if (c == source[i + 1])
            {
                count++;
                if (count >= sequenceLength && c.ToString() == "a")
                    return true;
            }
            else
            {
                count = 1;
            }
        }
        return false;
    }


    void DumbEventListener(string playerName)
    {


        inputField.DeactivateInputField();

        deParentThis.transform.SetParent(canvas.transform);

        inputField.gameObject.SetActive(false);

        // Passing true writes the updated table to PlayerPrefs.
        hs.UpdateHighScores(playerName, finalScore, true);

        if(HasConsecutiveChars(playerName, 3) == true)
        {
            GameObject.Find("TitleMusic").GetComponent<AudioSource>().clip = aaa;
            GameObject.Find("TitleMusic").GetComponent<AudioSource>().Play();

            // The swapped track plays for 35 s before ChangeMusicBack restores the normal clip.
            Invoke("ChangeMusicBack", 35);
        }

        active = false;
        mms.CameraAnim("continueFinalScore");


        Invoke("ActivateHighScoreScript", 1.3f);
    }

    void ChangeMusicBack()
    {
        GameObject.Find("TitleMusic").GetComponent<AudioSource>().clip = normal;
        GameObject.Find("TitleMusic").GetComponent<AudioSource>().Play();
    }

    void FinishedCounting()
    {
        // Only a score strictly above the lowest listed one gets name entry; otherwise canContinue
        // lets the key check in Update end the screen.
        if (finalScore > hs.lowestHiScore)
        {
            Invoke("ActivateHighScoreObject", 1);
            newHighScore = true;
        }
        else
        {
            canContinue = true;
        }

    }

    void ActivateHighScoreObject()
    {
        newHighScoreObject.SetActive(true);
        Instantiate(partySound);
        inputField.Select();
        ps.Play();
    }
    // Update is called once per frame
    void Update()
    {
        if (counting)
        {
            countTimer -= Time.deltaTime;

            if (countTimer <= 0)
            {
                countTimer = 0.01f;

                // Steps of 271 every 0.01 s, at most one per frame, can pass the real score: for
                // 1000 the display shows 271, 542, 813 and 1084 before the next tick snaps it to
                // 1000 and calls FinishedCounting.
                if (finalScoreCounting < finalScore)
                {
                    finalScoreCounting += 271;
                    finalScoreNumber.text = finalScoreCounting.ToString();
                }
                else
                {
                    finalScoreCounting = finalScore;
                    counting = false;
                    FinishedCounting();
                    finalScoreNumber.text = finalScore.ToString();
                }

            }
        }

        // canContinue is set only when there is no new high score, so on the name-entry path the
        // screen ends through DumbEventListener instead.
        if(active && canContinue)
        {
            if(Input.GetKeyDown(KeyCode.A) || Input.GetKeyDown(KeyCode.S) || Input.GetKeyDown(KeyCode.D) || Input.GetKeyDown(KeyCode.Return))
            {
                
                active = false;
                mms.CameraAnim("continueFinalScore");


                Invoke("ActivateHighScoreScript", 1.3f);
            }
        }
        
    }



    void ActivateHighScoreScript()
    {
        hs.Activate();
    }
}
