/*
 * Keeps a six-entry high score table sorted from highest to lowest, shows it in the scores and
 * names text arrays and saves it to PlayerPrefs under score1 to score6 and name1 to name6. Start
 * seeds placeholder entries, then inserts either the six saved entries or six defaults through
 * UpdateHighScores. After a score is saved, Activate lets a confirm key return to the main menu.
 */
using UnityEngine;
using static ScoreController;
using TMPro;

public class HiscoresScript : MonoBehaviour
{
    bool active;
    public MainMenuScript mms;

    public TextMeshProUGUI[] scores;
    public TextMeshProUGUI[] names;

    string[] hsNames = new string[6];
    int[] hsScores = new int[6];
    int[] hardScores = new int[6];
    string[] hardNames = new string[6];

    public int lowestHiScore;
    // Start is called before the first frame update
    void Start()
    {
        hsScores[0] = 2400;
        hsScores[1] = 2000;
        hsScores[2] = 1700;
        hsScores[3] = 1300;
        hsScores[4] = 900;
        hsScores[5] = 400;

        hsNames[0] = "xrainboomx";
        hsNames[1] = "ciderprovider";
        hsNames[2] = "streemerz";
        hsNames[3] = "SapphireEyes";
        hsNames[4] = "StarswirlsBeard";
        hsNames[5] = "angelbunny";

        // Insertion shifts entries from hardScores and hardNames, so that snapshot must match the
        // seeded table before the first insert.
        UpdateHardScores();

        // Each saved entry is reinserted at its rank over the placeholders without rewriting
        // prefs.
        if(PlayerPrefs.HasKey("score1"))
        {
            //set the highscore list to that
            UpdateHighScores(PlayerPrefs.GetString("name1"), PlayerPrefs.GetInt("score1"), false);
            UpdateHighScores(PlayerPrefs.GetString("name2"), PlayerPrefs.GetInt("score2"), false);
            UpdateHighScores(PlayerPrefs.GetString("name3"), PlayerPrefs.GetInt("score3"), false);
            UpdateHighScores(PlayerPrefs.GetString("name4"), PlayerPrefs.GetInt("score4"), false);
            UpdateHighScores(PlayerPrefs.GetString("name5"), PlayerPrefs.GetInt("score5"), false);
            UpdateHighScores(PlayerPrefs.GetString("name6"), PlayerPrefs.GetInt("score6"), false);
            lowestHiScore = PlayerPrefs.GetInt("score6");
        }
        else
        {
            // Every default beats the top placeholder of 2400, so after six inserts the table
            // holds exactly these six, and they are written to prefs.
            UpdateHighScores("twentypercentbetter", 222000, true);
            UpdateHighScores("ciderprovider", 185000, true);
            UpdateHighScores("PINK!!!", 127000, true);
            UpdateHighScores("glitterandgrace", 85000, true);
            UpdateHighScores("StarswirlsBeard", 68000, true);
            UpdateHighScores("angelbunny", 4000, true);

            lowestHiScore = 4000;
        }
    }

    void UpdateHardScores()
    {
        for (int i = 0; i < 6; i++)
        {
            hardScores[i] = hsScores[i];
            hardNames[i] = hsNames[i];
        }
    }

    public void UpdateHighScores(string newName, int newScore, bool overWritePrefs)
    {
        for (int i = 0; i < 6; i++)
        {
            // Strict comparison: a score equal to an entry goes below it, and one not above the
            // sixth is dropped, though the table is still redrawn and, if asked, saved.
            if(newScore > hsScores[i])
            {

                hsScores[i] = newScore;
                hsNames[i] = newName;

                // Each entry below slot i takes the old one above it; for i = 2 slots 3 to 5 take
                // the old 2 to 4.
                for (int k = 1; k < 6 - i; k++)
                {
                    hsScores[i + k] = hardScores[i + k - 1];
                    hsNames[i + k] = hardNames[i + k - 1];
                }

                // The old sixth entry falls off because the shift reaches only slot 5.
                break;
            }
        }
        // Refreshes the snapshot so the next insert shifts from this updated table.
        UpdateHardScores();

        //print the highscores
        for (int i = 0; i < 6; i++)
        {
            scores[i].text = hsScores[i].ToString();
            names[i].text = (i + 1).ToString() + ". " + hsNames[i];
        }

        if (overWritePrefs)
        {
            PlayerPrefs.SetInt("score1", hsScores[0]);
            PlayerPrefs.SetInt("score2", hsScores[1]);
            PlayerPrefs.SetInt("score3", hsScores[2]);
            PlayerPrefs.SetInt("score4", hsScores[3]);
            PlayerPrefs.SetInt("score5", hsScores[4]);
            PlayerPrefs.SetInt("score6", hsScores[5]);

            PlayerPrefs.SetString("name1", hsNames[0]);
            PlayerPrefs.SetString("name2", hsNames[1]);
            PlayerPrefs.SetString("name3", hsNames[2]);
            PlayerPrefs.SetString("name4", hsNames[3]);
            PlayerPrefs.SetString("name5", hsNames[4]);
            PlayerPrefs.SetString("name6", hsNames[5]);
        }

        // FinalScoreScript compares a finished score against this to decide whether to offer name
        // entry.
        lowestHiScore = hsScores[5];

    }



    public void Activate()
    {
        active = true;
    }

    // Update is called once per frame
    void Update()
    {
        if(active)
        {
            // A confirm key closes the table, and the main menu takes input again 0.3 s later.
            if(Input.GetKeyDown(KeyCode.A) || Input.GetKeyDown(KeyCode.S) || Input.GetKeyDown(KeyCode.D) || Input.GetKeyDown(KeyCode.Return))
            {
                
                active = false;
                Invoke("ActivateMainMenu", 0.3f);
                mms.CameraAnim("returnHighscores");
            }
        }
    }

    void ActivateMainMenu()
    {
        mms.mainMenuActive = true;
    }
}
