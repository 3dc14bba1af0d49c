using UnityEngine;

/// <summary>
/// Destroys its object after deathTimer seconds.
/// </summary>
public class SelfDestruct : MonoBehaviour
{
    public float deathTimer;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        deathTimer -= Time.deltaTime;
        if(deathTimer <= 0)
        {
            Destroy(gameObject);
        }
    }
}
