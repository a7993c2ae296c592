using UnityEngine;

/// <summary>
/// Urlを開く
/// </summary>
public class OpenUrl : MonoBehaviour
{
    /// <summary>
    /// ページのURL
    /// </summary>
    [SerializeField]
    private string url;

    /// <summary>
    /// ユーザーのブラウザの規定のページをブラウザで開きます
    /// </summary>
    public void Open()
    {
        // Hands url to the operating system, which opens it outside the game.
        Application.OpenURL(url);
    }
}
