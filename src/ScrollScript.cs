/*
 * Moves a scrolling object one step of 4.36 units when ScrollController calls Scroll, easing
 * linearly over about 0.77 s in LateUpdate. On arrival it records a left, middle or right slot on
 * an attached DoorParentScript, destroys itself past x 6.9 and reports back through StopScrolling.
 * Objects flagged spawnsBetweenScrolls instead drift at 7 units per second in Update until
 * StopScrolling is called. They start drifting at once if spawned mid-scroll.
 */
using UnityEngine;

public class ScrollScript : MonoBehaviour
{
    float scrollDistance = 4.36f;
    private float currentX;
    private float targetX;
    private bool scrolling = false;
    private float scrollLerp = 0;
    private ScrollController sc;
    public bool spawnsBetweenScrolls;
    // Start is called before the first frame update
    void Start()
    {
        sc = GameObject.Find("ScrollController").GetComponent<ScrollController>();
        if(spawnsBetweenScrolls && sc.scrolling)
        {
            Scroll(sc.scrollingLeft);
        }
    }

    public void Scroll(bool left)
    {
        currentX = transform.position.x;
        if (left)
        {
            targetX = currentX - scrollDistance;
        }
        else
        {
            targetX = currentX + scrollDistance;
        }
        scrollLerp = 0;
        scrolling = true;
    }

    public void StopScrolling()
    {
        // Only drifting objects stop here; eased objects stop themselves on arrival.
        if (spawnsBetweenScrolls)
        {
            scrolling = false;
        }
    }

    private void Update()
    {
        if (spawnsBetweenScrolls)
        {
            if (scrolling)
            {
                if (sc.scrollingLeft)
                {
                    transform.position += new Vector3(-7, 0, 0) * Time.deltaTime;// move left
                }
                else
                {
                    transform.position += new Vector3(7, 0, 0) * Time.deltaTime;
                }
            }
        }
    }

    private void LateUpdate()
    {
        if (scrolling)
        {
            // At 1.3 per second the lerp reaches 1 after about 0.77 s.
            scrollLerp += Time.deltaTime * 1.3f;
            if (!spawnsBetweenScrolls)
            {
                if (scrollLerp >= 1)
                {
                    int scNum;
                    // Example: an object at 4.36 scrolling left lands at 0 and gets slot 1, while
                    // one at 0 going right lands at 4.36 and gets slot 2.
                    if (targetX > 1)
                    {
                        scNum = 2;
                    }
                    else if (targetX < -1)
                    {
                        scNum = 0;
                    }
                    else
                    {
                        scNum = 1;
                    }
                    if (GetComponent<DoorParentScript>() != null)
                    {
                        GetComponent<DoorParentScript>().screenPosition = scNum;
                    }
                    scrollLerp = 1;
                    scrolling = false;
                    // Destroy takes effect at the end of the frame, so the position snap and
                    // StopScrolling below still run. An object at 8.72 scrolled right reaches
                    // 13.08 and is removed.
                    if (targetX > 6.9f || targetX < -6.9f)
                    {
                        Destroy(gameObject);
                    }
                    transform.position = new Vector3(targetX, transform.position.y, transform.position.z);
                    sc.StopScrolling();
                }
                else
                {
                    transform.position = new Vector3(Mathf.Lerp(currentX, targetX, scrollLerp), transform.position.y, transform.position.z);
                }
            }
        }
    }
}
