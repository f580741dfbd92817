// Stand-in for EZ GUI's EZAnimator, which runs the animations each frame in frame time, whatever Time.timeScale (plug-in not available here).
using System.Collections.Generic;
using UnityEngine;

public class EZAnimator : MonoBehaviour
{
	static EZAnimator s_instance;
	List<EZAnimation> animations = new List<EZAnimation>();
	float lastTime = Time.realtimeSinceStartup;

	// Made on first use on a hidden object kept across levels.
	public static EZAnimator instance
	{
		get
		{
			if (s_instance == null)
			{
				GameObject go = new GameObject("_EZAnimator");
				DontDestroyOnLoad(go);
				s_instance = go.AddComponent<EZAnimator>();
			}
			return s_instance;
		}
	}

	internal void Add(EZAnimation anim)
	{
		animations.Add(anim);
	}

	// Stops the animations of an object; with end, they first jump to their end values (and call their completion delegates).
	public void Stop(GameObject obj, bool end)
	{
		foreach (EZAnimation anim in animations.ToArray())
		{
			if (anim.Subject != obj || !animations.Remove(anim))
				continue;
			if (end)
				anim.End();
		}
	}

	void Update()
	{
		float dt = Time.realtimeSinceStartup - lastTime;
		lastTime = Time.realtimeSinceStartup;
		foreach (EZAnimation anim in animations.ToArray())
		{
			if (!animations.Contains(anim))
				continue;
			if (anim.Step(dt))
				animations.Remove(anim);
		}
	}
}
