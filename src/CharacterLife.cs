/*
 * Keeps the hit score for a run, starting from a bonus stored in PlayerPrefs, and ends the run
 * when an enemy touches this body. At that point it swaps in the blast version, removes the
 * playable character, saves the last score and records a new best.
 */
using UnityEngine;
using UnityEngine.UI;

public class CharacterLife : MonoBehaviour
{
    public Text hitScoreText;
    int hitScore;


    // Start is called before the first frame update
    void Start()
    {
        // The bonus is read and then reset to 0, so it applies to a single run.
        hitScore = PlayerPrefs.GetInt(PlayerPrefsCons.REWARDED_SCORE, 0);
        PlayerPrefs.SetInt(PlayerPrefsCons.REWARDED_SCORE, 0);
        hitScoreText.text = "HIT SCORE : " + hitScore;
    }

    public Rigidbody2D[] rigidbody2Ds;
    public GameObject blastCharacter;

    public GameObject destoryCharacter;
    void OnCollisionEnter2D(Collision2D col)
    {
        if (col.gameObject.tag == "enemy")
        {
            blastCharacter.SetActive(true);
            blastCharacter.transform.position = this.transform.position;

            Destroy(destoryCharacter);
            PlayerPrefs.SetInt(PlayerPrefsCons.LASTSCORE, hitScore);
            // A new best also sets a flag that makes the leaderboard button blink the next time it
            // starts, and it shows the best-score view.
            if (PlayerPrefs.GetInt(PlayerPrefsCons.HIGHESTSCORE, 0) < hitScore)
            {
                PlayerPrefs.SetInt(PlayerPrefsCons.HIGHESTSCORE, hitScore);
                PlayerPrefs.SetInt(PlayerPrefsCons.CHECK_LEADERBOARD, 1);
                highestScoreView.active = true;
            }

        }
    }

    public GameObject highestScoreView;

    /// <summary>
    /// Bomb and SkateBoard call this when they hit an enemy.
    /// </summary>
    public void UpdateScore()
    {
        hitScore++;
        hitScoreText.text = "HIT SCORE : " + hitScore;
    }

}
