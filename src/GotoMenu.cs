using UnityEngine;

public class GotoMenu : MonoBehaviour
{
    public float time;
    public string name;
    // Start is called before the first frame update
    void Start()
    {
        // Loads the scene named by name after time seconds.
        Invoke("GotoApplication", time);
    }

    void GotoApplication()
    {
        Application.LoadLevel(name);
    }
}
