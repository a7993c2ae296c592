using System;

namespace Cross.WebService
{
	/// <summary>
	/// サーバーの返答の基底クラス
	/// </summary>
	[Serializable]
	public class UtilityJsonObject
	{
	}
}
