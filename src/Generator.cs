/*
 * Spawns random enemies at this position at intervals that shrink over time. When
 * canGenearteNewGenrator is set, it also drops gift boxes every 30 to 60 seconds and adds extra
 * generators at the listed positions once the interval stops shrinking.
 */
using UnityEngine;

public class Generator : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        Invoke("NewEnemy", UnityEngine.Random.Range(minTime, maxTime));
        // The first difficulty step comes after 5 s; UpdateLevel then repeats every 10 to 14 s.
        Invoke("UpdateLevel", 5);
        if (canGenearteNewGenrator)
        {
            Invoke("Gift", UnityEngine.Random.Range(30f, 60f));
        }

    }

    public GameObject[] enemies;

    void NewEnemy()
    {
        Instantiate(enemies[UnityEngine.Random.Range(0, enemies.Length)], transform.position, Quaternion.identity);
        Invoke("NewEnemy", UnityEngine.Random.Range(minTime, maxTime));
    }

    private float minTime = 1;
    private float maxTime = 5;
    private int counts;
    public Transform[] generatorpos;

    public bool canGenearteNewGenrator;
    public GameObject generatorGameobject;
    void ReduceTime()
    {
        // minTime drops by 0.1 per step while it is above 0.8. maxTime goes 5, 4, 3, 2 over the
        // first three steps, and from the fourth step on the else branch runs.
        if (minTime > 0.8f)
        {
            minTime -= 0.1f;
        }
        if (maxTime > 2)
        {
            maxTime -= 1;
        }
        else if (canGenearteNewGenrator)
        {
            // One new generator is added per step, as a child of the next listed transform, until
            // every position has been used.
            if (counts <= generatorpos.Length - 1)
            {
                Instantiate(generatorGameobject, generatorpos[counts]);
                counts++;
            }


        }

    }

    public GameObject giftBox;
    void Gift()
    {

        Instantiate(giftBox, this.transform.position, Quaternion.identity);
        Invoke("Gift", UnityEngine.Random.Range(30f, 60f));
    }

    void UpdateLevel()
    {
        ReduceTime();
        Invoke("UpdateLevel", UnityEngine.Random.Range(10, 15));
    }
}
