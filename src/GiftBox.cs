/*
 * Spawns a gift box at a random size. When the body or a player missile touches it, the box grants
 * the gun's timed power-up, plays a star burst and removes itself.
 */
using System;
using UnityEngine;

public class GiftBox : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        // Float Range swaps bounds that are given in reverse order, so the scale falls between 0.2
        // and 0.5.
        float scale = UnityEngine.Random.Range(0.5f,0.2f);
        this.transform.localScale = new Vector2(scale, scale);
        // The power-up goes to the CharacterShoot on the object tagged gun.
        characterShoot = GameObject.FindWithTag("gun").GetComponent<CharacterShoot>();
    }

    private CharacterShoot characterShoot;
    public GameObject starExplosion;

    private void OnCollisionEnter2D(Collision2D col)
    {
        if (col.gameObject.tag == "body" || col.gameObject.tag == "characterMissile")
        {
            characterShoot.GiftCharacter();
            Instantiate(starExplosion,this.transform.position,this.transform.rotation);
            Destroy(this.gameObject);
        }

    }
}
