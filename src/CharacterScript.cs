/*
 * Runs one character in a door. On Start it picks a friend or enemy number, reserves it in
 * ScrollController.usedNumbers and selects that character's Animator layer. Friends hand over a
 * money bag tagged with their door number and leave. A pinkie friend must instead be hit eight
 * times before paying. Enemies aim and throw after a delay, which ends the round through
 * ScrollController.ItsOver unless they are hit first; a trixie zaps instead and needs its barrier
 * broken before a hit can kill it. Scheduled steps run through Invoke and most of them check
 * gameOver or dieOnce, so a finished round stops the chain.
 */
using UnityEngine;

public class CharacterScript : MonoBehaviour {

    public Animator a;
    public DoorParentScript homeDoor;
    public GameObject moneyBag;
    public bool friend;
    public Transform moneyBagOrigin;
    public Transform panOrigin;
    public GameObject pan;
    public GameObject banditHat;
    public GameObject trixHat;
    public GameObject trixMagic;
    public GameObject expl;
    public GameObject pieAttackOrigin;
    public GameObject pieAttack;
    public GameObject shatterParticles;

    private ScrollController sc;
    public SpriteRenderer changelingFacade;

    public SpriteRenderer sr;
    public Animator changelingTransformer;
    /// <summary>
    /// Friends draw from 1 to friendsMaxNumber − 1 and enemies from 11 to enemiesMaxNumber − 1,
    /// because int Random.Range excludes its maximum; DestroySelf releases the number from
    /// usedNumbers.
    /// </summary>
    private int characterNumber;
    public Animator barrierAnim;
    public GameObject zapParent;
    public ParticleSystem trixPS;


    [Header("Sound")]
    public GameObject changelingTransformSound;
    public GameObject trixieHorn;
    public GameObject trixieHornStore;
    public GameObject trixieGlassHit;
    public GameObject trixieGlassShatter;
    public GameObject trixieZap;
    public GameObject splortSound;
    public Sprite[] changelingSprites;

    /// <summary>
    /// Set by ItsOver or by this friend's death; it stops later scheduled steps and keeps
    /// DestroySelf from running.
    /// </summary>
    private bool gameOver;
    private bool friendDead;
    /// <summary>
    /// Set once a friend starts leaving or a pinkie pays; after that, hits no longer hurt a friend.
    /// </summary>
    private bool safe;
    /// <summary>
    /// Retries so far at picking a character number not already on screen; capped at 40.
    /// </summary>
    private int tries;
    /// <summary>
    /// How long a pinkie waits, counted only while dodge is false, before leaving.
    /// </summary>
    private float pinkieLeaveTimer = 2f;
    public bool dodge;
    private bool dieOnce;
    public bool pinkie;
    private int pinkieFeedCount;
    private bool derpy;
    /// <summary>
    /// True only for a ready bandit on the 1-second aim path, until Aim or a matching key press
    /// clears it.
    /// </summary>
    private bool readyToDodge;
    private bool changeling;
    private bool trixie;
    private int trixieHits;
    private bool barrierBroken;
    /// <summary>
    /// Set by the first Aim; from then Update counts timeToDie down, and a later hit reports what
    /// remains.
    /// </summary>
    private bool startScoreTimer;
    private float timeToDie = 0.4f;
    private ScoreController scoreC;

    /// <summary>
    /// Stays true unless the banditReadyChance roll clears it for a bandit.
    /// </summary>
    private bool banditSurprise = true;

    // Use this for initialization
    void Start () {
        sc = GameObject.Find("ScrollController").GetComponent<ScrollController>();
        scoreC = GameObject.Find("ScoreController").GetComponent<ScoreController>();
        if (friend)
        {
            ChooseFriend();
        }
        else
        {
            ChooseEnemy();
        }
    }




    /// <summary>
    /// Every Invoke target checks gameOver, so this freezes the character's remaining chain.
    /// </summary>
    public void ItsOver()
    {
        if (!friendDead)
        {
            gameOver = true;
        }
        
    }

