/*
 * Calls the subclass Initialize once, on the first Update, by clearing the init flag before the
 * call.
 */
using UnityEngine;
using Cross;

/// <summary>
/// MainManagerとして扱うスクリプト<br/>
/// 初期化処理や、追加スクリプトを子として持たせる
/// </summary>
public abstract class MainManagerBase : SingletonMonoBehaviour<MainManagerBase>
{
	bool init = true;
	protected virtual void Update()
	{
		if(init)
		{
			init = false;
			Initialize();
		}
	}

	protected abstract void Initialize();
}
