/*
 * Appends the Image's current color to an inspector list. Ticking set makes OnValidate add the
 * color, truncated to two decimals with alpha 1, and untick the box, so each tick adds exactly one
 * entry. ColorList exposes that same list.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 画像色をリストにセットする
/// </summary>
public class ImageColorListSet : MonoBehaviour
{
    [SerializeField]
    private Image image;//表示するImage
    [SerializeField]
    private bool set;//セット

    [SerializeField]
    private List<Color> colorList = new List<Color>();//色リスト

    /// <summary>
    /// 色リスト
    /// </summary>
    public List<Color> ColorList
    {
        get { return colorList; }
    }

    /// <summary>
    /// 初期化
    /// </summary>
    private void Initialize()
    {
        if(image == null)
        {
            image = GetComponent<Image>();
        }
    }

    /// <summary>
    /// 確認
    /// </summary>
    private void OnValidate()
    {
        Initialize();
        if (set)
        {
            // Clearing the flag makes it a one-shot button; without this, every later validation
            // would append again.
            set = !set;
            ColorSet();
        }
    }

    /// <summary>
    /// 開始
    /// </summary>
    private void Start()
    {
        Initialize();
    }

    /// <summary>
    /// 色のセット
    /// </summary>
    private void ColorSet()
    {
        if (image == null) { return; }

        colorList.Add(
            new Color(
                ToRoundDown(image.color.r, 2),
                ToRoundDown(image.color.g, 2),
                ToRoundDown(image.color.b, 2),
                1.0f
                )
            );
    }

    /// <summary>
    /// 切り捨て
    /// </summary>
    public static float ToRoundDown(float fValue, int iDigits)
    {
        float fCoef = Mathf.Pow(10, iDigits);
        // Truncates toward zero: 0.678 with 2 digits gives floor(67.8)/100 = 0.67, and -0.678
        // gives ceil(-67.8)/100 = -0.67.
        if (fValue > 0)
        {
            return Mathf.Floor(fValue * fCoef) / fCoef;
        }
        return Mathf.Ceil(fValue * fCoef) / fCoef;
    }
}