    /// <summary>
    /// dieOnce limits a character to one fatal hit. A friend that is not yet safe dies and ends the
    /// round, while a pinkie eats and scores 30. An enemy dies for 100 points, and a trixie scores
    /// 10 per barrier hit and 150 for the kill.
    /// </summary>
    public void GotHit()
    {
        if (!dieOnce)
        {
            if (friend && safe == false)
            {
                if (!pinkie)
                {
                    dieOnce = true;
                    friendDead = true;
                    gameOver = true;
                    GameObject e = Instantiate(expl, new Vector3(transform.position.x - 0.06f, transform.position.y - 1.3f, 0), Quaternion.identity);
                    e.GetComponent<SpriteRenderer>().color = Color.red;
                    a.SetBool("paying", false);
                    a.SetBool("leaving", false);
                    a.SetBool("hit", true);
                    Invoke("Die", 1f);
                    // Ends the round with arguments 2.2 and 0; a thrown pie passes 1 and a zap
                    // passes 2.
                    sc.ItsOver(2.2f, 0);
                }
                else
                {
                    Instantiate(splortSound);
                    a.SetTrigger("pinkieHit");
                    scoreC.UpdateScore(30);
                    pinkieFeedCount++;
                    // Drops every pending Invoke on this component, so each hit restarts the 0.08
                    // s eating delay.
                    CancelInvoke();
                    Invoke("PinkieEat", 0.08f);
                }
                
                
            }
            if (friend == false)
            {
                if (OptionsMenuScript.squidMode)
                {
                    // In squidMode, the child AudioSource started by OnTheHouse is stopped.
                    GetComponentInChildren<AudioSource>().Stop();
                }
                if (startScoreTimer)
                {
                    // Example: a hit 0.1 s after Aim reports 0.4 − 0.1 = 0.3.
                    scoreC.UpdateTimeToDie(timeToDie);
                }
                if (!trixie)
                {
                    if (changeling)
                    {
                        changelingFacade.color = new Color32(0, 0, 0, 0);
                        changelingTransformer.SetTrigger("transform");
                        // The disguise is hidden and the transform animation plays at 20 times
                        // speed.
                        changelingTransformer.speed = 20f;
                       
                      
                    }
                    else
                    {
                        Instantiate(banditHat, transform.position, Quaternion.identity);
                    }


                    
                    dieOnce = true;
                    scoreC.UpdateScore(100);
                    ScoreController.outlawsCount ++;
                    Instantiate(expl, new Vector3(transform.position.x - 0.06f, transform.position.y - 1.3f, 0), Quaternion.identity);
                    a.SetTrigger("enemyHit");
                    Invoke("EnemyDie", 0.5f);
                }
                else
                {

                    if (!barrierBroken)
                    {
                        trixieHits++;
                        // With trixieMaxHits 3, the first two hits play the glass-hit effect and
                        // the third shatters the barrier; each gives 10 points but no kill.
                        if (trixieHits >= DifficultyAdjustments.trixieMaxHits)
                        {
                            scoreC.UpdateScore(10);
                            Instantiate(trixieGlassShatter, transform.position, Quaternion.identity);
                            barrierAnim.SetTrigger("destroyed");
                            Instantiate(pan, new Vector3(transform.position.x, transform.position.y - 0.7f, -3f), Quaternion.Euler(new Vector3(180f, 0f, 0f)));
                            Instantiate(shatterParticles, new Vector3(transform.position.x, transform.position.y - 0.7f, -3f), Quaternion.Euler(new Vector3(180f, 0f, 0f)));
                            barrierBroken = true;
                        }
                        else
                        {
                            scoreC.UpdateScore(10);
                            Instantiate(trixieGlassHit, transform.position, Quaternion.identity);
                            barrierAnim.SetTrigger("hit");
                            Instantiate(pan, new Vector3(transform.position.x, transform.position.y - 0.7f, -3f), Quaternion.Euler(new Vector3(180f, 0f, 0f)));
                        }
                    }
                    else
                    {

                        // Skipped if the horn object was never spawned or has already been
                        // destroyed.
                        if (trixieHornStore != null)
                        {
                            Destroy(trixieHornStore);
                        }
                        scoreC.UpdateScore(150);
                        ScoreController.outlawsCount ++;
                        dieOnce = true;
                        trixMagic.SetActive(false);
                        trixPS.Stop();
                        
                        Instantiate(trixHat, transform.position, Quaternion.identity);
                        Instantiate(expl, new Vector3(transform.position.x - 0.06f, transform.position.y - 1.3f, 0), Quaternion.identity);
                        a.SetTrigger("enemyHit");
                        Invoke("EnemyDie", 0.5f);
                    }
                }
                
            }
        }
    }

