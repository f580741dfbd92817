/*
 * Shows a text bubble that drifts toward a point above the current boss's head while its text is
 * fresh, and fades out when the player taps near it. SetText applies the bubble font for the
 * player's language, sets the text and starts following. A restartable timer ends following after
 * the fade time plus two seconds. Update does the drifting and polls taps every frame, but taps
 * are skipped while a menu is open. FadeInText and FadeOutText tween the object and text alpha,
 * each guarded by a busy flag that a coroutine clears once the tween time has passed.
 */
using System.Collections;
using UnityEngine;

public class BubbleScript : MonoBehaviour {

	public SpriteText bubbleText;

	float Y_OFFSSET = 1.3f;
	bool followBoss;
	public Transform bossTransform;
	/// <summary>
	/// No code here assigns it, so the bubble sits centred over the head.
	/// </summary>
	float X_OFFSSET;
	
	bool isFadeingOut;
	bool isFadeingIn;

	Language currentBubbleLang;

	void Start() {

	}

	public void SetBossTransform(Transform iBossTransform) {
		bossTransform = iBossTransform;
	}

	void Update() {
		if (followBoss) {
			// With no transform set yet, it is taken from the current boss's head if a boss
			// exists, and movement starts from the next frame.
			if (bossTransform == null) {
				if (GameController.instance.currentBossRef != null) {
					bossTransform = GameController.instance.currentBossRef.head.transform;
				}
			} else {
				float slerpVal = 2f;
				Vector3 targetPos = new Vector3(bossTransform.position.x + X_OFFSSET, bossTransform.position.y + Y_OFFSSET, -2);
				// Moves a fraction of the way each frame: at 60 fps t is about 2/60 ≈ 0.033, so
				// the bubble eases in rather than jumping. Z is pinned to -2.
				Vector3 relativePos = Vector3.Slerp(transform.position, targetPos, Time.deltaTime * slerpVal);
				transform.position = relativePos;
			}
		}

		CheckForTouches();
	}

	void CheckForTouches() {
		
		if (GameController.instance.IsMenuOpen()) {
			return;
		}
		
		bool hasTouch = false;
		Vector3 worldTouchPoint = Vector3.zero;
		// If several touches begin in one frame, the last one wins, and a mouse click below
		// overrides them all.
		for (int i = 0; i < Input.touches.Length; i++) {
			Touch oneTouch = Input.GetTouch(i);
			if (oneTouch.phase == TouchPhase.Began) {
				hasTouch = true;
				worldTouchPoint = GameController.instance.ghTool.GetWorldPos(oneTouch.position);
			}
		}
		
		if(Input.GetMouseButtonDown(0)) { 
			hasTouch = true;
			worldTouchPoint = GameController.instance.ghTool.GetWorldPos(Input.mousePosition);
		}
		
		if (hasTouch) {
			float DEX = 1f * 1.08f;
			float DEY = 0.69f;
			
			// The hit area is a box reaching 1.08 sideways and 0.69 vertically from the bubble
			// centre, e.g. a tap 1.0 right and 0.5 up fades it out.
			if (Mathf.Abs(transform.position.x - worldTouchPoint.x) < DEX) {
				if (Mathf.Abs(transform.position.y - worldTouchPoint.y) < DEY) {
					FadeOutText();
				}
			}
		}
	}

	public void SetText(string iText) {




		// Font, material and size are reapplied only when the player's language differs from the
		// one last applied here.
		if (currentBubbleLang != GameController.instance.playerLanguage) {
			currentBubbleLang = GameController.instance.playerLanguage;
			bubbleText.SetFont(GameController.instance.fontController.GetBubbleFont(), GameController.instance.fontController.GetBubbleMaterial());
			bubbleText.SetCharacterSize(GameController.instance.fontController.GetBubbleFontSize());
		}


		bubbleText.Text = iText;
		followBoss = true;

		// Stopping before starting resets the timer, so each new text extends following; both
		// calls use the name string because a coroutine started by name can only be stopped by
		// name.
		StopCoroutine("StopFollowingBoss");
		StartCoroutine("StopFollowingBoss");
	}

	IEnumerator StopFollowingBoss() {
		yield return new WaitForSeconds(GHConst.BUBBLE_FADE_TIME + 2f);
		followBoss = false;
	}

	public void FadeInText() {
		FadeInText(.3f);
	}
	public void FadeInText(float iDur) {
		
		// A repeat call during a running fade-in is ignored.
		if (isFadeingIn) {
			return;
		}
		isFadeingIn = true;
		
		GameController.instance.ghTool.FadeTo(gameObject, 1f, iDur);


		if (bubbleText != null) {
			Color newColor = new Color(bubbleText.Color.r, bubbleText.Color.g, bubbleText.Color.b, 1f);
			FadeTextAlpha.Do(bubbleText, EZAnimation.ANIM_MODE.To, newColor, EZAnimation.GetInterpolator(EZAnimation.EASING_TYPE.Linear), iDur, 0, null, null);

			StartCoroutine(DoneFadeInText(iDur));
		}
	}
	
	IEnumerator DoneFadeInText(float iDur) {
		yield return new WaitForSeconds(iDur + .001f);
		isFadeingIn = false;
	}

	public void FadeOutText() {
		FadeOutText(.3f);
	}
	public void FadeOutText(float iDur) {
		
		// The busy flag is set below only when the text exists, so without text repeated fade-outs
		// are not blocked.
		if (isFadeingOut) {
			return;
		}

		GameController.instance.ghTool.FadeTo(gameObject, 0f, iDur);

		if (bubbleText != null) {
			Color newColor = new Color(bubbleText.Color.r, bubbleText.Color.g, bubbleText.Color.b, 0f);
			FadeTextAlpha.Do(bubbleText, EZAnimation.ANIM_MODE.To, newColor, EZAnimation.GetInterpolator(EZAnimation.EASING_TYPE.Linear), iDur, 0, null, null);

			isFadeingOut = true;
			StartCoroutine(DoneFadeOutText(iDur));
		}
	}
	
	IEnumerator DoneFadeOutText(float iDur) {
		// Clears 1 ms after the tween ends, e.g. at 0.301 s for the default 0.3 s.
		yield return new WaitForSeconds(iDur + .001f);
		isFadeingOut = false;
	}
}
