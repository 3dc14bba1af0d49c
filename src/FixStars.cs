/*
 * Hides star icons and their shadows to match the static LivesController.lives at start: 4 keeps
 * all three, 3 hides the third, 2 the second and third, 1 all of them.
 */
using UnityEngine;

public class FixStars : MonoBehaviour
{
    public GameObject star1;
    public GameObject starShadow1;
    public GameObject star2;
    public GameObject starShadow2;
    public GameObject star3;
    public GameObject starShadow3;
    // Start is called before the first frame update
    void Start()
    {
        // Any other value, including 0, leaves every star shown.
        switch (LivesController.lives)
        {
            case 4:
                break;
            case 3:
                star3.SetActive(false);
                starShadow3.SetActive(false);
                break;
            case 2:
                star3.SetActive(false);
                starShadow3.SetActive(false);
                star2.SetActive(false);
                starShadow2.SetActive(false);
                break;
            case 1:
                star3.SetActive(false);
                starShadow3.SetActive(false);
                star2.SetActive(false);
                starShadow2.SetActive(false);
                star1.SetActive(false);
                starShadow1.SetActive(false);
                break;


        }
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
