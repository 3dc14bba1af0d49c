/*
 * Drives the results, game-over and ending scenes through the Play harness. Each test calls Start,
 * fills ScoreController's static tallies, loads a scene, advances time with Run, and matches the
 * text, sprite, anim and scene lines the game emits. The assertions pin down the bonus arithmetic,
 * the closest-victory and time tables, which key confirms under each control scheme, and the scene
 * each screen hands over to next.
 */
using UnityEngine;
using Xunit;

public class ResultsTests : Play
{
    /// <summary>
    /// Colour suffix that emitted lines carry for a fully opaque white element.
    /// </summary>
    const string Active = "rgba(255,255,255,255)";

    /// <summary>
    /// Writes the five statics the results scene reads once it loads, so it has to run before
    /// Game.Load.
    /// </summary>
    static void Tally(int bags, int outlaws, float closest, float seconds, int score)
    {
        ScoreController.moneyBagsCount = bags;
        ScoreController.outlawsCount = outlaws;
        ScoreController.currentClosestTime = closest;
        ScoreController.time = seconds;
        ScoreController.currentScore = score;
    }

    [Fact]
    public void ResultsCountUpTheBonusAndKeepTheNewTotal()
    {
        Start();
        // Worked example: 3 bags give 300, 2 outlaws give 200, 0.0345 s prints as "0.034s" worth
        // 4000, and 100 s reads "01:40" with multiplier 3; the bonus is (300+200+4000)×3 = 13500,
        // and adding the 1000 carried in makes 14500.
        Tally(3, 2, 0.0345f, 100, 1000);
        var lines = Game.Load("Level1Results");
        lines.AddRange(Run("wait 0.5"));
        Assert.Contains("text Results/moneyBagsScore: \"300\" " + Active, lines);
        Assert.Contains("text Results/outlawsScore: \"200\" " + Active, lines);
        Assert.Contains("text Results/closestVictory: \"0.034s\" " + Active, lines);
        Assert.Contains("text Results/closestVictoryScore: \"4000\" " + Active, lines);
        Assert.Contains("text Results/timeTaken: \"01:40\" " + Active, lines);
        Assert.Contains("sprite Results/Multiplier3: circ3 " + Active + " at (0, 0)", lines);
        // The new total is stored as soon as the scene starts, and the closest time goes back to
        // 5, the same value Start sets.
        Assert.Equal(14500, ScoreController.currentScore);
        Assert.Equal(5, ScoreController.currentClosestTime);

        lines = Run("wait 1");
        Assert.Contains("text Results/multiplierText: \"4500 x 3\" " + Active, lines);
        lines = Run("wait 0.6");
        // Partway through the count the bonus text shows some value other than the final one.
        Assert.Contains(lines, l => l.StartsWith("text Results/totalBonusText: \"") && !l.Contains("13500"));
        lines = Run("wait 4");
        Assert.Contains("text Results/totalBonusText: \"13500\" " + Active, lines);
        Assert.Contains("text Results/totalScoreText: \"14500\" " + Active, lines);
    }

    [Fact]
    public void ClosestVictoryBandsAndTimeMultipliers()
    {
        Start();
        (float closest, int points, float seconds, int multiplier)[] cases =
        {
            (0.0099f, 8000, 89.9f, 4), (0.0249f, 6000, 119.9f, 3), (0.0999f, 2000, 179.9f, 2),
            (0.1999f, 1000, 239.9f, 1), (0.2999f, 400, 240, 0), (0.3999f, 100, 0, 4), (0.4f, 0, 0, 4),
        };
        // Each row pairs a closest time with its points and a time in seconds with its multiplier;
        // for example 0.0999 gives 2000 and 179.9 s gives x2, while exactly 240 s gives x0 and 0 s
        // gives x4.
        foreach (var c in cases)
        {
            Tally(0, 0, c.closest, c.seconds, 0);
            Game.Load("Level3Results");
            Run("wait 0.1");
            Assert.Equal(c.points.ToString(), Find<ResultsScript>("Results").closestVictoryScore.text);
            Assert.Equal(c.points + " x " + c.multiplier, Find<ResultsScript>("Results").multiplierText.text);
            Assert.NotNull(GameObject.Find("Multiplier" + c.multiplier));
        }
        // The last row, 0.4, earns nothing, and its time shows as "..." rather than seconds.
        Assert.Equal("...", Find<ResultsScript>("Results").closestVictory.text);

        // 0.25 falls in the same 400-point band as 0.2999 and prints to three decimals.
        Tally(0, 0, 0.25f, 0, 0);
        Game.Load("Level3Results");
        Run("wait 0.1");
        Assert.Equal("0.250s", Find<ResultsScript>("Results").closestVictory.text);
        Assert.Equal("400 x 4", Find<ResultsScript>("Results").multiplierText.text);
    }

    [Fact]
    public void ConfirmLeadsToTheNextIntroAndAfterLevelFiveToTheEnding()
    {
        Start();
        // Sets the level the results screen follows; with 1, the next scene is Level2Intro.
        DifficultyAdjustments.level = 1;
        Game.Load("Level1Results");
        // Return fires closeResults at once, but the scene change only comes within the following
        // 0.2 s.
        var lines = Run("wait 0.2", "Return", "wait 0.5");
        Assert.Contains("anim StarTransition: trigger closeResults", lines);
        Assert.DoesNotContain("scene Level2Intro", lines);
        Assert.Contains("scene Level2Intro", Run("wait 0.2"));

        // With inverted controls, A does not confirm but DownArrow does, and after level 5
        // confirming leads to Ending instead of an intro.
        OptionsMenuScript.invertControls = true;
        DifficultyAdjustments.level = 5;
        Game.Load("Level5Results");
        Assert.DoesNotContain("scene Ending", Run("wait 0.2", "A", "wait 1"));
        Assert.Contains("scene Ending", Run("DownArrow", "wait 1"));
    }

    [Fact]
    public void GameOverAndTheEndingGoBackToTheTitleAndItsFinalScore()
    {
        Start();
        ScoreController.currentScore = 300;
        var lines = Game.Load("GameOver");
        // The game-over text is up by 5.5 s, but the return to the title comes only within the
        // next 2.2 s, behind the transition trigger.
        lines.AddRange(Run("wait 5.5"));
        Assert.Contains("text GameOverText: \"Game Over\" " + Active, lines);
        Assert.DoesNotContain("scene TitleScene", lines);
        lines = Run("wait 2.2");
        Assert.Contains("anim StarTransition: trigger transition", lines);
        Assert.Contains("scene TitleScene", lines);
        // The title then opens on the final-score view, showing the 300 left by the game over.
        lines.AddRange(Run("wait 0.5"));
        Assert.Contains("anim Main Camera: trigger startFinalScore", lines);
        Assert.Contains("text Canvas/FinalScore/FinalScoreNumber: \"300\" " + Active, lines);

        // Cleared first so the last assertion proves the Ending scene sets it; pressing S after
        // 3.1 s returns to the title within 1.7 s.
        MainMenuScript.startWithScores = false;
        Game.Load("Ending");
        lines = Run("wait 3.1");
        Assert.Contains("sound splort", lines);
        lines = Run("S", "wait 1.7");
        Assert.Contains("scene TitleScene", lines);
        Assert.True(MainMenuScript.startWithScores);
    }
}
