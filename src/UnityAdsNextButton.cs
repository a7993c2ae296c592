using UnityEngine;


public class UnityAdsNextButton : MonoBehaviour
{
	[SerializeField]
	LineManager lineManager;

	/// <summary>
	/// This object receives the ad's events, and the first rewarded ad is ready before the offer is
	/// tapped.
	/// </summary>
	void Start ()
	{
		AppLovin.SetUnityAdListener (gameObject.name);
		AppLovin.LoadRewardedInterstitial ();
	}

	public void OnClick ()
	{
		AppLovin.ShowRewardedInterstitial ();
	}

	/// <summary>
	/// Event names are matched by substring: an approved reward continues the run, and a hidden
	/// rewarded ad preloads the next one.
	/// </summary>
	public void onAppLovinEventReceived (string ev)
	{
		if (ev.Contains("REWARDAPPROVEDINFO")) {
		
			lineManager.Continue ();
		}
		else if (ev.Contains("HIDDENREWARDED"))
		{
			//次回の準備
			AppLovin.LoadRewardedInterstitial ();
		}
	}
}
