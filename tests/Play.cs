using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test is a new run of the program: the game's static fields as at a start, its own
/// PlayerPrefs file, the title loaded.
/// </summary>
public abstract class Play : IDisposable
{
    protected readonly string prefs = Path.GetTempFileName();

    protected List<string> Start(int seed = 1)
    {
        OptionsMenuScript.musicOn = OptionsMenuScript.sfxOn = true;
        OptionsMenuScript.invertControls = OptionsMenuScript.squidMode = false;
        MainMenuScript.startWithScores = false;
        ScoreController.currentScore = ScoreController.moneyBagsCount = ScoreController.outlawsCount = 0;
        ScoreController.currentClosestTime = 5;
        ScoreController.time = 0;
        LivesController.lives = 4;
        return Game.Start(prefs, seed);
    }

    /// <summary>
    /// The level's intro sets its difficulty; then the level loads, takes the test's steering
    /// before its first frame, and scrolls in by itself.
    /// </summary>
    protected static List<string> Level(int level, Action steer = null)
    {
        Game.Load("Level" + level + "Intro");
        Run("wait 0.1");
        var lines = Game.Load("Level" + level);
        steer?.Invoke();
        lines.AddRange(Run("wait 2.5"));
        return lines;
    }

    /// <summary>
    /// The door standing at x, 0 for the middle one.
    /// </summary>
    protected static DoorParentScript Door(float x) => GameObject.FindGameObjectsWithTag("Scrolling").Select(g => g.GetComponent<DoorParentScript>()).First(d => d != null && Math.Abs(d.transform.position.x - x) < 0.1f);

    /// <summary>
    /// Doors from now on send an outlaw with this chance; character numbers listed are taken.
    /// </summary>
    protected static void Customers(float enemyChance, params int[] taken)
    {
        Find<ScrollController>("ScrollController").doorPrefab.GetComponent<DoorParentScript>().percentChanceOfEnemy = enemyChance;
        foreach (GameObject g in GameObject.FindGameObjectsWithTag("Scrolling"))
        {
            if (g.GetComponent<DoorParentScript>() is DoorParentScript d)
            {
                d.percentChanceOfEnemy = enemyChance;
            }
        }
        ScrollController.usedNumbers.AddRange(taken);
    }

    protected static List<string> Run(params string[] commands) => commands.SelectMany(Game.Run).ToList();

    protected static T Find<T>(string name) where T : Component => GameObject.Find(name).GetComponent<T>();

    public void Dispose() => File.Delete(prefs);
}
