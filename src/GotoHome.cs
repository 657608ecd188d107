/*
 * Holds the scene names used for loading and runs the go-home confirmation. This button and the
 * close button toggle the dialog, and its yes button loads the main menu scene.
 */
using UnityEngine;
using UnityEngine.UI;
internal static class Scenes
{
    public static string LEVEL = "Level";
    public static string STORY = "Story";
    public static string MENU = "MainMenu";


}
public class GotoHome : MonoBehaviour
{
    private Button button;
    public Button close;
    public Button yes;
    /// <summary>
    /// The flag tracks whether the dialog is shown and starts false, so the first press opens it.
    /// </summary>
    private bool flag = false;
    public GameObject gotoHomeView;


    // Start is called before the first frame update
    void Start()
    {
        button = gameObject.GetComponent<Button>();
        button.onClick.AddListener(ToggleView);
        close.onClick.AddListener(ToggleView);
        yes.onClick.AddListener(Yes);


    }

    void ToggleView()
    {
        if (flag)
        {
            flag = false;
        }
        else
        {
            flag = true;
        }
        gotoHomeView.active = flag;
    }

    void Yes()
    {
        Application.LoadLevel(Scenes.MENU);
    }

}
