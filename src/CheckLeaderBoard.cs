/*
 * Sets up Google Play Games, signs the player in, and makes this button report the stored best
 * score and then open the leaderboard. If CharacterLife flagged a new best, the button blinks
 * until it is clicked, and the flag is cleared so it blinks only once.
 */
using UnityEngine;
using UnityEngine.UI;


public class CheckLeaderBoard : MonoBehaviour
{
    // Start is called before the first frame update
    Button button;
    int score;
    Animator animator;
    void Start()
    {
        GooglePlayGames.PlayGamesPlatform.InitializeInstance(new GooglePlayGames.BasicApi.PlayGamesClientConfiguration.Builder().Build());
        GooglePlayGames.PlayGamesPlatform.Activate();
        animator = GetComponent<Animator>();
        if (PlayerPrefs.GetInt(PlayerPrefsCons.CHECK_LEADERBOARD, 0) == 1)
        {
            animator.SetBool("blink", true);
            PlayerPrefs.SetInt(PlayerPrefsCons.CHECK_LEADERBOARD, 0);
        }
        // The score is read once at start, so a best set later in this scene is not reported.
        score = PlayerPrefs.GetInt(PlayerPrefsCons.HIGHESTSCORE, 0);
        button = gameObject.GetComponent<Button>();
        button.onClick.AddListener(OpenLeaderBoard);
        SignIn();
    }

    void SignIn()
    {
        Social.localUser.Authenticate((bool success) =>
       {
           print(success);
       });
    }

    void OpenLeaderBoard()
    {
        SignIn();
        animator.SetBool("blink", false);
        // The leaderboard opens in the callback whether or not reporting the score succeeded.
        Social.ReportScore(score, "LEADERBOARD_ID_PLACEHOLDER", (bool success) =>
        {
            GooglePlayGames.PlayGamesPlatform.Instance.ShowLeaderboardUI("LEADERBOARD_ID_PLACEHOLDER");
        });



    }


}
