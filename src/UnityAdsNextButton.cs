using UnityEngine;


public class UnityAdsNextButton : MonoBehaviour
{
	[SerializeField]
	LineManager lineManager;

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
