using UnityEngine;

/// <summary>
/// オブジェクトを破棄しない
/// </summary>
public class DontDestroyObject : MonoBehaviour
{
    /// <summary>
    /// 初期化
    /// </summary>
    private void Awake()
    {
        // This keeps the whole GameObject, which must be a root object in the scene.
        DontDestroyOnLoad(this);//このオブジェクトを常に保持するようにしています
    }
}
