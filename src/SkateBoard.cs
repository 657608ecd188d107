/*
 * Moves the player's board up or down by setting its vertical velocity. Input comes from the W and
 * S keys or from a touch on the left half of the screen, where the upper part goes up and the
 * lower part goes down. Touches also play the jump sound, and hitting an enemy adds a point.
 * CharacterShoot handles touches on the right half.
 */
using UnityEngine;

public class SkateBoard : MonoBehaviour
{
    private Rigidbody2D rigidbody2D;
    public float movement = 2;
    public float upForce = 400;
    private Vector2 position;

    public AudioSource jumpAudio;

    public GameObject tapPosition;

    public CharacterLife characterLife;

    // Start is called before the first frame update
    void Start()
    {
        rigidbody2D = gameObject.GetComponent<Rigidbody2D>();
        position = gameObject.transform.position;
    }

    void Update()
    {
        // Keyboard moves do not play the jump sound; only touches do.
        if (Time.timeScale > 0 && Input.GetKeyDown(KeyCode.W))
        {

            moveUp();
            

        }
        if (Time.timeScale > 0 && Input.GetKeyDown(KeyCode.S))
        {
            moveDown();
        }
        if (Time.timeScale > 0 && Input.touchCount > 0)
        {
            for (int i = 0; i < Input.touchCount; i++)
            {
                Touch touches = Input.GetTouch(i);
                if (touches.phase == TouchPhase.Began)
                {

                    Vector2 position = touches.position;

                    // ScreenToWorldPoint with a depth of zero gives a point at the camera's z, so
                    // 10 units are added to keep the marker in front of it.
                    Vector3 mousePos = Camera.main.ScreenToWorldPoint(position) + Vector3.forward * 10f;
                    Instantiate(tapPosition, mousePos, Quaternion.identity);
                    if (position.x < Screen.width / 2)
                    {
                        
                        if (position.y > Screen.height / 2)
                        {
                            moveUp();
                        }
                        else
                        {
                            moveDown();
                        }
                        
                        jumpAudio.Play();

                    }
                    // Only the first newly begun touch in a frame is handled, even if it lands on
                    // the right half.
                    i = Input.touchCount;
                }

            }
        }
    }

    void moveUp()
    {
        rigidbody2D.velocity = Vector2.zero;
        // The new velocity replaces any earlier motion, so each move gives exactly upForce units
        // per second, whatever the board was doing before.
        rigidbody2D.velocity = Vector2.up * upForce;
    }

    void moveDown()
    {
        rigidbody2D.velocity = Vector2.zero;
        rigidbody2D.velocity = Vector2.up * -1 *upForce;
    }

    void OnCollisionEnter2D(Collision2D col)
    {
        if (col.gameObject.tag == "enemy")
        {
            // This only adds to the score; the enemy itself is not removed here.
            characterLife.UpdateScore();
        }
    }
}
