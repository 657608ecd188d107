/*
 * Shows and hides an info view from both this button and its close button, keeping the current
 * state in a flag.
 */
using UnityEngine;
using UnityEngine.UI;

public class Credit : MonoBehaviour
{
    private Button button;
    private bool toggle = false;
    public GameObject view;
    public Button close;
    // Start is called before the first frame update
    void Start()
    {
        button = gameObject.GetComponent<Button>();
        button.onClick.AddListener(ToggleView);
        close.onClick.AddListener(ToggleView);

    }

    void ToggleView()
    {
        if (toggle)
        {
            toggle = false;
        }
        else
        {
            toggle = true;
        }
        // The flag starts false, so the first press shows the view.
        view.active = toggle;
    }
}
