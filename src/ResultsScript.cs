/*
 * Builds the end-of-level results screen from the static totals kept by ScoreController, then
 * reveals them in stages. Start turns counts into points, picks a time multiplier, computes the
 * bonus and total, writes them back as the carried score and hides three texts. Invoke chains then
 * show the multiplier after 1 s and the bonus after another 1 s. The total appears 1 s after the
 * bonus count-up finishes. Update drives both count-ups on a 0.01 s tick and fires the particle
 * system once when partTimer runs out.
 */
using UnityEngine;
using TMPro;
using System;

public class ResultsScript : MonoBehaviour
{
    public TextMeshProUGUI moneyBagsAmount;
    public TextMeshProUGUI outlawsAmount;
    public TextMeshProUGUI closestVictory;
    public TextMeshProUGUI timeTaken;

    public TextMeshProUGUI moneyBagsScore;
    public TextMeshProUGUI outlawsScore;
    public TextMeshProUGUI closestVictoryScore;
    private int moneyBagsPoints;
    private int outlawsPoints;
    private int closestVictoryPoints;

    public TextMeshProUGUI multiplierText;
    public TextMeshProUGUI totalBonusText;
    public TextMeshProUGUI totalScoreText;
    private int multiplier;
    private int countingBonus;
    private int totalBonus;
    private int countingScore;
    private int totalScore;

    private bool countUpBonus;
    private bool countUpScore;
    private bool doOnceScore;
    private bool doOnceBonus;

    public float partTimer;
    public ParticleSystem ps;
    public GameObject circ0;
    public GameObject circ1;
    public GameObject circ2;
    public GameObject circ3;
    public GameObject circ4;

    // Start is called before the first frame update
    void Start()
    {
        moneyBagsAmount.text = ScoreController.moneyBagsCount.ToString();
        // Each money bag and each outlaw is worth 100 points, so 3 bags give 300.
        moneyBagsPoints = ScoreController.moneyBagsCount * 100;
        moneyBagsScore.text = moneyBagsPoints.ToString();
        outlawsAmount.text = ScoreController.outlawsCount.ToString();
        outlawsPoints = ScoreController.outlawsCount * 100;
        outlawsScore.text = outlawsPoints.ToString();
        float tempCV = ScoreController.currentClosestTime;
        // Closest times of 0.4s or more, including the reset value 5, show as "...". Shorter times
        // are padded with zeros to five characters, so 0.25 shows as "0.250s".
        if(tempCV < 0.4f)
        {
            closestVictory.text = tempCV.ToString().PadRight(5, '0').Substring(0, 5) + "s";
            
        }
        else
        {
            closestVictory.text = "...";
        }
        // Tiers are checked from the smallest up, so 0.03 s falls through to 4000. A time of 0.4 s
        // or more matches none and leaves the field's default of 0.
        if (tempCV < 0.01)
        {
            closestVictoryPoints = 8000;
        }
        else if (tempCV < 0.025)
        {
            closestVictoryPoints = 6000;
        }
        else if (tempCV < 0.05)
        {
            closestVictoryPoints = 4000;
        }
        else if (tempCV < 0.1)
        {
            closestVictoryPoints = 2000;
        }
        else if (tempCV < 0.2)
        {
            closestVictoryPoints = 1000;
        }
        else if (tempCV < 0.3)
        {
            closestVictoryPoints = 400;
        }
        else if (tempCV < 0.4)
        {
            closestVictoryPoints = 100;
        }
        closestVictoryScore.text = closestVictoryPoints.ToString();
        float tempTime = ScoreController.time;

        timeTaken.text = TimeSpan.FromSeconds(tempTime).ToString(@"mm\:ss");
        
        // Faster runs earn larger multipliers: 100 s fails the first test and gets 3, and 240 s or
        // more gets 0, which zeroes the bonus. Exactly one of the five circles is turned on.
        if(tempTime < 90)
        {
            multiplier = 4;
            circ4.SetActive(true);
        }
        else if (tempTime < 120)
        {
            multiplier = 3;
            circ3.SetActive(true);
        }
        else if (tempTime < 180)
        {
            multiplier = 2;
            circ2.SetActive(true);
        }
        else if (tempTime < 240)
        {
            multiplier = 1;
            circ1.SetActive(true);
        }
        else
        {
            multiplier = 0;
            circ0.SetActive(true);
        }

        multiplierText.text = (moneyBagsPoints + outlawsPoints + closestVictoryPoints).ToString() + " x " + multiplier.ToString();
        // Example: 300 bag points, 200 outlaw points and 4000 closest points at multiplier 3 give
        // 4500 x 3 = 13500.
        totalBonus = (moneyBagsPoints + outlawsPoints + closestVictoryPoints) * multiplier;
        totalScore = totalBonus + ScoreController.currentScore;
        totalBonusText.text = totalBonus.ToString();
        totalScoreText.text = totalScore.ToString();
        totalBonusText.enabled = false;
        totalScoreText.enabled = false;
        multiplierText.enabled = false;
        Invoke("ShowMultText", 1f);
        // Writing the total back and resetting the closest time to the 5 sentinel makes the next
        // level start from this score with no closest victory.
        ScoreController.currentScore = totalScore;
        ScoreController.currentClosestTime = 5;
    }

    private void ShowMultText()
    {
        multiplierText.enabled = true;
        Invoke("ShowTotalBonusText", 1f);
    }

    private void ShowTotalBonusText()
    {
        totalBonusText.enabled = true;
        countUpBonus = true;
    }

    private void ShowTotalScoreText()
    {
        
        countUpScore = true;
        totalScoreText.enabled = true;
        ScoreController.currentScore = totalScore;
        ScoreController.currentClosestTime = 5;
    }

    /// <summary>
    /// Count-up tick length. Update checks it once per frame, so at most one step is taken per
    /// frame.
    /// </summary>
    float timer = 0.01f;
    // Update is called once per frame
    void Update()
    {
        timer -= Time.deltaTime;
        if(timer <= 0)
        {
            timer = 0.01f;
            if (countUpBonus)
            {

                // The bonus counts up in steps of 471 per tick. On the tick after the counter
                // reaches or passes the bonus, it is set to the exact bonus. A bonus of 0 is
                // reached on the first tick.
                if (countingBonus < totalBonus)
                {
                    countingBonus += 471;
                }
                else
                {
                    countingBonus = totalBonus;
                    // This guard keeps the Invoke from being scheduled again, since this branch
                    // repeats on every later tick.
                    if (!doOnceBonus)
                    {
                        doOnceBonus = true;
                        Invoke("ShowTotalScoreText", 1f);
                    }
                }
                totalBonusText.text = countingBonus.ToString();
            }
            if (countUpScore)
            {

                // Same stepping as the bonus. This count has no follow-up, so it simply stays at
                // the total.
                if (countingScore < totalScore)
                {
                    countingScore += 471;
                }
                else
                {
                    countingScore = totalScore;
                }
                totalScoreText.text = countingScore.ToString();
            }
        }
        partTimer -= Time.deltaTime;
        if(partTimer <= 0)
        {
            // Reset to 200 so ps.Play runs once rather than on every frame.
            partTimer = 200;
            ps.Play();
        }
    }
}
