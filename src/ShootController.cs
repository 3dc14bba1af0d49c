/*
 * Spawns a copy of the pie prefab at one of three x positions (-4.36, 0 or 4.36) when the matching
 * key is pressed. It reads a static invert flag from OptionsMenuScript to choose between the arrow
 * keys and A/S/D.
 */
using UnityEngine;

public class ShootController : MonoBehaviour
{
    public GameObject pie;
    public bool canShoot = true;
    public bool paused = false;

    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // Both flags must allow shooting, so setting either one blocks all spawning.
        if (canShoot&&!paused)
        {
            if (OptionsMenuScript.invertControls)
            {
                // Each key is checked on its own, so pressing several in one frame spawns one pie
                // per key.
                if (Input.GetKeyDown(KeyCode.LeftArrow))
                {
                    Instantiate(pie, new Vector3(-4.36f, 0, 0), Quaternion.identity);
                }
                if (Input.GetKeyDown(KeyCode.DownArrow))
                {
                    Instantiate(pie, new Vector3(0, 0, 0), Quaternion.identity);
                }
                if (Input.GetKeyDown(KeyCode.RightArrow))
                {
                    Instantiate(pie, new Vector3(4.36f, 0, 0), Quaternion.identity);
                }
            }
            else
            {
                if (Input.GetKeyDown(KeyCode.A))
                {
                    Instantiate(pie, new Vector3(-4.36f, 0, 0), Quaternion.identity);
                }
                if (Input.GetKeyDown(KeyCode.S))
                {
                    Instantiate(pie, new Vector3(0, 0, 0), Quaternion.identity);
                }
                if (Input.GetKeyDown(KeyCode.D))
                {
                    Instantiate(pie, new Vector3(4.36f, 0, 0), Quaternion.identity);
                }
            }

            
        }
    }
}
