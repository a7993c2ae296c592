/*
 * Cycles an Image through a list of sprites, showing the next one each time a countdown of
 * coolTime seconds runs out and wrapping back to the first. ExecuteInEditMode lets it animate in
 * the editor too.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 画像を変更する
/// </summary>
[ExecuteInEditMode]
public class ImageChange : MonoBehaviour
{
    [SerializeField]
    protected Image image;//表示するImage

    [SerializeField]
    protected List<Sprite> motionList = new List<Sprite>();//モーション

    [SerializeField]
    protected float coolTime = 0.1f;//クールタイム

    [SerializeField]
    protected bool randomStart;//ランダム開始

    protected float changeTimer;//次の画像にかかる時間
    public int count;

    /// <summary>
    /// 始まったら
    /// </summary>
    protected void OnEnable()
    {
        if (image == null)
        {
            image = GetComponent<Image>();
        }
        if (randomStart)
        {
            // A random first delay between 0 and 1 second offsets several copies so they do not
            // switch frames together.
            changeTimer = UnityEngine.Random.Range(0.0f, 1.0f);
        }
    }

    /// <summary>
    /// 更新
    /// </summary>
    protected virtual void Update()
    {
        changeTimer -= Time.deltaTime;//(秒)
        if (changeTimer < 0.0f)
        {
            // motionList must not be empty, because index count is read here.
            image.sprite = motionList[count];
            count++;

            if (count >= motionList.Count)
            {
                count = 0;
            }
            changeTimer = coolTime;
        }
    }
}
