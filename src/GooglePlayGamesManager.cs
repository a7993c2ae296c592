/*
 * Signs the local user in to Google Play Games, keeps the result in a static flag and reports
 * scores through Unity's Social API. SignIn activates the platform first, so SignOut's cast of
 * Social.Active to PlayGamesPlatform relies on SignIn having run.
 */
using UnityEngine;
using GooglePlayGames;
public class GooglePlayGamesManager : SingletonMonoBehaviour<GooglePlayGamesManager>
{

    /// <summary>
    /// Set true on a successful sign-in and false by SignOut; a failed sign-in leaves it unchanged.
    /// </summary>
    public static bool googlePlaySignIn;

    public static void Initialize(System.Action action)
    {
        SignIn(action);
    } // void

    /// <summary>
    /// Googleplayにログイン
    /// </summary>
    /// <param name="action">成功後の処理</param>
    public static void SignIn(System.Action action)
    {
        PlayGamesPlatform.Activate();
        Social.localUser.Authenticate((success) =>
        {
            Debug.Log("login: " + success);
            // The callback runs in both branches, so callers continue whether or not sign-in
            // succeeded.
            if (success)
            {
                googlePlaySignIn = true;
                action();
            }
            else
            {
                action();
            }

        });
    } // void

    /// <summary>
    /// Googleplayからログアウト
    /// </summary>
    public static void SignOut()
    {
        ((PlayGamesPlatform)Social.Active).SignOut();
        googlePlaySignIn = false;
    }

    static System.Action<bool> reportScoreResult;
    /// <summary>
    /// スコアを登録
    /// </summary>
    /// <param name="score">今回のスコア</param>
    /// <param name="id">対象のID</param>
    public static void GooglePlayScoreSet(int score,string id)
    {
        // The result callback is created on the first report and reused for every later one.
        if (reportScoreResult == null)
        {
            reportScoreResult = (success) =>
                    {
                        Debug.Log("login: " + success);
                    };
        }
        Social.ReportScore(score, id, reportScoreResult
        );
    }

}
