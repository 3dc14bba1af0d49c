using UnityEngine;

/// <summary>
/// Spins the object by rotation degrees per second.
/// </summary>
public class Rotator : MonoBehaviour
{
    public Vector3 rotation;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        transform.Rotate(rotation * Time.deltaTime);
    }
}
