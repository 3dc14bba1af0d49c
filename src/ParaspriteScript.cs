/*
 * Gives each parasprite a random hover speed and body colour. When told to leave, it hides its
 * face, turns its wings, shrinks while moving to the given point and then destroys itself.
 */
using UnityEngine;

public class ParaspriteScript : MonoBehaviour
{
    Vector3 startPos, fuckOffPos;
    bool fuckOff;

    public Animator wingAnim;
    public Animator hoverAnim;

    public SpriteRenderer paraspriteFace;

    float lerp;

    public SpriteRenderer paraspriteBody;

    public Color32[] colors;

    void Start()
    {
        hoverAnim.speed = Random.Range(0.8f, 1.2f);
        // The int overload excludes the upper bound, so any index of colors can be picked; colors
        // must not be empty.
        paraspriteBody.color = colors[Random.Range(0, colors.Length)];
    }

    public void FuckOff(Vector3 pos)
    {
        startPos = transform.position;
        fuckOff = true;
        fuckOffPos = pos;
        wingAnim.SetTrigger("turn");
        paraspriteFace.enabled = false;
    }

    void Update()
    {
        if (fuckOff)
        {
            // lerp grows by 2 per second, so leaving takes 0.5 s. At 0.25 s the parasprite is half
            // size and halfway to the point.
            lerp += Time.deltaTime * 2f;

            if (lerp < 1)
            {
                transform.localScale = new Vector3(1 - lerp, 1 - lerp, 1 - lerp);
                transform.position = Vector3.Lerp(startPos, fuckOffPos, lerp);
            } else
            {
                transform.position = fuckOffPos;
                Destroy(gameObject);
            }
        }
 
    }
}
