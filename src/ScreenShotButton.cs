/*
 * Captures the screen to a PNG, shows it in a preview image and opens sharing for it. The first
 * tap picks a path for the platform, hides the preview, moves the front panel away and starts the
 * capture. CaptureWait polls until the file exists, then CaptureEnd puts the panel back, registers
 * the file with the Android media scanner, loads it into the preview and fills and triggers the
 * share button. Once a tap has run, later taps skip the capture and call the share button
 * directly.
 */
using UnityEngine;
using System;
using System.Collections;
using System.IO;
using UnityEngine.UI;
using Cross;
using Cross.WebService;

public class ScreenShotButton : MonoBehaviour
{
	private const string folderName	= "AvoidJelly";
	private const string ssName = "";
	private const string extension = ".png";

	private const float PanelOffsetY = 10000.0f;

	private string path			= string.Empty;
	private string fileName		= string.Empty;

	private string folderPath 	= string.Empty;
	private string AbsoluteFolderPath { get { return Cross.Android.UserData.ExternalStorageDirectory + folderPath; } }

	/// <summary>
	/// On Android, path is relative, so file checks use the absolute storage path instead; on other
	/// platforms path is already absolute.
	/// </summary>
	private string AbsolutePath	{ get { return Application.platform == RuntimePlatform.Android ? AbsoluteFolderPath + "/" + fileName : path; } }

	private const string line1Jp = "絶対ハマる！新感覚アクションゲーム";
	private const string line1En = "OMG!!";
	private const string line2Jp = "いっしょにあそぼう！！";
	private const string line2En = "Let's play together!";

	public static string AndroidURL = "http://share.example/app";

	private const string hashTag = "#avoidjelly_game";

	[SerializeField]
	private RawImage		targetTexture;
	[SerializeField]
	private GameObject		frontPanel;

	[SerializeField]
	private ScreenShotShareButton	screenShotShareButton;
	[SerializeField]
	private Text					screenShotShareButtonLabel;

	bool click;
	float textureHeight;

	bool snapFlg;

	bool zoom;
	bool zoomAnim;

	[SerializeField]
	private GameObject zoomFilter;

	void Start()
	{
		folderPath = System.Environment.GetFolderPath(System.Environment.SpecialFolder.MyPictures) + "/" + folderName;

		if(targetTexture != null)
		{
			textureHeight = targetTexture.rectTransform.sizeDelta.y;
		}
	}

	public void OnClick()
	{
		// The click flag blocks taps while a capture is pending; it is cleared when the capture
		// ends or is abandoned.
		if(click) return;

		#region Check

		this.UrlCheck();

		#endregion Check

		click = true;
		SaveScreenShot();
		snapFlg = true;
	}

	public void SaveScreenShot()
	{
		if(!snapFlg)
		{
			// The file is named with a timestamp down to the second, so captures made in different
			// seconds never share a name.
			string date = System.DateTime.Now.ToString("yyyy-MM-dd-HH-mm-ss");
			this.fileName = ssName + date  + extension;
			this.path = string.Empty;

			switch (Application.platform)
			{
				#region iOS

			case RuntimePlatform.IPhonePlayer:
				path = Application.persistentDataPath + "/" + fileName;
				break;

				#endregion iOS

				#region Android

			case RuntimePlatform.Android:
				{
					if(!Directory.Exists(AbsoluteFolderPath))
					{
						// Without the folder the capture never produces a file, so a failed create
						// ends the tap here.
						try{ Directory.CreateDirectory(AbsoluteFolderPath); }
						catch { click = false; return; }
					}

					// The relative prefix climbs four directories before folderPath; AbsolutePath,
					// not this value, is what the file checks read.
					string pathPrefix = "../../../.." + folderPath;
					path = pathPrefix + "/" + fileName;
					break;
				}

				#endregion Android

				#region その他

			case RuntimePlatform.PS3:
			case RuntimePlatform.XBOX360:
			default:
				path = Application.persistentDataPath + "/" + fileName;
				break;

				#endregion その他
			}

			if(string.IsNullOrEmpty(path))
			{
				click = false;
				return;
			}

			if(targetTexture != null)
			{
				targetTexture.gameObject.SetActive(false);
			}

			// The old file is removed first because CaptureWait treats the file's existence as the
			// sign that the capture has finished.
			try
			{
				if(File.Exists(AbsolutePath))
				{
					File.Delete(AbsolutePath);
				}
			}
			catch { }

			if(frontPanel != null)
			{
				// The panel moves 10000 units down for the capture, and CaptureEnd moves it back
				// up by the same amount.
				frontPanel.transform.localPosition += Vector3.down * PanelOffsetY;
			}

			Application.CaptureScreenshot(path);

			Debug.Log("path:" + path);

			StartCoroutine(CaptureWait());
		}
		else
		{
			click = false;
			screenShotShareButton.OnClick();
		}
	}

