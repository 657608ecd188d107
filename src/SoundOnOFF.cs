/*
 * Defines the PlayerPrefs keys shared across the game and runs the sound button. The button
 * switches master volume between 0 and 1, updates its label and saves the choice under the sound
 * key. The saved value defaults to 0, so sound stays off until the player turns it on.
 */
using UnityEngine;
using UnityEngine.UI;

internal static class PlayerPrefsCons 
{
    public static string NUM_TIMES = "times";
    public static string SOUND = "sound";
    public static string REWARDED_SCORE = "rewardedScore";
    /// <summary>
    /// Other scripts read and write the stored best score under this key.
    /// </summary>
    public static string HIGHESTSCORE = "higestScore";
    public static string LASTSCORE = "lastScore";
    public static string CHECK_LEADERBOARD = "checkLeaderboard";
}

public class SoundOnOFF : MonoBehaviour
{
    private Camera main;
    private Button button;
    private int flag;
    public Text buttonText;
    // Start is called before the first frame update
    void Start()
    {
        button = gameObject.GetComponent<Button>();
        button.onClick.AddListener(SoundToggle);
        main = Camera.main;
        flag = PlayerPrefs.GetInt(PlayerPrefsCons.SOUND, 0);
        // The stored integer is used directly as the volume: 1 is full volume and 0 is silent.
        AudioListener.volume = flag;
        if (flag == 1)
        {
            buttonText.text = "SOUND ON";
        }
        else
        {
            buttonText.text = "SOUND OFF";
        }
    }

    void SoundToggle()
    {
        if (flag == 1)
        {
            flag = 0;
            buttonText.text = "SOUND OFF";
        }
        else
        {
            flag = 1;
            buttonText.text = "SOUND ON";
        }
        AudioListener.volume = flag;
        // Saving the value lets CheckSound restore the same volume in other scenes.
        PlayerPrefs.SetInt(PlayerPrefsCons.SOUND, flag);
    }
}