    void PinkieEat()
    {
        // Below eight hits the pinkie keeps eating. From the eighth hit on, the safe guard makes
        // it pay only once, and dodge stops the leave timer in Update.
        if (pinkieFeedCount <8)
        {
            a.SetTrigger("pinkieStartEating");
        }
        else
        {
            if (!safe)
            {
                a.SetTrigger("pinkiePay");
                dodge = true;
                safe = true;
                Invoke("PinkiePay", 0.6f);
            }
        }
    }

    void PinkiePay()
    {
        a.SetTrigger("pinkieDonePaying");
        GameObject b = Instantiate(moneyBag, moneyBagOrigin.position, Quaternion.identity);
        b.GetComponent<MoneyBagScript>().doorNumber = homeDoor.doorNumber;
        Invoke("Leave", 0.2f);
    }

    /// <summary>
    /// Draws 11 to enemiesMaxNumber − 1 (11–15 by default) and redraws while the number is in
    /// usedNumbers. After 40 failed retries the duplicate is used anyway.
    /// </summary>
    void ChooseEnemy()
    {
        characterNumber = Random.Range(11, DifficultyAdjustments.enemiesMaxNumber);
        while (ScrollController.usedNumbers.Contains(characterNumber) && tries < 40)
        {
            characterNumber = Random.Range(11, DifficultyAdjustments.enemiesMaxNumber);
            tries++;
        }
        ScrollController.usedNumbers.Add(characterNumber);

        // 11–13 are bandits on layers 4–6, 14 is a changeling on layer 11, and 15 is a trixie on
        // layer 12; giving a layer weight 1 selects that look.
        switch (characterNumber)
        {
            case 11:
                a.SetLayerWeight(4, 1);
                // With banditReadyChance 0.5, about half of the bandits skip the surprise
                // animation.
                if (Random.Range(0f, 1f)<DifficultyAdjustments.banditReadyChance)
                {
                    banditSurprise = false;
                } break;
            case 12:
                a.SetLayerWeight(5, 1);
                if (Random.Range(0f, 1f)<DifficultyAdjustments.banditReadyChance)
                {
                    banditSurprise = false;
                }
                break;
            case 13:
                a.SetLayerWeight(6, 1);
                if (Random.Range(0f, 1f)<DifficultyAdjustments.banditReadyChance)
                {
                    banditSurprise = false;
                }
                break;
            case 14:
                a.SetLayerWeight(11, 1);
                sr.maskInteraction = SpriteMaskInteraction.VisibleOutsideMask;
                changelingFacade.color = Color.white;
                changelingFacade.sprite = changelingSprites[Random.Range(0, changelingSprites.Length)];
                changeling = true;
                break;
            case 15:
                a.SetLayerWeight(12, 1);
                Invoke("TrixieStartCasting", 0.3f);
                trixie = true;
                break;
        }

        // Surprised bandits aim after 0.7 s. Ready bandits aim after 0.4 s, or half the time after
        // 1 s with a dodge window open until then.
        if (!changeling)
        {
            if (!trixie)
            {
                if (banditSurprise)
                {
                    a.SetTrigger("surprise");
                    Invoke("Aim", 0.7f);
                    // In squidMode, OnTheHouse starts the child audio shortly before each
                    // scheduled Aim.
                    if (OptionsMenuScript.squidMode)
                    {
                        Invoke("OnTheHouse", 0.3f);
                    }

                }
                else
                {
                    if (Random.Range(0f, 1f) < 0.5f)
                    {
                        Invoke("Aim", 0.4f);
                        if (OptionsMenuScript.squidMode)
                        {
                            Invoke("OnTheHouse", 0.01f);
                        }
                    }
                    else
                    {

                        Invoke("Aim", 1f);
                        if (OptionsMenuScript.squidMode)
                        {
                            Invoke("OnTheHouse", 0.6f);
                        }
                        readyToDodge = true;
                    }
                }
            }


        }
        else
        {
            // Changelings transform after 0.7 s and aim 0.4 s after that.
            Invoke("ChangelingTransform", 0.7f);
        }
    }

    

