using System;
using UnityEngine;

namespace Cross.Android
{
	/// <summary>
	/// Androidのネイティブのダイアログ
	/// </summary>
	public class AlertDialog
	{
		/// <summary>
		/// ダイアログの表示内容; a button whose text is empty is not shown.
		/// </summary>
		public class Paramater
		{
			public string title;
			public string message;
			public string leftText;
			public string centerText;
		}

		/// <summary>
		/// Shows the dialog on Android (nothing elsewhere); the left button is the positive one,
		/// the center button the neutral one, and each calls its listener when pressed.
		/// </summary>
		public static void Show(Paramater paramater, Action leftListener, Action centerListener)
		{
			if(Application.platform != RuntimePlatform.Android) return;

			using(AndroidJavaClass unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
			{
				using(AndroidJavaObject activity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity"))
				{
					using(AndroidJavaObject builder = new AndroidJavaObject("android.app.AlertDialog$Builder", activity))
					{
						// The builder's setters answer the builder itself; those references are
						// released at once.
						Release(builder.Call<AndroidJavaObject>("setTitle", paramater.title));
						Release(builder.Call<AndroidJavaObject>("setMessage", paramater.message));
						if(!string.IsNullOrEmpty(paramater.leftText))
						{
							Release(builder.Call<AndroidJavaObject>("setPositiveButton", paramater.leftText, new ClickListener(leftListener)));
						}
						if(!string.IsNullOrEmpty(paramater.centerText))
						{
							Release(builder.Call<AndroidJavaObject>("setNeutralButton", paramater.centerText, new ClickListener(centerListener)));
						}

						using(AndroidJavaObject dialog = builder.Call<AndroidJavaObject>("create"))
						{
							dialog.Call("show");
						}
					}
				}
			}
		}

		static void Release(AndroidJavaObject javaObject)
		{
			if(javaObject != null)
			{
				javaObject.Dispose();
			}
		}

		/// <summary>
		/// ボタンが押された時にJava側から呼ばれる
		/// </summary>
		class ClickListener : AndroidJavaProxy
		{
			private readonly Action listener;

			public ClickListener(Action listener) : base("android.content.DialogInterface$OnClickListener")
			{
				this.listener = listener;
			}

			public void onClick(AndroidJavaObject dialog, int which)
			{
				if(listener != null)
				{
					listener();
				}
			}
		}
	}
}
