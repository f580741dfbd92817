// Stand-in for EZ GUI's animation classes AnimatePosition, AnimateScale, AnimateRotation, ShakeRotation and FadeTextAlpha (plug-in not available here).
using UnityEngine;

// Moves an object's local position.
public class AnimatePosition : EZAnimation
{
	public static AnimatePosition Do(GameObject sub, ANIM_MODE mode, Vector3 dest, Interpolator interp, float dur, float delay, CompletionDelegate startDel, CompletionDelegate endDel)
	{
		return Start(new AnimatePosition(), sub, mode, false, Vector3.zero, dest, interp, dur, delay, startDel, endDel);
	}

	public static AnimatePosition Do(GameObject sub, ANIM_MODE mode, Vector3 start, Vector3 dest, Interpolator interp, float dur, float delay, CompletionDelegate startDel, CompletionDelegate endDel)
	{
		return Start(new AnimatePosition(), sub, mode, true, start, dest, interp, dur, delay, startDel, endDel);
	}

	protected override Vector3 GetValue()
	{
		return subject.transform.localPosition;
	}

	protected override void SetValue(Vector3 v)
	{
		subject.transform.localPosition = v;
	}
}

// Scales an object (local scale).
public class AnimateScale : EZAnimation
{
	public static AnimateScale Do(GameObject sub, ANIM_MODE mode, Vector3 dest, Interpolator interp, float dur, float delay, CompletionDelegate startDel, CompletionDelegate endDel)
	{
		return Start(new AnimateScale(), sub, mode, false, Vector3.zero, dest, interp, dur, delay, startDel, endDel);
	}

	public static AnimateScale Do(GameObject sub, ANIM_MODE mode, Vector3 start, Vector3 dest, Interpolator interp, float dur, float delay, CompletionDelegate startDel, CompletionDelegate endDel)
	{
		return Start(new AnimateScale(), sub, mode, true, start, dest, interp, dur, delay, startDel, endDel);
	}

	protected override Vector3 GetValue()
	{
		return subject.transform.localScale;
	}

	protected override void SetValue(Vector3 v)
	{
		subject.transform.localScale = v;
	}
}

// Turns an object (local Euler angles in degrees); "By" turns on from wherever the object is.
public class AnimateRotation : EZAnimation
{
	public static AnimateRotation Do(GameObject sub, ANIM_MODE mode, Vector3 dest, Interpolator interp, float dur, float delay, CompletionDelegate startDel, CompletionDelegate endDel)
	{
		return Start(new AnimateRotation(), sub, mode, false, Vector3.zero, dest, interp, dur, delay, startDel, endDel);
	}

	public static AnimateRotation Do(GameObject sub, ANIM_MODE mode, Vector3 start, Vector3 dest, Interpolator interp, float dur, float delay, CompletionDelegate startDel, CompletionDelegate endDel)
	{
		return Start(new AnimateRotation(), sub, mode, true, start, dest, interp, dur, delay, startDel, endDel);
	}

	protected override Vector3 GetValue()
	{
		return subject.transform.localRotation.eulerAngles;
	}

	protected override void SetValue(Vector3 v)
	{
		subject.transform.localRotation = Quaternion.Euler(v.x, v.y, v.z);
	}

	protected override void AddValue(Vector3 diff)
	{
		subject.transform.localRotation = subject.transform.localRotation * Quaternion.Euler(diff.x, diff.y, diff.z);
	}
}

// Rocks an object's local rotation back and forth by magnitude (degrees), then puts it back.
// oscillations = swings over the duration; with a negative duration (until stopped), swings per second.
public class ShakeRotation : EZAnimation
{
	float oscillations;
	Quaternion startRotation;

	public static ShakeRotation Do(GameObject sub, Vector3 magnitude, float oscillations, float dur, float delay, CompletionDelegate startDel, CompletionDelegate endDel)
	{
		ShakeRotation anim = new ShakeRotation();
		anim.value = magnitude;
		anim.oscillations = oscillations;
		anim.Run(sub, ANIM_MODE.By, null, dur, delay, startDel, endDel);
		return anim;
	}

	protected override void Begin()
	{
		startRotation = subject.transform.localRotation;
	}

	protected override void Apply(float t)
	{
		float cycles = duration > 0f ? oscillations * t / duration : oscillations * t;
		Vector3 angle = value * Mathf.Sin(cycles * 2f * Mathf.PI);
		subject.transform.localRotation = startRotation * Quaternion.Euler(angle.x, angle.y, angle.z);
	}

	protected override void Finish()
	{
		subject.transform.localRotation = startRotation;
	}
}

// Fades a SpriteText's colour (and so its alpha) to, or by, a colour.
public class FadeTextAlpha : EZAnimation
{
	SpriteText text;
	Color target;
	Color startColor;
	Color deltaColor;

	public static FadeTextAlpha Do(SpriteText text, ANIM_MODE mode, Color color, Interpolator interp, float dur, float delay, CompletionDelegate startDel, CompletionDelegate endDel)
	{
		if (text == null)
			return null;
		FadeTextAlpha anim = new FadeTextAlpha();
		anim.text = text;
		anim.target = color;
		anim.Run(text.gameObject, mode, interp, dur, delay, startDel, endDel);
		return anim;
	}

	protected override void Begin()
	{
		startColor = text.Color;
		deltaColor = mode == ANIM_MODE.By ? target : target - startColor;
	}

	protected override void Apply(float t)
	{
		text.SetColor(new Color(interpolator(t, startColor.r, deltaColor.r, duration), interpolator(t, startColor.g, deltaColor.g, duration),
			interpolator(t, startColor.b, deltaColor.b, duration), interpolator(t, startColor.a, deltaColor.a, duration)));
	}

	protected override void Finish()
	{
		text.SetColor(startColor + deltaColor);
	}
}
