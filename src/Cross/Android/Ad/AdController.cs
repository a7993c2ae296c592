using System;
using UnityEngine;

namespace Cross.Android.Ad
{
	/// <summary>
	/// AppLovinの広告（バナーかインタースティシャル）を出す
	/// </summary>
	public class AdController : MonoBehaviour
	{
		/// <summary>
		/// 広告の種類
		/// </summary>
		public enum AdType
		{
			Banner,
			Interstitial,
		}

		/// <summary>
		/// 広告の状態
		/// </summary>
		public enum AdStatus
		{
			Loading,
			Loaded,
			Shown,
			Closed,
			Failed,
		}

		/// <summary>
		/// The SDK is set up once for the whole app, by the first controller that needs it.
		/// </summary>
		private static bool sdkInitialized;

		[SerializeField]
		private AdType adType;

		/// <summary>
		/// 表示された時（true）、表示に失敗した時（false）
		/// </summary>
		public Action<bool> onShown;

		/// <summary>
		/// 閉じられた時
		/// </summary>
		public Action<bool> onClosed;

		/// <summary>
		/// null until the first load.
		/// </summary>
		public AdStatus? Status { get; private set; }

		private bool showAfterLoad;
		private Action<bool> loadResult;
		private Action<bool> showResult;
		private Action<bool> closeResult;
		private Action<bool> playFinally;

		/// <summary>
		/// 広告を読み込む
		/// </summary>
		public void Load()
		{
			SetPlay(false, null, null, null, null);
			StartLoad();
		}

		/// <summary>
		/// 読み込んだ広告を表示する
		/// </summary>
		public void Show()
		{
			SetPlay(false, null, null, null, null);
			StartShow();
		}

		/// <summary>
		/// 読み込んで表示する
		/// </summary>
		public virtual void Play()
		{
			Play(true, true, null, null, null, null, null);
		}

		/// <summary>
		/// judgeResult hears at once whether the request can go ahead: it loads, or the ad is
		/// already loaded. The others hear each step; @finally hears at the end whether the
		/// whole request succeeded (a banner's ends once it is shown, an interstitial's once it is
		/// closed).
		/// </summary>
		public virtual void Play(bool load, bool show, Action<bool> judgeResult, Action<bool> loadResult, Action<bool> showResult, Action<bool> closeResult, Action<bool> @finally)
		{
			bool judge = load || IsLoaded;
			Report(judgeResult, judge);

			SetPlay(show, loadResult, showResult, closeResult, @finally);
			if(!judge)
			{
				Finish(false);
			}
			else if(load)
			{
				StartLoad();
			}
			else if(show)
			{
				StartShow();
			}
			else
			{
				Finish(true);
			}
		}

		protected virtual void OnEnable()
		{
			Play();
		}

		/// <summary>
		/// AppLovinからのイベント; the plug-in sends it to the object registered as its listener.
		/// </summary>
		public void onAppLovinEventReceived(string ev)
		{
			switch(ev)
			{
			case "LOADEDINTER":
				OnLoaded(true);
				break;
			case "LOADINTERFAILED":
				OnLoaded(false);
				break;
			case "DISPLAYEDINTER":
				OnShown(true);
				break;
			case "DISPLAYFAILEDINTER":
				OnShown(false);
				break;
			case "HIDDENINTER":
				OnClosed();
				break;
			}
		}

		/// <summary>
		/// AppLovin shows a banner without a separate load, so a banner counts as loaded once
		/// Load has run.
		/// </summary>
		bool IsLoaded
		{
			get
			{
				switch(adType)
				{
				case AdType.Interstitial:
					return AppLovin.HasPreloadedInterstitial();
				default:
					return Status != null;
				}
			}
		}

		void SetPlay(bool showAfterLoad, Action<bool> loadResult, Action<bool> showResult, Action<bool> closeResult, Action<bool> @finally)
		{
			this.showAfterLoad = showAfterLoad;
			this.loadResult = loadResult;
			this.showResult = showResult;
			this.closeResult = closeResult;
			this.playFinally = @finally;
		}

		void StartLoad()
		{
			InitializeSdk();
			Status = AdStatus.Loading;

			switch(adType)
			{
			case AdType.Interstitial:
				ListenAppLovin();
				AppLovin.PreloadInterstitial();
				break;
			default:
				OnLoaded(true);
				break;
			}
		}

		void StartShow()
		{
			InitializeSdk();

			switch(adType)
			{
			case AdType.Interstitial:
				ListenAppLovin();
				AppLovin.ShowInterstitial();
				break;
			default:
				AppLovin.ShowAd();
				OnShown(true);
				break;
			}
		}

		void OnLoaded(bool success)
		{
			Status = success ? AdStatus.Loaded : AdStatus.Failed;
			Report(loadResult, success);

			if(success && showAfterLoad)
			{
				StartShow();
			}
			else
			{
				Finish(success);
			}
		}

		void OnShown(bool success)
		{
			Status = success ? AdStatus.Shown : AdStatus.Failed;
			Report(showResult, success);
			Report(onShown, success);

			// A banner stays on screen and is never closed, so its request ends here.
			if(!success || adType == AdType.Banner)
			{
				Finish(success);
			}
		}

		void OnClosed()
		{
			Status = AdStatus.Closed;
			Report(closeResult, true);
			Report(onClosed, true);
			Finish(true);
		}

		void Finish(bool success)
		{
			Action<bool> @finally = playFinally;
			SetPlay(false, null, null, null, null);
			Report(@finally, success);
		}

		static void InitializeSdk()
		{
			if(sdkInitialized) return;
			sdkInitialized = true;
			AppLovin.InitializeSdk();
		}

		/// <summary>
		/// AppLovin has one listener for all its ads (UnityAdsNextButton registers too), so this
		/// object takes it back before each interstitial request.
		/// </summary>
		void ListenAppLovin()
		{
			AppLovin.SetUnityAdListener(gameObject.name);
		}

		static void Report(Action<bool> listener, bool result)
		{
			if(listener != null)
			{
				listener(result);
			}
		}
	}
}
