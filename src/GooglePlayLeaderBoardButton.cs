using UnityEngine;

/// <summary>
/// Google Playのリーダーボードボタン
/// </summary>
public class GooglePlayLeaderBoardButton : MonoBehaviour
{
    /// <summary>
    /// ボタンが押されたときの関数
    /// </summary>
    public void OnClick()
    {
        if (!GooglePlayGamesManager.googlePlaySignIn)
        {
            // Passes OnClick itself as the callback, so after sign-in the click goes through this
            // check again.
            GooglePlayGamesManager.SignIn(this.OnClick);
        }
        else
        {
            Social.ShowLeaderboardUI();
        }
    }

    /// <summary>
    /// サインイン
    /// </summary>
    private void SignIn()
    {
        GooglePlayGamesManager.googlePlaySignIn = true;
    }
}
