using UnityEngine;

public class DestroyTimer : MonoBehaviour
{
    public float time = 2;
    // Start is called before the first frame update
    void Start()
    {
        // Removes this object after time seconds, two by default.
        Invoke("destroy", time);
    }

    void destroy()
    {
        Destroy(this.gameObject);
    }
}
