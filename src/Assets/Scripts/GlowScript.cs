/*
 * Pulses the object's opacity between two limits forever, using a coroutine started from Start
 * that alternates fades every duration.
 */
using UnityEngine;
using System.Collections;

public class GlowScript : MonoBehaviour {
	public float minOpacity;
	public float maxOpacity = 1.0f;
	public float duration = 0.5f;
	public bool startFromMax = true;

	// Use this for initialization
	void Start () {
		// Swapping the limits makes the loop fade down to minOpacity first and then back up.
		if(!startFromMax)
		{
			float theTempOpacity = minOpacity;
			minOpacity = maxOpacity;
			maxOpacity = theTempOpacity;		
		}
		StartCoroutine (StartGLowing ());
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	IEnumerator StartGLowing()
	{
		yield return new WaitForSeconds (0.001f);
		// First jumps almost instantly to the starting opacity, then pauses briefly before
		// alternating.
		GameController.instance.ghTool.FadeTo (gameObject, maxOpacity, 0.0001f);
		yield return new WaitForSeconds (0.01f);
		bool glowToMin = true;
		while (true) {
			if (glowToMin) {
				GameController.instance.ghTool.FadeTo (gameObject, minOpacity, duration);
			} else {
				GameController.instance.ghTool.FadeTo (gameObject, maxOpacity, duration);
			}
			glowToMin = !glowToMin;
			// Each fade gets its full duration before the next one is requested.
			yield return new WaitForSeconds (duration + 0.0001f);
		}
	}
}
