/*
 * Drives a player missile to the right at a constant speed. On any collision it destroys what it
 * hit unless that object has a protected tag, and it adds a score point for enemies through the
 * CharacterLife found on the body. It then removes itself and spawns an explosion unless the hit
 * object was a gift.
 */
using UnityEngine;

public class Bomb : MonoBehaviour
{
    private Rigidbody2D rigidbody2D;
    public float speed = 20;

    public GameObject explosion;
    private CharacterLife characterLife;
    // Start is called before the first frame update
    void Start()
    {
        rigidbody2D = gameObject.GetComponent<Rigidbody2D>();
        characterLife = GameObject.FindWithTag("body").GetComponent<CharacterLife>();

    }

    // Update is called once per frame
    void Update()
    {
        rigidbody2D.velocity = Vector2.right * speed;
    }

    void OnCollisionEnter2D(Collision2D col)
    {
        // Objects tagged destroyer, base, body and gift survive the hit, while everything else,
        // enemies included, is destroyed.
        if (col.gameObject.tag != "destroyer" && col.gameObject.tag != "base" && col.gameObject.tag != "body" && col.gameObject.tag != "gift")
        {
            Destroy(col.gameObject);

        }
        if (col.gameObject.tag == "enemy")
        {
            // The score is only counted when the object tagged body carries a CharacterLife.
            if (characterLife != null)
            {
                characterLife.UpdateScore();
            }
        }

        Destroy(this.gameObject);
        if (col.gameObject.tag != "gift")
        {
            // Gifts get no explosion here because GiftBox plays its own star burst.
            Instantiate(explosion, this.transform.position, this.transform.rotation);
        }
    }
}
