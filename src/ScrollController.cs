/*
 * Runs one level of a twelve-door carousel. It scrolls the view between doors, starts counters at
 * random, spreads parasprite infestations and decides the win or the game over. Static fields
 * carry paid state between scene loads and are read by other scripts, while Start resets the
 * per-level ones. Scroll spawns the incoming frame, door and extras just off screen and tells
 * every object tagged Scrolling to move; those objects call StopScrolling back when they arrive.
 * Win and ItsOver each end the level once, through chains of Invoke calls that end in
 * LivesController.
 */
using System.Collections.Generic;
using UnityEngine;

public class ScrollController : MonoBehaviour
{
    public bool scrolling = false;
    public bool scrollingLeft;
    public GameObject framePrefab;
    public GameObject doorPrefab;
    public GameObject moneyBag;
    public GameObject sassaObject;
    public Animator owl;
    public Texture2D[] doorTextures;
    private GameObject doors;
    /// <summary>
    /// Used here as a gate: scrolling input, the parasprite kill timer and parasprite starts all
    /// depend on whether it is zero.
    /// </summary>
    static public int openDoors = 0;
    static public List<int> usedNumbers = new List<int>();
    /// <summary>
    /// Paid state for all 12 counters. It is static, so it survives reloading the scene and is
    /// reapplied in Start.
    /// </summary>
    static public bool[] counterPaid = new bool[12];
    private bool lastLeft;
    public CounterScript[] counters;
    private float timeToStartCounter = 0;
    public AudioSource dixiePlayer;
    public AudioSource recordScratch;
    public AudioSource splatterSound;
    public AudioSource gameOverDixie;
    public AudioSource winMusic;
    public GameObject partySound;
    private bool lastRight;
    private bool doOnce = false;
    /// <summary>
    /// Latches that make ItsOver and Win act only once. A win also blocks any later game over.
    /// </summary>
    private bool canOnlyGameOverOnce = false;
    private bool canOnlyWinOnce = false;
    private LivesController lc;
    private bool win = false;
    public GameObject winObject;

    [Header("Parashites")]
    public GameObject paraspriteHaver;
    private bool paraspritesActive = false;
    private float paraspriteStartTime = 0f;

    /// <summary>
    /// Set by both Win and ItsOver, and cleared only in Start.
    /// </summary>
    public static bool itsOver = false;

