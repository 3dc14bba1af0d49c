using UnityEngine;

public class CoinScript : MonoBehaviour {

    private Rigidbody rb;

    // Use this for initialization
    void Start ()
    {
        rb = GetComponent<Rigidbody>();
        // Scaling by the fixed physics step keeps the launch strength the same at any frame rate;
        // 0.4 scales it down further.
        rb.AddForce((new Vector3(Random.Range(-300, 300) * Time.fixedDeltaTime, Random.Range(200, 800) * Time.fixedDeltaTime, 0f))*0.4f, ForceMode.Impulse);
        rb.AddTorque(new Vector3(Random.Range(-500, 500), Random.Range(-500, 500), Random.Range(-500, 500))*Time.fixedDeltaTime, ForceMode.Impulse);
    }
	
	// Update is called once per frame
	void Update () {

    }
}
