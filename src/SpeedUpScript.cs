using UnityEngine;

public class SpeedUpScript : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Return))
        {
            // Time.timeScale scales every deltaTime-based timer and motion in the game, so holding
            // Return makes all of it run five times faster.
            Time.timeScale = 5;
        }
        if (Input.GetKeyUp(KeyCode.Return))
        {
            Time.timeScale = 1;
        }
    }
}
