// Stand-in for EZ GUI's EZAnimation, the base of its tween animations (plug-in not available here).
using UnityEngine;

public abstract class EZAnimation
{
	public enum ANIM_MODE
	{
		To,
		By,
		FromTo
	}

	public enum EASING_TYPE
	{
		Linear,
		CubicIn
	}

	public delegate void CompletionDelegate(EZAnimation anim);

	public delegate float Interpolator(float time, float start, float delta, float duration);

	protected GameObject subject;
	protected ANIM_MODE mode;
	protected Interpolator interpolator;
	protected float duration;
	protected float delay;
	float elapsed;
	bool running;
	CompletionDelegate startDelegate;
	CompletionDelegate endDelegate;

	// Vector animations (position, scale, rotation): the value asked for, an optional start value, and the run.
	protected Vector3 value;
	protected Vector3 from;
	protected bool hasFrom;
	Vector3 startValue;
	Vector3 delta;
	Vector3 applied;

	public static Interpolator GetInterpolator(EASING_TYPE type)
	{
		if (type == EASING_TYPE.CubicIn)
			return CubicIn;
		return Linear;
	}

	static float Linear(float time, float start, float delta, float duration)
	{
		return delta * time / duration + start;
	}

	static float CubicIn(float time, float start, float delta, float duration)
	{
		time /= duration;
		return delta * time * time * time + start;
	}

	internal GameObject Subject
	{
		get { return subject; }
	}

	// Starts a vector animation from the object's value (or from START when hasStart) to, or by, DEST.
	protected static T Start<T>(T anim, GameObject sub, ANIM_MODE mode, bool hasStart, Vector3 start, Vector3 dest, Interpolator interp, float dur, float delay, CompletionDelegate startDel, CompletionDelegate endDel) where T : EZAnimation
	{
		anim.from = start;
		anim.hasFrom = hasStart;
		anim.value = dest;
		anim.Run(sub, mode, interp, dur, delay, startDel, endDel);
		return anim;
	}

	protected void Run(GameObject sub, ANIM_MODE animMode, Interpolator interp, float dur, float startDelay, CompletionDelegate startDel, CompletionDelegate endDel)
	{
		subject = sub;
		mode = animMode;
		interpolator = interp != null ? interp : Linear;
		duration = dur;
		delay = startDelay;
		startDelegate = startDel;
		endDelegate = endDel;
		EZAnimator.instance.Add(this);
	}

	// Advances the animation by dt seconds of game time; true when it is over (finished, or its object is gone).
	// A negative duration runs until stopped.
	internal bool Step(float dt)
	{
		if (subject == null)
			return true;
		elapsed += dt;
		if (elapsed < delay)
			return false;
		if (!running)
		{
			running = true;
			Begin();
			if (startDelegate != null)
				startDelegate(this);
		}
		float t = elapsed - delay;
		if (duration >= 0f && t >= duration)
		{
			End();
			return true;
		}
		Apply(t);
		return false;
	}

	// Puts the end value in place and calls the completion delegate.
	internal void End()
	{
		if (subject == null)
			return;
		if (!running)
		{
			running = true;
			Begin();
		}
		Finish();
		if (endDelegate != null)
			endDelegate(this);
	}

	protected virtual Vector3 GetValue()
	{
		return Vector3.zero;
	}

	protected virtual void SetValue(Vector3 v)
	{
	}

	protected virtual void AddValue(Vector3 diff)
	{
		SetValue(GetValue() + diff);
	}

	protected virtual void Begin()
	{
		if (hasFrom)
			SetValue(from);
		startValue = GetValue();
		delta = mode == ANIM_MODE.By ? value : value - startValue;
		applied = Vector3.zero;
	}

	// "By" animations add their change step by step, so that several of them on one object add up.
	protected virtual void Apply(float t)
	{
		Vector3 offset = new Vector3(interpolator(t, 0f, delta.x, duration), interpolator(t, 0f, delta.y, duration), interpolator(t, 0f, delta.z, duration));
		if (mode == ANIM_MODE.By)
		{
			AddValue(offset - applied);
			applied = offset;
		}
		else
		{
			SetValue(startValue + offset);
		}
	}

	protected virtual void Finish()
	{
		if (mode == ANIM_MODE.By)
			AddValue(delta - applied);
		else
			SetValue(startValue + delta);
	}
}
