/*
 * Makes the object jitter around where it started: each frame SmoothDamp pulls it toward a random
 * target up to distance away on x and y, picked first in Start, replaced after 0.7 s and then
 * every 0.1 s.
 */
using UnityEngine;

public class ErraticMovement : MonoBehaviour
{
    Vector3 startPos;
    public Vector3 currentPos;
    public Vector3 newPos;
    public float distance;
    // Start is called before the first frame update
    void Start()
    {
        startPos = transform.position;

        currentPos = startPos;
        newPos = startPos + new Vector3(Random.Range(-distance, distance), Random.Range(-distance, distance), 0);
    }

    private Vector3 velocity = Vector3.zero;
    private float newPosTimer = 0.7f;
    // Update is called once per frame
    void Update()
    {
        transform.position = Vector3.SmoothDamp(transform.position, newPos, ref velocity, 0.1f);

        newPosTimer -= Time.deltaTime;
        

        if (newPosTimer <= 0)
        {
            // With a 0.1 s smooth time, a target is usually replaced before it is reached.
            newPosTimer = 0.1f;
            currentPos = transform.position;
            newPos = startPos + new Vector3(Random.Range(-distance, distance), Random.Range(-distance, distance), 0);
        }
    }
}
