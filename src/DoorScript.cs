using UnityEngine;

public class DoorScript : MonoBehaviour
{

    Animator a;
    public bool open;
    // Start is called before the first frame update
    void Start()
    {
        a = GetComponent<Animator>();

        // Runs the animator fast for 0.1 s so the door snaps to its starting state before normal
        // speed.
        a.speed = 20;
        Invoke("SlowDown", 0.1f);
    }

    void SlowDown()
    {
        a.speed = 1;
    }

    public void OpenClose(bool openOrNot)
    {
        open = openOrNot;
        // OpenClose can be called before Start has fetched the Animator; the state is still stored
        // in open.
        if (a != null)
        {
            a.SetBool("open", open);
        }
    }
    // Update is called once per frame
    void Update()
    {
        
    }
}
