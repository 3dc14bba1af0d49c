using UnityEngine;

public class EndingSplort : MonoBehaviour
{
    public float waitForIt;

    AudioSource splort;
    // Start is called before the first frame update
    void Start()
    {
        splort = GetComponent<AudioSource>();
    }

    // Update is called once per frame
    void Update()
    {
        waitForIt -= Time.deltaTime;
        if(waitForIt <= 0)
        {
            // Pushes the timer far ahead so the sound plays only once.
            waitForIt = 300000;
            splort.Play();
        }
    }
}
