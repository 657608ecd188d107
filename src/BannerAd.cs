/*
 * Starts the ads service with the stored game ID, then checks every tenth of a second until the
 * banner placement is ready and shows it once.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Advertisements;

public class BannerAd : MonoBehaviour
{
    // Start is called before the first frame update
    string gameID = GameID.GOOGLE_PLAY_STORE_GAMEID;
    string bannerPlacement = Ads.BANNERID;
    bool testMode = false;

    void Start()
    {
        Advertisement.Initialize(gameID, testMode);
        StartCoroutine(ShowBannerWhenReady());
    }

    IEnumerator ShowBannerWhenReady()
    {
        // Waiting in a coroutine keeps Start from blocking, and the loop has no time limit, so the
        // banner appears whenever the placement becomes ready.
        while (!Advertisement.IsReady(bannerPlacement))
        {
            yield return new WaitForSeconds(0.1f);
        }

        Advertisement.Banner.Show(bannerPlacement);
    }
}