    /// <summary>
    /// Runs 0.3 s after spawn. The zap follows 1.5 s later unless the trixie is dead or the round
    /// is over.
    /// </summary>
    void TrixieStartCasting()
    {
        trixieHornStore = Instantiate(trixieHorn, transform.position, Quaternion.identity);
        trixMagic.SetActive(true);
        Invoke("TrixieZap", 1.5f);
        trixPS.Play();
    }

    void TrixieZap()
    {
        if (!dieOnce && !gameOver)
        {
            Instantiate(trixieZap, transform.position, Quaternion.identity);
            // Ends the round with the zap: type 2.
            sc.ItsOver(3.25f,2);
            Instantiate(zapParent, new Vector3(transform.position.x, transform.position.y - 0.7f, -3f), Quaternion.identity);
        }
    }

    void ChangelingTransform()
    {
        Instantiate(changelingTransformSound, transform.position, Quaternion.identity);
        changelingTransformer.SetTrigger("transform");
        Invoke("Aim", 0.4f);
        if (OptionsMenuScript.squidMode)
        {
            Invoke("OnTheHouse", 0.01f);
        }

    }

    /// <summary>
    /// Runs 0.5 s after a fatal hit: drops a pan, sets dodge and closes the door 0.5 s later.
    /// </summary>
    void EnemyDie()
    {
        Instantiate(pan, new Vector3(transform.position.x, transform.position.y - 0.7f, -3f), Quaternion.Euler(new Vector3(180f,0f,0f)));
        a.SetTrigger("enemyDead");
        Invoke("CloseDoor", 0.5f);
        dodge = true;
    }

    void OnTheHouse()
    {
        GetComponentInChildren<AudioSource>().Play();
    }

    /// <summary>
    /// Closes the dodge window and, if still alive, schedules Throw 0.4 s later. Example: a ready
    /// bandit on the 1 s path throws at 1.4 s unless it dodges or is hit.
    /// </summary>
    void Aim()
    {
        readyToDodge = false;
        dodge = false;
        if (!dieOnce && !gameOver)
        {
            startScoreTimer = true;
            a.SetTrigger("aim");
            Invoke("Throw", 0.4f);
            
        }
    }

    /// <summary>
    /// CancelInvoke clears the pending Aim and a fresh Aim is scheduled 0.4 s later, so each dodge
    /// delays the throw.
    /// </summary>
    void EnemyDodge()
    {
        if (!dieOnce && !gameOver)
        {
            CancelInvoke();
            dodge = true;
            a.SetTrigger("dodge");
            Invoke("Aim", 0.4f);
            if (OptionsMenuScript.squidMode)
            {
                Invoke("OnTheHouse", 0.01f);
            }
        }
    }

    /// <summary>
    /// Ends the round with arguments 3.25 and 1 unless the enemy was hit first.
    /// </summary>
    void Throw()
    {
        if (!dieOnce && !gameOver)
        {
            a.SetTrigger("throw");
            Instantiate(pieAttack, pieAttackOrigin.transform.position, Quaternion.identity);
            sc.ItsOver(3.25f, 1);
        }
    }

    /// <summary>
    /// Draws 1 to friendsMaxNumber − 1 (1–8 by default) under the same 40-retry rule. Number 1
    /// keeps the base layer, 7 is a pinkie and 8 is a derpy, whose bag carries a muffin.
    /// </summary>
    void ChooseFriend()
    {
        characterNumber = Random.Range(1, DifficultyAdjustments.friendsMaxNumber);
        while (ScrollController.usedNumbers.Contains(characterNumber) && tries <40)
        {
            characterNumber = Random.Range(1, DifficultyAdjustments.friendsMaxNumber);
            tries++;
        }
        ScrollController.usedNumbers.Add(characterNumber);

        switch (characterNumber)
        {
            case 2:
                a.SetLayerWeight(1, 1); break;
            case 3:
                a.SetLayerWeight(2, 1); break;
            case 4:
                a.SetLayerWeight(3, 1); break;
            case 5:
                a.SetLayerWeight(7, 1); break;
            case 6:
                a.SetLayerWeight(8, 1); break;
            case 7:
                a.SetLayerWeight(10, 1); pinkie = true; break;
            case 8:
                a.SetLayerWeight(9, 1); derpy = true; break;
            case 1:
                break;
        }

        // A pinkie pays only through PinkieEat after being fed.
        if (!pinkie)
        {
            Invoke("Pay", 1f);
        }
    }



