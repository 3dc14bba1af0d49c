/*
 * Counts the public timer down each frame, or sets it to zero at once when A, S, D or Return is
 * pressed (which also fades the music); expiry fires the star transition and loads TitleScene 1.6
 * seconds later.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class BackToMainMenu : MonoBehaviour {


    public Animator starTrans;

    private float starTransTimer = 1.6f;

    public float timer;

    private bool starTransitioning;

    public MusicScript music;

	// Use this for initialization
	void Start ()
    {
        // A static flag keeps its value across the load of TitleScene.
        MainMenuScript.startWithScores = true;

    }
	
	// Update is called once per frame
	void Update ()
    {
        timer -= Time.deltaTime;

        if (Input.GetKeyDown(KeyCode.A) || Input.GetKeyDown(KeyCode.S) || Input.GetKeyDown(KeyCode.D) || Input.GetKeyDown(KeyCode.Return))
        {
            timer = 0f;
            music.fading = true;
        }


        // The timer is never reset, so the trigger is set again every frame until the scene loads.
        if (timer <= 0f)
        {
            starTransitioning = true;
            starTrans.SetTrigger("transition");
        }

        if (starTransitioning)
        {
            starTransTimer -= Time.deltaTime;
            if (starTransTimer <= 0f)
            {
                SceneManager.LoadScene("TitleScene");
            }
        }

    }
}
