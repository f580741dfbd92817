/*
 * Provides static helpers shared across the game: enum lookup by name, Base64 conversion, a cache
 * of sound clips indexed by the Sound enum, screen-to-world conversion, alert panels built from a
 * prefab, and thin wrappers over EZAnimation tweens. initAllSoundClips fills allClips from
 * Resources, and the PlaySound overloads that take a Sound read from that array, so it must run
 * before those sounds can play. Every PlaySound path multiplies its volume by
 * GameController.instance.Volume. The AlertPanel overloads all build on one core version, which
 * styles text through GameController's FontController and stacks panels along z using the shared
 * GameController.alertPanelZ.
 */
using UnityEngine;
using System;
using System.Security.Cryptography;


public static class GHUtility {
	/// <summary>
	/// Slots are indexed by the integer value of a Sound, so every Sound value must lie in 0–99. A
	/// slot stays null when its clip failed to load or initAllSoundClips has not run.
	/// </summary>
	public static AudioClip[] allClips = new AudioClip[100];
	public static object GetEnum(Type enumType, string value1)
	{
	 // With a string, Enum.IsDefined matches declared member names only, case-sensitively. A
	 // matching name returns the boxed enum value, and any other text returns null instead of
	 // throwing.
	 if(Enum.IsDefined(enumType, value1))
 	   return Enum.Parse(enumType, value1);
	   return null;
	}
	
	public static string EncodeWithBase64(byte [] iByte) {
		return Convert.ToBase64String(iByte);
	}
	
	public static byte [] DecodeBase64ToByte(string iString) {
		// Convert.FromBase64String throws FormatException for text that is not valid Base64;
		// nothing here catches it.
		return Convert.FromBase64String(iString);
	}
	
	public static void initAllSoundClips() {
		foreach(Sound tSound in Enum.GetValues(typeof(Sound))) {
			// Each clip is loaded by member name from a Resources folder named Audio; for example,
			// a member named Click would load Audio/Click.
			AudioClip tTmpSoundClip = (Resources.Load("Audio/" + tSound.ToString()) as AudioClip);
			if(tTmpSoundClip == null) {
				Debug.LogWarning("unable to load sound:"+tSound.ToString());
			}
			// A missing clip is still stored as null, so the PlaySound(Sound) overloads later skip
			// it silently.
			allClips[(int)tSound] = tTmpSoundClip;
		}
	}
	
	public static Vector3 GetWorldPos(Vector2 screenPos) {
		Ray ray = Camera.main.ScreenPointToRay(screenPos);
		 
		// Solves origin.z + t·direction.z = 0 for t. For example, origin z −10 and direction z 0.5
		// give t = 20. The ray must not be parallel to the z = 0 plane.
		float distanceFromCam = -ray.origin.z / ray.direction.z;
		
		return ray.GetPoint(distanceFromCam);
	}
	
	public static GameObject AlertPanel(string iMsg) {
		return AlertPanel(iMsg, String.Empty);
	}
	
