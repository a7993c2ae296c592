/*
 * Holds the share text, link and image path, and passes all three to SocialConnector.Share when
 * clicked.
 */
using UnityEngine;

public class ScreenShotShareButton : MonoBehaviour
{
	public string text	= string.Empty;
	public string url	= string.Empty;
	public string textureUrl	= string.Empty;

	public void OnClick()
	{
		SocialConnector.Share(text, url, textureUrl);
	}
}
