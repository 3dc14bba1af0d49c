/*
 * Once timer runs out, swaps this object's sprite to newSprite and shows both rotating pie meshes.
 * Update relies on sr, which Start fills from a SpriteRenderer on this object.
 */
using UnityEngine;

public class SilverStarLvl2 : MonoBehaviour
{
    private SpriteRenderer sr;
    public Sprite newSprite;

    public MeshRenderer rotatingPie;
    public MeshRenderer rotatingPie2;

    public float timer = 3;

    void Start()
    {
        sr = GetComponent<SpriteRenderer>();
    }

    // Update is called once per frame
    void Update()
    {
        timer -= Time.deltaTime;
        if (timer <= 0)
        {
            sr.sprite = newSprite;
            // Re-arming at 200 stops the swap from repeating for 200 seconds.
            timer = 200;
            rotatingPie.enabled = true;
            rotatingPie2.enabled = true;
        }

    }
}
