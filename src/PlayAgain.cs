/*
 * Starts a new run on click. When shouldPlayStory is set, it sends the player through the story
 * scene first for the first four plays; otherwise it loads the level directly.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;


public class PlayAgain : MonoBehaviour
{
    private Button button;
    public bool shouldPlayStory;
    // Start is called before the first frame update
    void Start()
    {
        button = gameObject.GetComponent<Button>();
        button.onClick.AddListener(play);
    }

    void play()
    {
        int numberTimesStoryHasBeenPlayed = PlayerPrefs.GetInt(PlayerPrefsCons.NUM_TIMES, 0);
        // The stored count rises from 0 to 4, and once it reaches 4 the story is always skipped.
        if (shouldPlayStory && numberTimesStoryHasBeenPlayed < 4)
        {
            PlayerPrefs.SetInt(PlayerPrefsCons.NUM_TIMES, numberTimesStoryHasBeenPlayed + 1);
            Application.LoadLevel(Scenes.STORY);
        }
        else
        {
            Application.LoadLevel(Scenes.LEVEL);
        }
    }
}
