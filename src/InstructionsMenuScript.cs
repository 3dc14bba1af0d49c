/*
 * Runs a three-page instructions screen driven by arrow keys. Two flags track the cursor: ud picks
 * the row (false for the page arrows, true for the return button) and lr picks the arrow (false
 * left, true right); ChangeSelection redraws the highlight from them. A confirm key turns the page
 * or, on the return button, hands control back to MainMenuScript.
 */
using UnityEngine;
using TMPro;
using UnityEngine.UI;

public class InstructionsMenuScript : MonoBehaviour
{

    bool active;
    bool lr;
    bool ud;

    public MainMenuScript mms;

    public TextMeshProUGUI pageNumber;

    public Image leftArrow;
    public Image rightArrow;
    public Image returnButton;

    public Sprite left;
    public Sprite leftHighlighted;
    public Sprite right;
    public Sprite rightHighlighted;
    public Sprite returnSprite;
    public Sprite returnHighlighted;


    int page;

    public GameObject pg1;
    public GameObject pg2;
    public GameObject pg3;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    /// <summary>
    /// Each opening starts on page 1 with the left arrow highlighted.
    /// </summary>
    public void Activate()
    {
        page = 0;
        ChangePage();
        active = true;
        lr = false;
        ud = false;
        ChangeSelection();
    }

    /// <summary>
    /// All pages are hidden first so only the one for page shows; only 0 to 2 map to a page.
    /// </summary>
    void ChangePage()
    {
        pg1.SetActive(false);
        pg2.SetActive(false);
        pg3.SetActive(false);

        switch (page)
        {
            case 0:
                pg1.SetActive(true);
                pageNumber.text = "1/3";
                break;

            case 1:
                pg2.SetActive(true);
                pageNumber.text = "2/3";
                break;

            case 2:
                pg3.SetActive(true);
                pageNumber.text = "3/3";
                break;
        }
    }
    // Update is called once per frame
    void Update()
    {
        if(active)
        {

            // Left and right move the cursor only on the arrow row; on the return button they do
            // nothing.
            if(ud == false)
            {
                if(Input.GetKeyDown(KeyCode.LeftArrow))
                {
                    lr = false;
                    ChangeSelection();
                    mms.SoundMove();
                }
                if (Input.GetKeyDown(KeyCode.RightArrow))
                {
                    lr = true;
                    ChangeSelection();
                    mms.SoundMove();
                }
            }
            if(Input.GetKeyDown(KeyCode.UpArrow))
            {
                ud = false;
                ChangeSelection();
                mms.SoundMove();
            }
            if (Input.GetKeyDown(KeyCode.DownArrow))
            {
                ud = true;
                ChangeSelection();
                mms.SoundMove();
            }

            if(Input.GetKeyDown(KeyCode.A) || Input.GetKeyDown(KeyCode.S) || Input.GetKeyDown(KeyCode.D) || Input.GetKeyDown(KeyCode.Return))
            {
                mms.SoundClick();
                if (ud == false)
                {
                    // The bounds keep page within 0 to 2: right moves only from 0 or 1 and left
                    // only from 1 or 2, so confirming past either end just plays the click.
                    if (lr == true)
                    {
                        //right
                        if (page <= 1)
                        {
                            page++;
                            ChangePage();
                        }
                    }
                    else
                    {
                        //left
                        if (page >= 1)
                        {
                            page--;
                            ChangePage();
                        }
                    }
                }
                else
                {
                    //close this menu
                    active = false;
                    mms.CameraAnim("returnInstructions");

                    // active is cleared first so this screen ignores input while the camera moves;
                    // the main menu takes over 0.3 s later.
                    Invoke("ActivateMainMenu", 0.3f);
                }
            }
        }
    }

    void ActivateMainMenu()
    {
        mms.mainMenuActive = true;
    }

    /// <summary>
    /// Resets all three sprites before highlighting one, so exactly one control shows highlighted.
    /// </summary>
    void ChangeSelection()
    {
        leftArrow.sprite = left;
        rightArrow.sprite = right;
        returnButton.sprite = returnSprite;

        if(ud == false)
        {
            if(lr == true)
            {
                rightArrow.sprite = rightHighlighted;
            }
            else
            {
                leftArrow.sprite = leftHighlighted;
            }
        }
        else
        {
            //return
            returnButton.sprite = returnHighlighted;
        }
    }
}
