using UnityEngine;

/// <summary>
/// オブジェクトのアクティブ状態のセット
/// </summary>
[ExecuteInEditMode]

public class ObjectSetActive : MonoBehaviour
{
    [SerializeField]
    private GameObject target;//対象

    [SerializeField]
    private bool active;//アクティブ

    /// <summary>
    /// 有効になっているか
    /// </summary>
    private void OnEnable()
    {
        // Without an inspector target, OnClick acts on this object.
        if (target == null) { target = this.gameObject; }
    }

    /// <summary>
    /// ボタンが押されたとき
    /// </summary>
    public void OnClick()
    {
        if(target == null) { return; }

        target.SetActive(active);
    }
}
