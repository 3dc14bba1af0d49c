/*
 * Once DoIt is called, drifts this object in a random direction, spins it and shrinks it to
 * nothing over one second.
 */
using UnityEngine;

public class UIparticle : MonoBehaviour
{
    bool doingIt = false;

    float scale = 1;
    Vector2 motion;
    float turnSpeed;

    // Start is called before the first frame update
    void Start()
    {
        // Speed on each axis is within ±6 units per second, and spin is within ±300 degrees per
        // second.
        motion = new Vector2(Random.Range(-6.0f, 6.0f), Random.Range(-6.0f, 6.0f));
        turnSpeed = Random.Range(-300.0f, 300.0f);
     }

    public void DoIt()
    {
        doingIt = true;
    }

    // Update is called once per frame
    void Update()
    {
        if (doingIt)
        {
            transform.position = new Vector3(transform.position.x + motion.x * Time.deltaTime, transform.position.y + motion.y * Time.deltaTime, transform.position.z);
            scale -= Time.deltaTime;
            if (scale <= 0)
            {
                // Clamping keeps the scale from going negative once a second has passed.
                scale = 0;
            }
            transform.localScale = new Vector3(scale, scale, scale);
            transform.Rotate(new Vector3(0, 0, turnSpeed) * Time.deltaTime);
        }
    }
}
