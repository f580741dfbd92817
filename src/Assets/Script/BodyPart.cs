/*
 * Tracks one body part of a boss: it records its starting pose, swaps its sprite to wound stages,
 * and keeps at most one wound object per wound type as a child. Wounds live in currentWounds,
 * indexed by the wound type's integer value, so Initialize must run in Start before any wound
 * call. Leaving the trigger named BoxSize starts a three-second timer that may show a reset hint.
 */
using UnityEngine;
using System;
using System.Collections;

public class BodyPart : MonoBehaviour {
	const float SLOW_UPDATE_FREQUENCY = 5;
	public BodyPartType bodyPartType;
	public int parentBossID;
	public CostumeType costumeType;
	private float SLOW_DELTA;
	public string bodyPartWoundImagePrefix;
	public Vector3 originalPosition;
	public Quaternion originalRotation;
	private bool isOutSide = false;
	public BossController bossController;
	
	/// <summary>
	/// One slot per damage type; Initialize sizes it to GHConst.DAMAGE_TYPE_COUNT, so each
	/// WoundType cast to int must be below that count.
	/// </summary>
	GameObject[] currentWounds;
	
	void Start () {
		Initialize();
	}
	
	IEnumerator SlowUpdate(float frequency) {
		float timeToWait = 1 / frequency;
		while(gameObject.active) {
			yield return new WaitForSeconds (timeToWait);
		}
	}
	
	// Update is called once per frame
	void Update () {
	}

	protected virtual void OnTriggerExit(Collider iCollider) {
		if(iCollider.name.Equals("BoxSize")) {
			isOutSide = true;
			// Restarting by name means only the latest exit counts; leaving again within three
			// seconds pushes the hint back.
			StopCoroutine ("ResetBoss");
			StartCoroutine ("ResetBoss");
		}
	}

	IEnumerator ResetBoss(){
		yield return new WaitForSeconds (3.0f);
		// Shows hint 26 only if the part is still outside when the timer ends and this tutorial
		// has shown fewer than five times.
		if(isOutSide&&GameController.instance.GetTutorialCount(TutorialType.IntroResetBoss)<5){
			new MessageShowHint(26, TutorialType.IntroResetBoss);
		}
	}
	
	protected virtual void OnTriggerEnter(Collider iCollider) {
		if(iCollider.name.Equals("BoxSize")) {
			isOutSide = false;
		}
	}

	private void Initialize() {
		InitializePrefabs();
		currentWounds = new GameObject[GHConst.DAMAGE_TYPE_COUNT];
		SLOW_DELTA = 0.2f;
		originalPosition = transform.position;
		originalRotation = transform.rotation;
	}

	private void InitializePrefabs() {

	}

	//uses length of sprite sheet
	public virtual void SetWoundSequence (int iSequence)
	{
		tk2dSprite mySprite = gameObject.GetComponent<tk2dSprite> ();
		int n = mySprite.GetSpriteIdByName (bodyPartType.ToString () + iSequence);
		// A sprite id of 0 is taken as not found; the loop then steps down, e.g. sequence 3 tries
		// the type name with 2, 1, then 0, and leaves the sprite unchanged if none exist.
		if (n != 0) {
			mySprite.spriteId = n;
		} else {
			for (int i=iSequence-1;i>=0;i--) {
				n = mySprite.GetSpriteIdByName (bodyPartType.ToString () + i);
				if (n != 0) {
					mySprite.spriteId = n;
					break;
				}
			}
		}
	}

	public tk2dSprite GetBodyPartSprite() {
		return gameObject.GetComponent<tk2dSprite>();
	}

	public void RemoveAllWounds() {
		for (int i=0; i<GHConst.DAMAGE_TYPE_COUNT; i++) {
			if (currentWounds[i] != null) {
				Destroy(currentWounds[i]);
			}
		}
	}

	public void ApplyWound(GameObject iWoundPrefab, WoundType iWoundType, float iDur) {
		// With no wound of this type the level is -1, so the new level is 0 and a first wound is
		// always created.
		int lAppliedWoundLevel = GetWoundLevelByType(iWoundType) + 1;
		if(lAppliedWoundLevel == 0 || CheckIfWoundHasMoreLevel(iWoundType)) {
			GameObject lWound = Instantiate(iWoundPrefab, new Vector3(0, 0, 0), Quaternion.identity) as GameObject;
			if(lWound != null) {
				WoundScript lWoundScript = lWound.GetComponent<WoundScript>();
				lWoundScript.SetWoundImage(iWoundType, lAppliedWoundLevel);
				lWound.transform.parent = transform;
				lWound.transform.rotation = transform.rotation;
				lWound.transform.localPosition = new Vector3(0, 0, -0.002f);
				if(iDur > 0) {
					lWoundScript.SetWoundDestroyTime(iDur);
				}
				// The new wound replaces any older one of the same type, so each slot holds a
				// single object.
				if(currentWounds[(int)iWoundType] != null) {
					Destroy(currentWounds[(int)iWoundType]);
				}
				currentWounds[(int)iWoundType] = lWound;
			}
		} else {
			// Already at the top level: instead of a new object, the existing wound's destroy
			// timer is reset.
			ResetWoundDestroyTimer(iWoundType);
		}
	}

	public void ApplyWound(int iWoundSet, WoundType iWoundType, float iDur) {
		GameObject lWound = Resources.Load("Prefabs/Random Wounds/Wound_" + iWoundSet + "_" + bodyPartType.ToString()) as GameObject;
		if(lWound != null) {
			ApplyWound(lWound, iWoundType, iDur);
		}
	}

	public void ApplyWound(int iWoundSet, WoundType iWoundType) {
		GameObject lWound = Resources.Load("Prefabs/Random Wounds/Wound_" + iWoundSet + "_" + bodyPartType.ToString()) as GameObject;
		if(lWound != null) {
			// -1 fails the iDur > 0 test, so no destroy time is set on the wound.
			ApplyWound(lWound, iWoundType, -1);
		}
	}

	public bool isBeingDragged() {
			// Requires a GHDraggableObject on this same object.
			return gameObject.GetComponent<GHDraggableObject>().isBeingDragged;
	}

	public WoundScript GetWoundScriptByType(WoundType iWoundType) {
		WoundScript lWoundScript = null;
		if(currentWounds[(int)iWoundType]){
			lWoundScript = currentWounds[(int)iWoundType].GetComponent<WoundScript>();
		}
		return lWoundScript;
	}

	public int GetWoundLevelByType(WoundType iWoundType) {
		int lWoundLevel = -1;
		if(currentWounds[(int)iWoundType]){
			WoundScript lWoundScript = currentWounds[(int)iWoundType].GetComponent<WoundScript>();
			lWoundLevel = lWoundScript.woundLevel;
		}
		return lWoundLevel;
	}

	private bool CheckIfWoundHasMoreLevel(WoundType iWoundType) {
		bool lRetVal = false;
		if(currentWounds[(int)iWoundType]){
			WoundScript lWoundScript = currentWounds[(int)iWoundType].GetComponent<WoundScript>();
			lRetVal = lWoundScript.CheckIfWoundHasMoreLevel();
		}
		return lRetVal;
	}

	private void ResetWoundDestroyTimer(WoundType iWoundType) {
		if(currentWounds[(int)iWoundType]){
			WoundScript lWoundScript = currentWounds[(int)iWoundType].GetComponent<WoundScript>();
			lWoundScript.ResetWoundDestroyTimer();
		}
	}
}
