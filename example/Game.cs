using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Does the engine's part: builds each scene when it loads, runs the frames, takes the typed
/// commands and tells what changed on screen and in the speakers. Program and the tests share it.
/// </summary>
public static class Game
{
    public const float FrameTime = 1f / 60;

    static Dictionary<object, (string head, string value)> shown = new Dictionary<object, (string, string)>();
    static List<string> loaded = new List<string>();
    static bool listening;
    static bool justLoaded;

    public static bool Quit => Engine.quit;

    /// <summary>
    /// A new run of the program: PlayerPrefs read from prefsPath, TitleScene loaded.
    /// </summary>
    public static List<string> Start(string prefsPath, int? seed = null)
    {
        CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        Engine.Reset();
        PlayerPrefs.path = prefsPath;
        PlayerPrefs.Reload();
        if (seed.HasValue)
        {
            UnityEngine.Random.InitState(seed.Value);
        }
        if (!listening)
        {
            listening = true;
            SceneManager.sceneLoaded += (scene, mode) => Build(scene.name);
        }
        shown.Clear();
        SceneManager.LoadScene("TitleScene");
        return Frames(2);
    }

    /// <summary>
    /// Loads a scene as the game would, at the end of a frame: its objects are built and not yet
    /// started.
    /// </summary>
    public static List<string> Load(string scene)
    {
        SceneManager.LoadScene(scene);
        return Frames(1, false);
    }

    static void Build(string scene)
    {
        loaded.Add(scene);
        justLoaded = true;
        int level = scene.Length > 5 && char.IsDigit(scene[5]) ? scene[5] - '0' : 0;
        if (scene == "TitleScene")
        {
            Scenes.Title();
        }
        else if (scene == "Level" + level + "Intro")
        {
            Scenes.Intro(level);
        }
        else if (scene == "Level" + level)
        {
            Scenes.Level(level);
        }
        else if (scene == "Level" + level + "Results")
        {
            Scenes.Results(level);
        }
        else if (scene == "GameOver" || scene == "Ending")
        {
            Scenes.End(scene == "Ending");
        }
    }

    /// <summary>
    /// One command: key names pressed together for a frame, hold KEY, release KEY, type TEXT or
    /// wait SECONDS. Returns what changed.
    /// </summary>
    public static List<string> Run(string command)
    {
        string[] words = command.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0)
        {
            return Frames(1);
        }
        string rest = command.Trim().Substring(words[0].Length).Trim();
        switch (words[0])
        {
            case "wait":
                return float.TryParse(rest, out float seconds) ? Frames(Math.Max(1, (int)Math.Round(seconds / FrameTime))) : Unknown(command);
            case "type":
                Input.Type(rest);
                return Frames(1);
            case "hold":
            case "release":
                if (!Enum.TryParse(rest, out KeyCode key))
                {
                    return Unknown(command);
                }
                if (words[0] == "hold")
                {
                    Input.Hold(key);
                }
                else
                {
                    Input.Release(key);
                }
                return Frames(1);
        }
        var keys = new List<KeyCode>();
        foreach (string word in words)
        {
            if (!Enum.TryParse(word, out KeyCode k))
            {
                return Unknown(command);
            }
            keys.Add(k);
        }
        keys.ForEach(Input.Hold);
        Engine.Frame(FrameTime);
        keys.ForEach(Input.Release);
        return Frames(1);
    }

    static List<string> Unknown(string command) => new List<string> { "unknown command: " + command + " (keys: " + string.Join(" ", Enum.GetNames(typeof(KeyCode))) + ")" };

    /// <summary>
    /// Runs the frames; a scene that loaded at the end of the last one also gets its first frame,
    /// so that what is printed is what its scripts show once started.
    /// </summary>
    static List<string> Frames(int count, bool settle = true)
    {
        for (int i = 0; i < count && !Engine.quit; i++)
        {
            justLoaded = false;
            Engine.Frame(FrameTime);
        }
        if (settle && justLoaded && !Engine.quit)
        {
            Engine.Frame(FrameTime);
        }
        return Changes();
    }

    /// <summary>
    /// The scenes loaded, the sounds and animator changes reported, then every text, picture,
    /// label and music volume that differs from what was last printed.
    /// </summary>
    static List<string> Changes()
    {
        var lines = new List<string>();
        bool newScene = loaded.Count > 0;
        lines.AddRange(loaded.Select(s => "scene " + s));
        loaded.Clear();
        foreach ((Component who, string what) in Engine.events)
        {
            string line;
            if (who is AudioSource a)
            {
                line = (what == "play" ? "sound " : "stop ") + (a.clip != null ? a.clip.name : Path(a.gameObject)) + (a.volume <= 0 ? " (muted)" : "");
            }
            else
            {
                line = (who is Animator ? "anim " : what + " ") + Path(who.gameObject) + (who is Animator ? ": " + what : "");
            }
            if (!lines.Contains(line))
            {
                lines.Add(line);
            }
        }
        Engine.events.Clear();
        Dictionary<object, (string head, string value)> now = Visible();
        foreach (var entry in now)
        {
            if (!shown.TryGetValue(entry.Key, out var before) || before != entry.Value)
            {
                lines.Add(entry.Value.head + ": " + entry.Value.value);
            }
        }
        foreach (var entry in shown)
        {
            if (!now.ContainsKey(entry.Key) && !newScene)
            {
                lines.Add(entry.Value.head + ": hidden");
            }
        }
        shown = now;
        if (Engine.quit)
        {
            lines.Add("quit");
        }
        return lines;
    }

    static Dictionary<object, (string, string)> Visible()
    {
        var now = new Dictionary<object, (string, string)>();
        foreach (GameObject go in Engine.Objects.Where(o => o.activeInHierarchy))
        {
            string path = Path(go);
            string at = " at " + (Vector2)go.transform.position;
            if (go.GetComponent<TextMeshProUGUI>() is TextMeshProUGUI t && t.enabled)
            {
                now[t] = ("text " + path, "\"" + t.text + "\" " + t.color);
            }
            if (go.GetComponent<TMP_InputField>() is TMP_InputField input && input.enabled)
            {
                now[input] = ("input " + path, "\"" + input.text + "\"" + (input.isFocused ? " (typing)" : ""));
            }
            if (go.GetComponent<Image>() is Image i && i.enabled)
            {
                now[i] = ("image " + path, Name(i.sprite) + " " + i.color);
            }
            if (go.GetComponent<SpriteRenderer>() is SpriteRenderer s && s.enabled)
            {
                now[s] = ("sprite " + path, Name(s.sprite) + " " + s.color + at);
            }
            if (go.GetComponent<MeshRenderer>() is MeshRenderer m && m.enabled)
            {
                now[m] = ("mesh " + path, string.Join(" ", m.material.textures.Values.Select(Name)) + at);
            }
            if (go.GetComponent<AudioSource>() is AudioSource a && a.loop && a.isPlaying)
            {
                now[a] = ("music " + Name(a.clip), "volume " + Math.Max(0, a.volume).ToString("0.##"));
            }
        }
        for (int l = 0; l < Engine.labels.Count; l++)
        {
            now["label" + l] = ("label", Engine.labels[l]);
        }
        return now;
    }

    static string Name(UnityEngine.Object o) => o != null ? o.name : "none";

    public static string Path(GameObject go) => go.transform.parent == null ? go.name : Path(go.transform.parent.gameObject) + "/" + go.name;
}
