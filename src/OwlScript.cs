/*
 * Plays its AudioSource once each time play is set true, then clears the flag so it doesn't
 * restart every frame.
 */
using UnityEngine;

public class OwlScript : MonoBehaviour
{
    private AudioSource aSource;

    public bool play;

    void Start()
    {
        aSource = GetComponent<AudioSource>();
    }

    void Update()
    {
        if (play)
        {
            play = false;
            aSource.Play();
        }
    }
}
