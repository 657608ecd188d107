using UnityEngine;

public class Rotate : MonoBehaviour
{
    public float speed = 3600;

    void FixedUpdate()
    {
        // At the default speed this spins the object 6 × 3600 = 21600 degrees per second around z.
        transform.Rotate(0f, 0f, 6 * speed * Time.deltaTime);
    }
}
