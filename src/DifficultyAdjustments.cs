/*
 * Holds game-wide tuning values as static fields, so they keep their values across scene loads and
 * CharacterScript reads them directly; the component's own methods do nothing.
 */
using UnityEngine;

public class DifficultyAdjustments : MonoBehaviour {

    public static int level=1;

    public static float banditReadyChance = 0.5f;

    public static float trixieMaxHits= 3f;

    public static float doorReopenChance = 0.4f;

    public static int doorMaxReopen = 2;

    public static float paraspriteTimer = 10f;
    public static float paraspriteKillTime = 4f;

    public static float tickSpeed = 1f;
    public static float maxTimeForCounter = 2f;
    public static float minTimeForCounter = 1f;

    /// <summary>
    /// These are exclusive upper bounds for int Random.Range: 16 gives enemies 11–15 and 9 gives
    /// friends 1–8.
    /// </summary>
    public static int enemiesMaxNumber = 16;
    public static int friendsMaxNumber = 9;


    // Use this for initialization
    void Start ()
    {

    }
	
	// Update is called once per frame
	void Update ()
    {

    }
}
