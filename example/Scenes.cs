/*
 * Builds the title screen and holds the small factories that the level builders share. Add makes
 * one new GameObject per component, and the other helpers set text, pictures, sprites or audio on
 * it. Prefabs pass through Engine.Prefab, and Fill gives a script blank assets before its fields
 * are read. Title wires the menu screens to each other and to the main menu, which is created
 * last.
 */
using System;
using System.Reflection;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builds each scene's objects in code, as the engine would load them from the scene file. Art,
/// sounds and animations are blank placeholders named after the field they fill.
/// </summary>
public static partial class Scenes
{
    /// <summary>
    /// These are the colors for a highlighted option and for dimmed text, shared by the title and
    /// level builders.
    /// </summary>
    static readonly Color32 Highlight = new Color32(255, 220, 90, 255);
    static readonly Color32 Dim = new Color32(150, 150, 150, 255);

    /// <summary>
    /// Creates a named object at (x, y, 0), optionally under a parent. Position is assigned after
    /// SetParent, so the coordinates given are the ones the object ends with, as with Star1 at (-7,
    /// 4).
    /// </summary>
    static GameObject Make(string name, GameObject parent = null, float x = 0, float y = 0)
    {
        var go = new GameObject(name);
        if (parent != null)
        {
            go.transform.SetParent(parent.transform);
        }
        go.transform.position = new Vector3(x, y, 0);
        return go;
    }

    /// <summary>
    /// Every builder goes through this helper, so each component lives on its own object and prints
    /// under its own path.
    /// </summary>
    static T Add<T>(string name, GameObject parent = null, float x = 0, float y = 0) where T : Component => Make(name, parent, x, y).AddComponent<T>();

    static TextMeshProUGUI Text(string name, string text, GameObject parent = null)
    {
        var t = Add<TextMeshProUGUI>(name, parent);
        t.text = text;
        return t;
    }

    static Image Picture(string name, Sprite sprite, GameObject parent = null)
    {
        var i = Add<Image>(name, parent);
        i.sprite = sprite;
        return i;
    }

    static SpriteRenderer Sprite(string name, string sprite, GameObject parent = null, float x = 0, float y = 0)
    {
        var s = Add<SpriteRenderer>(name, parent, x, y);
        // Every call makes a new Sprite named by the string, so two renderers never share a Sprite
        // object even when the names match.
        s.sprite = new Sprite { name = sprite };
        return s;
    }

    /// <summary>
    /// Deactivates the component's whole object together with its children, which Game.Visible then
    /// skips through activeInHierarchy.
    /// </summary>
    static GameObject Inactive(Component c)
    {
        c.gameObject.SetActive(false);
        return c.gameObject;
    }

    static AudioSource Music(string name, AudioClip clip, bool playOnAwake = true, GameObject parent = null)
    {
        var a = Add<AudioSource>(name, parent);
        // A null clip becomes a fresh clip named after the object, so GameOverMusic gets a clip
        // called GameOverMusic. Every source made here loops unless a caller turns looping off.
        a.clip = clip ?? new AudioClip { name = name };
        a.loop = true;
        a.playOnAwake = playOnAwake;
        return a;
    }

    /// <summary>
    /// A sound effect prefab: plays on awake, muted by SoundEffectScript when effects are off,
    /// gone after two seconds.
    /// </summary>
    static GameObject Sound(string name)
    {
        var a = Add<AudioSource>(name);
        a.clip = new AudioClip { name = name };
        a.playOnAwake = true;
        a.gameObject.AddComponent<SoundEffectScript>();
        a.gameObject.AddComponent<SelfDestruct>().deathTimer = 2;
        return Engine.Prefab(a.gameObject);
    }

    /// <summary>
    /// A short-lived picture prefab, such as a hat or a splat.
    /// </summary>
    static GameObject Prop(string name, float life = 1)
    {
        SpriteRenderer s = Sprite(name, name);
        s.gameObject.AddComponent<SelfDestruct>().deathTimer = life;
        return Engine.Prefab(s.gameObject);
    }

    /// <summary>
    /// Gives every empty Sprite, AudioClip and Texture2D field of a script a blank placeholder
    /// named after the field.
    /// </summary>
    static T Fill<T>(T script) where T : Component
    {
        // Only public instance fields of T, the static type given, are scanned, and a field
        // already set is left alone. Assignments made before Fill survive, and those made after it
        // replace the placeholder. Each placeholder comes from the field type's parameterless
        // constructor, so a Sprite field musicSprite gets a Sprite named musicSprite.
        foreach (FieldInfo f in typeof(T).GetFields(BindingFlags.Instance | BindingFlags.Public))
        {
            if (f.GetValue(script) == null && (f.FieldType == typeof(Sprite) || f.FieldType == typeof(AudioClip) || f.FieldType == typeof(Texture2D)))
            {
                var placeholder = (UnityEngine.Object)Activator.CreateInstance(f.FieldType);
                placeholder.name = f.Name;
                f.SetValue(script, placeholder);
            }
        }
        return script;
    }

