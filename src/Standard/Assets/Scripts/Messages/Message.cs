/*
 * Base for all messages: register stores the listener type, derives the handler name and
 * dispatches through MessageController if one exists.
 */
using UnityEngine;

public class Message
{

	public string listenerType;
	public string methodName;

	public void register(string type)
	{
		listenerType = type;
		// Drops the first seven characters of the type name, so MessageAddCash calls _AddCash;
		// subclasses set their fields before register because dispatch happens immediately.
		methodName = "_" + GetType().ToString().Substring(7);
		UnityEngine.Debug.Log("method: " + methodName);
		if (MessageController.instance != null)
		{
			MessageController.instance.Send(this);
		}
	}
}
