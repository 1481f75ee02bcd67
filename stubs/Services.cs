// Stand-ins for the service plug-ins (game services, purchases, ads, Facebook, push, time): only what the game's scripts call.
#pragma warning disable CS0067
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Show calls resultCallback at once with the answer set through AnswerForTest and ignores the
/// zone, while Unity Ads reports the result only after the ad has played. IsReady here is true for
/// any zone once Initialize has run.
/// </summary>
public enum UM_ConnectionState { UNDEFINED, CONNECTING, CONNECTED, DISCONNECTED }

public class UM_Player { public string Name; public Texture2D Avatar; }

public class UM_GameServiceManager
{
	public static UM_GameServiceManager instance = new UM_GameServiceManager();
	public static UM_GameServiceManager Instance => instance;
	public static event Action OnPlayerConnected;
	public static event Action OnPlayerDisconnected;
	public UM_ConnectionState ConnectionSate { get; private set; }
	public UM_Player player;
	Dictionary<string, long> scores = new Dictionary<string, long>();

	public void Connect()
	{
		player = new UM_Player { Name = "Local Player", Avatar = new Texture2D(2, 2) };
		ConnectionSate = UM_ConnectionState.CONNECTED;
		OnPlayerConnected?.Invoke();
	}

	public void SubmitScore(string id, long score)
	{
		long old;
		if (!scores.TryGetValue(id, out old) || score > old) scores[id] = score;
	}

	public long GetCurrentPlayerScore(string id) { long score; scores.TryGetValue(id, out score); return score; }

	public int GetCurrentPlayerRank(string id) => scores.ContainsKey(id) ? 1 : -1;

	public void ShowLeaderBoardUI(string id)
	{
		Debug.Log("Leaderboard " + id + ": rank " + GetCurrentPlayerRank(id) + ", score " + GetCurrentPlayerScore(id));
	}
}

public class UM_InAppProduct { public string id; }
public class UM_PurchaseResult { public bool isSuccess; public UM_InAppProduct product; }

public class UM_InAppPurchaseManager
{
	public static UM_InAppPurchaseManager instance = new UM_InAppPurchaseManager();
	public static event Action<UM_PurchaseResult> OnPurchaseFlowFinishedAction;
	static bool paid;
	public static void AnswerPaidForTest(bool isPaid) { paid = isPaid; }
	public void Init() { }

	public void Purchase(string productId)
	{
		UM_PurchaseResult result = new UM_PurchaseResult { isSuccess = paid, product = new UM_InAppProduct { id = productId } };
		OnPurchaseFlowFinishedAction?.Invoke(result);
	}
}

// An ad loads, and a shown ad is closed, on a later frame, as a real one would be.
public class UM_AdManager
{
	public static UM_AdManager instance = new UM_AdManager();
	public static event Action OnInterstitialLoaded;
	public static event Action OnInterstitialLoadFail;
	public static event Action OnInterstitialClosed;
	public void Init() { }
	public void LoadInterstitialAd() => Engine.Later(() => OnInterstitialLoaded?.Invoke());
	public void ShowInterstitialAd() => Engine.Later(() => OnInterstitialClosed?.Invoke());
}

public class FBResult { public string Error; }

public enum FacebookProfileImageSize { square, small, normal, large }

public class FacebookUserInfo
{
	public string name;
	public event Action<FacebookUserInfo> OnProfileImageLoaded;
	public void LoadProfileImage(FacebookProfileImageSize size) => OnProfileImageLoaded?.Invoke(this);
	public Texture2D GetProfileImage(FacebookProfileImageSize size) => new Texture2D(2, 2);
}

public class SPFacebook
{
	public static SPFacebook instance = new SPFacebook();
	public event Action<FBResult> OnAuthCompleteAction;
	public event Action<FBResult> OnUserDataRequestCompleteAction;
	public bool IsLoggedIn { get; private set; }
	public FacebookUserInfo userInfo;
	public void Init() { }
	public void Logout() { IsLoggedIn = false; }

	public void Login()
	{
		IsLoggedIn = true;
		OnAuthCompleteAction?.Invoke(new FBResult());
	}

	public void LoadUserData()
	{
		userInfo = new FacebookUserInfo { name = "Facebook Player" };
		OnUserDataRequestCompleteAction?.Invoke(new FBResult());
	}
}

public static class SA_StatusBar { public static string text; }

namespace UnityEngine.Advertisements
{
	public enum ShowResult { Failed, Skipped, Finished }
	public class ShowOptions { public Action<ShowResult> resultCallback; }

	public static class Advertisement
	{
		static bool initialized;
		static ShowResult answer = ShowResult.Finished;
		public static void AnswerForTest(ShowResult result) { answer = result; }
		public static void Initialize(string gameId, bool testMode) { initialized = true; }
		public static bool IsReady(string zone) => initialized;
		public static void Show(string zone, ShowOptions options) => options.resultCallback(answer);
	}
}

public class OneSignal
{
	public delegate void NotificationReceived(string message, Dictionary<string, object> additionalData, bool isActive);
	/// <summary>
	/// Init here ignores all three arguments, so the handler is never called, while the OneSignal
	/// SDK calls it when a notification arrives.
	/// </summary>
	public static void Init(string appId, string googleProjectNumber, NotificationReceived handler) { }
}

public class UnbiasedTime
{
	public static UnbiasedTime Instance = new UnbiasedTime();
	public DateTime Now() => DateTime.Now;
}