    // Start is called before the first frame update
    void Start()
    {
        // Per-level statics are reset here, but counterPaid is kept.
        usedNumbers.Clear();
        paraspriteTimer = DifficultyAdjustments.paraspriteKillTime;
        paraspriteStartTime = DifficultyAdjustments.paraspriteTimer;
        openDoors = 0;
        itsOver = false;
        timeToStartCounter = Random.Range(DifficultyAdjustments.minTimeForCounter, DifficultyAdjustments.maxTimeForCounter);
        lc = GameObject.Find("LivesController").GetComponent<LivesController>();
        foreach(CounterScript c in counters)
        {
            c.SetTickSpeed(DifficultyAdjustments.tickSpeed);
        }
        // Counters paid in an earlier load are restored through Pay(false). The counters array
        // must hold at least 12 entries.
        for(int i = 0; i < 12; i++)
        {
            if (counterPaid[i])
            {
                counters[i].Pay(false);
            }
        }
    }
    /// <summary>
    /// Tries up to 20 random picks for a counter that is unpaid and not on screen. If every try
    /// fails, nothing starts until the next countdown. Only one infestation runs at a time, and
    /// each start resets the kill timer.
    /// </summary>
    private void StartParasprites()
    {
        if (!paraspritesActive)
        {
            int numberOfNextParasprite = 0;
            bool found = false;
            for (int i = 0; i < 20; i++)
            {
                numberOfNextParasprite = Random.Range(0, 12);
                if (!counterPaid[numberOfNextParasprite] && !counters[numberOfNextParasprite].onScreen)
                {
                    found = true;
                    break;
                }
            }
            if (found)
            {
                counters[numberOfNextParasprite].StartParasprites();
                paraspriteTimer = DifficultyAdjustments.paraspriteKillTime;
                paraspritesActive = true;
                owl.SetBool("awake", true);
            }
        }
    }
    /// <summary>
    /// Called when a pie hits a parasprite holder. It ends the infestation on every counter and
    /// puts the owl back to sleep.
    /// </summary>
    public void StopParasprites()
    {
        paraspritesActive = false;
        owl.SetBool("awake", false);
        foreach (CounterScript counter in counters)
        {
            counter.EndParasprites();
        }
    }
    public void RegisterPay(int counterNumber)
    {
        counterPaid[counterNumber] = true;
        bool winCheck = true;
        // Win only when all 12 entries are true. Paying the same counter twice changes nothing.
        foreach(bool test in counterPaid)
        {
            if(test == false)
            {
                winCheck = false;
            }
        }
        if (winCheck)
        {
            Win();
        }
    }
    public void Win()
    {
        // Ignored once the level has already ended, whether by game over or by an earlier win.
        if (!itsOver && !canOnlyWinOnce)
        {
            owl.SetBool("awake", false);

            win = true;
            canOnlyWinOnce = true;
            // Shooting is disabled and every tagged character is stopped before the doors close.
            GameObject.Find("ShootController").GetComponent<ShootController>().canShoot = false;
            foreach (GameObject c in GameObject.FindGameObjectsWithTag("Character"))
            {
                c.GetComponent<CharacterScript>().ItsOver();
            }
            itsOver = true;
            foreach (CounterScript counter in counters)
            {
                counter.StopAnimators();
            }
            foreach (GameObject d in GameObject.FindGameObjectsWithTag("Scrolling"))
            {
                if (d.GetComponent<DoorParentScript>() != null)
                {
                    d.GetComponent<DoorParentScript>().CloseDoorNoReopen();
                }
            }

            dixiePlayer.GetComponent<AudioScript>().quieten = true;
            // PostWin runs 1 s later and PostPostWin 5.6 s after that, so LevelComplete follows
            // the win by 6.6 s.
            Invoke("PostWin", 1f);
        }
    }
    private void PostWin()
    {
        winMusic.Play();
        Instantiate(partySound);
        foreach (GameObject d in GameObject.FindGameObjectsWithTag("Scrolling"))
        {
            if (d.GetComponent<DoorParentScript>() != null)
            {
                d.GetComponent<DoorParentScript>().OpenDoor();
            }
        }
        foreach(GameObject c in GameObject.FindGameObjectsWithTag("Character"))
        {
            Destroy(c);
        }
        winObject.SetActive(true);
        Invoke("PostPostWin", 5.6f);
    }
    private void PostPostWin()
    {
        lc.LevelComplete();
    }

    /// <summary>
    /// deathType picks the game-over effect: 0 record scratch, 1 splat, 2 zap, 3 pests. Ignored
    /// after a win or an earlier game over.
    /// </summary>
    public void ItsOver(float curtainsTimer, int deathType)
    {
        if (!canOnlyGameOverOnce && !canOnlyWinOnce)
        {
            foreach (GameObject c in GameObject.FindGameObjectsWithTag("Character"))
            {
                c.GetComponent<CharacterScript>().ItsOver();
            }
            itsOver = true;
            foreach (CounterScript counter in counters)
            {
                counter.StopAnimators();
            }
            // Curtains, and through it GameOver, runs after curtainsTimer whatever the death type.
            // The pest death from Update passes 3.2 s.
            Invoke("Curtains", curtainsTimer);
            GameObject.Find("ShootController").GetComponent<ShootController>().canShoot = false;
            // Any other deathType value still ends the level and schedules the curtains, with no
            // change to the sound.
            if (deathType == 0)
            {
                recordScratch.Play();
                dixiePlayer.Stop();
                Invoke("PlayGameOverDixie", 0.9f);
                owl.SetBool("awake", false);
            }
            else if(deathType == 1)
            {
                // The splat sound and music stop come 0.5 s later, and the game-over tune 2 s
                // after that.
                Invoke("Splatted", 0.5f);
                owl.SetBool("awake", false);
            }
            else if(deathType == 2)
            {
                owl.SetBool("awake", false);
                Invoke("Zapped", 0.5f);
            }
            else if(deathType == 3)
            {
                // Pest deaths leave the owl animator as it is and hand the effect to the camera.
                dixiePlayer.Stop();
                GameObject.Find("Main Camera").GetComponent<CameraScript>().Parasprited();
                Invoke("PlayGameOverDixie", 2f);
            }
        
            canOnlyGameOverOnce = true;
        }
    }

