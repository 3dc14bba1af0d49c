using UnityEngine;
using UnityEngine.SceneManagement;

public class StartMenuScript : MonoBehaviour
{
    public Animator starTrans;
    /// <summary>
    /// These fields are not read in the code here.
    /// </summary>
    bool transitioning = false;

    float transTimer = 1.67f;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
    }
}
