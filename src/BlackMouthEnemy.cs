/*
 * Moves an enemy at a fixed horizontal speed and makes it hop upward at random intervals between
 * min and max seconds; touching the object tagged body spawns an explosion and removes the enemy.
 */
using UnityEngine;

public class BlackMouthEnemy : MonoBehaviour
{
    // Start is called before the first frame update
    Rigidbody2D rigidbody2D;
    public float speed = 50;

    public float force = 2000;
    public bool isUp = true;
    float dis;
    Vector2 lastPos;
    public float min;
    public float max;
    public GameObject explosion;

    void Start()
    {
        rigidbody2D = gameObject.GetComponent<Rigidbody2D>();
        Invoke("Tap", UnityEngine.Random.Range(min, max));
    }

    void Update()
    {
        // Only the x velocity is overwritten each frame, so gravity and the hop force still act on
        // y.
        rigidbody2D.velocity = new Vector2(speed, rigidbody2D.velocity.y);
    }

    void OnCollisionEnter2D(Collision2D col)
    {
        if (col.gameObject.tag == "body")
        {
            Instantiate(explosion, col.gameObject.transform.position, this.transform.rotation);
            Destroy(this.gameObject);
        }
    }

    void Tap()
    {
        // Zeroing velocity first makes every hop start from rest, so each hop rises the same way
        // however the enemy was falling.
        rigidbody2D.velocity = new Vector2(0, 0);
        rigidbody2D.AddForce(Vector2.up * force);
        // Tap schedules itself again, so hops continue for as long as the object exists.
        Invoke("Tap", UnityEngine.Random.Range(min, max));
    }
    }
