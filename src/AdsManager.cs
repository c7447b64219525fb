/*
 * Wraps Unity Ads: it initializes the service on Awake, shows a plain ad when one is ready, and
 * shows a rewarded video whose result callback grants gold.
 */
using UnityEngine;
using UnityEngine.Advertisements;
public class AdsManager : MonoBehaviour
{
    private void Awake() 
    {
        Advertisement.Initialize("YOUR_GAME_ID", false);
    }
    public void ShowAd() 
    {
        if (Advertisement.IsReady()) {
            Advertisement.Show();
        }
    }
    public void ShowRewardedAd() 
    {
        // If the "rewardedVideo" placement is not ready, nothing is shown, so no callback runs and
        // no reward is given.
        if (Advertisement.IsReady("rewardedVideo"))
        {
            var options = new ShowOptions
            {
                resultCallback = HandleShowResult
            };
            Advertisement.Show("rewardedVideo", options);
        }
    }
    private void HandleShowResult(ShowResult result) 
    {
        switch (result) {
            case ShowResult.Finished: 
                Debug.Log("The ad was successfully shown.");
                // This goes through the Gold property, which also saves and broadcasts the new
                // total; only a fully watched ad earns the 10 gold.
                DataManager.Instance.Gold += 10;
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
