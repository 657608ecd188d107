/*
 * Makes an enemy fire its first missile after 2 to 3 seconds and then keep firing every 0.3 to 1
 * second. Each shot is offset up to 2 units up or down from the muzzle and restarts the muzzle
 * effect.
 */
using UnityEngine;

public class EnemyShoot : MonoBehaviour
{
    private float minTime =  0.3f;
    private float maxTime = 1f;
    // Start is called before the first frame update
    void Start()
    {
        Invoke("Shoot", UnityEngine.Random.Range(2f, 3f));
    }
    public GameObject missile;
    public Transform shootPosition;
    public GameObject shootGas;
    private SkateBoard skateBoard;
    void Shoot()
    {
        Instantiate(missile, shootPosition.position + Vector3.up * UnityEngine.Random.Range(-2f, 2f), shootPosition.rotation);
        // Turning the object off and on again replays the muzzle effect.
        shootGas.gameObject.active = false;
        shootGas.gameObject.active = true;
        Invoke("Shoot", UnityEngine.Random.Range(minTime, maxTime));
    }

}
