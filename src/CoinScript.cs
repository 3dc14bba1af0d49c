using UnityEngine;

public class CoinScript : MonoBehaviour {

    private Rigidbody rb;

    // Use this for initialization
    void Start ()
    {
        rb = GetComponent<Rigidbody>();
        // Scaling by deltaTime makes the launch strength depend on the first frame's time; 0.4
        // scales it down further.
        rb.AddForce((new Vector3(Random.Range(-300, 300) * Time.deltaTime, Random.Range(200, 800) * Time.deltaTime, 0f))*0.4f, ForceMode.Impulse);
        rb.AddTorque(new Vector3(Random.Range(-500, 500), Random.Range(-500, 500), Random.Range(-500, 500))*Time.deltaTime, ForceMode.Impulse);
    }
	
	// Update is called once per frame
	void Update () {

    }
}
