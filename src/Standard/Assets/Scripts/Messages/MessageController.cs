using UnityEngine;
using System.Collections;

[AddComponentMenu("Library/Messenger")]
public class MessageController:MonoBehaviour
{
	public static MessageController instance;
	Hashtable listeners = new Hashtable();

	void Awake()
	{

		// check if instance is null
		if (instance == null)
		{
			instance = this;
		
		}
		else
		{
		
			// if its not null destroy the gameobject
			// this allows to have only 1 instance in the scene
			Destroy(gameObject);
		
		}

		//Sets this to not be destroyed when reloading scene
		DontDestroyOnLoad(this);
	}

	public void Listen(string listenerType, GameObject go)
	{
		if (listeners[listenerType] == null)
		{
			listeners[listenerType] = new ArrayList();
		}
		ArrayList list = (ArrayList)listeners[listenerType];
		if (!list.Contains(go))
		{
			list.Add(go);
		}
	}

	public void Listen(string listenerType, Component component)
	{
		Listen(listenerType, component.gameObject);
	}

	public void StopListen(string listenerType, GameObject go)
	{
		ArrayList list = (ArrayList)listeners[listenerType];
		if (list != null)
		{
			list.Remove(go);
		}
	}

	public void Send(Message msg)
	{
		ArrayList list = (ArrayList)listeners[msg.listenerType];
		if (list != null)
		{
			for (int i = 0; i < list.Count; i++)
			{
				GameObject go = (GameObject)list[i];
				if (go != null)
				{
					go.SendMessage(msg.methodName, msg, SendMessageOptions.DontRequireReceiver);
				}
				else
				{
					list.RemoveAt(i);
					i--;
				}
			}
		}
	}


}
