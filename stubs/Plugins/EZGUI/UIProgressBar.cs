// Stand-in for EZ GUI's UIProgressBar (plug-in not available here).
using UnityEngine;

public class UIProgressBar : AutoSpriteControlBase
{
	public float value;

	public float Value
	{
		get { return value; }
		set { this.value = Mathf.Clamp01(value); }
	}
}
