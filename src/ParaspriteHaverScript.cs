/*
 * Clears a group of parasprites the first time GotHit is called. Each one is sent toward a point
 * 0.2 units right of this object and the linked door is told to close. The collider object is
 * disabled after 0.3 s, and this object is destroyed after 0.5 s.
 */
using UnityEngine;

public class ParaspriteHaverScript : MonoBehaviour
{
    public ParaspriteScript[] parasprites;
    public DoorParentScript correspondingDoor;

    bool canOnlyHitOnce = false;

    public GameObject colliderObject;

    void Start()
    {
        
    }

    public void GotHit()
    {
        // Later hits are ignored.
        if (!canOnlyHitOnce)
        {
            
            canOnlyHitOnce = true;
            foreach (ParaspriteScript ps in parasprites)
            {
                ps.FuckOff(transform.position + new Vector3(0.2f, 0, 0));
                
            }
            correspondingDoor.CloseDoorParasprite();
            
            Invoke("DeleteCol", 0.3f);
            Invoke("DeleteThis", 0.5f);
        }
    }

    void DeleteCol()
    {
        colliderObject.SetActive(false);
    }

    void DeleteThis()
    {
        Destroy(gameObject);
    }

    void Update()
    {
 
    }
}
