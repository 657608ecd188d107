using UnityEngine;

public class BlastScript : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        // After one second, spawns the missile at (0, 10) and removes this object.
        Invoke("StartMissile", 1);
    }

    public GameObject missile;
    void StartMissile()
    {
        Instantiate(missile, new Vector3(0, 10, 0), Quaternion.identity);
        Destroy(this.gameObject);
    }
}
