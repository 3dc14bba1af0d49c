/*
 * Plays music at full or zero volume according to OptionsMenuScript.musicOn, and can fade it out.
 * While fading is true, volume drops by fadeSpeed per second, so fadeSpeed 1 gives 0.5 after half
 * a second. The fade applies only when music is enabled.
 */
using UnityEngine;

public class MusicScript : MonoBehaviour
{
    private AudioSource aSource;

    float fadeFloat = 1;
    public float fadeSpeed = 1;

    public bool fading = false;

    void Start()
    {
        aSource = GetComponent<AudioSource>();

        if (!OptionsMenuScript.musicOn)
        {
            aSource.volume = 0;
        }
    }

    public void ToggleSound(bool musicOn)
    {
        if (musicOn)
        {
            aSource.volume = 1;
        } else
        {
            aSource.volume = 0;
        }
    }
    void Update()
    {
        if (fading)
        {
            fadeFloat -= Time.deltaTime * fadeSpeed;
            if (OptionsMenuScript.musicOn)
            {
                aSource.volume = fadeFloat;
            }
        }
    }
}
