/*
 * Handles losing a life and leaving the level. The static lives value survives scene reloads;
 * Start hides stars already lost and picks the next one to fall. GameOver starts one of two timed
 * sequences in Update: with lives to spare, the curtain falls, the star is knocked away by physics
 * and the scene reloads; on the last life, a star transition leads to the GameOver scene.
 * LevelComplete uses the same transition to save data and load nextLevel.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class LivesController : MonoBehaviour
{
    public Animator curtainAnim;
    bool gameOver;
    

    public GameObject star1;
    public GameObject star1Shadow;
    public GameObject star2;
    public GameObject star2Shadow;
    public GameObject star3;
    public GameObject star3Shadow;

    GameObject currentStar;
    GameObject currentStarShadow;

    bool readyToLoseStar;
    bool loseStar;
    bool prepareRestart;
    public GameObject[] stupidParticles;

    public Animator starTrans;
    bool starTransitioning;

    bool gotoNextLevel;
    public string nextLevel;

    //static for now
    public static int lives = 4;


    public float gameOverTimer = 0.2f;
    float timerToLoseStar = 1.2f;
    float restartTimer = 2;
    float starTransTimer = 1.6f;


    bool willTransitionStar;

    // Start is called before the first frame update
    void Start()
    {
        // lives 4 means three stars shown; the star lost next is the highest still shown, and 1
        // leaves none, so currentStar stays null.
        switch(lives)
        {
            case 4:
                currentStar = star3;
                currentStarShadow = star3Shadow;
                break;
            case 3:
                currentStar = star2;
                currentStarShadow = star2Shadow;

                star3.SetActive(false);
                star3Shadow.SetActive(false);
                break;
            case 2:
                currentStar = star1;
                currentStarShadow = star1Shadow;

                star2.SetActive(false);
                star2Shadow.SetActive(false);
                star3.SetActive(false);
                star3Shadow.SetActive(false);
                break;
            case 1:
                star1.SetActive(false);
                star1Shadow.SetActive(false);
                star2.SetActive(false);
                star2Shadow.SetActive(false);
                star3.SetActive(false);
                star3Shadow.SetActive(false);
                break;
        }

        // The particles are moved so they start from the star that will fall.
        if(currentStar != null)
        {
            foreach (GameObject p in stupidParticles)
            {
                p.transform.position = currentStar.transform.position;
            }
        }
    }

    // Update is called once per frame
    void Update()
    {
        if(starTransitioning)
        {
            starTransTimer -= Time.deltaTime;

            if(starTransTimer <= 0)
            {
                if (gotoNextLevel == false)
                {
                    SceneManager.LoadScene("GameOver");
                }
                else
                {
                    //save all player prefs data
                    GameObject.Find("ScoreController").GetComponent<ScoreController>().SaveAllData();
                    SceneManager.LoadScene(nextLevel);
                }
            }
        }

        if(gameOver)
        {
            gameOverTimer -= Time.deltaTime;

            if(gameOverTimer <= 0)
            {
                if(willTransitionStar == false)
                {
                    readyToLoseStar = true;
                    // Setting a timer to 200 keeps its step from firing again for the rest of the
                    // sequence.
                    gameOverTimer = 200;
                    curtainAnim.SetTrigger("fall");
                }
                else
                {
                    gameOverTimer = 200;
                    starTrans.SetTrigger("transition");
                    starTransitioning = true;
                }

                
            }

            if(readyToLoseStar)
            {
                timerToLoseStar -= Time.deltaTime;

                // The star falls 1.2 s after the curtain trigger and the scene reloads 2 s after
                // that, about 3.4 s from GameOver.
                if(timerToLoseStar <= 0)
                {
                    timerToLoseStar = 200;
                    // Physics components are added in FixedUpdate, so this flag hands the star
                    // over to the next physics step.
                    loseStar = true;

                    foreach(GameObject p in stupidParticles)
                    {
                        p.GetComponent<UIparticle>().DoIt();
                    }
                    
                    prepareRestart = true;
                }
            }

            if(prepareRestart)
            {
                restartTimer -= Time.deltaTime;
                if(restartTimer <= 0)
                {
                    //save all player prefs data
                    GameObject.Find("ScoreController").GetComponent<ScoreController>().SaveAllData();
                    //reset the level
                    SceneManager.LoadScene(SceneManager.GetActiveScene().name);
                }
            }






        }
    }

    void FixedUpdate()
    {
        if(loseStar)
        {
            loseStar = false;
            var newRigid = currentStar.AddComponent<Rigidbody2D>();
            // The impulse is scaled by the fixed step: at 0.02 s it is (2.8, 4) with a torque of
            // 4.
            newRigid.AddForce(new Vector2(140, 200) * Time.fixedDeltaTime, ForceMode2D.Impulse);
            newRigid.AddTorque(200 * Time.fixedDeltaTime, ForceMode2D.Impulse);

            var newRigidS = currentStarShadow.AddComponent<Rigidbody2D>();
            newRigidS.AddForce(new Vector2(140, 200) * Time.fixedDeltaTime, ForceMode2D.Impulse);
            newRigidS.AddTorque(200 * Time.fixedDeltaTime, ForceMode2D.Impulse);

        }
    }

    public void GameOver()
    {
        

        // Only this path decrements lives; the final path leaves it for FinalScoreScript, which
        // resets it to 4.
        if (lives > 1)
        {
            gameOver = true;
            lives -= 1;

        }
        else
        {
            


            gameOver = true;
            // The last life waits 1.6 times longer, 0.32 s from the default 0.2, before the star
            // transition.
            gameOverTimer = gameOverTimer * 1.6f;
            
            willTransitionStar = true;

        }

        

    }

    public void LevelComplete()
    {
        // Marks the transition as a level exit, so after 1.6 s Update saves data and loads
        // nextLevel instead of GameOver.
        gotoNextLevel = true;
        starTrans.SetTrigger("transition");
        starTransitioning = true;
    }


}
