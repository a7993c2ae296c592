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
            // The callback also runs when sign-in fails, so it shows the leaderboard only once signed
            // in rather than asking to sign in again.
            GooglePlayGamesManager.SignIn(() => { if (GooglePlayGamesManager.googlePlaySignIn) Social.ShowLeaderboardUI(); });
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
