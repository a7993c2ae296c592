/*
 * Destroys its own GameObject destroyTime seconds after Start; a value of zero destroys it at the
 * end of the current frame.
 */
using UnityEngine;

public class DestroyObject : MonoBehaviour
{
    [SerializeField]
    private float destroyTime;

    /// <summary>
    /// 開始
    /// </summary>
    private void Start()
    {
        Destroy(this.gameObject, destroyTime);//経過したら消す
    }
}
