/*
 * Drives whole levels of the game through the Play base class and checks what they print. Each
 * test calls Start, loads a level and picks its customers, then changes static fields such as
 * DifficultyAdjustments or LivesController.lives. It then passes steps to Run: a key name, several
 * names in one string pressed together, hold or release with a key, or wait with seconds. Run
 * returns the printed lines, tagged sprite, text, image, anim, sound, stop or scene, and the
 * asserts search them alongside components got with Find and static game state.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class LevelTests : Play
{
    /// <summary>
    /// Colors as the printed lines give them: Active for a lit item, Inactive for a greyed one,
    /// such as counter 4 once the row has moved past it.
    /// </summary>
    const string Active = "rgba(255,255,255,255)";
    const string Inactive = "rgba(150,150,150,255)";

    /// <summary>
    /// Level 1 scrolled in, and a customer at the middle door: an outlaw with this chance, and
    /// not one of the character numbers taken.
    /// </summary>
    static void CustomerInTheMiddle(float enemyChance, params int[] taken)
    {
        // Door takes an x position: 0 is the middle door, and the tests read -4.36 and 4.36 as its
        // left and right neighbours.
        Level(1);
        Customers(enemyChance, taken);
        Door(0).StartEvent();
    }

    [Fact]
    public void IntroSetsTheDifficultyShowsTheHintAndIsSkippedWithAllThreeKeys()
    {
        Start();
        LivesController.lives = 3;
        var lines = Game.Load("Level2Intro");
        // Load returns the lines the intro prints at once, and the first 0.1 s adds the ones that
        // follow, among them the difficulty level and the stars.
        lines.AddRange(Run("wait 0.1"));
        Assert.Equal(2, DifficultyAdjustments.level);
        Assert.Contains("sprite FixStars/Star2: star " + Active + " at (-6, 4)", lines);
        Assert.Contains("sprite FixStars/Star3: hidden", lines);

        // A pressed alone brings up the hint, and the hint is hidden again within the next second.
        lines = Run("A", "wait 0.2");
        Assert.Contains("text Instruction: \"A, S and D throw pies; press all three together to skip\" " + Active, lines);
        Assert.Contains("text Instruction: hidden", Run("wait 1"));

        // The three keys pressed in one step skip the intro, but the next scene appears only
        // between 1.3 s and 1.5 s after the press.
        lines = Run("A S D", "wait 1.3");
        Assert.DoesNotContain("scene Level2", lines);
        Assert.Contains("scene Level2", Run("wait 0.2"));
    }

    [Fact]
    public void TheRowScrollsByItselfThenOneDoorAKeyAndWrapsAroundTwelve()
    {
        Start();
        // Counters are numbered one above the doors: counter 5 is lit for the middle door 4, which
        // also matches counterPaid[paid.number - 1] further down.
        var lines = Level(1, () => DifficultyAdjustments.tickSpeed = 0.01f);
        Assert.Contains("text Counters/Counter5: \"5\" " + Active, lines);
        Assert.Equal(4, Door(0).doorNumber);

        lines = Run("RightArrow", "wait 1");
        Assert.Equal(5, Door(0).doorNumber);
        Assert.Contains("text Counters/Counter7: \"7\" " + Active, lines);
        Assert.Contains("text Counters/Counter4: \"4\" " + Inactive, lines);

        // LeftArrow takes one off the door number and wraps modulo 12: six presses from 5 give -1,
        // read as 11. Its neighbours are then 10 and 0.
        for (int i = 0; i < 6; i++)
        {
            Run("LeftArrow", "wait 1");
        }
        Assert.Equal(11, Door(0).doorNumber);
        Assert.Equal(10, Door(-4.36f).doorNumber);
        Assert.Equal(0, Door(4.36f).doorNumber);
        // Two RightArrow presses from 11 give 12 and then 13, which wrap to 0 and then 1.
        Run("RightArrow", "wait 1", "RightArrow", "wait 1");
        Assert.Equal(1, Door(0).doorNumber);

        // While a door's event runs, the row does not move, so LeftArrow leaves the middle door at
        // 1.
        Customers(0);
        Door(0).StartEvent();
        Run("LeftArrow", "wait 1");
        Assert.Equal(1, Door(0).doorNumber);
    }

    [Fact]
    public void AFriendsBagLandsAndPaysItsCounter()
    {
        Start();
        Level(1);
        Customers(0);
        // Customers(0) gives no outlaws, and friendsMaxNumber 2 applies to the friends. The loop
        // waits up to 60 half seconds, 30 s in all, for the first kaching.
        DifficultyAdjustments.friendsMaxNumber = 2;
        var lines = Run("wait 0.5");
        for (int i = 0; i < 60 && !lines.Contains("sound kaching"); i++)
        {
            lines.AddRange(Run("wait 0.5"));
        }
        // Single shows that exactly one counter is paid. Its bag pays 100, shown as the score and
        // as the +100 gain.
        CounterScript paid = Find<ScrollController>("ScrollController").counters.Single(c => c.paid);
        Assert.Contains("anim Counters/Counter" + paid.number + "/Kaching: trigger paid", lines);
        Assert.Contains("text ScoreController/Score: \"100\" " + Active, lines);
        Assert.Contains("text ScoreController/ScoreSum: \"+100\" " + Active, lines);
        Assert.Contains(lines, l => l.StartsWith("sprite MoneyBag(Clone): landed"));
        Assert.Equal(1, ScoreController.moneyBagsCount);
        Assert.True(ScrollController.counterPaid[paid.number - 1]);

        lines.AddRange(Run("wait 2"));
        Assert.Contains("anim Character(Clone): leaving = true", lines);
        Assert.Contains("anim Door(Clone)/DoorModel: open = false", lines);
    }

    [Fact]
    public void DerpysMuffinPays150()
    {
        Start();
        // Taking out character numbers 1 to 7 narrows the middle customer to the one this test
        // expects. Its muffin pays 150, not a bag's 100, and marks the middle counter 5 at index
        // 4.
        CustomerInTheMiddle(0, 1, 2, 3, 4, 5, 6, 7);
        var lines = Run("wait 3");
        Assert.Contains("text ScoreController/Score: \"150\" " + Active, lines);
        Assert.Contains("image Counters/Counter5/Icon2: muffinSprite " + Active, lines);
        Assert.True(Find<ScrollController>("ScrollController").counters[4].muffin);
    }

    [Fact]
    public void APieHitsAnOutlawAndAnEmptyDoorwayDropsAPan()
    {
        Start();
        CustomerInTheMiddle(1);
        // banditReadyChance 0 keeps the outlaw from dodging, so S, the middle key, hits it 0.8 s
        // in.
        DifficultyAdjustments.enemiesMaxNumber = 12;
        DifficultyAdjustments.banditReadyChance = 0;
        var lines = Run("wait 0.8", "S", "wait 0.3");
        Assert.Contains("anim Character(Clone): trigger enemyHit", lines);
        Assert.Contains("text ScoreController/Score: \"100\" " + Active, lines);
        Assert.Contains(lines, l => l.StartsWith("sprite banditHat(Clone)"));
        Assert.Contains(lines, l => l.StartsWith("text ScoreController/ClosestVictory: \"Closest Victory: 0."));
        Assert.Equal(1, ScoreController.outlawsCount);

        // A then throws at the empty left doorway, which drops a pan. The score stays at 100, so
        // the pan costs no points.
        lines = Run("A", "wait 0.2");
        Assert.Contains(lines, l => l.StartsWith("mesh Pan(Clone)"));
        Assert.Equal(100, Find<ScoreController>("ScoreController").score);
    }

    [Fact]
    public void AnOutlawNotShotThrowsAndTheSplatEndsTheRound()
    {
        Start();
        CustomerInTheMiddle(1);
        DifficultyAdjustments.enemiesMaxNumber = 12;
        DifficultyAdjustments.banditReadyChance = 0;
        // Left alone, the outlaw aims and throws within 1.5 s. Two seconds later the splat has
        // played, the music has stopped and shooting is off.
        var lines = Run("wait 1.5");
        Assert.Contains("anim Character(Clone): trigger aim", lines);
        Assert.Contains("anim Character(Clone): trigger throw", lines);
        lines.AddRange(Run("wait 2"));
        Assert.True(Find<CameraScript>("Main Camera").sfs.activated);
        Assert.Contains("sound SplatterSound", lines);
        Assert.Contains("stop dixiePlayer", lines);
        Assert.Contains("sound smashSound", lines);
        Assert.False(Find<ShootController>("ShootController").canShoot);
    }

    [Fact]
    public void AReadyBanditDodgesAPieThrownBeforeItAims()
    {
        // With every bandit ready to dodge, a pie thrown 0.2 s in, before the aim, misses and
        // scores nothing. The aim follows by 0.5 s.
        Start(seed: 1);
        CustomerInTheMiddle(1);
        DifficultyAdjustments.enemiesMaxNumber = 12;
        DifficultyAdjustments.banditReadyChance = 1;
        var lines = Run("wait 0.2", "S", "wait 0.3");
        Assert.Contains("anim Character(Clone): trigger dodge", lines);
        Assert.Contains("anim Pie(Clone): miss = true", lines);
        Assert.Equal(0, Find<ScoreController>("ScoreController").score);
        Assert.Contains("anim Character(Clone): trigger aim", Run("wait 0.3"));
    }

    [Fact]
    public void InvertedControlsSkipScrollAndShootWithTheOtherKeys()
    {
        Start();
        // Inverted, the arrows skip the intro together, D moves the row (door 4 to 5) while
        // RightArrow no longer does, and DownArrow throws the middle pie while S throws nothing.
        OptionsMenuScript.invertControls = true;
        Game.Load("Level1Intro");
        Assert.Contains("scene Level1", Run("wait 0.1", "LeftArrow DownArrow RightArrow", "wait 1.5"));
        Run("wait 2.5", "D", "wait 1");
        Assert.Equal(5, Door(0).doorNumber);
        Run("RightArrow", "wait 1");
        Assert.Equal(5, Door(0).doorNumber);
        Assert.Contains("sprite Pie(Clone)/PieSprite: pie " + Active + " at (0, 0)", Run("DownArrow"));
        Assert.DoesNotContain(Run("S"), l => l.StartsWith("sprite Pie(Clone)"));
    }

    [Fact]
    public void HittingAFriendEndsTheRoundWithTheRecordScratch()
    {
        Start();
        CustomerInTheMiddle(0);
        DifficultyAdjustments.friendsMaxNumber = 2;
        // Hitting a friend plays the record scratch and the game-over music instead of the splat
        // that ends a round lost to an outlaw.
        var lines = Run("wait 0.2", "S", "wait 1.5");
        Assert.Contains("anim Character(Clone): hit = true", lines);
        Assert.Contains("sound RecordScratch", lines);
        Assert.Contains("sound GameOverDixie", lines);
        Assert.DoesNotContain("sound SplatterSound", lines);
    }

    [Fact]
    public void PinkieIsFedEightPiesThenPays()
    {
        Start();
        // Character number 8 is left open here instead of 7. Eight S presses 0.05 s apart all land
        // within about half a second of her arrival.
        CustomerInTheMiddle(0, 1, 2, 3, 4, 5, 6, 8);
        var lines = Run("wait 0.1");
        for (int i = 0; i < 8; i++)
        {
            lines.AddRange(Run("S", "wait 0.05"));
        }
        lines.AddRange(Run("wait 3"));
        Assert.Contains("anim Character(Clone): trigger pinkieHit", lines);
        Assert.Contains("anim Character(Clone): trigger pinkiePay", lines);
        Assert.Contains("text ScoreController/Score: \"340\" " + Active, lines);
        Assert.True(ScrollController.counterPaid[4]);
    }

    [Fact]
    public void PinkieNotFedLeaves()
    {
        Start();
        CustomerInTheMiddle(0, 1, 2, 3, 4, 5, 6, 8);
        // Unfed for 2.5 s, she leaves, the door closes and the middle counter 5 (index 4) stays
        // unpaid.
        var lines = Run("wait 2.5");
        Assert.Contains("anim Character(Clone): trigger pinkieConfus", lines);
        Assert.Contains("anim Door(Clone)/DoorModel: open = false", lines);
        Assert.False(ScrollController.counterPaid[4]);
    }

    [Fact]
    public void AChangelingShowsItsTrueFormAndAims()
    {
        Start();
        // With enemy chance 1 and 11, 12, 13 and 15 taken, the outlaw changes form, shown by layer
        // 11 set to weight 1, and aims, all within 1.2 s.
        CustomerInTheMiddle(1, 11, 12, 13, 15);
        var lines = Run("wait 1.2");
        Assert.Contains("anim Character(Clone): layer 11 weight 1", lines);
        Assert.Contains("sound changelingTransformSound", lines);
        Assert.Contains("anim Character(Clone)/ChangelingTransformer: trigger transform", lines);
        Assert.Contains("anim Character(Clone): trigger aim", lines);
    }

    [Fact]
    public void TrixiesBarrierTakesThreeHitsBeforeSheCanBeHit()
    {
        Start();
        CustomerInTheMiddle(1, 11, 12, 13, 14);
        // Three pies 0.2 s apart hit and then break the barrier for 30 points. The fourth hits her
        // and adds 150, for 180.
        var lines = Run("wait 0.4", "S", "wait 0.2", "S", "wait 0.2", "S", "wait 0.2");
        Assert.Contains("anim Character(Clone)/Barrier: trigger hit", lines);
        Assert.Contains("anim Character(Clone)/Barrier: trigger destroyed", lines);
        Assert.Contains("sound trixieGlassShatter", lines);
        Assert.Equal(30, Find<ScoreController>("ScoreController").score);
        lines = Run("S", "wait 0.3");
        Assert.Contains("anim Character(Clone): trigger enemyHit", lines);
        Assert.Equal(180, Find<ScoreController>("ScoreController").score);
    }

    [Fact]
    public void TrixieNotStoppedZapsAndTheRoundEndsWithTheZap()
    {
        Start();
        CustomerInTheMiddle(1, 11, 12, 13, 14);
        // If nothing stops her for 5 s, she zaps, and the round ends with the zap and not the
        // splat.
        var lines = Run("wait 5");
        Assert.Contains("sound trixieZap", lines);
        Assert.Contains("sound zapSound", lines);
        Assert.True(Find<CameraScript>("Main Camera").zfs.activated);
        Assert.Contains("anim Main Camera/ZapSheriff: trigger zap", lines);
        Assert.Contains("stop dixiePlayer", lines);
        Assert.DoesNotContain("sound SplatterSound", lines);
    }

    [Fact]
    public void EscapePausesReturnToMenuRestoresTimeReturnSpeedsUpAndTheLabelShowsTheFrameRate()
    {
        Start();
        Level(1);
        // The label prints the frame rate to two places, here 60.00 after 0.6 s.
        Run("wait 0.6");
        Assert.Equal(new[] { "60.00FPS" }, Engine.labels);

        // Holding Return sets timeScale to 5, so one second of wait moves ScoreController.time on
        // by about 5; the range allows 0.1 either way.
        Run("hold Return");
        Assert.Equal(5, Time.timeScale);
        float before = ScoreController.time;
        Run("wait 1");
        Assert.InRange(ScoreController.time - before, 4.9f, 5.1f);
        Run("release Return");
        Assert.Equal(1, Time.timeScale);

        // While paused, S throws nothing. One more second goes back to the title with timeScale
        // back at 1 and the final score started.
        Assert.Contains("anim PauseMenu: trigger pause", Run("Escape"));
        Assert.DoesNotContain(Run("S"), l => l.StartsWith("sprite Pie(Clone)"));
        var lines = Run("wait 1");
        Assert.Contains("scene TitleScene", lines);
        Assert.Equal(1, Time.timeScale);
        Assert.Contains("anim Main Camera: trigger startFinalScore", lines);
    }

    /// <summary>
    /// Level 1 with every counter paid but the one given, no reopening doors, and pests that
    /// start one second after a door opens.
    /// </summary>
    static void LevelWithUnpaid(int unpaid)
    {
        Level(1, () =>
        {
            DifficultyAdjustments.doorReopenChance = 0;
            DifficultyAdjustments.paraspriteTimer = 1;
            DifficultyAdjustments.friendsMaxNumber = 2;
            DifficultyAdjustments.tickSpeed = 0.01f;
            // Twelve flags, one per counter, true for every index but unpaid: unpaid 7 leaves
            // index 7, counter 8, as the only one to pay.
            Find<PrePaidCounterScript>("PrePaidCounters").prePaidCounter = Enumerable.Range(0, 12).Select(i => i != unpaid).ToArray();
        });
        Customers(0);
    }

    [Fact]
    public void PestsStartOutOfViewTheirDoorComesInOpenAndAPieDrivesThemOff()
    {
        Start();
        LevelWithUnpaid(7);
        Door(0).StartEvent();
        // Three waits, 1.6 s in all, wake the owl with exactly one owl sound, and put the pests on
        // counter 8 (index 7), which the middle door does not show.
        var lines = Run("wait 1.2", "wait 0.2", "wait 0.2");
        Assert.Contains("anim Owl: awake = true", lines);
        Assert.Single(lines, "sound owl");
        Assert.True(Find<ScrollController>("ScrollController").counters[7].parasprite);
        Assert.Contains("image Counters/Counter8/ParaspriteIcon: paraImage " + Active, lines);

        // Two RightArrow presses take the middle door from 4 to 6, which brings door 7 in at the
        // right, already open with its pests.
        lines = Run("wait 2.5", "RightArrow", "wait 1", "RightArrow", "wait 1");
        Assert.Equal(7, Door(4.36f).doorNumber);
        Assert.Contains(lines, l => l.StartsWith("sprite Parasprites(Clone)/Parasprite1"));
        // D throws at the right-hand door and drives the pests off. The door closes, the owl
        // sleeps and the counter's pest flag clears.
        lines = Run("D", "wait 1.5");
        Assert.Contains("text ScoreController/Score: \"350\" " + Active, lines);
        Assert.Contains("anim Owl: awake = false", lines);
        Assert.Contains("anim Door(Clone)/DoorModel: open = false", lines);
        Assert.Contains("sprite Parasprites(Clone)/Parasprite1: hidden", lines);
        Assert.False(Find<ScrollController>("ScrollController").counters[7].parasprite);
    }

    [Fact]
    public void PestsNotDrivenOffInTimeEndTheRound()
    {
        Start();
        LevelWithUnpaid(7);
        Door(0).StartEvent();
        // Left alone for 11 s, the pests rise and end the round.
        var lines = Run("wait 11");
        Assert.Contains("sound purrSound", lines);
        Assert.Contains("anim Main Camera/ParaspritesRising: trigger rise", lines);
        Assert.Contains("sound flapSound", lines);
        Assert.Contains("sound GameOverDixie", lines);
        Assert.True(ScrollController.itsOver);
    }

    [Fact]
    public void PayingTheTwelfthCounterWinsTheLevelAndLoadsItsResults()
    {
        Start();
        LevelWithUnpaid(4);
        Door(0).StartEvent();
        // With only index 4 unpaid, paying counter 5 at the middle door 4 pays all twelve. The
        // door closes and the music is quietened before the win plays about a second later.
        var lines = Run("wait 2.9");
        Assert.Contains("anim Door(Clone)/DoorModel: open = false", lines);
        Assert.True(Find<AudioScript>("DixiePlayer").quieten);
        lines = Run("wait 1");
        Assert.Contains("sound WinMusic", lines);
        Assert.Contains("sound partySound", lines);
        Assert.Contains("anim Door(Clone)/DoorModel: open = true", lines);
        Assert.Contains("sprite Win: winObject " + Active + " at (0, 0)", lines);
        lines = Run("wait 7.5");
        Assert.Contains("anim StarTransition: trigger transition", lines);
        Assert.Contains("scene Level1Results", lines);
        // The 100 kept, and the results' bonus of one bag at x4 added at once.
        Assert.Equal(500, ScoreController.currentScore);
    }

    [Fact]
    public void ALostRoundDropsAStarAndRestartsWithTheScoreKeptAndTheLastLifeEndsTheGame()
    {
        Start();
        CustomerInTheMiddle(0);
        DifficultyAdjustments.friendsMaxNumber = 2;
        DifficultyAdjustments.doorReopenChance = 0;
        // The first friend pays within 4 s. No door reopens after that, so StartEvent brings the
        // next customer, and hitting that friend loses the round.
        Run("wait 4");
        Door(0).StartEvent();
        var lines = Run("wait 0.2", "S", "wait 3");
        Assert.Contains("anim Curtain: trigger fall", lines);
        // Lives still read 3 when the curtain falls. The star is lost a second later, when Star3
        // gets a Rigidbody2D and falls.
        Assert.Equal(3, LivesController.lives);
        lines = Run("wait 1");
        Assert.Contains(lines, l => l.StartsWith("sprite LivesController/StarParticle1:"));
        Assert.True(GameObject.Find("Star3").GetComponent<Rigidbody2D>() != null);
        lines = Run("wait 2");
        // The level restarts with the 100 points kept, and Star3 is no longer shown.
        Assert.Contains("scene Level1", lines);
        Assert.Contains("text ScoreController/Score: \"100\" " + Active, lines);
        Assert.DoesNotContain(lines, l => l.StartsWith("sprite LivesController/Star3:"));

        // With a single life left, losing the next round ends the game.
        LivesController.lives = 1;
        Run("wait 2.5");
        Customers(0);
        Door(0).StartEvent();
        lines = Run("wait 0.2", "S", "wait 5");
        Assert.Contains("scene GameOver", lines);
    }

    [Fact]
    public void TheScoreShowsEachGainForASecondAndTakesNoPointsAfter240Seconds()
    {
        Start();
        Level(1);
        var score = Find<ScoreController>("ScoreController");
        // 0.45 leaves closestTime at its starting 5, but 0.25 is taken. After that only a smaller
        // value replaces it, as 0.2 after 0.123 shows, and the text gives three places.
        score.UpdateTimeToDie(0.45f);
        Assert.Equal(5, score.closestTime, 3);
        score.UpdateTimeToDie(0.25f);
        Assert.Equal("Closest Victory: 0.250 seconds", score.timeToDieText.text);
        score.UpdateTimeToDie(0.123f);
        Assert.Equal("Closest Victory: 0.123 seconds", score.timeToDieText.text);
        score.UpdateTimeToDie(0.2f);
        Assert.Equal(0.123f, score.closestTime, 3);

        Customers(0);
        DifficultyAdjustments.friendsMaxNumber = 2;
        Door(0).StartEvent();
        var lines = Run("wait 2.9");
        // Each gain shows for about a second and then hides.
        Assert.Contains("text ScoreController/ScoreSum: \"+100\" " + Active, lines);
        Assert.Contains("text ScoreController/ScoreSum: hidden", Run("wait 1"));

        // Past 240 seconds a payment shows +0, and the score stays at 100.
        ScoreController.time = 241;
        Door(-4.36f).StartEvent();
        lines = Run("wait 3");
        Assert.Contains("text ScoreController/ScoreSum: \"+0\" " + Active, lines);
        Assert.Equal(100, score.score);
    }
}
