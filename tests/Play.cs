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

    protected static List<string> Run(params string[] commands) => commands.SelectMany(Game.Run).ToList();

    protected static T Find<T>(string name) where T : Component => GameObject.Find(name).GetComponent<T>();

    public void Dispose() => File.Delete(prefs);
}
