/*
 * Keeps one interstitial ad loaded. adReady turns true on the load callback and false when an ad
 * is shown, closed or fails, and closing or failing starts a new load.
 */
using UnityEngine;

public class MnUltimate : Singleton<MnUltimate>
{
	public bool adReady;
	
	void Start()
	{
		UM_AdManager.OnInterstitialLoaded += HandleOnInterstitialLoaded;
		UM_AdManager.OnInterstitialLoadFail += HandleOnInterstitialLoadFail;
		UM_AdManager.OnInterstitialClosed += HandleOnInterstitialClosed;

		UM_AdManager.instance.Init();
		LoadAd();
	}
	
	public void LoadAd()
	{
		if(!adReady)
		{
			UM_AdManager.instance.LoadInterstitialAd();
			adReady=false;
		}
	}
	
	public bool ShowAd()
	{
		// In debug mode no ad is shown, and the call reports that none was.
		if(MnDebug.ins.debugMode){return false;}

		if(adReady)
		{
			UM_AdManager.instance.ShowInterstitialAd();
			adReady=false;
			return true;
		}
		return false;
	}
	
	void HandleOnInterstitialClosed()
	{
		MnDebug.ins.Log("HandleOnInterstitialClosed");
		adReady=false;
		LoadAd();
	}
	
	void HandleOnInterstitialLoadFail()
	{
		MnDebug.ins.Log("HandleOnInterstitialLoadFail");
		adReady=false;
		LoadAd();
	}
	
	void HandleOnInterstitialLoaded()
	{
		MnDebug.ins.Log("HandleOnInterstitialLoaded");
		adReady=true;
	}
}
