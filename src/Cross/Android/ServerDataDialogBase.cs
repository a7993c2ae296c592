using System.Collections;
using UnityEngine;
using Cross.WebService;

namespace Cross.Android
{
	/// <summary>
	/// サーバーから配信されるダイアログを表示する; subclasses add their own conditions and may
	/// draw the dialog themselves instead of the native one.
	/// </summary>
	public class ServerDataDialogBase : MonoBehaviour
	{
		/// <summary>
		/// ダイアログID
		/// </summary>
		public struct DialogId
		{
			public readonly int value;

			public DialogId(int value)
			{
				this.value = value;
			}
		}

		/// <summary>
		/// 表示条件
		/// </summary>
		public enum DialogIfType
		{
			/// <summary>条件なし（常に表示）</summary>
			None = 0,
			/// <summary>ifValue のステージで表示</summary>
			Stage = 1,
		}

		/// <summary>
		/// 報酬の種類
		/// </summary>
		public enum DialogIncentiveType
		{
			None = 0,
		}

		/// <summary>
		/// ボタンの動作
		/// </summary>
		public enum DialogButtonType
		{
			/// <summary>閉じるだけ</summary>
			Close = 0,
			/// <summary>文字列のURLを開いて閉じる</summary>
			OpenUrl = 1,
		}

		/// <summary>
		/// true: the native Android dialog is shown.
		/// </summary>
		public virtual bool UseAlertDialog { get { return true; } }

		/// <summary>
		/// 表示中のダイアログ; null when none is open.
		/// </summary>
		protected DialogJsonObject.DialogDto ActiveDialogDto { get; private set; }

		protected virtual void OnEnable()
		{
			StartCoroutine(LoadDialog());
		}

		/// <summary>
		/// Loaded a frame later because the request answers at once: a subclass's OnEnable (the
		/// uGUI one hides its root) must finish before a dialog shows.
		/// </summary>
		IEnumerator LoadDialog()
		{
			yield return null;

			Cross.WebService.Service.LoadDialog((DialogJsonObject d) =>
			{
				if(d == null || d.list == null) return;

				// Only the first dialog whose condition holds is shown.
				foreach(DialogJsonObject.DialogDto dto in d.list)
				{
					if(dto == null) continue;

					if(JudgeDialogIfType((DialogIfType)dto.ifType, dto.ifValue, dto.interval, (DialogIncentiveType)dto.incentiveType, dto.incentiveValue))
					{
						ShowDialog(new DialogId(dto.dialogId), ToParamater(dto), dto);
						return;
					}
				}
			});
		}

		/// <summary>
		/// Whether a dialog with this condition is shown here; the base knows only None.
		/// </summary>
		public virtual bool JudgeDialogIfType(DialogIfType ifType, int ifValue, int interval, DialogIncentiveType incentiveType, int incentiveValue)
		{
			return ifType == DialogIfType.None;
		}

		/// <summary>
		/// 描画
		/// </summary>
		/// <param name="dialogId">ダイアログID</param>
		/// <param name="paramater">パラメータ</param>
		protected virtual void ShowDialog(DialogId dialogId, AlertDialog.Paramater paramater, DialogJsonObject.DialogDto dialogDto)
		{
			ActiveDialogDto = dialogDto;

			if(UseAlertDialog)
			{
				AlertDialog.Show(paramater, OnLeftButton, OnCenterButton);
			}
		}

		/// <summary>
		/// 左のボタン
		/// </summary>
		public void OnLeftButton()
		{
			DialogJsonObject.DialogDto dto = ActiveDialogDto;
			if(dto == null) return;
			OnCommonButton((DialogButtonType)dto.leftButtonType, dto.leftInt, dto.leftString);
		}

		/// <summary>
		/// 中央のボタン
		/// </summary>
		public void OnCenterButton()
		{
			DialogJsonObject.DialogDto dto = ActiveDialogDto;
			if(dto == null) return;
			OnCommonButton((DialogButtonType)dto.centerButtonType, dto.centerInt, dto.centerString);
		}

		/// <summary>
		/// Does what the button is for, then closes the dialog.
		/// </summary>
		protected virtual void OnCommonButton(DialogButtonType buttonType, int buttonInt, string buttonString)
		{
			switch(buttonType)
			{
			case DialogButtonType.OpenUrl:
				if(!string.IsNullOrEmpty(buttonString))
				{
					Application.OpenURL(buttonString);
				}
				break;
			}

			ActiveDialogDto = null;
		}

		/// <summary>
		/// Japanese devices get the base texts; all others get the En ones.
		/// </summary>
		static AlertDialog.Paramater ToParamater(DialogJsonObject.DialogDto dto)
		{
			AlertDialog.Paramater paramater = new AlertDialog.Paramater();
			if(Utility.Japanese)
			{
				paramater.title = dto.title;
				paramater.message = dto.message;
				paramater.leftText = dto.leftText;
				paramater.centerText = dto.centerText;
			}
			else
			{
				paramater.title = dto.titleEn;
				paramater.message = dto.messageEn;
				paramater.leftText = dto.leftTextEn;
				paramater.centerText = dto.centerTextEn;
			}
			return paramater;
		}
	}
}
