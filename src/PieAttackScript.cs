/*
 * Waits 0.4 s after it starts, then calls Splatter on the main camera's CameraScript every frame
 * while it exists.
 */
using UnityEngine;

public class PieAttackScript : MonoBehaviour
{
    private CameraScript cs;

    float timer = 0.4f;

    void Start()
    {
        // Needs an object named Main Camera that carries a CameraScript.
        cs = GameObject.Find("Main Camera").GetComponent<CameraScript>();
    }

    void Update()
    {
        timer -= Time.deltaTime;
        if (timer <= 0)
        {
            cs.Splatter();
        }
    }
}
