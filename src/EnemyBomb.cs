using UnityEngine;

public class EnemyBomb : MonoBehaviour
{
    private Rigidbody2D rigidbody2D;
    public float speed = 20;

    public GameObject explosion;
    // Start is called before the first frame update
    void Start()
    {
        rigidbody2D = gameObject.GetComponent<Rigidbody2D>();
    }

    // Update is called once per frame
    void Update()
    {
        // Moves along its own right axis, so the spawn rotation sets its direction.
        rigidbody2D.velocity = gameObject.transform.right * speed;
    }

    void OnCollisionEnter2D(Collision2D col)
    {
        // Hits on anything but the player body leave it alive.
        if (col.gameObject.tag == "body")
        {
            Instantiate(explosion, col.gameObject.transform.position, this.transform.rotation);
            Destroy(this.gameObject);
        }
    }
}
