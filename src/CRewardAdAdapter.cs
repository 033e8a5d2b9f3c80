/*
 * Chooses an ad network for a rewarded-ad slot. The first ready rewarded network in the configured
 * order wins, and if none is ready, the first ready interstitial is used instead. The choice goes
 * into the inherited selection fields, the two status labels are updated, and the method reports
 * whether anything was found.
 */
using UnityEngine;
using EasyMobile;

public class CRewardAdAdapter : CAdAdapter 
{
	public override bool isReady ()
	{
		bool isready = false;
		// Both selections are reset first, so a network chosen by an earlier call is not kept once
		// it is no longer ready.
		selectedRewardAdNetwork = RewardedAdNetwork.None;
		selectedInterstitialAdNetwork = InterstitialAdNetwork.None;

		for(int i=0; i < CSystemConstant.RewardAdOrder.Count; i++) 
		{
			if(EasyMobile.AdManager.IsRewardedAdReady(CSystemConstant.RewardAdOrder[i]))
			{
				selectedRewardAdNetwork = CSystemConstant.RewardAdOrder[i];
				isready = true;
				break;
			}
			else
			{
                // Only AdMob is asked to load here when it is not ready, so a later poll can find
                // it ready.
                if (CSystemConstant.RewardAdOrder[i] == RewardedAdNetwork.AdMob)
                    EasyMobile.AdManager.LoadRewardedAd(CSystemConstant.RewardAdOrder[i]);
			}
		}

		if(!isready)
		{
			for(int i=0; i < CSystemConstant.InterstitialAdOrder.Count; i++) 
			{
				if(EasyMobile.AdManager.IsInterstitialAdReady(CSystemConstant.InterstitialAdOrder[i])) 
				{
					selectedInterstitialAdNetwork = CSystemConstant.InterstitialAdOrder[i];
					isready = true;
					break;
				}
				else
				{
                    if (CSystemConstant.InterstitialAdOrder[i] == InterstitialAdNetwork.AdMob)
                        EasyMobile.AdManager.LoadInterstitialAd(CSystemConstant.InterstitialAdOrder[i]);
				}
			}
		}

		SetAdText(_rewardAdReadyText, selectedRewardAdNetwork.ToString());
		SetAdText(_interstitialAdReadyText, selectedInterstitialAdNetwork.ToString());

		return isready;
	}

	protected override string GetAdPrefix ()
	{
		return "R-";
	}
}
