using UnityEngine;
using UnityEngine.Advertisements;

public class AdsManager : MonoBehaviour
{
    public static AdsManager instance;

    public ButtonCallsFromLevel buttonCallsFromLevel;

    private void Awake()
    {
        instance = this;
    }

    /// <summary>
    /// Shows a rewarded ad; 1 is the death panel's revive.
    /// </summary>
    public void ShowAd(int reward)
    {
        ShowOptions options = new ShowOptions();
        options.resultCallback = HandleShowResult;
        Advertisement.Show("rewardedVideo", options);
    }

    void HandleShowResult(ShowResult result)
    {
        // Only an ad watched to the end revives, the same revive as with diamonds but free.
        if (result == ShowResult.Finished)
        {
            buttonCallsFromLevel.ReviveCode();
        }
    }
}