    public static void Title()
    {
        var cameraAnim = Add<Animator>("Main Camera");
        var starTrans = Add<Animator>("StarTransition");
        GameObject canvas = Make("Canvas");
        GameObject soundClick = Sound("soundClick");
        GameObject soundMove = Sound("soundMove");

        // Options is made first so that its Start reads the saved settings before the music
        // starts, and the screens before the main menu so that their Update runs first: the
        // confirm that opens Options is then not also read by it.
        var os = Fill(Add<OptionsMenuScript>("Options"));
        GameObject options = os.gameObject;
        // These Picture calls read the sprite fields only after Fill has filled them, so the
        // buttons show placeholders such as musicSprite instead of none.
        os.music = Picture("MusicButton", os.musicSprite, options);
        os.sound = Picture("SfxButton", os.sfxSprite, options);
        os.returnButton = Picture("OptionsReturn", os.returnSprite, options);
        os.musicText = Text("MusicText", "Music", options);
        os.sfxText = Text("SfxText", "Sound effects", options);
        os.controlsText = Text("ControlsText", "Inverted controls", options);
        os.highlightedColor = Highlight;
        os.normalColor = Color.white;
        var controls = Fill(Add<buttonSwitchScript>("ControlsPicture", options));
        controls.gameObject.AddComponent<Image>().sprite = controls.normal;
        os.controlsAnim = controls.gameObject.AddComponent<Animator>();
        os.squid = Inactive(Sprite("Squid", "squid", options));

        // The title music's clip is named normal; FinalScoreScript later gets this same clip
        // object as its normal clip.
        AudioSource titleMusic = Music("TitleMusic", new AudioClip { name = "normal" });
        var menuMusic = titleMusic.gameObject.AddComponent<AudioScript>();
        var musicScript = titleMusic.gameObject.AddComponent<MusicScript>();
        os.musicScript = musicScript;

        var inS = Fill(Add<InstructionsMenuScript>("Instructions"));
        GameObject instructions = inS.gameObject;
        inS.pageNumber = Text("PageNumber", "1/3", instructions);
        inS.leftArrow = Picture("LeftArrow", inS.left, instructions);
        inS.rightArrow = Picture("RightArrow", inS.right, instructions);
        inS.returnButton = Picture("InstructionsReturn", inS.returnSprite, instructions);
        inS.pg1 = Text("Page1", "Customers come to the doors: friends pay, outlaws draw.", instructions).gameObject;
        inS.pg2 = Inactive(Text("Page2", "Throw a pie at an outlaw before the outlaw throws one at you.", instructions));
        inS.pg3 = Inactive(Text("Page3", "Get paid at all twelve counters to win the level.", instructions));

        var hs = Add<HiscoresScript>("Hiscores");
        hs.scores = new TextMeshProUGUI[6];
        hs.names = new TextMeshProUGUI[6];
        for (int i = 0; i < 6; i++)
        {
            hs.names[i] = Text("Name" + (i + 1), "", hs.gameObject);
            hs.scores[i] = Text("Score" + (i + 1), "", hs.gameObject);
        }

        var fss = Fill(Add<FinalScoreScript>("FinalScore", canvas));
        // Fill has already given aaa and normal placeholders; these assignments replace them, and
        // normal becomes the title music's clip.
        fss.aaa = new AudioClip { name = "aaa" };
        fss.normal = titleMusic.clip;
        fss.canvas = canvas;
        fss.finalScoreNumber = Text("FinalScoreNumber", "0", fss.gameObject);
        fss.newHighScoreObject = Make("NewHighScore", fss.gameObject);
        fss.inputField = Add<TMP_InputField>("NameInput", fss.newHighScoreObject);
        // The prompt text is a child of the input field, so it prints under the field's path.
        fss.deParentThis = Text("NewHighScoreText", "New hiscore! Type your name and press Return", fss.inputField.gameObject).gameObject;
        fss.ps = Add<ParticleSystem>("Confetti", fss.gameObject);
        fss.partySound = Sound("partySound");

        Text("About", "A small arcade game of doors, customers and pies.");

        // The six buttons keep the order Start, Instructions, Options, Hiscores, About, Exit in
        // both s1 to s6 and t1 to t6, each pair sharing one button sprite.
        var mms = Add<MainMenuScript>("MainMenu");
        string[] buttons = { "Start", "Instructions", "Options", "Hiscores", "About", "Exit" };
        var pictures = new Image[6];
        var texts = new TextMeshProUGUI[6];
        var button = new Sprite { name = "button" };
        for (int i = 0; i < 6; i++)
        {
            pictures[i] = Picture(buttons[i] + "Button", button, mms.gameObject);
            texts[i] = Text(buttons[i] + "Text", buttons[i], mms.gameObject);
        }
        (mms.s1, mms.s2, mms.s3, mms.s4, mms.s5, mms.s6) = (pictures[0], pictures[1], pictures[2], pictures[3], pictures[4], pictures[5]);
        (mms.t1, mms.t2, mms.t3, mms.t4, mms.t5, mms.t6) = (texts[0], texts[1], texts[2], texts[3], texts[4], texts[5]);
        mms.textActiveColor = Color.white;
        mms.textInactiveColor = Dim;
        mms.textDisabledColor = new Color32(80, 80, 80, 255);
        mms.horseshoes = Sprite("Horseshoes", "horseshoes", mms.gameObject, -3, 1).gameObject;
        mms.cheatSprites = new SpriteRenderer[5];
        // Five cheat pies spread across x = -2 to 2 at y = 3, all disabled so none of them print
        // at first.
        for (int i = 0; i < 5; i++)
        {
            mms.cheatSprites[i] = Sprite("CheatPie" + (i + 1), "cheatSprites", mms.gameObject, -2 + i, 3);
            mms.cheatSprites[i].enabled = false;
        }
        mms.splort = Sound("splort");
        mms.soundClick = soundClick;
        mms.soundMove = soundMove;
        mms.cameraAnim = cameraAnim;
        mms.starTrans = starTrans;
        mms.menuMusic = menuMusic;
        mms.fss = fss;
        mms.os = os;
        mms.inS = inS;
        mms.hs = hs;
        // Each screen gets a reference back to the main menu, and the final score screen also gets
        // the hiscore table.
        os.mms = inS.mms = hs.mms = fss.mms = mms;
        fss.hs = hs;
    }
}
