/*
 * After base click handling, sends _message to this object and its ancestors.
 */
using UnityEngine;

public class SendMessageButton : ClickableButton
{
	public string _message;

	public override void Clicked()
	{
		base.Clicked();
		gameObject.SendMessageUpwards(_message);
	}
}
