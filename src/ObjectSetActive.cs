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
        // Replaces any inspector target on every enable, so OnClick always acts on this object.
        target = this.gameObject;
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