    /// <summary>
    /// Friend timeline: paying at 1 s, bag at 2 s, leaving at 3 s, door closed at 3.01 s, destroyed
    /// at 3.21 s; each step is skipped once gameOver is set.
    /// </summary>
    void Pay()
    {
        if (!gameOver)
        {
            a.SetBool("paying", true);
            Invoke("AfterPay", 1f);
        }
    }
    void AfterPay()
    {
        if (!gameOver)
        {
            GameObject GO = Instantiate(moneyBag, moneyBagOrigin.position, Quaternion.identity);
            // The bag takes this character's door number from homeDoor.
            GO.GetComponent<MoneyBagScript>().doorNumber = homeDoor.doorNumber;
            if (derpy)
            {
                GO.GetComponent<MoneyBagScript>().muffin = true;
            }
            a.SetBool("paying", false);
            Invoke("Leave", 1f);
        }
    }

    void Leave()
    {
        if (!gameOver)
        {
            safe = true;
            a.SetBool("leaving", true);
            Invoke("CloseDoor", 0.01f);
        }
    }

    void CloseDoor()
    {
        if (!gameOver)
        {
            homeDoor.CloseDoor();

            // A pinkie stays 0.1 s longer before it is destroyed.
            if (!pinkie)
            {
                Invoke("DestroySelf", 0.2f);
            }
            else
            {
                Invoke("DestroySelf", 0.3f);
            }
            
        }
        
    }

    /// <summary>
    /// Runs 1 s after a friend is hit. It clears the other bools and switches the Animator to
    /// sitting.
    /// </summary>
    void Die()
    {
        a.SetBool("hit", false);
        a.SetBool("paying", false);
        a.SetBool("leaving", false);
        Instantiate(pan, new Vector3(transform.position.x, transform.position.y - 0.7f, -3f), Quaternion.Euler(new Vector3(180f, 0f, 0f)));
        a.SetBool("sitting", true);
    }

    /// <summary>
    /// Frees the number for later draws; after game over the object is not destroyed.
    /// </summary>
    void DestroySelf()
    {
        if (!gameOver)
        {
            ScrollController.usedNumbers.Remove(characterNumber);
            Destroy(this.gameObject);
        }
    }
	
	// Update is called once per frame
	void Update () {


        if (startScoreTimer)
        {
            timeToDie -= Time.deltaTime;
        }



        // A pinkie waits 2 s; if it was never fed it plays the confused animation, then leaves.
        if (pinkie && dodge == false)
        {
            pinkieLeaveTimer -= Time.deltaTime;
            if (pinkieLeaveTimer <=0)
            {
                if (pinkieFeedCount == 0)
                {
                    a.SetTrigger("pinkieConfus");
                }
                Leave();
            }
        }


        // While the dodge window is open, the key for this door's screen position makes the enemy
        // dodge: A, S or D for positions 0, 1 and 2, or LeftArrow, DownArrow and RightArrow when
        // controls are inverted.
        if (readyToDodge)
        {

            if (OptionsMenuScript.invertControls)
            {
                if (homeDoor.screenPosition == 0 && Input.GetKeyDown(KeyCode.LeftArrow))
                {
                    readyToDodge = false;
                    EnemyDodge();
                }
                if (homeDoor.screenPosition == 1 && Input.GetKeyDown(KeyCode.DownArrow))
                {
                    readyToDodge = false;
                    EnemyDodge();
                }
                if (homeDoor.screenPosition == 2 && Input.GetKeyDown(KeyCode.RightArrow))
                {
                    readyToDodge = false;
                    EnemyDodge();
                }
            }
            else
            {
                if (homeDoor.screenPosition == 0 && Input.GetKeyDown(KeyCode.A))
                {
                    readyToDodge = false;
                    EnemyDodge();
                }
                if (homeDoor.screenPosition == 1 && Input.GetKeyDown(KeyCode.S))
                {
                    readyToDodge = false;
                    EnemyDodge();
                }
                if (homeDoor.screenPosition == 2 && Input.GetKeyDown(KeyCode.D))
                {
                    readyToDodge = false;
                    EnemyDodge();
                }
            }
            }
    }


}
