// Stand-in for EZ GUI's control interfaces, pointer info and input delegates (plug-in not available here).
using UnityEngine;

public interface IUIObject
{
	GameObject gameObject { get; }
	Transform transform { get; }
	string name { get; }
	object Data { get; set; }
}

public interface IUIListObject : IUIObject
{
}

public struct POINTER_INFO
{
	public enum INPUT_EVENT
	{
		NO_CHANGE,
		PRESS,
		TAP,
		RELEASE_OFF
	}

	public INPUT_EVENT evt;
	public IUIObject targetObj;
}

public delegate void EZInputDelegate(ref POINTER_INFO ptr);

public delegate void EZValueChangedDelegate(IUIObject obj);
