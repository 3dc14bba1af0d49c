using UnityEngine;

public class SoundEffectScript : MonoBehaviour
{
    AudioSource aSource;
    // Start is called before the first frame update
    void Start()
    {
        aSource = GetComponent<AudioSource>();
        // Muting is read only once in Start, so a later change to sfxOn does not reach this
        // source.
        if (OptionsMenuScript.sfxOn==false)
        {
            aSource.volume = 0;
        }
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
