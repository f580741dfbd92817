/*
 * Fades a tk2d sprite's alpha in fixed steps and removes this component when done. The compound
 * fade starts one inner fade to the target and waits through the stay time. It then starts a
 * second fade back to the original and removes the component itself. It clears the destroy flag so
 * the inner fades leave the component in place.
 */
using UnityEngine;
using System.Collections;

public class FadeScript : MonoBehaviour {

	/// <summary>
	/// Only the compound fade sets this false, so that single fades leave the component in place.
	/// </summary>
	bool destroyInFadeObjectEnum = true;

	public FadeScript() {}

   // fade a sprite's opacity to iOpacity over iDuration and then remove this component (object has to have a tk2d sprite)
	public void FadeObject(float iOpacity, float iDuration) {
		StartCoroutine(FadeObjectEnum(iOpacity, iDuration));
	}
	IEnumerator FadeObjectEnum(float iOpacity, float iDuration) {

		tk2dBaseSprite iBaseSprite = gameObject.GetComponent<tk2dBaseSprite>();
		if (iBaseSprite != null) {
			float timer = 0f;
			// The step length is the frame time at the start, e.g. 0.02 s gives 50 steps per
			// second; fading alpha from 1 to 0 over 0.5 s then steps by -1/25 = -0.04.
			float timeToWait = Time.deltaTime;
			float updateFreq = 1f / timeToWait;
			float opacityIncrement = (iOpacity - iBaseSprite.color.a) / (iDuration * updateFreq);
			Color newColor = iBaseSprite.color;

			while (timer <= iDuration) {
				yield return new WaitForSeconds(timeToWait);
				timer += timeToWait;

				newColor.a += opacityIncrement;
				// Clamped because the loop can run one step more than the duration divides into.
				if (newColor.a > 1f) {
					newColor.a = 1f;
				} else if (newColor.a < 0f) {
					newColor.a = 0f;
				}
								
				SetNewColor(iBaseSprite, newColor);
			}

			yield return new WaitForSeconds(timeToWait);
			// Lands exactly on the target after the float steps.
			newColor.a = iOpacity;
			SetNewColor(iBaseSprite, newColor);
		}

		if (destroyInFadeObjectEnum) {
			Destroy(this);
		}
	}




	private void SetNewColor(tk2dBaseSprite iBaseSprite, Color iColor) {
		if (iBaseSprite != null) {
			iBaseSprite.color = iColor;
		}
	}


   // fade the sprite's opacity to iOpacity (.iInDuration) and then back to iOriginalOpacity (.iOutDuration).
   // Pause for .iStayDuration between the two, then remove this component.
	IEnumerator FadeObjectEnum(float iOriginalOpacity, float iOpacity, float iInDuration, float iStayDuration, float iOutDuration) {
		destroyInFadeObjectEnum = false;
		StartCoroutine(FadeObjectEnum(iOpacity, iInDuration));

		// The inner fade runs alongside this one; this wait covers it plus the stay.
		yield return new WaitForSeconds(iInDuration + iStayDuration);

		StartCoroutine(FadeObjectEnum(iOriginalOpacity, iOutDuration));

		// Waits one extra second after the fade-back before removal.
		yield return new WaitForSeconds(iOutDuration + 1f);
		Destroy(this);
	}

	public void FadeObject(float iOriginalOpacity, float iOpacity, float iInDuration, float iStayDuration, float iOutDuration) {
		StartCoroutine(FadeObjectEnum(iOriginalOpacity, iOpacity, iInDuration, iStayDuration, iOutDuration));
	}

	public void FadeObject(float iOpacity, float iInDuration, float iStayDuration, float iOutDuration) {
		// Starts from, and ends at, alpha 0.
		StartCoroutine(FadeObjectEnum(0f, iOpacity, iInDuration, iStayDuration, iOutDuration));
	}
}
