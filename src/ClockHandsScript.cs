/*
 * Turns two clock hands clockwise each frame: the minute hand at timerSpeed degrees per second
 * from a 180° start, and the hour hand at a quarter of that rate.
 */
using UnityEngine;

public class ClockHandsScript : MonoBehaviour
{
    public GameObject minuteHand;
    public GameObject hourHand;
    public float timerSpeed;
    // Use this for initialization
    void Start ()
    {
        minuteHand.transform.rotation = Quaternion.Euler(new Vector3(0f,0f,180f));
    }
	
	// Update is called once per frame
	void Update ()
    {

       minuteHand.transform.Rotate(new Vector3(0f, 0f, -timerSpeed) * Time.deltaTime);
       hourHand.transform.Rotate(new Vector3(0f, 0f, -timerSpeed*0.25f) * Time.deltaTime);
    }
}
