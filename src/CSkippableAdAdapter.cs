/*
 * Picks the first ready interstitial network in the configured order and updates the status label.
 * AdMob is asked to load when it is not ready, so later polls can succeed. Returns whether any
 * network is ready.
 */
using UnityEngine;
using EasyMobile;

public class CSkippableAdAdapter : CAdAdapter {
	
	public override bool isReady ()
	{
		bool isready = false;
		selectedInterstitialAdNetwork = InterstitialAdNetwork.None;
		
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
                if (CSystemConstant.InterstitialAdOrder[i] == InterstitialAdNetwork.AdMob) {
                    EasyMobile.AdManager.LoadInterstitialAd(CSystemConstant.InterstitialAdOrder[i]);
                }
			}
		}

		SetAdText(_interstitialAdReadyText, selectedInterstitialAdNetwork.ToString());
		
		return isready;
	}

	protected override string GetAdPrefix ()
	{
		return "S-";
	}
}
