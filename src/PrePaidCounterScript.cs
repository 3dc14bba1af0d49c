using UnityEngine;

/// <summary>
/// Marks counters as already paid when the level loads; prePaidCounter must hold at least 12
/// entries.
/// </summary>
public class PrePaidCounterScript : MonoBehaviour
{
    public bool[] prePaidCounter;
    // Start is called before the first frame update
    void Start()
    {
        for(int i = 0; i < 12; i++)
        {
            ScrollController.counterPaid[i] = prePaidCounter[i];
        }
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
