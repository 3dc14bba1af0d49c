/*
 * Shakes the camera vertically and runs three one-shot end sequences. Update offsets the camera's
 * y from pos by a sine wave whose amplitude, set by Shake, decays by 2 per second to zero.
 * Splatter, Zapped and Parasprited share splatterOnce, so only the first of them called runs. Each
 * chains its later steps with Invoke, and each moves pos to a preset position, either at once or
 * in a later step.
 */
using UnityEngine;

public class CameraScript : MonoBehaviour {

    private float shakeMultiplier;
    public Vector3 pos;
    [Header("splatted")]
    public Vector3 newPos;
    public GameObject splatterObj;
    public SpriteRenderer splatterSheriff;
    public Sprite sittingSheriff;
    public SplatFrontScript sfs;
    public Transform piePanOrigin;
    public GameObject piePan;

    private bool splatterOnce;


    public GameObject smashSound;

    private float shakeSpeed = 55f;
    private float sinFloat;
    private float shakeAmount;

    private bool shakesOnce;
    private float sinNumber;


    [Header("zapped")]
    public Vector3 zappedPos;
    public GameObject zapObj;
    public Animator zapSheriff;
    public SplatFrontScript zfs;
    public GameObject zapSound;

    [Header("paraShites")]
    public Vector3 paraspritePos;
    public Animator PSanim;
    public GameObject flapSound;
    public GameObject purrSound;
    public AudioSource owl;


    // Use this for initialization
    void Start ()
    {
        pos = transform.position;
	}

    /// <summary>
    /// shakesOnce is never cleared in this class, so only the first Shake sets an amplitude; later
    /// calls are ignored.
    /// </summary>
    public void Shake(float shakeNumber)
    {
        if (!shakesOnce)
        {
            shakesOnce = true;
            shakeMultiplier = shakeNumber;
        }
    }

	
	// Update is called once per frame
	void Update ()
    {

        sinNumber += (Time.deltaTime * shakeSpeed);
        // Example: Shake(2) gives a peak offset of 2 × 0.3 = 0.6 units that shrinks to zero after
        // one second, while sinNumber advances 55 radians per second.
        shakeAmount = Mathf.Sin(sinNumber) * shakeMultiplier;
        

        if (shakeMultiplier > 0)
        {
            shakeMultiplier -= Time.deltaTime*2;
        }
        else
        {
            shakeMultiplier = 0;
        }

        transform.position = new Vector3(pos.x, pos.y + (shakeAmount * 0.3f), pos.z);
	}

    public void Parasprited()
    {
        if (!splatterOnce)
        {
            Instantiate(purrSound, transform.position, Quaternion.identity);
            splatterOnce = true;

            PSanim.SetTrigger("rise");
            // The camera moves and the flap sound plays 1.5 seconds after the rise trigger.
            Invoke("Parasprited2", 1.5f);
            owl.volume = 0;
        }
    }

    void Parasprited2()
    {
        Instantiate(flapSound, transform.position, Quaternion.identity);
        pos = paraspritePos;
    }

    public void Zapped()
    {
        if (!splatterOnce)
        {
            splatterOnce = true;
            pos = zappedPos;
            zfs.activated = true;
            Instantiate(zapSound, transform.position, Quaternion.identity);
            // Zap2 follows after 1.7 s and Zap3 0.3 s after that.
            Invoke("Zap2", 1.7f);
        }
    }

    void Zap2()
    {
        Shake(2f);
        zapObj.SetActive(false);
        Invoke("Zap3", 0.3f);
    }

    void Zap3()
    {
        zapSheriff.SetTrigger("zap");
    }

    public void Splatter()
    {
        if (!splatterOnce)
        {
            
            splatterOnce = true;
            pos = newPos;
            sfs.activated = true;
            // Splatter2 follows after 1.7 s and Splatter3 1.5 s later, 3.2 s after the call.
            Invoke("Splatter2", 1.7f);
        }
    }

    void Splatter2()
    {
        Shake(2f);
        splatterObj.SetActive(false);
        Instantiate(smashSound, transform.position, Quaternion.identity);
        Invoke("Splatter3", 1.5f);
    }

    void Splatter3()
    {
        Instantiate(piePan, new Vector3(piePanOrigin.position.x, piePanOrigin.position.y, -3f), Quaternion.identity);
        splatterSheriff.sprite = sittingSheriff;
    }

}
