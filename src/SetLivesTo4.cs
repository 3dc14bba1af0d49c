using UnityEngine;

/// <summary>
/// Resets lives, score and the closest time for a fresh run.
/// </summary>
public class SetLivesTo4 : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        LivesController.lives = 4;
        ScoreController.currentScore = 0;
        ScoreController.currentClosestTime = 5;
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
