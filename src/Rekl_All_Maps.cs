/*
 * Shows a rewarded video on every third scene start of this component, unless the ad-removal flag
 * that Purchaser saves under "disableads" is set. Ad results are only logged.
 */
using UnityEngine;
using UnityEngine.Advertisements;

public class Rekl_All_Maps : MonoBehaviour
{
    public static int disableAds = 0;
    /// <summary>
    /// Static, so the count carries across scene loads within a session but starts again at 0 on
    /// each launch.
    /// </summary>
    public static int adsCount = 0;

    void Start()
    {
        // Reloaded from PlayerPrefs on every start, overwriting the static value; GetInt returns 0
        // when the key was never written, which leaves ads enabled.
        disableAds = PlayerPrefs.GetInt("disableads");
        adsCount += 1;

       
      

        Debug.Log(adsCount);

        if(disableAds < 1)
        {
            if(adsCount == 3)
            {
                ShowRewardedAd();
                // Resets even when the ad was not ready, so a missed ad waits for the next third
                // start.
                adsCount = 0;
            }
          
        }
        
    }

    public void ShowDefaultAd()
    {
        if (!Advertisement.IsReady())
        {
            Debug.Log("Ads not ready for default placement");
            return;
        }
        Advertisement.Show();
    }


    public void ShowRewardedAd()
    {
        const string placementId = "rewardedVideo";

        if (!Advertisement.IsReady(placementId))
        {
            Debug.Log(string.Format("Ads not ready for placement '{0}'", placementId));
            return;
        }

        var options = new ShowOptions { resultCallback = HandleShowResult };

        Advertisement.Show(placementId, options);

    }


    /// <summary>
    /// Unlike ReklBtn, a finished video here grants nothing.
    /// </summary>
    void HandleShowResult(ShowResult result)
    {
        switch (result)
        {
            case ShowResult.Finished:
                Debug.Log("The ad was successfully shown.");
                break;
            case ShowResult.Skipped:
                Debug.Log("The ad was skipped before reaching the end.");
                break;
            case ShowResult.Failed:
                Debug.LogError("The ad failed to be shown.");
                break;
        }
    }
}
