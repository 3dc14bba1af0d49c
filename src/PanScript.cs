/*
 * Gives the object one random spin and sideways push on its first physics step, then destroys it
 * once it falls to y -6 or below.
 */
using UnityEngine;

public class PanScript : MonoBehaviour
{

    Rigidbody rb;

    bool doOnce = false;

    void Start()
    {
        rb = GetComponent<Rigidbody>();
    }

    private void FixedUpdate()
    {
        if (!doOnce)
        {
            doOnce = true;
            // Inside FixedUpdate, Time.deltaTime is the fixed timestep, so the impulse size scales
            // with that setting.
            rb.AddTorque(new Vector3(Random.Range(600f, 1000f), Random.Range(-200f, 200f), Random.Range(-200f, 200f)) * Time.deltaTime * 0.8f, ForceMode.Impulse);
            rb.AddForce(new Vector3(Random.Range(-200f, 200f), 0, 0) * 0.7f * Time.deltaTime, ForceMode.Impulse);
        }
    }

        void Update()
    {
        if (transform.position.y <= -6)
        {
            Destroy(gameObject);
        }
    }
}
