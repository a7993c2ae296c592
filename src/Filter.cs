/*
 * Shows or hides one serialized root object through static On and Off; each returns early if the
 * instance or root is missing or the root is already in that state.
 */
using UnityEngine;
using Cross;

/// <summary>
/// 絶対選択以外をタッチできないようにするスクリプト
/// </summary>
public class Filter : Singleton<Filter>
{
	[SerializeField]
	private GameObject root;

	public static void On()
	{
		if(Instance == null || Instance.root == null || Instance.root.gameObject.activeSelf) return;
		Instance.root.gameObject.SetActive(true);
	}

	public static void Off()
	{
		if(Instance == null || Instance.root == null || !Instance.root.gameObject.activeSelf) return;
		Instance.root.gameObject.SetActive(false);
	}
}
