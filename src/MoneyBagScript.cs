/*
 * Turns a falling bag, or its muffin variant, into a pickup on its first 2D collision. It swaps to
 * the landed sprite and, unless noEffects is set, spawns copies of bits or mufin plus a kaching
 * object, adds score, counts the bag and calls PayDoor on the ScrollController. Both controllers
 * are looked up by object name at landing, so the scene needs objects named ScoreController and
 * ScrollController.
 */
using UnityEngine;

public class MoneyBagScript : MonoBehaviour
{
    public Sprite landed;

    public Sprite muffinSprite;
    public Sprite muffinLanded;

    SpriteRenderer sr;

    public bool muffin;

    public int doorNumber;

    /// <summary>
    /// Set after the first collision, so later bounces change nothing.
    /// </summary>
    bool doOnce = false;

    /// <summary>
    /// When true, landing only swaps the sprite: no score, count or door payment.
    /// </summary>
    public bool noEffects;

    public GameObject bits;

    public GameObject mufin;
    public GameObject kaching;

    void Start()
    {
        sr = GetComponent<SpriteRenderer>();

        // muffin has to be set before Start runs for the falling sprite to match.
        if (muffin)
        {
            sr.sprite = muffinSprite;
        }
    }

    private void OnCollisionEnter2D(Collision2D collision)
    {
        if (!doOnce)
        {
            if (!muffin)
            {
                sr.sprite = landed;
                if (!noEffects)
                {
                    Instantiate(bits, new Vector3(transform.position.x, transform.position.y, -5), Quaternion.identity);
                    // One copy is always spawned and two more each appear about half the time, so
                    // there are 1 to 3 in total.
                    if (Random.Range(0f, 1f) > 0.5f)
                    {
                        Instantiate(bits, new Vector3(transform.position.x, transform.position.y, -5), Quaternion.identity);
                    }
                    if (Random.Range(0f, 1f) > 0.5f)
                    {
                        Instantiate(bits, new Vector3(transform.position.x, transform.position.y, -5), Quaternion.identity);
                    }
                    Instantiate(kaching, transform.position, Quaternion.identity);
                    // A bag is worth 100 points and a muffin 150.
                    GameObject.Find("ScoreController").GetComponent<ScoreController>().UpdateScore(100);
                    ScoreController.moneyBagsCount++;
                    GameObject.Find("ScrollController").GetComponent<ScrollController>().PayDoor(doorNumber, muffin);
                }
            }
            else
            {
                sr.sprite = muffinLanded;
                if (!noEffects)
                {
                    Instantiate(mufin, new Vector3(transform.position.x, transform.position.y, -5), Quaternion.identity);
                    if (Random.Range(0f, 1f) > 0.5f)
                    {
                        Instantiate(mufin, new Vector3(transform.position.x, transform.position.y, -5), Quaternion.identity);
                    }
                    if (Random.Range(0f, 1f) > 0.5f)
                    {
                        Instantiate(mufin, new Vector3(transform.position.x, transform.position.y, -5), Quaternion.identity);
                    }
                    Instantiate(kaching, transform.position, Quaternion.identity);
                    GameObject.Find("ScoreController").GetComponent<ScoreController>().UpdateScore(150);
                    ScoreController.moneyBagsCount++;
                    GameObject.Find("ScrollController").GetComponent<ScrollController>().PayDoor(doorNumber, muffin);
                }
            }
            // Set even when noEffects is true, so the sprite swap also happens only once.
            doOnce = true;
        }
    }

    void Update()
    {
        
    }
}
