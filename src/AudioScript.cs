/*
 * Silences the attached AudioSource at start when music is off; once quieten is set and music is
 * on, Update fades it from 1 toward 0 over about one second.
 */
using UnityEngine;

public class AudioScript : MonoBehaviour
{
    AudioSource aSource;
    private float baseVolume = 1f;

    public bool quieten;

    void Start()
    {
        aSource = GetComponent<AudioSource>();
        if (OptionsMenuScript.musicOn == false)
        {
            aSource.volume = 0f;
        }
    }

    void Update()
    {
        if (quieten && OptionsMenuScript.musicOn)
        {
            baseVolume -= Time.deltaTime;
            aSource.volume = baseVolume;
        }
    }
}
