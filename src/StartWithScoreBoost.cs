/*
 * Defines the ad placement and game ID constants and runs a button that offers a rewarded video
 * for a random score bonus of 10 to 29. The button is enabled only while the placement is ready.
 * After the ad, the bonus is saved under the rewarded-score key for CharacterLife to read and the
 * level loads, giving the full bonus for a finished view and half for a skipped one.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using System;
using UnityEngine.Monetization;

internal static class Ads
{
    public static string BANNERID = "banner";
    public static string VIDEOAD = "video";
    public static string REWARDED = "rewardedVideo";
}
internal static class GameID
{
    public static string GOOGLE_PLAY_STORE_GAMEID = "GOOGLE_PLAY_GAME_ID_PLACEHOLDER";
    public static string APPLE_APP_STORE_GAMEID = "APPLE_APP_STORE_GAME_ID_PLACEHOLDER";
}
public class StartWithScoreBoost : MonoBehaviour
{
   string gameId = GameID.GOOGLE_PLAY_STORE_GAMEID;
    public string placementId =  Ads.VIDEOAD;
    bool testMode = false;
    public Text rewardText;
    private Button adButton;
    private Animator animator;
    private int rewardScore;
    void Start()
    {
        // Time.timeScale persists across scene loads, so setting it here undoes a pause carried
        // over from an earlier scene.
        Time.timeScale = 1;
        Monetization.Initialize(gameId, testMode);
        adButton = GetComponent<Button>();
        animator = GetComponent<Animator>();
        // Integer Range excludes 30, so the bonus is 10 to 29, and a bonus of 20 or more makes the
        // button blink.
        rewardScore = UnityEngine.Random.Range(10, 30);
        if (adButton)
        {
            adButton.onClick.AddListener(ShowAd);
        }

        rewardText.text = "(ADS) SCORE +" + rewardScore;
        if(rewardScore >= 20)
        {
            animator.SetBool("blink", true);
        }
    }

    void FixedUpdate()
    {
        if (adButton)
        {
            // Checking on every physics step greys out the button whenever no ad is ready.
            adButton.interactable = Monetization.IsReady(placementId);
        }
    }      

    void ShowAd()
    {
        ShowAdCallbacks options = new ShowAdCallbacks();
        options.finishCallback = HandleShowResult;

        ShowAdPlacementContent ad = Monetization.GetPlacementContent(placementId) as ShowAdPlacementContent;
        ad.Show(options);

    }

    void HandleShowResult(ShowResult result)
    {
        if (result == ShowResult.Finished)
        {
            PlayerPrefs.SetInt(PlayerPrefsCons.REWARDED_SCORE, rewardScore);

            Application.LoadLevel(Scenes.LEVEL);
        }
        else if (result == ShowResult.Skipped)
        {
            // Integer division halves the bonus and rounds down, so a bonus of 25 becomes 12.
            PlayerPrefs.SetInt(PlayerPrefsCons.REWARDED_SCORE, rewardScore/2);
            Application.LoadLevel(Scenes.LEVEL);
        }
        else if (result == ShowResult.Failed)
        {
            // On failure nothing is saved and no scene loads.
            Debug.LogError("Video failed to show");
        }
    }
}
