/*
 * Adds a Stage condition to the server dialog check: when the base check fails, a Stage condition
 * holds only if its value equals the serialized stage.
 */
using UnityEngine;

public class ServerDataDialogStage : Cross.Android.ServerDataDialogBase
{
	[SerializeField]
	protected int stage;

	public override bool JudgeDialogIfType(DialogIfType ifType, int ifValue, int interval, DialogIncentiveType incentiveType, int incentiveValue)
	{
		bool ret = base.JudgeDialogIfType(ifType, ifValue, interval, incentiveType, incentiveValue);
		if(ret) return ret;

		switch(ifType)
		{
		case DialogIfType.Stage:
			ret = ifValue == stage;
			break;
		}

		return ret;
	}
}
