// Stand-in for EZ GUI's AutoSpriteControlBase, the base of every EZ GUI control (plug-in not available here).
using System;
using UnityEngine;

[RequireComponent(typeof(Renderer))]
public class AutoSpriteControlBase : MonoBehaviour, IUIObject
{
	[NonSerialized]
	public object data;
	public float width;
	public float height;
	public Color color = Color.white;
	public bool controlIsEnabled = true;
	// The scene's wiring: tapped, the control calls this method of this script (by name, as Unity's Invoke).
	public MonoBehaviour scriptWithMethodToInvoke;
	public string methodToInvoke = "";
	bool hidden;
	EZInputDelegate inputDelegate;
	EZValueChangedDelegate changeDelegate;

	public object Data
	{
		get { return data; }
		set { data = value; }
	}

	public Color Color
	{
		get { return color; }
		set { color = value; }
	}

	/// <summary>
	/// This stub only records the flag, whereas EZ GUI's Hide also hides the control's renderer.
	/// </summary>
	public void Hide(bool tf)
	{
		hidden = tf;
	}

	public bool IsHidden()
	{
		return hidden;
	}

	public void SetInputDelegate(EZInputDelegate del)
	{
		inputDelegate = del;
	}

	public void AddInputDelegate(EZInputDelegate del)
	{
		inputDelegate += del;
	}

	public void SetValueChangedDelegate(EZValueChangedDelegate del)
	{
		changeDelegate = del;
	}

	public void AddValueChangedDelegate(EZValueChangedDelegate del)
	{
		changeDelegate += del;
	}

	// A finger tap on the control, as EZ GUI reports it: the input delegates see PRESS, then TAP (Release).
	// A disabled or hidden control ignores the tap.
	public void Tap()
	{
		if (!controlIsEnabled || hidden)
			return;
		Pointer(POINTER_INFO.INPUT_EVENT.PRESS);
		Release();
	}

	// The finger lifted over the control: unless a delegate turned the TAP into something else,
	// the control reacts (a toggle steps its state), calls its wired method and the value-changed delegates run.
	public void Release()
	{
		if (!Pointer(POINTER_INFO.INPUT_EVENT.TAP))
			return;
		OnTapped();
		if (scriptWithMethodToInvoke != null && !string.IsNullOrEmpty(methodToInvoke))
			scriptWithMethodToInvoke.Invoke(methodToInvoke, 0f);
		if (changeDelegate != null)
			changeDelegate(this);
	}

	// One pointer event to the input delegates (PRESS, NO_CHANGE while held, TAP); false when a delegate changed it.
	public bool Pointer(POINTER_INFO.INPUT_EVENT evt)
	{
		POINTER_INFO ptr = new POINTER_INFO();
		ptr.targetObj = this;
		ptr.evt = evt;
		if (inputDelegate != null)
			inputDelegate(ref ptr);
		return ptr.evt == evt;
	}

	protected virtual void OnTapped()
	{
	}
}
