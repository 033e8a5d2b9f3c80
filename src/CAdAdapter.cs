/*
 * A subclass reports in isReady whether an ad can play and sets one of the selected networks.
 * ShowAd then plays that network through EasyMobile's AdManager. Each show subscribes to
 * AdManager's completion event just before showing, and the handler unsubscribes itself, so one
 * completed ad gives one call of OnCompleteAd.
 */
using UnityEngine;
using UnityEngine.UI;
using EasyMobile;

public abstract class CAdAdapter : MonoBehaviour
{
    public Text _rewardAdReadyText;
    public Text _interstitialAdReadyText;

    [HideInInspector] public RewardedAdNetwork selectedRewardAdNetwork = RewardedAdNetwork.None;
    [HideInInspector] public InterstitialAdNetwork selectedInterstitialAdNetwork = InterstitialAdNetwork.None;

    // Set by the caller before ShowAd; runs when the shown ad completes.
    public System.Action OnCompleteAd;

    public abstract bool isReady();

    protected abstract string GetAdPrefix();

    protected void SetAdText(Text text, string network)
    {
        // Shows the subclass prefix followed by the network text. A missing Text is skipped.
        if (text != null)
            text.text = GetAdPrefix() + network;
    }

    // Plays the network picked by the last isReady call, rewarded first.
    public void ShowAd()
    {
        // If neither network is selected, nothing is shown and OnCompleteAd is never called.
        if (selectedRewardAdNetwork != RewardedAdNetwork.None)
        {
            AdManager.RewardedAdCompleted += OnRewardedAdCompleted;
            AdManager.ShowRewardedAd(selectedRewardAdNetwork);
        }
        else if (selectedInterstitialAdNetwork != InterstitialAdNetwork.None)
        {
            AdManager.InterstitialAdCompleted += OnInterstitialAdCompleted;
            AdManager.ShowInterstitialAd(selectedInterstitialAdNetwork);
        }
    }

    void OnRewardedAdCompleted(RewardedAdNetwork network)
    {
        AdManager.RewardedAdCompleted -= OnRewardedAdCompleted;
        CompleteAd();
    }

    void OnInterstitialAdCompleted(InterstitialAdNetwork network)
    {
        AdManager.InterstitialAdCompleted -= OnInterstitialAdCompleted;
        CompleteAd();
    }

    void CompleteAd()
    {
        // OnCompleteAd is read at completion time, so the caller's latest assignment is the one
        // that runs.
        if (OnCompleteAd != null)
            OnCompleteAd();
    }
}
