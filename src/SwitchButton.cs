/*
 * A toggle button that flips status on each click and notifies listeners. The plain callback gets
 * the new state before the On or Off hook runs. The async callback comes last and receives OnAsync
 * and OffAsync for it to call back.
 */
using UnityEngine;

public class SwitchButton : MonoBehaviour
{
	[SerializeField]
	protected bool status;
	protected bool Status { get { return status; } }

	System.Action<bool> onClickEvent;
	System.Action<bool, System.Action, System.Action> onClickEventAsync;

	public void SetOnClickEvent(System.Action<bool> @event) { onClickEvent = @event; }
	public void SetOnClickEventAsync(System.Action<bool, System.Action, System.Action> @event) { onClickEventAsync = @event; }

	protected virtual void OnClick()
	{
		status = !status;

		if(onClickEvent != null)
		{
			onClickEvent(status);
		}

		if(status)
		{
			On();
		}
		else
		{
			Off();
		}

		if(onClickEventAsync != null)
		{
			onClickEventAsync(status, OnAsync, OffAsync);
		}
	}

	protected virtual void On() { }
	protected virtual void Off() { }
	protected virtual void OnAsync() { }
	protected virtual void OffAsync() { }
}
