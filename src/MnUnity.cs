/*
 * Shows Unity Ads. The default-zone ad is retried once a second until it is ready, and a rewarded
 * video grants 200 money only when watched to the end.
 */
using UnityEngine;
using UnityEngine.Advertisements;

public class MnUnity : Singleton<MnUnity>
{
	bool isDefaultShown;
	
	void Start()
	{
		// Test mode follows the debug flag.
		Advertisement.Initialize("YOUR_UNITY_ADS_GAME_ID", MnDebug.ins.debugMode);
		TryShowDefault ();
	}

	public bool IsAdReady(string zone)
	{
		return Advertisement.IsReady (zone);
	}

	public void TryShowDefault()
	{
		if(MnDebug.ins.debugMode){return;}

		if(IsAdReady ("defaultZone"))
		{
			// isDefaultShown is set in the result callback, so once that ad has finished, later
			// calls don't show it again.
			if(!isDefaultShown)
			{
				ShowOptions myoption = new ShowOptions();
				myoption.resultCallback = delegate(ShowResult result) {isDefaultShown=true;};
				Advertisement.Show ("defaultZone", myoption);
			}
		}
		else
		{
			Invoke("TryShowDefault", 1f);
		}
	}

	public void TryShowRewarded()
	{
		if(MnDebug.ins.debugMode){return;}

		if(IsAdReady ("rewardedVideoZone"))
		{
			ShowOptions myoption = new ShowOptions();
			myoption.resultCallback = delegate(ShowResult result) {if(result == ShowResult.Finished){MnPlayer.ins.AddMoney(200);}};
			Advertisement.Show ("rewardedVideoZone", myoption);
		}
	}
}
