using UnityEngine.SceneManagement;
using UnityEngine;

/// <summary>
/// When returnNow is set, restores normal time scale and loads the title scene.
/// </summary>
public class ReturnToMenu : MonoBehaviour
{
    public bool returnNow;
    // Start is called before the first frame update
    void Start()
    {
        // Tells the main menu to open with scores shown.
        MainMenuScript.startWithScores = true;
    }

    // Update is called once per frame
    void Update()
    {
        if (returnNow)
        {
            Time.timeScale = 1;
            SceneManager.LoadScene("TitleScene");
        }
    }
}