	public static GameObject AlertPanel(string iMsg, string iTitle) {
		FontController tFC = GameController.instance.fontController;
		
		GameObject tPrefab = (Resources.Load("Prefabs/MISC/AlertPanel/AlertPanelPrefab") as GameObject);
		GameObject tAlertPanel =  (GameObject.Instantiate(tPrefab) as GameObject);
		
		// On this path the caller gets null, and no styling or z bookkeeping happens.
		if(tAlertPanel == null) {
			Debug.LogError("Alert Panel prefab not found!");
			return null;
		}
		
		Transform transform = tAlertPanel.transform;

		// The prefab needs children named Title, Description, OkayButton, CloseButton and
		// FakeButton carrying these components. If one is missing, FindChild returns null and the
		// chained GetComponent call throws.
		SpriteText tTitle = transform.FindChild("Title").GetComponent<SpriteText>();
		tTitle.SetFont(tFC.GetAlertPanelTitleFont(), tFC.GetAlertPanelTitleMaterial());
		tTitle.SetCharacterSize(tFC.GetAlertPanelTitleFontSize());
		tTitle.Text = iTitle;
		
		SpriteText tDescription = transform.FindChild("Description").GetComponent<SpriteText>();
		tDescription.SetFont(tFC.GetAlertPanelDescriptionFont(), tFC.GetAlertPanelDescriptionMaterial());
		tDescription.SetCharacterSize(tFC.GetAlertPanelDescriptionFontSize());
		tDescription.Text = iMsg;

		//if iPad, adjust position
		if(GameController.instance.deviceType == DeviceType.iPad) {
			// On iPad the panel is shifted 1.09 units up in its local space.
			tAlertPanel.transform.localPosition+= new Vector3(0,1.09f,0);	
		}
		
		UIButton tOkayButton = transform.FindChild("OkayButton").GetComponent<UIButton>();
		// Okay and Close share one delegate, which destroys the button's parent, and that parent
		// is the panel itself.
		tOkayButton.SetValueChangedDelegate(OkayButtonDelegate);
		
		UIButton tCloseButton = transform.FindChild("CloseButton").GetComponent<UIButton>();
		tCloseButton.SetValueChangedDelegate(OkayButtonDelegate);
		
		UIButton tFakeButton = transform.FindChild("FakeButton").GetComponent<UIButton>();
		tFakeButton.width = 10;
		tFakeButton.height = 7;
		
		//set z
		GameController.alertPanelZ -= 0.2f;
		transform.localPosition = new Vector3(transform.localPosition.x, transform.localPosition.y, GameController.alertPanelZ);
		// The wrap happens after this panel is placed. From −13.9, this panel gets −14.1, the
		// counter then resets to −7.2, and the next panel lands at −7.4.
		if (GameController.alertPanelZ < -14)
		{
			GameController.alertPanelZ = -7.2f;
		}
		return tAlertPanel;
		
	} //end AlertPanel
	
	public static GameObject AlertPanel(string iMsg, string iTitle, UIButton iButton) {
		// Wraps the single button in a one-element array so the array overload does the
		// reparenting.
		UIButton [] tButtons = new UIButton[1];
		tButtons[0] = iButton;
		GameObject tAlertPanel = GHUtility.AlertPanel(iMsg, iTitle, tButtons);
		return tAlertPanel;
	}
		
	public static GameObject AlertPanel(string iMsg, string iTitle, UIButton [] iButtons) {
		GameObject tAlertPanel = GHUtility.AlertPanel(iMsg, iTitle);
		
		//move buttons to alert panel
		for(int nB = 0; nB < iButtons.Length; nB++) {
			iButtons[nB].transform.parent = tAlertPanel.transform;
			// Every supplied button goes to the same local point (1, 0, −0.2) under the panel.
			// These buttons keep their own delegates; OkayButtonDelegate is not attached to them.
			iButtons[nB].transform.localPosition = new Vector3(1,0,-0.2f);
		}
		
		return tAlertPanel;
	}
	
	private static void OkayButtonDelegate (IUIObject obj) {
		// For the Okay and Close buttons the parent is the panel root, so this removes the panel
		// along with its text and buttons.
		UnityEngine.Object.DestroyObject(obj.transform.parent.gameObject);
	}
	
	public static void PlaySound(AudioClip [] iArray, Vector3 iPosition, float iVolume) {
		int length = iArray.Length;
		// An empty array plays nothing, and a null slot is skipped without trying another clip.
		if (length > 0) {
			// Random.value can be exactly 1, which would index one past the end, so Min clamps it.
			// With 4 clips, 1.0 gives 4 → 3, and 0.6 gives 2.4 → 2.
			int random = Mathf.Min((int)(UnityEngine.Random.value * length), length - 1);
			if(iArray[random] != null) {
				AudioSource.PlayClipAtPoint(iArray[random], iPosition, GameController.instance.Volume * iVolume);
			}
		}
	}
	
	public static void PlaySound(AudioClip [] iArray, Vector3 iPosition) {
		PlaySound(iArray, iPosition, 1f);
	}
	
	public static void PlaySound(AudioClip iAudioClip, Vector3 iPosition, float iVolume) {
		if(iAudioClip != null) {
			AudioSource.PlayClipAtPoint(iAudioClip, iPosition, GameController.instance.Volume * iVolume);
		}
	}
	
	public static void PlaySound(Sound iSound) {
		PlaySound(iSound, 1f);
	}
	
	public static void PlaySound(Sound iSound, float iVolume) {
		// Without a position, the sound plays at the world origin.
		PlaySound(iSound, Vector3.zero, iVolume);
	}

