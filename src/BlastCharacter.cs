/*
 * Scatters the listed bodies once at start, pushing each one up and to the right in a random
 * direction with a force between 2000 and 3999.
 */
using UnityEngine;

public class BlastCharacter : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        BlastCharacterFun();
    }

    public Rigidbody2D[] rigidbody2Ds;
    void BlastCharacterFun()
    {
        for (int i = 0; i < rigidbody2Ds.Length; i++)
        {
            rigidbody2Ds[i].AddForce(new Vector2(UnityEngine.Random.Range(0f, 1f), UnityEngine.Random.Range(0f, 1f)) * UnityEngine.Random.Range(2000, 4000));
        }
    }
}
