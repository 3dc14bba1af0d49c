/*
 * Runs the short intro before a level: Start copies this level's difficulty settings into the
 * static DifficultyAdjustments, and Update counts levelStartTimer down, then changeSceneTimer,
 * then loads newScene. Holding all three game keys skips the wait and starts the music fade;
 * pressing just one during the wait shows the instruction text briefly.
 */
using UnityEngine;
using UnityEngine.SceneManagement;


public class LevelStarter : MonoBehaviour
{
    public MusicScript music;
    public Animator curtain;
    public float levelStartTimer = 4.4f;
    float changeSceneTimer = 1.4f;

    GameObject textRenderer;
    float texRenderTime;

    public string newScene;

    [Header("Difficulties")]
    public int level = 1;
    public float banditReadyChance = 0.5f;
    public float trixieMaxHits = 3;
    public float doorReopenChance = 0.4f;
    public int doorMaxReopen = 2;
    public float paraspriteKillTime = 4;
    public float paraspriteTimer = 10;
    public float tickSpeed = 1;
    public float maxTimeForCounter = 2;
    public float minTimeForCounter = 1;
    [Tooltip ("15 = changeling, 16 = trixie")]
    [SerializeField] public int enemiesMaxNumber = 16;
    [Tooltip("8 = pinkie, 9 = derpy")]
    [SerializeField] public int friendsMaxNumber = 9;


    // Start is called before the first frame update
    void Start()
    {
        textRenderer = GameObject.Find("Instruction");
        // ScoreController.time restarts at zero for each level, and the static difficulty fields
        // below take this object's inspector values, which DoorParentScript reads for its reopen
        // chance and limit.
        ScoreController.time = 0;


        //set the that static shit
        DifficultyAdjustments.level = level;
        DifficultyAdjustments.banditReadyChance = banditReadyChance;
        DifficultyAdjustments.trixieMaxHits = trixieMaxHits;
        DifficultyAdjustments.doorReopenChance = doorReopenChance;
        DifficultyAdjustments.doorMaxReopen = doorMaxReopen;
        DifficultyAdjustments.paraspriteKillTime = paraspriteKillTime;
        DifficultyAdjustments.paraspriteTimer = paraspriteTimer;
        DifficultyAdjustments.tickSpeed = tickSpeed;
        DifficultyAdjustments.maxTimeForCounter = maxTimeForCounter;
        DifficultyAdjustments.minTimeForCounter = minTimeForCounter;
        DifficultyAdjustments.enemiesMaxNumber = enemiesMaxNumber;
        DifficultyAdjustments.friendsMaxNumber = friendsMaxNumber;
    }

    void ShowInstruction()
    {
        if (levelStartTimer > 0)
        {
            textRenderer.SetActive(true);
        }
    }
    // Update is called once per frame
    void Update()
    {
        // With invertControls the skip and hint keys become Left, Right and Down instead of A, S
        // and D.
        if(OptionsMenuScript.invertControls == false)
        {
            if (Input.GetKey(KeyCode.A) && Input.GetKey(KeyCode.S) && Input.GetKey(KeyCode.D))
            {
                //speed everything up
                levelStartTimer = -1;

                music.fading = true;
                music.fadeSpeed = 0.8f;

                textRenderer.SetActive(false);
            }
            else if ((Input.GetKey(KeyCode.A) || Input.GetKey(KeyCode.S) || Input.GetKey(KeyCode.D)) && levelStartTimer > 0)
            {
                // ShowInstruction re-checks the timer after 0.1 s, so a skip within that delay
                // keeps the text hidden; each press also gives the text 0.7 s before the check
                // below hides it.
                Invoke("ShowInstruction", 0.1f);
                texRenderTime = 0.7f;
            }
        }
        else
        {
            if (Input.GetKey(KeyCode.LeftArrow) && Input.GetKey(KeyCode.RightArrow) && Input.GetKey(KeyCode.DownArrow))
            {
                //speed everything up
                levelStartTimer = -1;

                music.fading = true;
                music.fadeSpeed = 0.8f;

                textRenderer.SetActive(false);
            }

            // There is no else here, but the levelStartTimer check still stops the hint once a
            // skip has set it to -1.
            if(Input.GetKey(KeyCode.LeftArrow) || Input.GetKey(KeyCode.RightArrow) || Input.GetKey(KeyCode.DownArrow))
            {
                
                if (levelStartTimer > 0)
                {
                    Invoke("ShowInstruction", 0.1f);
                    texRenderTime = 0.7f;
                }
            }
        }

        texRenderTime -= Time.deltaTime;

        if(texRenderTime <= 0 && textRenderer.activeSelf)
        {
            textRenderer.SetActive(false);
        }


        levelStartTimer -= Time.deltaTime;

        // Without a skip the scene loads about 5.8 s in: 4.4 s of levelStartTimer plus 1.4 s of
        // changeSceneTimer; after a skip only the 1.4 s remains.
        if(levelStartTimer <= 0)
        {
            //slow down the transition timers
            curtain.SetFloat("speed", 1);

            changeSceneTimer -= Time.deltaTime;
            if (changeSceneTimer <= 0)
            {
                SceneManager.LoadScene(newScene);
            }
        }
    }
}