	public static void PlaySound(Sound iSound, Vector3 iPosition) {
		PlaySound(iSound, iPosition, 1f);
	}
	
	
	public static void PlaySound(Sound iSound, Vector3 iPosition, float iVolume) {
		// Does nothing until initAllSoundClips has filled this slot.
		if(allClips[(int)iSound] != null) {
		
			AudioSource.PlayClipAtPoint(allClips[(int)iSound], iPosition, GameController.instance.Volume * iVolume);
		}
	}
	
	
	public static void PlaySound(AudioClip iAudioClip, Vector3 iPosition) {
		if(iAudioClip != null) {
			
			// Plays at the global volume, as if iVolume were 1.
			AudioSource.PlayClipAtPoint(iAudioClip, iPosition, GameController.instance.Volume);
		}
	}
	
	
	public static void PlaySound(AudioClip iAudioClip, float iVolume) {
		PlaySound(iAudioClip, new Vector3(0,0,0), iVolume);
	}
	
	
	public static void PlaySound(AudioClip iAudioClip) {
		PlaySound(iAudioClip, new Vector3(0,0,0), GameController.instance.Volume);
	}
	

	//UUUUUUUU Animation Widget UUUUUUUUUUUUUUUUUUUUUUUUUUUUUUUUUUUUUUUUUUUUUUUUUUUUUUUUUUUUUU
	public static void MoveTo ( GameObject iGameObject, Vector3 iPosition, float iDuration ) {
		GHUtility.MoveTo(iGameObject, iPosition, iDuration, 0.0f, EZAnimation.EASING_TYPE.Linear, null, null);
	}
	
	public static void MoveTo ( GameObject iGameObject, Vector3 iPosition, float iDuration, float iDelay ) {
		GHUtility.MoveTo(iGameObject, iPosition, iDuration, iDelay, EZAnimation.EASING_TYPE.Linear, null, null);
	}
	
	/// <summary>
	/// This is the full form; the shorter MoveTo overloads call it with delay 0, linear easing and
	/// no delegates. The easing enum is turned into an interpolator and handed to AnimatePosition
	/// in To mode with iPosition as the target.
	/// </summary>
	public static void MoveTo ( GameObject iGameObject, Vector3 iPosition, float iDuration, float iDelay, EZAnimation.EASING_TYPE iEasing, EZAnimation.CompletionDelegate iStartDel, EZAnimation.CompletionDelegate iEndDel) {
		AnimatePosition.Do(iGameObject, EZAnimation.ANIM_MODE.To, iPosition, EZAnimation.GetInterpolator(iEasing), iDuration, iDelay, iStartDel, iEndDel);
	} //end MoveTo
	
	
	public static void MoveBy ( GameObject iGameObject, Vector3 iPosition, float iDuration) {
		GHUtility.MoveBy(iGameObject, iPosition, iDuration, 0.0f, EZAnimation.EASING_TYPE.Linear, null, null);
	}
	
	public static void MoveBy ( GameObject iGameObject, Vector3 iPosition, float iDuration, float iDelay) {
		GHUtility.MoveBy(iGameObject, iPosition, iDuration, iDelay, EZAnimation.EASING_TYPE.Linear, null, null);
	}

	public static void MoveBy ( GameObject iGameObject, Vector3 iPosition, float iDuration, float iDelay, EZAnimation.EASING_TYPE iEasing) {
		GHUtility.MoveBy(iGameObject, iPosition, iDuration, iDelay, iEasing, null, null);
	}
	
	public static void MoveBy ( GameObject iGameObject, Vector3 iPosition, float iDuration, float iDelay, EZAnimation.EASING_TYPE iEasing, EZAnimation.CompletionDelegate iStartDel, EZAnimation.CompletionDelegate iEndDel) {
		// Same as MoveTo but in By mode, where the vector is a change from the current value
		// rather than an end value.
		AnimatePosition.Do(iGameObject, EZAnimation.ANIM_MODE.By, iPosition, EZAnimation.GetInterpolator(iEasing), iDuration, iDelay, iStartDel, iEndDel);
	} //end MoveBy
	
	
	public static void Move ( GameObject iGameObject, Vector3 iBegin, Vector3 iDestination, float iDuration) {
		GHUtility.Move(iGameObject, iBegin, iDestination, iDuration, 0.0f, EZAnimation.EASING_TYPE.Linear, null, null);
	}
	
	public static void Move ( GameObject iGameObject, Vector3 iBegin, Vector3 iDestination, float iDuration, float iDelay) {
		GHUtility.Move(iGameObject, iBegin, iDestination, iDuration, iDelay, EZAnimation.EASING_TYPE.Linear, null, null);
	}
	