    private void Zapped()
    {
        dixiePlayer.Stop();
    }

    private void Splatted()
    {
        splatterSound.Play();
        dixiePlayer.Stop();
        Invoke("PlayGameOverDixie", 2f);
    }

    private void PlayGameOverDixie()
    {
        gameOverDixie.Play();
    }

    private void Curtains()
    {
        lc.GameOver();
    }

    public void PayDoor(int doorNumber, bool muffined)
    {
        counters[doorNumber].Pay(muffined);
    }

    
    /// <summary>
    /// Current view position. Scroll keeps it between 1 and 12.
    /// </summary>
    int leftNumber = 1;
    /// <summary>
    /// The first unpaid-counter start comes 1.22 s after the intro, and later ones every 2.5 s.
    /// </summary>
    float timeToStartUnpaidCounter = 1.22f;
    bool starting = true;
    /// <summary>
    /// Intro length. While it runs, the view auto-scrolls, and player input, counter starts and the
    /// level timer are off.
    /// </summary>
    float startTimer = 2;
    /// <summary>
    /// Kill countdown for an active infestation. It is reloaded from DifficultyAdjustments in Start
    /// and in StartParasprites.
    /// </summary>
    private float paraspriteTimer = 4;

    // Update is called once per frame
    void Update()
    {
        if (!itsOver && !starting)
        {
            // Level time feeds the results multiplier and the 240 s scoring cutoff in
            // ScoreController.
            ScoreController.time += Time.deltaTime;
        }
        // Infestations start only while at least one door is open, counting down from the
        // difficulty setting.
        if (openDoors > 0 && !itsOver && !win)
        {
            paraspriteStartTime -= Time.deltaTime;
            if(paraspriteStartTime <= 0)
            {
                StartParasprites();
                paraspriteStartTime = DifficultyAdjustments.paraspriteTimer;
            }
        }
        if (paraspritesActive)
        {
            // The kill timer runs only while the view is still and every door is shut. Reaching
            // zero triggers the pest game over once, since the timer is then parked at 200.
            if(!scrolling && openDoors == 0)
            {
                paraspriteTimer -= Time.deltaTime;
            }
            if(paraspriteTimer <= 0)
            {
                paraspriteTimer = 200;
                ItsOver(3.2f, 3);
            }
        }
        if (starting)
        {
            startTimer -= Time.deltaTime;
            if (startTimer <= 0)
            {
                starting = false;
            }
            // Scroll(true) is called again as soon as the previous scroll stops, for the whole 2 s
            // intro.
            if (!scrolling)
            {
                Scroll(true);
            }
        }
        else
        {
            // Uses the arrow keys normally and A and D when controls are inverted. Input is
            // ignored while scrolling, after a win or while any door is open. Holding a key
            // scrolls door after door.
            if (!OptionsMenuScript.invertControls)
            {
                if (Input.GetKey(KeyCode.LeftArrow) && !scrolling && !win && openDoors < 1)
                {
                    Scroll(false);
                }
                if (Input.GetKey(KeyCode.RightArrow) && !scrolling && !win && openDoors < 1)
                {
                    Scroll(true);
                }
            }
            else
            {
                if (Input.GetKey(KeyCode.A) && !scrolling && !win && openDoors < 1)
                {
                    Scroll(false);
                }
                if (Input.GetKey(KeyCode.D) && !scrolling && !win && openDoors < 1)
                {
                    Scroll(true);
                }
            }

            timeToStartCounter -= Time.deltaTime;
            if (timeToStartCounter <= 0)
            {
                // A random counter, paid or not, is started after each random interval between the
                // difficulty bounds.
                timeToStartCounter = Random.Range(DifficultyAdjustments.minTimeForCounter, DifficultyAdjustments.maxTimeForCounter);
                int numberOfNextCounter = Random.Range(0, 12);

                counters[numberOfNextCounter].begin();

            }

            timeToStartUnpaidCounter -= Time.deltaTime;
            if (timeToStartUnpaidCounter <= 0)
            {
                timeToStartUnpaidCounter = 2.5f;
                // About half the time the unpaid counter with the highest index is started,
                // otherwise the lowest. When all are paid, neither loop finds one.
                if (Random.Range(0.0f, 1.0f) > 0.5f)
                {
                    for (int i = 11; i > -1; i--)
                    {
                        if (counterPaid[i] == false)
                        {
                            counters[i].begin();
                            break;
                        }
                    }
                    // Returning from Update skips the lowest-index loop below; nothing else
                    // follows it in Update.
                    return;
                }
                for (int i = 0; i < 12; i++)
                {
                    if (counterPaid[i] == false)
                    {
                        counters[i].begin();
                        break;
                    }
                }
            }
        }
    }

