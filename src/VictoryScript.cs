/*
 * Shows the results screen until a shoot key or Return is pressed, then plays the close animation
 * and fades the music. About 0.6 seconds later it loads the scene that follows the level stored in
 * DifficultyAdjustments.level.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class VictoryScript : MonoBehaviour
{
    bool starTransitioning = false;
    /// <summary>
    /// Seconds between the key press and the scene load.
    /// </summary>
    float starTransTimer = 0.6f;
    bool canSelect = true;

    float delay = 0.1f;//prevent accidentally hitting "d" during transition and quitting the victory screen

    public Animator starTrans;

    public MusicScript musicFader;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        delay -= Time.deltaTime;
        if (delay<=0)
        {
            if (OptionsMenuScript.invertControls)
            {
                // The key set follows the same invert rule as the shooting controls: arrow keys
                // when inverted, A/S/D otherwise, with Return accepted either way.
                if (Input.GetKeyDown(KeyCode.LeftArrow) || Input.GetKeyDown(KeyCode.DownArrow) || Input.GetKeyDown(KeyCode.RightArrow) || Input.GetKeyDown(KeyCode.Return))
                {
                    starTransitioning = true;
                    starTrans.SetTrigger("closeResults");
                    musicFader.fading = true;
                    musicFader.fadeSpeed = 3;
                }
            }
            else
            {
                if (Input.GetKeyDown(KeyCode.A) || Input.GetKeyDown(KeyCode.S) || Input.GetKeyDown(KeyCode.D) || Input.GetKeyDown(KeyCode.Return))
                {
                    starTransitioning = true;
                    starTrans.SetTrigger("closeResults");
                    musicFader.fading = true;
                    musicFader.fadeSpeed = 3;
                }
            }
        }
        if (starTransitioning)
        {
            starTransTimer -= Time.deltaTime;
            if (starTransTimer <= 0)
            {
                // Setting the timer to 200 keeps LoadScene from being called again on later frames
                // before the scene changes.
                starTransTimer = 200;
                // Levels 1 to 4 lead to the next level's intro and level 5 leads to the ending.
                // Any other value loads nothing.
                switch (DifficultyAdjustments.level)
                {
                    case 1:
                        SceneManager.LoadScene("Level2Intro");
                        break;
                    case 2:
                        SceneManager.LoadScene("Level3Intro");
                        break;
                    case 3:
                        SceneManager.LoadScene("Level4Intro");
                        break;
                    case 4:
                        SceneManager.LoadScene("Level5Intro");
                        break;
                    case 5:
                        SceneManager.LoadScene("Ending");
                        break;
                }
                
            }
        }
    }
}
