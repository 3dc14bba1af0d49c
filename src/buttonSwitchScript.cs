using UnityEngine;
using UnityEngine.UI;

public class buttonSwitchScript : MonoBehaviour {


    public Sprite inverted;
    public Sprite normal;

    private Image i;

	// Use this for initialization
	void Start ()
    {
        i = GetComponent<Image>();
	}
	
	// Update is called once per frame
	void Update ()
    {
	    // Re-read every frame, so toggling the option elsewhere swaps the sprite right away.
	    if (OptionsMenuScript.invertControls)
        {
            i.sprite = inverted;
        }
        else
        {
            i.sprite = normal;
        }
	}
}
