/*
 * Builds the objects of the Intro, Level, Results, GameOver and Ending scenes, which Game.Build
 * calls by scene name with the level number taken from the name's sixth character. Each builder
 * creates GameObjects through the helpers in the other part of Scenes, adds the game's scripts and
 * wires their fields to one another. Objects that scripts create later at run time are assembled
 * first, then passed to Engine.Prefab, and the result is stored in the field that will spawn them.
 * Order matters where one object's Start must see another's state, and Level also places the first
 * three frames and doors itself.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
    /// <summary>
    /// The three stars of the lives left, each with its shadow.
    /// </summary>
    static GameObject[] Stars(GameObject parent)
    {
        // Six slots with star and shadow alternating: even indices hold stars and odd indices hold
        // their shadows, the order the callers' tuple assignments rely on.
        var stars = new GameObject[6];
        for (int i = 0; i < 3; i++)
        {
            // Stars sit one unit apart from x = -7, so i = 2 puts Star3 at (-5, 4); each shadow
            // sits a tenth lower, at y = 3.9.
            stars[2 * i] = Sprite("Star" + (i + 1), "star", parent, -7 + i, 4).gameObject;
            stars[2 * i + 1] = Sprite("Star" + (i + 1) + "Shadow", "starShadow", parent, -7 + i, 3.9f).gameObject;
        }
        return stars;
    }

    /// <summary>
    /// Puts the three star pairs under a FixStars object rather than a LivesController; the intro
    /// and results builders use this form.
    /// </summary>
    static void FixStars(GameObject parent)
    {
        var fix = Add<FixStars>("FixStars", parent);
        // Parenting under fix makes every star path print as FixStars/Star1 and so on.
        GameObject[] s = Stars(fix.gameObject);
        (fix.star1, fix.starShadow1, fix.star2, fix.starShadow2, fix.star3, fix.starShadow3) = (s[0], s[1], s[2], s[3], s[4], s[5]);
    }

    /// <summary>
    /// Builds an intro screen: a LevelStarter aimed at the level scene, looping intro music and a
    /// curtain animator, the title and instruction texts, and the star row.
    /// </summary>
    public static void Intro(int level)
    {
        // Only the first level's intro gets the NewGame object with SetLivesTo4; intros of levels
        // 2 and up have none.
        if (level == 1)
        {
            Make("NewGame").AddComponent<SetLivesTo4>();
        }
        var starter = Add<LevelStarter>("LevelStarter");
        starter.level = level;
        // For level 2 this is "Level2", the name Game.Build maps back to Scenes.Level(2).
        starter.newScene = "Level" + level;
        // Music is passed a null clip, so it creates a fresh clip named IntroMusic. The source
        // loops and plays on awake, and the MusicScript sits on that same object.
        starter.music = Music("IntroMusic", null).gameObject.AddComponent<MusicScript>();
        starter.curtain = Add<Animator>("Curtain");
        Text("LevelTitle", "Level " + level);
        Text("Instruction", "A, S and D throw pies; press all three together to skip");
        FixStars(null);
    }

    /// <summary>
    /// Builds a door sound prefab in the same way as Sound, but with a DoorOpenSoundScript whose
    /// three clips can be told apart by name.
    /// </summary>
    static GameObject DoorSound(string name)
    {
        var a = Add<AudioSource>(name);
        // Fill gives the script's empty fields placeholders named after the fields; the next line
        // renames c1 to c3 after the prefab, for example openDoorSound1, so the open and close
        // prefabs carry different names.
        var d = Fill(a.gameObject.AddComponent<DoorOpenSoundScript>());
        (d.c1.name, d.c2.name, d.c3.name) = (name + "1", name + "2", name + "3");
        a.gameObject.AddComponent<SoundEffectScript>();
        a.gameObject.AddComponent<SelfDestruct>().deathTimer = 2;
        return Engine.Prefab(a.gameObject);
    }

    /// <summary>
    /// One pan prefab is made per level and shared: Level hands the same object to the pie, the
    /// character prefab and the camera.
    /// </summary>
    static GameObject Pan()
    {
        var pan = Add<PanScript>("Pan");
        pan.gameObject.AddComponent<Rigidbody>();
        pan.gameObject.AddComponent<MeshRenderer>();
        return Engine.Prefab(pan.gameObject);
    }

    /// <summary>
    /// Tags an object Scrolling and gives it a ScrollScript. It returns the same object so calls
    /// can be chained, as in Scrolling(Make("Frame")).
    /// </summary>
    static GameObject Scrolling(GameObject go)
    {
        go.tag = "Scrolling";
        go.AddComponent<ScrollScript>();
        return go;
    }

    /// <summary>
    /// Builds the customer prefab that each door holds. Hats, props, attacks and sounds are built
    /// unparented and stored as prefabs, while the origins, Trix magic, facade, animators and
    /// sparkles are children of the character.
    /// </summary>
    static GameObject Character(GameObject pan, GameObject moneyBag)
    {
        var c = Fill(Add<CharacterScript>("Character"));
        GameObject ch = c.gameObject;
        ch.tag = "Character";
        c.a = ch.AddComponent<Animator>();
        c.sr = ch.AddComponent<SpriteRenderer>();
        c.sr.sprite = new Sprite { name = "character" };
        // This is a 2 by 3 trigger box; as a trigger it reports overlaps instead of acting as a
        // solid collider.
        var box = ch.AddComponent<BoxCollider2D>();
        box.isTrigger = true;
        box.size = new Vector2(2, 3);
        // These are empty children whose transforms are handed to the script as origins. They are
        // placed at (0.281, -2) and (0, -0.7) while the character still sits at the world origin.
        c.moneyBagOrigin = Make("MoneyBagOrigin", ch, 0.281f, -2).transform;
        c.panOrigin = Make("PanOrigin", ch, 0, -0.7f).transform;
        c.pan = pan;
        c.moneyBag = moneyBag;
        c.banditHat = Prop("banditHat");
        c.trixHat = Prop("trixHat");
        c.trixMagic = Inactive(Sprite("TrixMagic", "trixMagic", ch));
        c.expl = Prop("expl", 0.5f);
        c.pieAttackOrigin = Make("PieAttackOrigin", ch, 0, 0.5f);
        var attack = Sprite("PieAttack", "pieAttack");
        attack.gameObject.AddComponent<PieAttackScript>();
        c.pieAttack = Engine.Prefab(attack.gameObject);
        c.shatterParticles = Prop("shatterParticles");
        c.changelingFacade = Sprite("ChangelingFacade", "changelingFacade", ch);
        // Alpha 0 keeps the facade invisible while it is still enabled, so the printout lists it
        // with a zero-alpha color rather than as hidden.
        c.changelingFacade.color = new Color32(0, 0, 0, 0);
        c.changelingTransformer = Add<Animator>("ChangelingTransformer", ch);
        c.barrierAnim = Add<Animator>("Barrier", ch);
        var zap = Sprite("Zap", "zapParent");
        zap.gameObject.AddComponent<ZapAttackScript>();
        c.zapParent = Engine.Prefab(zap.gameObject);
        c.trixPS = Add<ParticleSystem>("TrixieSparkles", ch);
        c.changelingTransformSound = Sound("changelingTransformSound");
        c.trixieHorn = Sound("trixieHorn");
        c.trixieGlassHit = Sound("trixieGlassHit");
        c.trixieGlassShatter = Sound("trixieGlassShatter");
        c.trixieZap = Sound("trixieZap");
        c.splortSound = Sound("splortSound");
        c.changelingSprites = new[] { new Sprite { name = "changelingSprites[0]" }, new Sprite { name = "changelingSprites[1]" } };
        // This source neither loops nor plays on awake. Game.Visible lists only looping, playing
        // sources as music, so it can appear only as a sound event.
        Music("OnTheHouse", null, false, ch).loop = false;
        return Engine.Prefab(ch);
    }

    /// <summary>
    /// Builds the scrolling money bag prefab with a 2D body, a 0.4 by 0.4 collider and two coin
    /// props.
    /// </summary>
    static GameObject MoneyBag()
    {
        var bag = Fill(Add<MoneyBagScript>("MoneyBag"));
        GameObject go = Scrolling(bag.gameObject);
        go.AddComponent<SpriteRenderer>().sprite = new Sprite { name = "moneyBag" };
        go.AddComponent<Rigidbody2D>();
        go.AddComponent<BoxCollider2D>().size = new Vector2(0.4f, 0.4f);
        // Each name yields a coin prop with its own Rigidbody and CoinScript; the name decides
        // which field of the bag receives it.
        foreach (string name in new[] { "bits", "mufin" })
        {
            GameObject bit = Prop(name);
            bit.AddComponent<Rigidbody>();
            bit.AddComponent<CoinScript>();
            if (name == "bits")
            {
                bag.bits = bit;
            }
            else
            {
                bag.mufin = bit;
            }
        }
        bag.kaching = Sound("kaching");
        return Engine.Prefab(go);
    }

    /// <summary>
    /// Builds the scrolling group of three parasprites. Each one has a body sprite, a face sprite,
    /// hover and wing animators, and the same three-color palette.
    /// </summary>
    static GameObject Parasprites()
    {
        var haver = Add<ParaspriteHaverScript>("Parasprites");
        GameObject go = Scrolling(haver.gameObject);
        haver.parasprites = new ParaspriteScript[3];
        for (int i = 0; i < 3; i++)
        {
            // The children are spaced 0.3 apart, at x = 0, 0.3 and 0.6.
            var p = Add<ParaspriteScript>("Parasprite" + (i + 1), go, i * 0.3f, 0);
            p.hoverAnim = p.gameObject.AddComponent<Animator>();
            p.paraspriteBody = p.gameObject.AddComponent<SpriteRenderer>();
            p.paraspriteBody.sprite = new Sprite { name = "paraspriteBody" };
            p.wingAnim = Add<Animator>("Wings", p.gameObject);
            p.paraspriteFace = Sprite("Face", "paraspriteFace", p.gameObject);
            p.colors = new Color32[] { new Color32(255, 120, 200, 255), new Color32(120, 200, 255, 255), new Color32(200, 255, 120, 255) };
            haver.parasprites[i] = p;
        }
        // The trigger sits on its own child at (0.281, 0.2), measures 2 by 2.5, and is handed over
        // as colliderObject instead of living on the group itself.
        var box = Add<BoxCollider2D>("ParaspriteCollider", go, 0.281f, 0.2f);
        box.isTrigger = true;
        box.size = new Vector2(2, 2.5f);
        haver.colliderObject = box.gameObject;
        return Engine.Prefab(go);
    }

    /// <summary>
    /// Builds a row of three splat sprites under the parent. splatSpeeds starts as three zero
    /// vectors, and speedMult is set to 3.
    /// </summary>
    static SplatFrontScript SplatFront(string name, GameObject parent)
    {
        var sfs = Add<SplatFrontScript>(name, parent);
        sfs.splats = new GameObject[3];
        sfs.splatSpeeds = new Vector3[3];
        for (int i = 0; i < 3; i++)
        {
            // Splat i sits at x = i - 1 and y = 0.5 i, which gives (-1, 0), (0, 0.5) and (1, 1).
            sfs.splats[i] = Sprite("Splat" + (i + 1), "splats", sfs.gameObject, i - 1, 0.5f * i).gameObject;
        }
        sfs.speedMult = 3;
        return sfs;
    }

    /// <summary>
    /// Builds one playable level. It creates counters, scoring, lives, shooting, the camera, and
    /// the scroll controller with its frame, door, bag, Sassa and parasprite prefabs. It also
    /// creates the music, the pause menu, the clock, and the first three frames and doors on
    /// screen. The level number only names the results scene that comes next.
    /// </summary>
    public static void Level(int level)
    {
        // Started before the ScrollController, so that it reads this level's paid counters.
        Add<PrePaidCounterScript>("PrePaidCounters").prePaidCounter = new bool[12];
        // The pan is created before the pie and the character so that the same pan object reaches
        // the pie, the character prefab and the camera.
        GameObject pan = Pan();

        var score = Add<ScoreController>("ScoreController");
        score.scoreText = Text("Score", "0", score.gameObject);
        score.scoreSumText = Text("ScoreSum", "", score.gameObject);
        score.timeToDieText = Text("ClosestVictory", "", score.gameObject);

        var lives = Add<LivesController>("LivesController");
        GameObject[] s = Stars(lives.gameObject);
        (lives.star1, lives.star1Shadow, lives.star2, lives.star2Shadow, lives.star3, lives.star3Shadow) = (s[0], s[1], s[2], s[3], s[4], s[5]);
        // Three particle sprites with UIparticle are parented under the LivesController, beside
        // its stars.
        lives.stupidParticles = new GameObject[3];
        for (int i = 0; i < 3; i++)
        {
            lives.stupidParticles[i] = Sprite("StarParticle" + (i + 1), "stupidParticles", lives.gameObject).gameObject;
            lives.stupidParticles[i].AddComponent<UIparticle>();
        }
        lives.curtainAnim = Add<Animator>("Curtain");
        lives.starTrans = Add<Animator>("StarTransition");
        // For level 2 this names Level2Results, which Game.Build sends to Scenes.Results(2).
        lives.nextLevel = "Level" + level + "Results";

        var shoot = Add<ShootController>("ShootController");
        var pie = Fill(Add<PieScript>("Pie"));
        pie.a = pie.gameObject.AddComponent<Animator>();
        Sprite("PieSprite", "pie", pie.gameObject);
        pie.pan = pan;
        pie.splaticles = Prop("splaticles", 0.5f);
        pie.splatSound1 = Sound("splatSound1");
        pie.splatSound2 = Sound("splatSound2");
        // The pie is built as an ordinary object and then passed through Engine.Prefab;
        // ShootController receives the result in its pie field.
        shoot.pie = Engine.Prefab(pie.gameObject);

        // The owl sits at (6, 3). Its animator's two states cycle on the awake parameter, and
        // entering the awake state sets the OwlScript's play flag.
        var owl = Add<Animator>("Owl", null, 6, 3);
        var hoot = owl.gameObject.AddComponent<OwlScript>();
        owl.states = new[]
        {
            new AnimatorState { name = "asleep", when = "awake", next = "awake" },
            new AnimatorState { name = "awake", when = "!awake", next = "asleep", enter = () => hoot.play = true },
        };
        // This AudioSource with the owl clip is given to the camera script as cam.owl.
        AudioSource owlSound = owl.gameObject.AddComponent<AudioSource>();
        owlSound.clip = new AudioClip { name = "owl" };

        // The camera starts at z = -10, with target positions one unit down, one unit up and two
        // units up. The splats, sheriffs, zap and parasprite animator hang under it.
        var cam = Fill(Add<CameraScript>("Main Camera", null, 0, 0));
        cam.transform.position = new Vector3(0, 0, -10);
        cam.newPos = new Vector3(0, -1, -10);
        cam.zappedPos = new Vector3(0, 1, -10);
        cam.paraspritePos = new Vector3(0, 2, -10);
        cam.splatterObj = Sprite("Splatter", "splatterObj", cam.gameObject).gameObject;
        cam.splatterSheriff = Sprite("Sheriff", "sheriff", cam.gameObject, 0, -3);
        cam.sfs = SplatFront("SplatFront", cam.gameObject);
        cam.piePanOrigin = Make("PiePanOrigin", cam.gameObject, 0, -2).transform;
        cam.piePan = pan;
        cam.smashSound = Sound("smashSound");
        cam.zapObj = Sprite("ZapSheriff", "zapObj", cam.gameObject).gameObject;
        cam.zapSheriff = cam.zapObj.AddComponent<Animator>();
        cam.zfs = SplatFront("ZapFront", cam.gameObject);
        cam.zapSound = Sound("zapSound");
        cam.PSanim = Add<Animator>("ParaspritesRising", cam.gameObject);
        cam.flapSound = Sound("flapSound");
        cam.purrSound = Sound("purrSound");
        cam.owl = owlSound;

        // Twelve counters, numbered 1 to 12, go in one Counters row. Each tick animator moves from
        // tickOFF to a tick of length 2 when ready is set, at a speed taken from speedMult.
        var counters = new CounterScript[12];
        GameObject row = Make("Counters");
        for (int i = 0; i < 12; i++)
        {
            var c = Fill(Add<CounterScript>("Counter" + (i + 1), row));
            c.number = i + 1;
            c.t = c.gameObject.AddComponent<TextMeshProUGUI>();
            c.t.text = (i + 1).ToString();
            c.active = Color.white;
            c.inactive = Dim;
            c.tickAnim = Add<Animator>("Tick", c.gameObject);
            c.tickAnim.states = new[]
            {
                new AnimatorState { name = "tickOFF", when = "ready", next = "tick" },
                new AnimatorState { name = "tick", length = 2, next = "tickOFF", speedParameter = "speedMult" },
            };
            c.readyAnim = Add<Animator>("Ready", c.gameObject);
            c.kachingAnim = Add<Animator>("Kaching", c.gameObject);
            // Both icons use horseshoeSprite, which Fill has just given a placeholder if the field
            // was empty; Icon2 starts fully transparent.
            c.sr1 = Picture("Icon1", c.horseshoeSprite, c.gameObject);
            c.sr2 = Picture("Icon2", c.horseshoeSprite, c.gameObject);
            c.sr2.color = new Color32(255, 255, 255, 0);
            c.paraImage = Picture("ParaspriteIcon", new Sprite { name = "paraImage" }, c.gameObject);
            // The icon is disabled, so Game.Visible skips it until something enables it.
            c.paraImage.enabled = false;
            counters[i] = c;
        }

        var sc = Add<ScrollController>("ScrollController");
        sc.counters = counters;
        sc.owl = owl;
        sc.doorTextures = new Texture2D[12];
        for (int i = 0; i < 12; i++)
        {
            // Each door texture is a separate object named after its slot, such as
            // doorTextures[3].
            sc.doorTextures[i] = new Texture2D { name = "doorTextures[" + i + "]" };
        }
        sc.framePrefab = Engine.Prefab(Scrolling(Make("Frame")));
        var door = Add<DoorParentScript>("Door");
        Scrolling(door.gameObject);
        door.childDoor = Make("DoorModel", door.gameObject);
        door.childDoor.AddComponent<DoorScript>();
        door.childDoor.AddComponent<Animator>();
        door.childDoor.AddComponent<SkinnedMeshRenderer>();
        // The counter top is a 3 by 1 box child at (0.281, -5) and is not a trigger.
        Add<BoxCollider2D>("CounterTop", door.gameObject, 0.281f, -5).size = new Vector2(3, 1);
        // The bag prefab is made before the character so that the character prefab and the scroll
        // controller hold the same bag object.
        sc.moneyBag = MoneyBag();
        door.character = Character(pan, sc.moneyBag);
        door.openDoorSound = DoorSound("openDoorSound");
        door.closeDoorSound = DoorSound("closeDoorSound");
        sc.doorPrefab = Engine.Prefab(door.gameObject);
        GameObject sassa = Scrolling(Make("Sassa"));
        Sprite("Shine", "sassaObject", sassa).gameObject.AddComponent<Animator>();
        sc.sassaObject = Engine.Prefab(sassa);
        sc.paraspriteHaver = Parasprites();
        // Only the Dixie player plays on awake. The win, game over, record scratch and splatter
        // sources are built with playOnAwake false.
        sc.dixiePlayer = Music("DixiePlayer", new AudioClip { name = "dixiePlayer" });
        sc.dixiePlayer.gameObject.AddComponent<AudioScript>();
        sc.winMusic = Music("WinMusic", null, false);
        sc.gameOverDixie = Music("GameOverDixie", null, false);
        sc.recordScratch = Music("RecordScratch", null, false);
        sc.splatterSound = Music("SplatterSound", null, false);
        // Turning looping off keeps these two sources out of the music lines that Game.Visible
        // prints; each also gets a SoundEffectScript.
        foreach (AudioSource a in new[] { sc.recordScratch, sc.splatterSound })
        {
            a.loop = false;
            a.gameObject.AddComponent<SoundEffectScript>();
        }
        sc.partySound = Sound("partySound");
        sc.winObject = Inactive(Sprite("Win", "winObject"));

        // The first three frames and doors are laid out by hand at x = -4.36, 0 and 4.36. Door i
        // gets number, texture slot and screen position i, so only slots 0 to 2 are used here.
        for (int i = 0; i < 3; i++)
        {
            GameObject.Instantiate(sc.framePrefab, new Vector3((i - 1) * 4.36f, 0, 0), Quaternion.identity);
            var d = GameObject.Instantiate(sc.doorPrefab, new Vector3((i - 1) * 4.36f, 0, 0), Quaternion.identity).GetComponent<DoorParentScript>();
            d.doorNumber = i;
            d.texToChange = sc.doorTextures[i];
            d.screenPosition = i;
        }

        var pause = Add<PauseScript>("PauseMenu");
        pause.a = pause.gameObject.AddComponent<Animator>();
        var back = pause.gameObject.AddComponent<ReturnToMenu>();
        // Pausing moves from playing to paused, which sets shoot.paused on entry. After a length
        // of 1 it moves on to return, which sets ReturnToMenu.returnNow.
        pause.a.states = new[]
        {
            new AnimatorState { name = "playing", when = "pause", next = "paused" },
            new AnimatorState { name = "paused", length = 1, next = "return", enter = () => shoot.paused = true },
            new AnimatorState { name = "return", enter = () => back.returnNow = true },
        };
        Make("FPSCounter").AddComponent<FPSCounter>();
        Make("SpeedUp").AddComponent<SpeedUpScript>();
        // The clock and both of its hands share the position (6, 1), and timerSpeed is 6.
        var clock = Add<ClockHandsScript>("Clock", null, 6, 1);
        clock.minuteHand = Sprite("MinuteHand", "minuteHand", clock.gameObject, 6, 1).gameObject;
        clock.hourHand = Sprite("HourHand", "hourHand", clock.gameObject, 6, 1).gameObject;
        clock.timerSpeed = 6;
    }

    /// <summary>
    /// Builds the results screen: ten empty score texts, particles, five hidden multiplier circles,
    /// the victory music and star transition, a silver star with rotating pies for levels 1 and 2,
    /// and the star row.
    /// </summary>
    public static void Results(int level)
    {
        var r = Add<ResultsScript>("Results");
        // The order of these names fixes which field gets which text in the two tuple assignments
        // below: index 0 goes to moneyBagsAmount and index 9 to totalScoreText.
        string[] names = { "moneyBagsAmount", "outlawsAmount", "closestVictory", "timeTaken", "moneyBagsScore", "outlawsScore", "closestVictoryScore", "multiplierText", "totalBonusText", "totalScoreText" };
        var texts = new TextMeshProUGUI[names.Length];
        for (int i = 0; i < names.Length; i++)
        {
            texts[i] = Text(names[i], "", r.gameObject);
        }
        (r.moneyBagsAmount, r.outlawsAmount, r.closestVictory, r.timeTaken, r.moneyBagsScore) = (texts[0], texts[1], texts[2], texts[3], texts[4]);
        (r.outlawsScore, r.closestVictoryScore, r.multiplierText, r.totalBonusText, r.totalScoreText) = (texts[5], texts[6], texts[7], texts[8], texts[9]);
        r.partTimer = 1;
        r.ps = Add<ParticleSystem>("ResultsParticles", r.gameObject);
        var circles = new GameObject[5];
        for (int i = 0; i < 5; i++)
        {
            // The circles Multiplier0 to Multiplier4 start inactive, so none of them print until
            // one is activated.
            circles[i] = Inactive(Sprite("Multiplier" + i, "circ" + i, r.gameObject));
        }
        (r.circ0, r.circ1, r.circ2, r.circ3, r.circ4) = (circles[0], circles[1], circles[2], circles[3], circles[4]);

        var v = Add<VictoryScript>("Victory");
        v.starTrans = Add<Animator>("StarTransition");
        v.musicFader = Music("ResultsMusic", null).gameObject.AddComponent<MusicScript>();
        // Level 1 gets one rotating pie and level 2 gets two; other levels get no silver star at
        // all.
        if (level == 1)
        {
            var star = Fill(Sprite("SilverStar", "silverStar").gameObject.AddComponent<SilverStarLvl1>());
            star.rotatingPie = Add<MeshRenderer>("RotatingPie", star.gameObject);
            // The pies start disabled, so Game.Visible does not print them.
            star.rotatingPie.enabled = false;
        }
        else if (level == 2)
        {
            var star = Fill(Sprite("SilverStar", "silverStar").gameObject.AddComponent<SilverStarLvl2>());
            star.rotatingPie = Add<MeshRenderer>("RotatingPie", star.gameObject);
            star.rotatingPie2 = Add<MeshRenderer>("RotatingPie2", star.gameObject);
            star.rotatingPie.enabled = star.rotatingPie2.enabled = false;
        }
        FixStars(null);
    }

    /// <summary>
    /// Builds the GameOver screen, or the Ending screen when ending is true. Both get a
    /// BackToMainMenu with a star transition, looping music and a SpeedUp object.
    /// </summary>
    public static void End(bool ending)
    {
        var back = Add<BackToMainMenu>("BackToMainMenu");
        back.starTrans = Add<Animator>("StarTransition");
        // The ending's timer is 12 and the game over timer is 6.
        back.timer = ending ? 12 : 6;
        back.music = Music(ending ? "EndingMusic" : "GameOverMusic", null).gameObject.AddComponent<MusicScript>();
        Make("SpeedUp").AddComponent<SpeedUpScript>();
        if (ending)
        {
            Text("TheEnd", "The End");
            var splort = Add<EndingSplort>("Splort");
            splort.waitForIt = 3;
            splort.gameObject.AddComponent<AudioSource>().clip = new AudioClip { name = "splort" };
            // The spinning pie's Rotator is given (0, 0, 90), a turn about the z axis.
            Sprite("SpinningPie", "spinningPie", null, 0, -2).gameObject.AddComponent<Rotator>().rotation = new Vector3(0, 0, 90);
        }
        else
        {
            Text("GameOverText", "Game Over");
            Sprite("DizzySheriff", "dizzySheriff", null, 0, -1).gameObject.AddComponent<ErraticMovement>().distance = 0.1f;
        }
    }
}
