/*
 * Pauses the game by setting Time.timeScale to 0 and showing the menu, and resumes by setting it
 * back to 1. Both this button and the menu's close button toggle between the two states.
 */
using UnityEngine;
using UnityEngine.UI;

public class Pause : MonoBehaviour
{
    private Button button;

    public Button closeMenu;
    public GameObject menu;
    bool flag = false;
    // Start is called before the first frame update
    void Start()
    {
        button = gameObject.GetComponent<Button>();
        button.onClick.AddListener(ToggleMenu);
        closeMenu.onClick.AddListener(ToggleMenu);
    }

    void ToggleMenu()
    {
        if (flag)
        {
            flag = false;
            Time.timeScale = 1;
        }
        else
        {

            flag = true;
            // The input scripts check timeScale > 0, so taps and keys are ignored while it is 0.
            Time.timeScale = 0;
        }
        menu.SetActive(flag);
        print("Check");
    }
}
