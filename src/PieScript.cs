/*
 * Resolves one thrown pie. 0.12 s after spawning it casts a single ray straight down from its own
 * position and acts on the first collider it meets. A parasprite holder (only while the scroll
 * controller is not scrolling) or a dodging character turns the throw into a miss, and a character
 * that is not dodging is hit. Any other surface, or no collider at all, spawns a pan. A pie that
 * did not miss then plays one of two splat sounds, spawns particles and destroys itself; a missed
 * pie plays its miss animation and is destroyed 0.5 s later.
 */
using UnityEngine;

/// <summary>
/// Pie thrown by the player; after a short delay it raycasts straight down to decide what it hit,
/// then splats or flies past.
/// </summary>
public class PieScript : MonoBehaviour
{
    public GameObject pan;
    public GameObject splaticles;
    public GameObject splatSound1;
    public GameObject splatSound2;
    public Animator a;
    private bool missed = false;
    private bool paraShite = false;
    private SpriteRenderer sr;
    /// <summary>
    /// Delay before the single raycast. It is reset to 200 after it fires, so the hit is resolved
    /// only once.
    /// </summary>
    private float timer = 0.12f;
    /// <summary>
    /// Lifetime left after a miss. It counts down only once missed is set.
    /// </summary>
    private float missTimer = 0.5f;
    // Start is called before the first frame update
    void Start()
    {
        sr = GetComponentInChildren<SpriteRenderer>();
    }

    // Update is called once per frame
    void Update()
    {
        timer -= Time.deltaTime;
        if (missed)
        {
            sr.sortingOrder = 5;
            missTimer -= Time.deltaTime;
            if (missTimer <= 0)
            {
                Destroy(gameObject);
            }
        }

        if (timer <= 0)
        {
            timer = 200f;
            RaycastHit2D hit = Physics2D.Raycast(transform.position, -Vector2.up);
            if(hit.collider != null)
            {
                if(hit.collider.GetComponentInParent<ParaspriteHaverScript>() != null && !GameObject.Find("ScrollController").GetComponent<ScrollController>().scrolling)
                {
                    hit.collider.GetComponentInParent<ParaspriteHaverScript>().GotHit();
                    a.SetBool("miss", true);
                    missed = true;
                    // Marks this as a parasprite hit, so the pan below is skipped when the
                    // collider has no CharacterScript.
                    paraShite = true;
                    GameObject.Find("ScrollController").GetComponent<ScrollController>().StopParasprites();
                }
                if (hit.collider.GetComponentInParent<CharacterScript>() != null)
                {
                    if (!hit.collider.GetComponentInParent<CharacterScript>().dodge)
                    {
                        hit.collider.GetComponentInParent<CharacterScript>().GotHit();
                    }
                    else
                    {
                        a.SetBool("miss", true);
                        missed = true;
                    }
                }
                else if(paraShite == false)
                {
                    // The pan is flipped 180 degrees on X and placed 0.7 below the pie, at z -3.
                    Instantiate(pan, new Vector3(transform.position.x, transform.position.y - 0.7f, -3), Quaternion.Euler(new Vector3(180, 0, 0)));
                }
            }
            else
            {
                Instantiate(pan, new Vector3(transform.position.x, transform.position.y, -3), Quaternion.identity);
            }
            if (!missed)
            {
                // Each splat sound has about an even chance.
                if (Random.Range(0.0f, 1.0f) > 0.5f)
                {
                    Instantiate(splatSound1, transform.position, Quaternion.identity);
                }
                else
                {
                    Instantiate(splatSound2, transform.position, Quaternion.identity);
                }
                Instantiate(splaticles, new Vector3(transform.position.x, transform.position.y - 0.7f, -2), Quaternion.Euler(new Vector3(90, 0, 0)));
                Destroy(gameObject);
            }
        }
    }
}
