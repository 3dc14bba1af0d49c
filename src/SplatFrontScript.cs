/*
 * While activated, moves each splat away from center at a velocity fixed in Start. After 0.01
 * seconds it also shrinks each splat by 1% per frame.
 */
using UnityEngine;

public class SplatFrontScript : MonoBehaviour
{
    public GameObject[] splats;
    public Vector3[] splatSpeeds;

    public Vector3 center;

    public float speedMult;

    public bool activated;

    float timer = 0.01f;

    // Start is called before the first frame update
    void Start()
    {
        for (int i=0; i<splats.Length; i++)
        {
            // The velocity is the offset from center times speedMult: a splat at (2,0,0) with
            // center at the origin and speedMult 3 moves (6,0,0) per second. splatSpeeds needs one
            // slot per splat.
            splatSpeeds[i] = (splats[i].transform.position - center) * speedMult;
        }
    }

    // Update is called once per frame
    void Update()
    {
        if (activated)
        {
            timer -= Time.deltaTime;
            for (int i = 0; i < splats.Length; i++)
            {
                splats[i].transform.position = splats[i].transform.position + splatSpeeds[i] * Time.deltaTime;
            }
            if (timer <= 0)
            {
                for (int i = 0; i<splats.Length; i++)
                {
                    splats[i].transform.localScale = splats[i].transform.localScale * 0.99f;
                }
            }
        }
        
    }
}