    public void StopScrolling()
    {
        // Each ScrollScript calls this when it arrives. doOnce lets only the first call per scroll
        // act, and Scroll clears it.
        if (!doOnce)
        {
            doOnce = true;
            scrolling = false;
            foreach (GameObject s in GameObject.FindGameObjectsWithTag("Scrolling"))
            {
                if (s.GetComponent<ScrollScript>() != null)
                {
                    s.GetComponent<ScrollScript>().StopScrolling();
                }
            }
        }
    }

    void Scroll(bool left)
    {
        scrolling = true;//SET TO TRUE
        scrollingLeft = left;
        doOnce = false;

        int numberToTakeOff;

        // left is true when the row moves left. The new frame and door appear at x 8.72, two
        // scroll distances right of centre, and slide in to 4.36.
        if (left)
        {
            leftNumber++;
            if (leftNumber > 12)
            {
                if (!lastRight)
                {
                    leftNumber = 1;
                    lastLeft = true;
                }
                else
                {
                    leftNumber = 1;
                    lastLeft = true;
                    Debug.Log("Poll");
                }
            }
            else
            {
                lastLeft = false;
            }

            lastRight = false;

            Instantiate(framePrefab, new Vector3(8.72f, 0, 0), Quaternion.identity);

            GameObject tempDoor = Instantiate(doorPrefab, new Vector3(8.72f, 0, 0), Quaternion.identity);
            // Example: leftNumber going from 11 to 12 gives 13, wrapped to 1; going from 10 to 11
            // gives 12, wrapped to 0.
            numberToTakeOff = leftNumber + 1;

            if (numberToTakeOff == 12)
            {
                numberToTakeOff = 0;
            }

            if (numberToTakeOff == 13)
            {
                numberToTakeOff = 1;
            }

            tempDoor.GetComponent<DoorParentScript>().doorNumber = numberToTakeOff;
            tempDoor.GetComponent<DoorParentScript>().texToChange = doorTextures[numberToTakeOff];
            // Door 0 gets a sassa object, and door 8 gets one with its shine animation on.
            if(numberToTakeOff == 0)
            {
                Instantiate(sassaObject, new Vector3(8.72f, 0, 0), Quaternion.identity);
            }
            if(numberToTakeOff == 8)
            {
                GameObject s = Instantiate(sassaObject, new Vector3(8.72f, 0, 0), Quaternion.identity);
                s.GetComponentInChildren<Animator>().SetBool("shine", true);
            }
            // A door whose counter has parasprites gets a holder linked back to it and starts
            // open.
            if (counters[numberToTakeOff].parasprite)
            {
                Instantiate(paraspriteHaver, new Vector3(8.439f, -1, 0), Quaternion.identity).GetComponent<ParaspriteHaverScript>().correspondingDoor = tempDoor.GetComponent<DoorParentScript>();
                tempDoor.GetComponent<DoorParentScript>().startOpen = true;
            }

            // Paid doors show a money bag with effects off and the counter's muffin flag copied.
            if (counters[numberToTakeOff].paid)
            {
                GameObject tempBag = Instantiate(moneyBag, new Vector3(9.001f, -4.3f, 0f), Quaternion.identity);
                tempBag.GetComponent<MoneyBagScript>().noEffects = true;
                tempBag.GetComponent<MoneyBagScript>().muffin = counters[numberToTakeOff].muffin;
            }

            // All counters are marked off screen, then the three around leftNumber are marked on,
            // wrapping 12 to 0, 13 to 1 and -1 to 11. For leftNumber 12 this marks 11, 0 and 1.
            foreach (CounterScript c in counters)
            {
                c.OffScreen();
            }
            for (int i = leftNumber - 1; i <= leftNumber + 1; i++)
            {
                int j = i;
                if (j == 12)
                {
                    j = 0;
                }
                if (j == 13)
                {
                    j = 1;
                }
                if (j == -1)
                {
                    j = 11;
                }
                if (j == -2)
                {
                    j = 12;
                }
                counters[j].OnScreen();
            }
        }
        else
        {
            lastRight = true;
            // Moving right steps leftNumber down, wrapping anything below 1 to 12. The incoming
            // door is leftNumber - 1, so it ranges from 0 to 11.
            leftNumber--;
            if (lastLeft && leftNumber == -1)
            {
                leftNumber = 12;
                lastLeft = false;
            }
            else if (leftNumber < 1)
            {
                leftNumber = 12;
            }
            Instantiate(framePrefab, new Vector3(-8.72f, 0, 0), Quaternion.identity);

            GameObject tempDoor = Instantiate(doorPrefab, new Vector3(-8.72f, 0, 0), Quaternion.identity);
            numberToTakeOff = leftNumber - 1;

            
            tempDoor.GetComponent<DoorParentScript>().doorNumber = numberToTakeOff;
            tempDoor.GetComponent<DoorParentScript>().texToChange = doorTextures[numberToTakeOff];
            if(numberToTakeOff == 0)
            {
                Instantiate(sassaObject, new Vector3(-8.72f, 0, 0), Quaternion.identity);
            }
            if(numberToTakeOff == 8)
            {
                GameObject s = Instantiate(sassaObject, new Vector3(-8.72f, 0, 0), Quaternion.identity);
                s.GetComponentInChildren<Animator>().SetBool("shine", true);
            }
            if (counters[numberToTakeOff].parasprite)
            {
                Instantiate(paraspriteHaver, new Vector3(-9.001f, -1, 0), Quaternion.identity).GetComponent<ParaspriteHaverScript>().correspondingDoor = tempDoor.GetComponent<DoorParentScript>();
                tempDoor.GetComponent<DoorParentScript>().startOpen = true;
            }

            if (counters[numberToTakeOff].paid)
            {
                GameObject tempBag = Instantiate(moneyBag, new Vector3(-8.439f, -4.3f, 0f), Quaternion.identity);
                tempBag.GetComponent<MoneyBagScript>().noEffects = true;
                tempBag.GetComponent<MoneyBagScript>().muffin = counters[numberToTakeOff].muffin;
            }

            foreach (CounterScript c in counters)
            {
                c.OffScreen();
            }
            for (int i = leftNumber - 1; i <= leftNumber + 1; i++)
            {
                int j = i;
                if (j == 12)
                {
                    j = 0;
                }
                if (j == 13)
                {
                    j = 1;
                }
                if(j == -1)
                {
                    j = 11;
                }
                if(j == -2)
                {
                    j = 12;
                }
                counters[j].OnScreen();
            }
            }

        // Every object tagged Scrolling that has a ScrollScript is told to scroll in the same
        // direction.
        foreach (GameObject s in GameObject.FindGameObjectsWithTag("Scrolling"))
        {
            if (s.GetComponent<ScrollScript>() != null)
            {
                s.GetComponent<ScrollScript>().Scroll(left);
            }
        }

        Debug.Log(leftNumber);
    }

}
