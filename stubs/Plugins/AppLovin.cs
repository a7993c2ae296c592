// Stand-in for the AppLovin ad plug-in: no ad network is here. Each call is printed; events go, as
// strings, to the onAppLovinEventReceived of the game object registered as listener, a frame later
// as on a device. A shown ad covers the app for AdSeconds of game time: the app is paused meanwhile.
using UnityEngine;

public static class AppLovin
{
	public const float AdSeconds = 3f;

	static string listener;
	static bool interstitialLoaded;
	static bool rewardedLoaded;

	public static void InitializeSdk() { Debug.Log("[AppLovin] InitializeSdk"); }

	public static void SetUnityAdListener(string gameObjectName)
	{
		listener = gameObjectName;
		Debug.Log("[AppLovin] listener " + gameObjectName);
	}

	public static void ShowAd() { Debug.Log("[AppLovin] banner shown"); }

	public static void PreloadInterstitial()
	{
		Debug.Log("[AppLovin] PreloadInterstitial");
		interstitialLoaded = true;
		Send(0, "LOADEDINTER");
	}

	public static bool HasPreloadedInterstitial() { return interstitialLoaded; }

	public static void ShowInterstitial()
	{
		Debug.Log("[AppLovin] ShowInterstitial");
		if (!interstitialLoaded)
		{
			Send(0, "DISPLAYFAILEDINTER");
			return;
		}
		interstitialLoaded = false;
		Cover();
		Send(0, "DISPLAYEDINTER");
		Send(AdSeconds, "HIDDENINTER");
	}

	public static void LoadRewardedInterstitial()
	{
		Debug.Log("[AppLovin] LoadRewardedInterstitial");
		rewardedLoaded = true;
		Send(0, "LOADEDREWARDED");
	}

	/// <summary>
	/// A watched rewarded ad approves the reward, then hides.
	/// </summary>
	public static void ShowRewardedInterstitial()
	{
		Debug.Log("[AppLovin] ShowRewardedInterstitial");
		if (!rewardedLoaded)
		{
			Send(0, "LOADREWARDEDFAILED");
			return;
		}
		rewardedLoaded = false;
		Cover();
		Send(0, "DISPLAYEDREWARDED");
		Send(AdSeconds, "REWARDAPPROVEDINFO", "HIDDENREWARDED");
	}

	static void Cover()
	{
		Host.Pause(true);
		Host.Later(Time.time + AdSeconds, () => Host.Pause(false));
	}

	/// <summary>
	/// Events that arrive together go to the listener found as they arrive, even if the first of
	/// them hides it.
	/// </summary>
	static void Send(float seconds, params string[] events)
	{
		Host.Later(Time.time + seconds, () =>
		{
			GameObject target = listener == null ? null : GameObject.Find(listener);
			foreach (string ev in events)
			{
				Debug.Log("[AppLovin] event " + ev + (target == null ? " (no listener)" : " -> " + listener));
				if (target != null) target.SendMessage("onAppLovinEventReceived", ev);
			}
		});
	}
}
