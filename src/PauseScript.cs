/*
 * Sets the pause trigger on the animator each time Escape is pressed.
 */
using UnityEngine;

public class PauseScript : MonoBehaviour
{
    public Animator a;

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            a.SetTrigger("pause");
        }
    }
}