	IEnumerator CaptureWait()
	{
		while(!File.Exists(AbsolutePath))
		{
			yield return null;
		}
				
		// After the file appears, three more frames pass before it is read.
		yield return new WaitForEndOfFrame();
		yield return new WaitForEndOfFrame();
		yield return new WaitForEndOfFrame();

		CaptureEnd();
	}

	void CaptureEnd()
	{
		if(frontPanel != null)
		{
			frontPanel.transform.localPosition += Vector3.up * PanelOffsetY;
		}

		// ScanMedia adds the external storage root itself, so only folderPath and the file name
		// are passed here.
		ScanMedia(folderPath + "/" + fileName);

		if(targetTexture != null)
		{
			byte[] bytes = File.ReadAllBytes(AbsolutePath);
			Texture2D texture = new Texture2D(0, 0, TextureFormat.RGBA32, false);
			texture.Apply(true, true);
			texture.LoadImage(bytes);
			bytes = null;
			// The previous preview texture is destroyed before the new one is assigned, so
			// repeated captures don't pile up textures.
			TextureRelease();

			targetTexture.texture = texture;
			targetTexture.SetNativeSize();
			float setX = 0.0f;
			float setY = 0.0f;

			// Fits the longer side to textureHeight: with textureHeight 400, a 1920x1080 image
			// becomes 400x225 and a 1080x1920 one becomes 225x400.
			if(targetTexture.rectTransform.sizeDelta.x > targetTexture.rectTransform.sizeDelta.y)
			{
				setY = textureHeight * targetTexture.rectTransform.sizeDelta.y / targetTexture.rectTransform.sizeDelta.x;
				targetTexture.rectTransform.sizeDelta = new Vector2((int)textureHeight, (int)setY);
			}
			else
			{
				setX = textureHeight * targetTexture.rectTransform.sizeDelta.x / targetTexture.rectTransform.sizeDelta.y;
				targetTexture.rectTransform.sizeDelta = new Vector2((int)setX, (int)textureHeight);
			}

			targetTexture.gameObject.SetActive(true);
		}

		screenShotShareButton.url			= string.Empty;
		screenShotShareButton.textureUrl	= AbsolutePath;
		// The share text is two lines in the player's language, then the Android link, then the
		// hashtag, with a blank line between each part.
		screenShotShareButton.text			= Utility.Japanese ? (line1Jp + "\n\n" + line2Jp)
			:(line1En + "\n\n" + line2En);
		screenShotShareButton.text			+= "\n\nAndroid\n" + AndroidURL;
		screenShotShareButton.text			+= "\n\n" + hashTag;

		if(screenShotShareButtonLabel != null)
		{
			screenShotShareButtonLabel.text		= Utility.Japanese ? "シェアする！" : "SHARE";
		}

		click = false;

		screenShotShareButton.OnClick();
	}

	static void ScanMedia(string fileName)
	{
		if(Application.platform != RuntimePlatform.Android) return;

		using (var unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
		{
			using (var context = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity").Call<AndroidJavaObject>("getApplicationContext"))
			{
				using (var scanner = new AndroidJavaClass("android.media.MediaScannerConnection"))
				{
					using (var env = new AndroidJavaClass("android.os.Environment"))
					{
						using (var storageDirectory = env.CallStatic<AndroidJavaObject>("getExternalStorageDirectory"))
						{
							string target = storageDirectory.Call<string>("toString") + fileName;
							Debug.Log("search path : " + target);

							scanner.CallStatic("scanFile",
								context, new string[] { target }, new string[] { "image/png" }, null);
						}
					}
				}
			}
		}
	}

	void TextureRelease()
	{
		if(targetTexture.texture != null)
		{
			Destroy(targetTexture.texture);
		}
	}

	/// <summary>
	/// zoomAnim blocks another toggle until ZoomEnd or ZoomBackEnd clears it; ZoomBackEnd also
	/// hides the filter.
	/// </summary>
	void TextureZoom()
	{
		if(zoomAnim) return;

		zoomAnim = true;
		zoomFilter.SetActive(true);

		zoom = !zoom;
	}

	void ZoomEnd()
	{
		zoomAnim = false;
	}

	void ZoomBackEnd()
	{
		zoomAnim = false;
		zoomFilter.SetActive(false);
	}

	private static System.Action<Main> mainLoaded;
	void UrlCheck()
	{
		// The callback is built once and kept in a static field, so every instance passes the same
		// delegate.
		if(mainLoaded == null)
		{
			mainLoaded = (Cross.WebService.Main m) => 
			{
				// If any part of the reply is missing, the current AndroidURL is kept.
				if(m == null || m.data.Length == 0 || m.data[0] == null || m.data[0].string01 == null) return;

				AndroidURL = m.data[0].string01;
			};
		}

		Cross.WebService.Service.LoadMain(mainLoaded);
	}
}
