using UnityEngine;

public class CheckSound : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        // Pause can leave time at 0; unset sound means muted.
        Time.timeScale = 1;
        AudioListener.volume = PlayerPrefs.GetInt(PlayerPrefsCons.SOUND, 0);
    }

}
