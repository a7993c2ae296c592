using UnityEngine;

/// <summary>
/// リセットボタン
/// </summary>
public class ResetButton : MonoBehaviour
{
    /// <summary>
    /// クリックで呼ばれる
    /// </summary>
    public void OnClick()
    {
        // The static flags survive the scene reload, so they are cleared first.
        Bururun.SecondFlg = false;
        Bururun.HighScoreFlg = false;
        Application.LoadLevel(Application.loadedLevel);//再ロード
    }
}
