/*
 * Exercises the title scene through the Play harness: key names and waits go to Run, and the test
 * checks the emitted lines, the static option and score fields, and the PlayerPrefs file. Menu
 * movement, start, level select, exit, instructions, options, hiscores, about and final-score
 * entry each get a test. Calling Game.Start again on the same prefs file stands for a restart,
 * which has to read back what the earlier run saved.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class TitleTests : Play
{
    const string Active = "rgba(255,255,255,255)";
    /// <summary>
    /// Unselected buttons are drawn at alpha 170 of 255, and the selected one at full alpha.
    /// </summary>
    const string Inactive = "rgba(255,255,255,170)";

    [Fact]
    public void ArrowsMoveOverTheButtonsAndTheTopRowStays()
    {
        Start();
        // Height of the selection marker before any move, the reference for the offsets checked
        // below.
        float top = GameObject.Find("Horseshoes").transform.position.y;
        // DownArrow moves from Start to Instructions: that button and its label go active, Start
        // dims, a move sound plays and the marker drops by 1.05.
        var lines = Run("DownArrow", "wait 0.5");
        Assert.Contains("image MainMenu/InstructionsButton: button " + Active, lines);
        Assert.Contains("image MainMenu/StartButton: button " + Inactive, lines);
        Assert.Contains("text MainMenu/InstructionsText: \"Instructions\" " + Active, lines);
        Assert.Contains("sound soundMove", lines);
        Assert.Equal(top - 1.05f, GameObject.Find("Horseshoes").transform.position.y, 2);

        // From Instructions, RightArrow and UpArrow reach Hiscores; the extra UpArrow has no row
        // above, so the marker stays at the starting height, 5.02 right of x = -3.
        lines = Run("RightArrow", "UpArrow", "UpArrow", "wait 0.5");
        Assert.Contains("image MainMenu/HiscoresButton: button " + Active, lines);
        Assert.Equal(top, GameObject.Find("Horseshoes").transform.position.y, 2);
        Assert.Equal(-3 + 5.02f, GameObject.Find("Horseshoes").transform.position.x, 2);
    }

    [Fact]
    public void StartFadesTheMusicAndLoadsTheFirstIntroAfterTheTransition()
    {
        Start();
        // Return fires the transition and fades the title music; by 1.4 s the volume is under 0.2
        // but no scene has loaded, and the load follows within 0.3 s more.
        var lines = Run("Return", "wait 1.4");
        Assert.Contains("anim StarTransition: trigger transition", lines);
        Assert.True(Find<AudioSource>("TitleMusic").volume < 0.2f);
        Assert.DoesNotContain("scene Level1Intro", lines);
        Assert.Contains("scene Level1Intro", Run("wait 0.3"));
    }

    [Fact]
    public void LevelSelectStartsAtTheChosenIntroWithinOneToFive()
    {
        Start();
        // This key sequence leaves the fourth pie sprite shown at (1, 3) and the fifth hidden, and
        // Return then opens Level4Intro instead of Level1Intro.
        var lines = Run("Alpha7", "Alpha8", "Alpha8", "Alpha8", "Alpha8", "Alpha8", "Alpha6");
        Assert.Contains("sprite MainMenu/CheatPie4: cheatSprites " + Active + " at (1, 3)", lines);
        Assert.False(GameObject.Find("CheatPie5").GetComponent<SpriteRenderer>().enabled);
        Assert.Contains("scene Level4Intro", Run("Return", "wait 2"));
    }

    [Fact]
    public void ExitQuitsAfterTheTransitionUnlessDisabled()
    {
        Start();
        // With exit disabled, confirming the button reached by right, down, down does nothing
        // within 2 s.
        Find<MainMenuScript>("MainMenu").exitDisabled = true;
        Run("RightArrow", "DownArrow", "DownArrow", "Return", "wait 2");
        Assert.False(Game.Quit);

        Find<MainMenuScript>("MainMenu").exitDisabled = false;
        // The selection stays on that button, so Return alone now fires the transition and, within
        // 2 s, emits "quit" and sets Game.Quit.
        var lines = Run("Return", "wait 2");
        Assert.Contains("anim StarTransition: trigger transition", lines);
        Assert.Contains("quit", lines);
        Assert.True(Game.Quit);
    }

    [Fact]
    public void InstructionsTurnPagesWithinOneToThreeAndGoBack()
    {
        Start();
        // Opens the instructions on page 1, where Return emits no page line because the page
        // cannot go below 1.
        Run("DownArrow", "Return", "wait 0.5");
        Assert.DoesNotContain(Run("Return"), l => l.StartsWith("text Instructions/PageNumber"));
        // After RightArrow, the Returns reach 3/3 and a further Return emits no page line;
        // LeftArrow with Return steps back to 2/3.
        var lines = Run("RightArrow", "Return", "Return", "Return");
        Assert.Contains("text Instructions/PageNumber: \"3/3\" " + Active, lines);
        Assert.Contains("text Instructions/Page3: \"Get paid at all twelve counters to win the level.\" " + Active, lines);
        Assert.DoesNotContain(Run("Return"), l => l.StartsWith("text Instructions/PageNumber"));
        Assert.Contains("text Instructions/PageNumber: \"2/3\" " + Active, Run("LeftArrow", "Return"));

        // DownArrow and Return leave the instructions, and back on the menu UpArrow from
        // Instructions selects Start.
        lines = Run("DownArrow", "Return", "wait 0.5", "UpArrow");
        Assert.Contains("anim Main Camera: trigger returnInstructions", lines);
        Assert.Contains("image MainMenu/StartButton: button " + Active, lines);
    }

    [Fact]
    public void OptionsAreSavedAndReadBackAtTheNextStart()
    {
        Start();
        // Two DownArrows select Options and Return opens it, with music still on.
        var lines = Run("DownArrow", "DownArrow", "Return");
        Assert.Contains("anim Main Camera: trigger goOptions", lines);
        Assert.True(OptionsMenuScript.musicOn);

        // The first Return turns music off and silences the normal track; each DownArrow and
        // Return toggles the next row (sfx, then controls), and Alpha7 turns on squid mode. Once
        // sfx is off, sounds are still logged but marked muted.
        lines = Run("Return", "DownArrow", "Return", "DownArrow", "Return", "Alpha7");
        Assert.Contains("image Options/MusicButton: noMusicSprite " + Active, lines);
        Assert.Contains("music normal: volume 0", lines);
        Assert.Contains("image Options/SfxButton: nosfxSprite " + Active, lines);
        Assert.Contains("image Options/ControlsPicture: inverted " + Active, lines);
        Assert.Contains("sprite Options/Squid: squid " + Active + " at (0, 0)", lines);
        Assert.True(OptionsMenuScript.squidMode);
        Assert.Contains("sound soundMove (muted)", lines);

        // Leaving options lands back on the Options button, and RightArrow then moves off it and
        // dims it.
        lines = Run("DownArrow", "Return", "wait 0.2", "RightArrow");
        Assert.Contains("anim Main Camera: trigger returnOptions", lines);
        Assert.Contains("image MainMenu/OptionsButton: button " + Inactive, lines);

        // The statics go back to the values Start sets, so the restart has to get music, sfx and
        // controls from the prefs file; squid mode comes back off.
        OptionsMenuScript.musicOn = OptionsMenuScript.sfxOn = true;
        OptionsMenuScript.invertControls = false;
        lines = Game.Start(prefs);
        Assert.Contains("image Options/MusicButton: noMusicSprite " + Active, lines);
        Assert.Contains("sound normal (muted)", lines);
        Assert.Contains("image Options/ControlsPicture: inverted " + Active, lines);
        Assert.False(OptionsMenuScript.sfxOn);
        Assert.False(OptionsMenuScript.squidMode);
    }

    [Fact]
    public void HiscoresShowTheDefaultsThenTheSavedTable()
    {
        // The first start writes the default table into prefs, with 222000 at the top and 4000
        // sixth.
        var lines = Start();
        Assert.Contains("text Hiscores/Name1: \"1. twentypercentbetter\" " + Active, lines);
        Assert.Contains("text Hiscores/Score6: \"4000\" " + Active, lines);
        Assert.Equal(222000, PlayerPrefs.GetInt("score1"));
        // Right and Return open the hiscores, and Return closes them; DownArrow then lands on
        // About, so the selection came back to Hiscores.
        lines = Run("RightArrow", "Return", "wait 0.5", "Return", "wait 0.5", "DownArrow");
        Assert.Contains("anim Main Camera: trigger goHighscores", lines);
        Assert.Contains("anim Main Camera: trigger returnHighscores", lines);
        Assert.Contains("image MainMenu/AboutButton: button " + Active, lines);

        // A saved row replaces slot 3 at the next start without shifting the rest: PINK!!! gives
        // way, and glitterandgrace stays fourth.
        PlayerPrefs.SetString("name3", "newcomer");
        PlayerPrefs.SetInt("score3", 130000);
        lines = Game.Start(prefs);
        Assert.Contains("text Hiscores/Name3: \"3. newcomer\" " + Active, lines);
        Assert.Contains("text Hiscores/Name4: \"4. glitterandgrace\" " + Active, lines);
    }

    [Fact]
    public void AboutOpensAndClosesWithConfirm()
    {
        Start();
        // Right and Down select About, Return opens and closes it, and UpArrow then selects
        // Hiscores.
        var lines = Run("RightArrow", "DownArrow", "Return", "wait 0.5", "Return", "wait 0.5", "UpArrow");
        Assert.Contains("anim Main Camera: trigger goAbout", lines);
        Assert.Contains("anim Main Camera: trigger returnAbout", lines);
        Assert.Contains("image MainMenu/HiscoresButton: button " + Active, lines);
    }

    [Fact]
    public void FinalScoreCountsUpAndANewHiscoreIsTypedIn()
    {
        Start();
        // Makes the title open on the final score, the same flag the Ending scene sets.
        MainMenuScript.startWithScores = true;
        ScoreController.currentScore = 5000;
        var lines = Game.Load("TitleScene");
        lines.AddRange(Run("wait 1.5"));
        Assert.Contains("anim Main Camera: trigger startFinalScore", lines);
        Assert.Contains("text Canvas/FinalScore/FinalScoreNumber: \"5000\" " + Active, lines);
        // 5000 beats the default sixth score of 4000, so the party sound plays and an empty name
        // field opens for typing.
        Assert.Contains("input Canvas/FinalScore/NewHighScore/NameInput: \"\" (typing)", lines);
        Assert.Contains("sound partySound", lines);

        // The typed name takes the sixth row and is saved with its score; it holds three lowercase
        // a's in a row, the case HasConsecutiveChars accepts, and the aaa sound plays.
        lines = Run("type Baaad", "Return", "wait 2");
        Assert.Contains("text Hiscores/Name6: \"6. Baaad\" " + Active, lines);
        Assert.Contains("sound aaa", lines);
        Assert.Equal("Baaad", PlayerPrefs.GetString("name6"));
        Assert.Equal(5000, PlayerPrefs.GetInt("score6"));
        // Within 35 more seconds the normal track plays again.
        Assert.Contains("sound normal", Run("wait 35"));
    }

    [Fact]
    public void ALowerFinalScoreGoesOnToTheHiscoresAndTheMenu()
    {
        Start();
        MainMenuScript.startWithScores = true;
        // 300 is below every default score, so there is no name entry and no party sound: the
        // first Return moves on to the hiscores, the second closes them, and DownArrow then
        // selects Instructions.
        ScoreController.currentScore = 300;
        Game.Load("TitleScene");
        var lines = Run("wait 1", "Return", "wait 1.5", "Return", "wait 0.5", "DownArrow");
        Assert.Contains("text Canvas/FinalScore/FinalScoreNumber: \"300\" " + Active, lines);
        Assert.DoesNotContain("sound partySound", lines);
        Assert.Contains("anim Main Camera: trigger continueFinalScore", lines);
        Assert.Contains("anim Main Camera: trigger returnHighscores", lines);
        Assert.Contains("image MainMenu/InstructionsButton: button " + Active, lines);
    }

    [Fact]
    public void AHiscoreShiftsTheLowerOnesDownDropsTheSixthAndATieGoesBelow()
    {
        Start();
        var hs = Find<HiscoresScript>("Hiscores");
        // 127000 goes in fourth, below the PINK!!! row; glitterandgrace and StarswirlsBeard move
        // to fifth and sixth, the old sixth drops out, and the lowest hiscore becomes
        // StarswirlsBeard's 68000. With true, the new table is saved, so name4 and score6 change
        // in prefs.
        hs.UpdateHighScores("tie", 127000, true);
        Assert.Equal(new[] { "1. twentypercentbetter", "2. ciderprovider", "3. PINK!!!", "4. tie", "5. glitterandgrace", "6. StarswirlsBeard" }, hs.names.Select(t => t.text));
        Assert.Equal("127000", hs.scores[3].text);
        Assert.Equal(68000, hs.lowestHiScore);
        Assert.Equal("tie", PlayerPrefs.GetString("name4"));
        Assert.Equal(68000, PlayerPrefs.GetInt("score6"));

        // With false, only the table on screen changes: "top" leads there, while prefs still hold
        // the old first name.
        hs.UpdateHighScores("top", 300000, false);
        Assert.Equal("1. top", hs.names[0].text);
        Assert.Equal("2. twentypercentbetter", hs.names[1].text);
        Assert.Equal("twentypercentbetter", PlayerPrefs.GetString("name1"));

        // 100 is below the lowest hiscore of 68000, so no row takes it.
        hs.UpdateHighScores("low", 100, true);
        Assert.DoesNotContain(hs.names, t => t.text.EndsWith("low"));
    }

    [Fact]
    public void OnlyARunOfThreeAsCounts()
    {
        // A static check that needs no Start: the result is true only with at least three
        // lowercase 'a' in a row, and shorter or split runs, other letters, capitals, a single
        // letter and empty input all give false.
        Assert.True(FinalScoreScript.HasConsecutiveChars("baaa", 3));
        Assert.True(FinalScoreScript.HasConsecutiveChars("aaaa", 3));
        Assert.False(FinalScoreScript.HasConsecutiveChars("aab", 3));
        Assert.False(FinalScoreScript.HasConsecutiveChars("abaa", 3));
        Assert.False(FinalScoreScript.HasConsecutiveChars("bbb", 3));
        Assert.False(FinalScoreScript.HasConsecutiveChars("AAA", 3));
        Assert.False(FinalScoreScript.HasConsecutiveChars("a", 3));
        Assert.False(FinalScoreScript.HasConsecutiveChars("", 3));
    }
}
