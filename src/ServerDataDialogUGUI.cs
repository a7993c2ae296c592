/*
 * Shows server-defined dialogs in a uGUI panel instead of an alert dialog. OnEnable hides the
 * panel. ShowDialog reveals it and fills the title, message and two button labels in Japanese or
 * English. A common button press runs the base handling and then hides the panel again.
 */
using UnityEngine;
using UnityEngine.UI;
using Cross.Android;
using Cross.WebService;

public class ServerDataDialogUGUI : ServerDataDialogBase
{
	public override bool UseAlertDialog { get{ return false; } }

	[SerializeField]
	protected GameObject root;

	[SerializeField]
	protected Text title;

	[SerializeField]
	protected Text message;

	[SerializeField]
	protected Text leftButtonText;
	[SerializeField]
	protected Text centerButtonText;

	protected override void OnEnable()
	{
		base.OnEnable();
		root.SetActive(false);
	}

	/// <summary>
	/// 描画
	/// </summary>
	/// <param name="dialogId">ダイアログID</param>
	/// <param name="paramater">パラメータ</param>
	protected override void ShowDialog(DialogId dialogId, AlertDialog.Paramater paramater, DialogJsonObject.DialogDto dialogDto)
	{
		base.ShowDialog(dialogId, paramater, dialogDto);

		root.SetActive(true);

		// This reads ActiveDialogDto after the base call, not the dialogDto argument, and if it is
		// null the panel stays visible with its old text.
		DialogJsonObject.DialogDto dto = this.ActiveDialogDto;
		if(dto == null) return;

		if(Utility.Japanese)
		{
			title.text = dto.title;
			message.text = dto.message;

			leftButtonText.text = dto.leftText;
			centerButtonText.text = dto.centerText;
		}
		else
		{
			title.text = dto.titleEn;
			message.text = dto.messageEn;

			leftButtonText.text = dto.leftTextEn;
			centerButtonText.text = dto.centerTextEn;
		}
	}

	protected override void OnCommonButton(DialogButtonType buttonType, int buttonInt, string buttonString)
	{
		base.OnCommonButton(buttonType, buttonInt, buttonString);
		root.SetActive(false);
	}
}