	public static void Move ( GameObject iGameObject, Vector3 iBegin, Vector3 iDestination, float iDuration, float iDelay, EZAnimation.EASING_TYPE iEasing, EZAnimation.CompletionDelegate iStartDel, EZAnimation.CompletionDelegate iEndDel) {
		// FromTo mode takes both ends, so the object starts from iBegin rather than from where it
		// is.
		AnimatePosition.Do(iGameObject, EZAnimation.ANIM_MODE.FromTo, iBegin, iDestination, EZAnimation.GetInterpolator(iEasing), iDuration, iDelay, iStartDel, iEndDel);
	} //end Move
	
	public static void ScaleTo ( GameObject iGameObject, Vector3 iPosition, float iDuration ) {
		GHUtility.ScaleTo(iGameObject, iPosition, iDuration, 0.0f, EZAnimation.EASING_TYPE.Linear, null, null);
	}
	
	public static void ScaleTo ( GameObject iGameObject, Vector3 iPosition, float iDuration, float iDelay ) {
		GHUtility.ScaleTo(iGameObject, iPosition, iDuration, iDelay, EZAnimation.EASING_TYPE.Linear, null, null);
	}
	
	public static void ScaleTo ( GameObject iGameObject, Vector3 iPosition, float iDuration, float iDelay, EZAnimation.EASING_TYPE iEasing, EZAnimation.CompletionDelegate iStartDel, EZAnimation.CompletionDelegate iEndDel) {
		// The scale wrappers follow the same To/By/FromTo pattern as the move ones but drive
		// AnimateScale, so iPosition here carries a scale, not a position.
		AnimateScale.Do(iGameObject, EZAnimation.ANIM_MODE.To, iPosition, EZAnimation.GetInterpolator(iEasing), iDuration, iDelay, iStartDel, iEndDel);
	} //end ScaleTo
	
	
	public static void ScaleBy ( GameObject iGameObject, Vector3 iPosition, float iDuration) {
		GHUtility.ScaleBy(iGameObject, iPosition, iDuration, 0.0f, EZAnimation.EASING_TYPE.Linear, null, null);
	}
	
	public static void ScaleBy ( GameObject iGameObject, Vector3 iPosition, float iDuration, float iDelay) {
		GHUtility.ScaleBy(iGameObject, iPosition, iDuration, iDelay, EZAnimation.EASING_TYPE.Linear, null, null);
	}
	
	public static void ScaleBy ( GameObject iGameObject, Vector3 iPosition, float iDuration, float iDelay, EZAnimation.EASING_TYPE iEasing, EZAnimation.CompletionDelegate iStartDel, EZAnimation.CompletionDelegate iEndDel) {
		AnimateScale.Do(iGameObject, EZAnimation.ANIM_MODE.By, iPosition, EZAnimation.GetInterpolator(iEasing), iDuration, iDelay, iStartDel, iEndDel);
	} //end ScaleBy
	
	
	public static void Scale ( GameObject iGameObject, Vector3 iBegin, Vector3 iDestination, float iDuration) {
		GHUtility.Scale(iGameObject, iBegin, iDestination, iDuration, 0.0f, EZAnimation.EASING_TYPE.Linear, null, null);
	}
	
	public static void Scale ( GameObject iGameObject, Vector3 iBegin, Vector3 iDestination, float iDuration, float iDelay) {
		GHUtility.Scale(iGameObject, iBegin, iDestination, iDuration, iDelay, EZAnimation.EASING_TYPE.Linear, null, null);
	}
	
	public static void Scale ( GameObject iGameObject, Vector3 iBegin, Vector3 iDestination, float iDuration, float iDelay, EZAnimation.EASING_TYPE iEasing, EZAnimation.CompletionDelegate iStartDel, EZAnimation.CompletionDelegate iEndDel) {
		AnimateScale.Do(iGameObject, EZAnimation.ANIM_MODE.FromTo, iBegin, iDestination, EZAnimation.GetInterpolator(iEasing), iDuration, iDelay, iStartDel, iEndDel);
	} //end Scale
	
	
	public static void RotateTo ( GameObject iGameObject, Vector3 iPosition, float iDuration ) {
		GHUtility.RotateTo(iGameObject, iPosition, iDuration, 0.0f, EZAnimation.EASING_TYPE.Linear, null, null);
	}
	
