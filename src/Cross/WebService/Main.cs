using System;

namespace Cross.WebService
{
	/// <summary>
	/// アプリ共通のデータ; the first item's string01 is the share address.
	/// </summary>
	[Serializable]
	public class Main : UtilityJsonObject
	{
		public Data[] data;

		[Serializable]
		public class Data
		{
			public string string01;
		}
	}
}
