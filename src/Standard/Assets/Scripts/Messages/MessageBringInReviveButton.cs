/*
 * Sends MSG_BRING_IN_REVIVE_BUTTON with a flag choosing whether to bring the button in.
 */
using UnityEngine;

public class MessageBringInReviveButton : Message
{
	public MessageBringInReviveButton(bool isBringIn)
	{
		IsBringIn = isBringIn;
		register("MSG_BRING_IN_REVIVE_BUTTON");
	}	
	
	public bool IsBringIn { get; private set; }
}
