/*
 * Each frame, once the Animator has a controller, reads layer 0's current state and deactivates
 * this GameObject when that state has played through to its end.
 */
using UnityEngine;

/// <summary>
/// アニメーションが終わり次第Objectを非アクティブにする
/// </summary>
public class AnimationActiveFalseToObject : MonoBehaviour
{
    /// <summary>
    /// アニメーション
    /// </summary>
    public Animator anim;

    /// <summary>
    /// アニメーションの情報
    /// </summary>
    protected AnimatorStateInfo animInfo;

    /// <summary>
    /// 更新
    /// </summary>
    void Update()
    {
        if (anim.runtimeAnimatorController != null)
        {
            animInfo = anim.GetCurrentAnimatorStateInfo(0);

            // normalizedTime counts completed loops, so a looping state also reaches 1.0 after its
            // first cycle.
            if (animInfo.normalizedTime >= 1.0f)
            {
                anim.enabled = true;
                this.gameObject.SetActive(false);
            }
        }
    }
}
