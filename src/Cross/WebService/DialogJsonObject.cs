using System;

namespace Cross.WebService
{
	/// <summary>
	/// サーバーから配信されるダイアログの一覧
	/// </summary>
	[Serializable]
	public class DialogJsonObject : UtilityJsonObject
	{
		public DialogDto[] list;

		/// <summary>
		/// One dialog; the numbers are ServerDataDialogBase's DialogIfType, DialogIncentiveType
		/// and DialogButtonType values. Texts without En are the Japanese ones.
		/// </summary>
		[Serializable]
		public class DialogDto
		{
			public int dialogId;
			public int ifType;
			public int ifValue;
			public int interval;
			public int incentiveType;
			public int incentiveValue;

			public string title;
			public string message;
			public string leftText;
			public string centerText;

			public string titleEn;
			public string messageEn;
			public string leftTextEn;
			public string centerTextEn;

			public int leftButtonType;
			public int leftInt;
			public string leftString;

			public int centerButtonType;
			public int centerInt;
			public string centerString;
		}
	}
}
