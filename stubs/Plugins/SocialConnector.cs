// Stand-in for the SocialConnector share plug-in: the phone's share sheet is not here, so what would
// be shared is printed.
using UnityEngine;

public static class SocialConnector
{
	public static void Share(string text, string url, string textureUrl)
	{
		Debug.Log("[Share] text: " + text + "\n[Share] url: " + url + "\n[Share] image: " + textureUrl);
	}
}
