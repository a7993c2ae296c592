using System;

namespace Cross.WebService
{
	/// <summary>
	/// 登録・ログインの返答; both fields are unset when the server does not know the id.
	/// </summary>
	[Serializable]
	public class User : UtilityJsonObject
	{
		public string generateId;
		public int userId;
	}
}
