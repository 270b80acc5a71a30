/*
 * Shows Unity Ads videos from the UI. A fully watched rewarded video earns 15 coins, saved to
 * PlayerPrefs at once, while skipped or failed views are only logged.
 */
using UnityEngine;
using UnityEngine.Advertisements;


public class ReklBtn : MonoBehaviour
{
   public void ShowAds()
    {
        ShowRewardedAd();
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
        // Must name a rewarded placement known to Unity Ads, or IsReady stays false and nothing is
        // shown.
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
    /// Runs as the result callback passed in ShowOptions; only Finished grants coins, so a balance
    /// of 100 becomes 115.
    /// </summary>
    void HandleShowResult(ShowResult result)
    {
        switch (result)
        {
            case ShowResult.Finished:
                PlayerData.coins += 15;
                PlayerPrefs.SetFloat("coins", PlayerData.coins);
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
