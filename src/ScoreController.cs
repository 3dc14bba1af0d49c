/*
 * Tracks the running score and the closest victory time within one scene and carries them to the
 * next through static fields. Start copies the statics in, and SaveAllData copies them back. The
 * static money bag, outlaw and elapsed time values are also read by the results screen.
 */
using UnityEngine;
using TMPro;

public class ScoreController : MonoBehaviour
{
    public int score = 0;
    public static int currentScore = 0;
    public TextMeshProUGUI scoreText;
    public TextMeshProUGUI scoreSumText;
    public float closestTime = 5.0f;
    public static float currentClosestTime = 5.0f;
    public TextMeshProUGUI timeToDieText;
    public static int moneyBagsCount = 0;
    public static int outlawsCount = 0;

    public static float time;
    // Start is called before the first frame update
    void Start()
    {
        closestTime = currentClosestTime;
        score = currentScore;
        scoreText.text = score.ToString();
        // Subtracting 0.0001 lets the carried value pass the strictly-less test, so it is shown
        // again. The 5 sentinel is dropped by the 0.4 cutoff.
        UpdateTimeToDie(closestTime - 0.0001f);
        scoreSumText.enabled = false;
    }

    public void SaveAllData()
    {
        currentClosestTime = closestTime;
        currentScore = score;
    }

    public void UpdateTimeToDie(float timeToDie)
    {
        if(timeToDie >= 0.4f)
        {
            return;
        }
        // Keeps only the smallest positive time under 0.4 s. Zero or negative times are ignored.
        if (timeToDie < closestTime && timeToDie > 0)
        {
            closestTime = timeToDie;
            // Shorter times are padded with zeros to five characters.
            timeToDieText.text = "Closest Victory: " + closestTime.ToString().PadRight(5, '0').Substring(0, 5) + " seconds";

        }
    }

    public void UpdateScore(int scoreToAdd)
    {
        // Once the shared timer passes 240 s, scores still show as +0 but add nothing.
        if(time > 240)
        {
            scoreToAdd = 0;
        }

        score += scoreToAdd;
        if(scoreText != null)
        {
            scoreSumText.enabled = true;
            // Restarts the hide delay, so rapid scores keep the sum text visible until 1 s after
            // the last one.
            CancelInvoke();
            Invoke("HideSumText", 1.0f);
            scoreSumText.text = "+" + scoreToAdd.ToString();
            scoreText.text = score.ToString();
        }
    }

    private void HideSumText()
    {
        scoreSumText.enabled = false;
    }
    // Update is called once per frame
    void Update()
    {
        
    }
}
