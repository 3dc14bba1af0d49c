/*
 * Picks one of three clips at random when the object starts and plays it once through the attached
 * AudioSource.
 */
using UnityEngine;

public class DoorOpenSoundScript : MonoBehaviour {

    AudioSource aSource;

    public AudioClip c1;
    public AudioClip c2;
    public AudioClip c3;

    // Use this for initialization
    void Start () {
        aSource = GetComponent<AudioSource>();
        // int Random.Range excludes 3, so 0, 1 and 2 are equally likely.
        switch (Random.Range(0,3))
        {
            case 0: aSource.clip = c1; break;
            case 1: aSource.clip = c2; break;
            case 2: aSource.clip = c3; break;
        }
        aSource.Play();

	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
