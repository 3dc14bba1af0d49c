/*
 * Runs one door's counter on the HUD. begin starts the tick animation, and the counter becomes
 * ready when the Animator reaches tickOFF. Update then checks at random 1–2 s intervals. If the
 * counter is ready, on screen, not scrolling, the round is not over and there are no parasprites,
 * it calls StartEvent on each scrolling DoorParentScript whose doorNumber is number − 1. Pay
 * records the payment, shows muffin sprites if needed and registers it with ScrollController.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class CounterScript : MonoBehaviour
{
    public int number;
    public Animator tickAnim;
    public Animator readyAnim;
    public Animator kachingAnim;
    private bool inProgress;
    private bool ready;
    /// <summary>
    /// Seconds until the next event check, refilled with a value from 1 to 2.
    /// </summary>
    private float randomFloat;
    public bool onScreen;
    public TextMeshProUGUI t;
    public Color32 active;
    public Color32 inactive;
    private ScrollController sc;
    public bool paid;
    public bool muffin;
    public Image sr1;
    public Image sr2;
    public Sprite horseshoeSprite;
    public Sprite muffinSprite;

    public bool parasprite;
    public Image paraImage;

    private float friendlyChance = 0.5f;
    private float paraBlinkTimer = 0.2f;

    // Use this for initialization
    void Start ()
    {
        sc = GameObject.Find("ScrollController").GetComponent<ScrollController>();
        randomFloat = Random.Range(1f, 2f);
    }

    public void SetTickSpeed(float speed)
    {
        tickAnim.SetFloat("speedMult", speed);
    }

    public void OnScreen()
    {
        onScreen = true;
        t.color = active;
    }

    public void OffScreen()
    {
        onScreen = false;
        t.color = inactive;
    }

    public void StartParasprites()
    {
        parasprite = true;
    }

    public void EndParasprites()
    {
        parasprite = false;
        paraImage.enabled = false;
    }

    /// <summary>
    /// Does nothing while the counter is ticking or ready. When on screen, it also refuses if the
    /// matching door is openForEvents.
    /// </summary>
    public void begin()
    {
        bool canStartEvent = true;
        if (!inProgress && !ready)
        {
            if (onScreen)
            {
                foreach (GameObject g in GameObject.FindGameObjectsWithTag("Scrolling"))
                {
                    if (g.GetComponent<DoorParentScript>()!=null)
                    {
                        if (g.GetComponent<DoorParentScript>().doorNumber == number-1 && g.GetComponent<DoorParentScript>().openForEvents)
                        {
                            canStartEvent = false;
                        }
                    }
                }
            }

            if (canStartEvent)
            {
                tickAnim.SetBool("ready", true);
                // ready stays true for 0.2 s, then inProgress makes Update watch for tickOFF.
                Invoke("PostBegin", 0.2f);
            }
        }
    }

    void PostBegin()
    {
        tickAnim.SetBool("ready", false);
        inProgress = true;
    }

    public void Pay(bool muffined)
    {

        muffin = muffined;
        if (muffin)
        {
            sr1.sprite = muffinSprite;
            sr2.sprite = muffinSprite;
            sr2.color = Color.white;
        }
        // sc is still null if Pay arrives before Start has run.
        if (sc != null)
        {
            // Door numbers are one below counter numbers, as in begin and StartDoorEvent.
            sc.RegisterPay(number - 1);
        }
        kachingAnim.SetTrigger("paid");
        paid = true;

        
    }

    void StartDoorEvent()
    {
        readyAnim.SetBool("ready", false);
        foreach (GameObject g in GameObject.FindGameObjectsWithTag("Scrolling"))
            {
                if (g.GetComponent<DoorParentScript>()!=null)
                {
                    if (g.GetComponent<DoorParentScript>().doorNumber == number - 1)
                    {
                        g.GetComponent<DoorParentScript>().StartEvent();
                    }
                }
            }
    }

    public void StopAnimators()
    {
        tickAnim.speed = 0f;
        readyAnim.speed = 0f;
    }

    // Update is called once per frame
    void Update () {

        if (parasprite)
        {
            paraBlinkTimer -= Time.deltaTime;
            if (paraBlinkTimer <= 0f)
            {
                paraImage.enabled = !paraImage.enabled;
                paraBlinkTimer = 0.2f;
            }
            // randomFloat is pinned at 1.6 each frame and then reduced by one frame's time, so it
            // never reaches zero and no event starts while parasprites run.
            randomFloat = 1.6f;
        }

        if (inProgress)
        {
            // Checks the current state of Animator layer 0 by name.
            if (tickAnim.GetCurrentAnimatorStateInfo(0).IsName("tickOFF"))
            {
                inProgress = false;
                ready = true;
                readyAnim.SetBool("ready", true);
            }
        }

        // Example: a start value of 1.3 expires after about 1.3 s. A failed check still draws a
        // new delay, so a ready counter retries every 1–2 s.
        if (randomFloat <= 0)
        {
            randomFloat = Random.Range(1f, 2f);
            if (ready && onScreen && !sc.scrolling && !ScrollController.itsOver && !parasprite)
            {
                StartDoorEvent();
                ready = false;
            }
        }

        randomFloat -= Time.deltaTime;

    }
}
