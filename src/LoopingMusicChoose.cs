using UnityEngine;

public class LoopingMusicChoose : MonoBehaviour
{
    public AudioClip[] audios;

    // Start is called before the first frame update
    void Start()
    {
        gameObject.GetComponent<AudioSource>().clip = audios[UnityEngine.Random.Range(0,audios.Length)];
        gameObject.GetComponent<AudioSource>().Play();
        // Picks and plays a new random track every 44 seconds.
        Invoke("Start",44f);
    }
}
