/*
 * Starts services on the first update, logs the player into the web service and gives static
 * access to the interstitial ad. Initialize hands BannerActive to the Play Games setup, then
 * RegisterAndLogin picks register or login by whether a stored id exists. A failed login falls
 * back to register, and a successful register continues into login. After BannerActive sets its
 * flag, Update counts the timer down and activates the banner once it runs out.
 */
using UnityEngine;
using Cross;
using Cross.Android.Ad;
using Cross.WebService;

public class MainManager : MainManagerBase
{
    public const bool IsDebug = false;
	public static int CurrentDatabaseVersion = 0;

	[SerializeField]
	private AdController banner;

	[SerializeField]
	private AdController interstitial;

	bool bannerFlg;
	/// <summary>
	/// Seconds to wait after BannerActive; at 60 frames per second, 5.0 runs out after about 300
	/// frames.
	/// </summary>
	float bannerTimer = 5.0f;
	protected override void Initialize()
	{
		GooglePlayGamesManager.Initialize(BannerActive);
		RegisterAndLogin();
	}

	void InitializeRegister()
	{ }



	void OnRegisterFinish(int userId)
	{}

	void RegisterAndLogin()
	{
		System.Action register = null;
		System.Action login = null;

		// Both lambdas are declared first so each can call the other.
		register = () =>
		{
			Cross.WebService.Service.UserRegister((User user) =>
			{
				// A reply without generateId ends the chain with no retry.
				if(user == null || string.IsNullOrEmpty(user.generateId)) return;

				if(string.IsNullOrEmpty(Utility.GenerateId))
				{
					InitializeRegister();
				}

				if(Utility.GenerateId != user.generateId)
				{
					Utility.GenerateId = user.generateId;
				}

				login();
			});
		};

		login = () =>
		{
			Cross.WebService.Service.UserLogin((User user) =>
			{
				//login失敗はregisterへ
				if(user == null || string.IsNullOrEmpty(user.generateId))
				{
					register();
				}
				else
				{
					if(user.userId > 0)
					{
						OnRegisterFinish(user.userId);
					}

					Cross.WebService.Service.UpdateUserDailyHistory(null, null, null);
				}
			});
		};

		if(string.IsNullOrEmpty(Utility.GenerateId))
		{
			register();
		}
		else
		{
			login();
		}
	}

	void BannerActive()
	{
		bannerFlg = true;
	}

	protected override void Update()
	{
		base.Update();

		if(bannerFlg && !banner.gameObject.activeSelf)
		{
			bannerTimer -= Time.deltaTime;

			if(bannerTimer < 0.0f)
			{
				banner.gameObject.SetActive(true);
                Debug.Log("AAAAAAAAAAAAAAAAAAAAAAAA");
			}
		}
	}

    #region GetAD
    public static AdController GetInterstitial()
    {
        if(Instance == null) return null;
        // Instance is typed as the base class, so the component lookup reaches this class's ad
        // fields.
        MainManager mainManager = Instance.GetComponent<MainManager>();
        if(mainManager == null || mainManager.interstitial == null) return null;
        return mainManager.interstitial;
    }

    public static void LoadInterstitial()
    {
        AdController ad = GetInterstitial();
        if(ad == null) return;
        ad.Load();
    }

    public static void ShowInterstitial()
    {
        AdController ad = GetInterstitial();
        if(ad == null) return;
        ad.Show();
    }
    #endregion GetAD
}