	public static void RotateTo ( GameObject iGameObject, Vector3 iPosition, float iDuration, float iDelay ) {
		GHUtility.RotateTo(iGameObject, iPosition, iDuration, iDelay, EZAnimation.EASING_TYPE.Linear, null, null);
	}
	
	public static void RotateTo ( GameObject iGameObject, Vector3 iPosition, float iDuration, float iDelay, EZAnimation.EASING_TYPE iEasing, EZAnimation.CompletionDelegate iStartDel, EZAnimation.CompletionDelegate iEndDel) {
		// The rotation wrappers pass their vector to AnimateRotation in the same three modes, so
		// the vector describes a rotation rather than a position.
		AnimateRotation.Do(iGameObject, EZAnimation.ANIM_MODE.To, iPosition, EZAnimation.GetInterpolator(iEasing), iDuration, iDelay, iStartDel, iEndDel);
	} //end RotateTo
	
	
	public static void RotateBy ( GameObject iGameObject, Vector3 iPosition, float iDuration) {
		GHUtility.RotateBy(iGameObject, iPosition, iDuration, 0.0f, EZAnimation.EASING_TYPE.Linear, null, null);
	}
	
	public static void RotateBy ( GameObject iGameObject, Vector3 iPosition, float iDuration, float iDelay) {
		GHUtility.RotateBy(iGameObject, iPosition, iDuration, iDelay, EZAnimation.EASING_TYPE.Linear, null, null);
	}

	public static void RotateBy ( GameObject iGameObject, Vector3 iPosition, float iDuration, float iDelay, EZAnimation.EASING_TYPE iEasing) {
		GHUtility.RotateBy(iGameObject, iPosition, iDuration, iDelay, iEasing, null, null);
	}
	
	public static void RotateBy ( GameObject iGameObject, Vector3 iPosition, float iDuration, float iDelay, EZAnimation.EASING_TYPE iEasing, EZAnimation.CompletionDelegate iStartDel, EZAnimation.CompletionDelegate iEndDel) {
		AnimateRotation.Do(iGameObject, EZAnimation.ANIM_MODE.By, iPosition, EZAnimation.GetInterpolator(iEasing), iDuration, iDelay, iStartDel, iEndDel);
	} //end RotateBy
	
	public static void Rotate ( GameObject iGameObject, Vector3 iBegin, Vector3 iDestination, float iDuration) {
		GHUtility.Rotate(iGameObject, iBegin, iDestination, iDuration, 0.0f, EZAnimation.EASING_TYPE.Linear, null, null);
	}
	
	public static void Rotate ( GameObject iGameObject, Vector3 iBegin, Vector3 iDestination, float iDuration, float iDelay) {
		GHUtility.Rotate(iGameObject, iBegin, iDestination, iDuration, iDelay, EZAnimation.EASING_TYPE.Linear, null, null);
	}
	
	public static void Rotate ( GameObject iGameObject, Vector3 iBegin, Vector3 iDestination, float iDuration, float iDelay, EZAnimation.EASING_TYPE iEasing, EZAnimation.CompletionDelegate iStartDel, EZAnimation.CompletionDelegate iEndDel) {
		AnimateRotation.Do(iGameObject, EZAnimation.ANIM_MODE.FromTo, iBegin, iDestination, EZAnimation.GetInterpolator(iEasing), iDuration, iDelay, iStartDel, iEndDel);
	} //end Rotate
	
	
	public static void Shake(GameObject iGameObject, Vector3 iMagnitude, float iOscillation, float iDuration, float iDelay) {
		// Has no easing or delegate options; both delegates passed to ShakeRotation are null.
		ShakeRotation.Do(iGameObject, iMagnitude, iOscillation, iDuration, iDelay, null, null);
	}
	
	public static void StopAnimation(GameObject iGameObject) {
		GHUtility.StopAnimation(iGameObject, false);
	}
	
	public static void StopAnimation(GameObject iGameObject, bool iEnd) {
		// Goes through the shared EZAnimator instance; the one-argument overload passes false for
		// iEnd.
		EZAnimator.instance.Stop(iGameObject, iEnd);
	}
	
	//UUUUUUUUUUUUUUUUUUUUUUUUUUUUUUUUUUUUUUUUUUUUUUUUUUUUUUUUUUUUUUUUUUUUUUUUUUUUUUUUUUUUUUUUUUUUUUUUUU
}
