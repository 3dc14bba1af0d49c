/*
 * Drives one door: StartEvent opens it and spawns a character that is randomly friend or enemy,
 * and CloseDoor may reopen it by chance before the door is released. ScrollController.openDoors is
 * shared by all doors; each opening sequence adds one and its final release removes one, so a
 * reopen skips the add. A separate parasprite path opens the door at start and closes it with a
 * score bonus and no reopen chance.
 */
using UnityEngine;

public class DoorParentScript : MonoBehaviour
{
    private DoorScript ds;
    private bool open;
    public bool openForEvents;
    public int doorNumber;
    public GameObject childDoor;
    SkinnedMeshRenderer mr;
    public Texture2D texToChange;

    public int screenPosition;

    public GameObject character;

    public GameObject openDoorSound;
    public GameObject closeDoorSound;
    int doorReopenNumber;
    bool doorReopened;

    public bool startOpen;
    // Start is called before the first frame update
    void Start()
    {
        ds = GetComponentInChildren<DoorScript>();
        mr = childDoor.GetComponent<SkinnedMeshRenderer>();

        //only do for final door
        if(startOpen)
        {
            // DoorScript.OpenClose skips the Animator until DoorScript.Start has fetched it, so
            // the opening is deferred a moment instead of made here.
            Invoke("OpenDoorParasprite", 0.01f);
        }

        ChangeMat(texToChange);
    }

    public void StartEvent()
    {
        if (!open)
        {
            
            // A reopen from AllowScrolling reuses the count taken by the first opening; the flag
            // is cleared so the next fresh opening counts again.
            if (!doorReopened)
            {
                ScrollController.openDoors++;

            }
            else
            {
                doorReopened = false;
            }
            
            open = true;
            openForEvents = true;
            ds.OpenClose(open);
            Instantiate(openDoorSound, transform.position, Quaternion.identity);

            //spawn a character
            var newOCChar = Instantiate(character, new Vector3(transform.position.x, 0, 0), Quaternion.identity);
            newOCChar.GetComponent<CharacterScript>().homeDoor = this;
            // The enemy chance moves 0.1 against each result: from 0.5 an enemy leaves 0.4, then a
            // friend brings it back to 0.5.
            if(Random.Range(0.0f, 1.0f) < percentChanceOfEnemy)
            {
                newOCChar.GetComponent<CharacterScript>().friend = false;
                percentChanceOfEnemy -= 0.1f;
                
            }
            else
            {
                newOCChar.GetComponent<CharacterScript>().friend = true;
                percentChanceOfEnemy += 0.1f;
            }
        }
    }

    public void CloseDoor()
    {
        if (open)
        {
            open = false;
            ds.OpenClose(open);
            Invoke("CloseDoorSound", 0.01f);
            // AllowScrolling runs once the close has had 0.4 s and decides whether this door
            // reopens or frees its count.
            Invoke("AllowScrolling", 0.4f);
        }
    }

    public void CloseDoorNoReopen()
    {
        
        if (open)
        {
            open = false;
            openForEvents = false;
            ds.OpenClose(open);
            Invoke("CloseDoorSound", 0.01f);
        }
    }


    void CloseDoorSound()
    {
        Instantiate(closeDoorSound, transform.position, Quaternion.identity);
    }

    public void OpenDoor()
    {
        if (!open)
        {
            open = true;
            
            Instantiate(openDoorSound, transform.position, Quaternion.identity);
            ds.OpenClose(open);
        }
    }

    void OpenDoorParasprite()
    {
        open = true;
        ds.OpenClose(open);
        openForEvents = true;
    }

    public void CloseDoorParasprite()
    {
        // Adds a count that AllowScrollingNoReopen removes 0.9 s later (0.5 s here plus 0.4 s
        // there), so the door counts as open until it has shut.
        ScrollController.openDoors++;

        GameObject.Find("ScoreController").GetComponent<ScoreController>().UpdateScore(250);
        Invoke("ActuallyCloseDoorParasprite", 0.5f);

    }

    void ActuallyCloseDoorParasprite()
    {
        ds.OpenClose(false);
        Invoke("CloseDoorSound", 0.01f);
        Invoke("AllowScrollingNoReopen", 0.4f);
        // open and openForEvents stay true until 0.6 s after the close starts, so OpenDoor and
        // StartEvent, which both check open, cannot reopen it meanwhile.
        Invoke("SpecialParaspriteClose", 0.6f);
    }

    void SpecialParaspriteClose()
    {
        open = false;
        openForEvents = false;
    }

    void AllowScrolling()
    {
        // Reopens while the roll is under doorReopenChance and fewer than doorMaxReopen reopens
        // have happened; with a max of 2 a door reopens at most twice before it is released and
        // its counter reset.
        if(Random.Range(0.0f, 1.0f) < DifficultyAdjustments.doorReopenChance
            && doorReopenNumber < DifficultyAdjustments.doorMaxReopen)
        {
            doorReopenNumber++;
            doorReopened = true;
            StartEvent();
        }
        else
        {
            openForEvents = false;
            doorReopenNumber = 0;
            ScrollController.openDoors--;
        }

    }

    void AllowScrollingNoReopen()
    {
        doorReopenNumber = 0;
        ScrollController.openDoors--;
    }

    public void ChangeMat(Texture2D tex)
    {
        // Renderer.material gives this renderer its own material copy, so the texture applies to
        // this door only.
        mr.material.SetTexture("_doorTex", tex);
    }

    public float percentChanceOfEnemy = 0.5f;

    // Update is called once per frame
    void Update()
    {
        
    }
}
