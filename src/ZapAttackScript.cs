/*
 * After 0.3 seconds, calls Zapped on the camera found by the name "Main Camera", and does so again
 * on each later frame.
 */
using UnityEngine;

public class ZapAttackScript : MonoBehaviour
{
    CameraScript cs;

    float timer = 0.3f;

    private void Start()
    {
        cs = GameObject.Find("Main Camera").GetComponent<CameraScript>();
    }

    void Update()
    {
        timer -= Time.deltaTime;
        if (timer <= 0)
        {
            cs.Zapped();
        }
    }
}
