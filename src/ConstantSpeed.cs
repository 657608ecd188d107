using UnityEngine;

public class ConstantSpeed : MonoBehaviour
{
    private Rigidbody2D rigidbody2D;
    public float speed = 20;
    // Start is called before the first frame update
    void Start()
    {
        rigidbody2D = gameObject.GetComponent<Rigidbody2D>();
    }

    void FixedUpdate()
    {
        // Velocity is reset every physics step, so forces cannot change the leftward speed.
        rigidbody2D.velocity = Vector2.left * speed;
    }
}
