// Stand-in for the AppLovin ad plug-in: no ad network is here. Each call is printed; events go, as
// strings, to the onAppLovinEventReceived of the game object registered as listener, on later frames
// as on a device. A shown ad stays on screen for AdSeconds of game time.
using System.Collections.Generic;
using UnityEngine;

public static class AppLovin
{
	public const float AdSeconds = 3f;

	static string listener;
	static bool interstitialLoaded;
	static bool rewardedLoaded;
	static Pump pump;

	public static void InitializeSdk() { Debug.Log("[AppLovin] InitializeSdk"); }

	public static void SetUnityAdListener(string gameObjectName)
	{
		listener = gameObjectName;
		Debug.Log("[AppLovin] listener " + gameObjectName);
	}

	public static void ShowAd() { Debug.Log("[AppLovin] banner shown"); }

	public static void HideAd() { Debug.Log("[AppLovin] banner hidden"); }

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
		Send(0, "DISPLAYEDINTER");
		Send(AdSeconds, "HIDDENINTER");
	}

	public static void LoadRewardedInterstitial()
	{
		Debug.Log("[AppLovin] LoadRewardedInterstitial");
		rewardedLoaded = true;
		Send(0, "LOADEDREWARDED");
	}

	public static bool IsIncentInterstitialReady() { return rewardedLoaded; }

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
		Send(0, "DISPLAYEDREWARDED");
		Send(AdSeconds, "REWARDAPPROVEDINFO");
		Send(AdSeconds, "HIDDENREWARDED");
	}

	static void Send(float seconds, string ev)
	{
		if (pump == null)
		{
			pump = new GameObject("AppLovinEvents").AddComponent<Pump>();
			Object.DontDestroyOnLoad(pump.gameObject);
		}
		// Kept in order of arrival time; events of the same time keep the order they were sent in.
		int at = pump.events.FindIndex(e => e.Key > Time.time + seconds);
		pump.events.Insert(at < 0 ? pump.events.Count : at, new KeyValuePair<float, string>(Time.time + seconds, ev));
	}

	class Pump : MonoBehaviour
	{
		public readonly List<KeyValuePair<float, string>> events = new List<KeyValuePair<float, string>>();

		void Update()
		{
			// Events that arrive together go to the listener found as they arrive, even if the first
			// of them hides it.
			GameObject target = listener == null ? null : GameObject.Find(listener);
			while (events.Count > 0 && events[0].Key < Time.time)
			{
				string ev = events[0].Value;
				events.RemoveAt(0);
				Debug.Log("[AppLovin] event " + ev + (target == null ? " (no listener)" : " -> " + listener));
				if (target != null) target.SendMessage("onAppLovinEventReceived", ev);
			}
		}
	}
}
