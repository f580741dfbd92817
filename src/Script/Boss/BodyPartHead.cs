/*
 * Drives a boss head's sprites: it picks the expression sprite, steps the hair and face accessory
 * sprites through wound sequences, and swaps the normal hair for a separate crazy-hair sprite that
 * shows an afro or shaved stages. Shaver and scissor hits add up in hairHit until it reaches
 * hairHitMax (30); then shavedHairState advances one stage and the counter resets, and an afro
 * that is showing is copied and thrown off first. Every sprite change goes through
 * SetAccessorySequence. The hair methods do nothing when hairGO is null.
 */
using UnityEngine;
using System;

public class BodyPartHead : BodyPart {
	private const int MAX_SHAVED_HAIR_STYLE = 4;
	public tk2dSprite expressionSprite;
	public GameObject hairGO;
	public GameObject faceAccessoryGO;
	public tk2dSpriteCollectionData weaponCollectionData;
	public GameObject crazyHairGO;
	protected int shavedHairState = 0;
	private int crazyHairState = 0;

	public HairStyle hairStyle{
		get; private set;
	}
	private int hairHit = 0;
	private int hairHitMax = 30;
	public bool hairstyleChanged;//Afro style has changed
	public int deathsSinceHairStyleChange;//how many death occured after the style change
	private bool hasCrazyAfro;//type of crazy hair


	/**
	 * return true if it is successful
	 */
	public bool SetExpression(BossExpression iExpression, int iExpressionLevel) {
		bool lRetVal = false;
		string lBossExpressionName = GetExpressionByLevel(iExpression, iExpressionLevel);
		int lExpressionSpriteID = expressionSprite.GetSpriteIdByName(lBossExpressionName);
		
		// A sprite id of 0 counts as no match, so the sprite is left as it was and false is
		// returned.
		if(lExpressionSpriteID != 0) {
			expressionSprite.spriteId = lExpressionSpriteID;
			lRetVal= true;
		}

		return lRetVal;
	}

	/**
	 * For easy joe, he only have 4 types of expression, used level 0's expression
	 */
	private string GetExpressionByLevel(BossExpression iExpression, int iExpressionLevel) {
		if(costumeType==CostumeType.BossSantaJoe) {
			// Santa joe always uses costume index 0; for example, expression 2 at level 1 gives
			// "Expression_0_2_1".
			return "Expression_" + 0 + "_" + (int)iExpression + "_" + iExpressionLevel;
		}
		else if(costumeType==CostumeType.BossOfficeJerk && iExpression!=BossExpression.Dead && iExpression!=BossExpression.None ) {
			// For the office jerk, every expression except Dead and None uses expression slot 4.
			return "Expression_" + (int)costumeType + "_" + 4 + "_" + iExpressionLevel;
		}
		else {
			return "Expression_" + (int)costumeType + "_" + (int)iExpression + "_" + iExpressionLevel;
		}
	}

	/**
	 * This method set sequence for head and all accessory
	 */
	public override void SetWoundSequence (int iSequence)
	{
		SetAccessorySequence (hairGO, "Hair", iSequence);
		SetAccessorySequence (faceAccessoryGO, "FaceAccessory", iSequence);
	}

	protected virtual void SetAccessorySequence (GameObject iAccessoryGO, string iSpriteName, int iSequence)
	{
		if (iAccessoryGO != null) {
			tk2dSprite mySprite = iAccessoryGO.GetComponent<tk2dSprite> ();
			if (mySprite != null) {
				int n = mySprite.GetSpriteIdByName (iSpriteName + iSequence);
				if (n != 0) {
					mySprite.spriteId = n;
				} else {
					// If the exact frame is missing, the lower indices are tried in turn: a
					// missing "Hair3" falls back to Hair2, then Hair1, then Hair0. If none is
					// found, or the sequence is negative, the sprite is unchanged.
					for (int i=iSequence-1;i>=0;i--) {
						n = mySprite.GetSpriteIdByName (iSpriteName + i);
						if (n != 0) {
							mySprite.spriteId = n;
							break;
						}
					}
				}
			}
		}
	}

	/**
	 * This method change to different type of hair style
	 */
	public void SetHairStyle(HairStyle iHairStyle){
		
		if(hairGO==null){return;}
		
		hairStyle = iHairStyle;
		if (iHairStyle == HairStyle.Normal){
			hairGO.renderer.enabled = true;
			if (crazyHairGO!=null){
				crazyHairGO.renderer.enabled = false;
			}
			// Going back to Normal resets the shaved stage, so the next shave starts again at
			// stage 1.
			shavedHairState = 0;//reset shaved hair index
			hasCrazyAfro = false;
		}
		else{
			hairGO.renderer.enabled = false;
			if (crazyHairGO==null){
				// The crazy-hair sprite is created from the prefab the first time it is needed and
				// placed just in front of the head at z -0.002.
				crazyHairGO = Instantiate(Resources.Load("Prefabs/MISC/CrazyHairSprite") as GameObject) as GameObject;
				crazyHairGO.transform.parent = transform;
				crazyHairGO.transform.localPosition = new Vector3(0,0,-0.002f);
				crazyHairGO.transform.localRotation = Quaternion.identity;
			}
			crazyHairGO.renderer.enabled = true;
			string spriteName = null;

			if (iHairStyle == HairStyle.Afro){
				spriteName = "CrazyHair";
				int tempHairState = UnityEngine.Random.Range(0, 13);
				// The roll repeats until it differs from the current frame, so each afro call
				// shows a different one of the frames 0 to 12.
				while (tempHairState == crazyHairState){
					tempHairState = UnityEngine.Random.Range(0, 13);
				}
				crazyHairState = tempHairState;

				hairstyleChanged = true;
				deathsSinceHairStyleChange = 0;
				shavedHairState = 0;
				hasCrazyAfro = true;
			}else if (iHairStyle == HairStyle.ShavedHair){
				// Shaved stages stop at 4.
				if (shavedHairState < MAX_SHAVED_HAIR_STYLE){
					shavedHairState++;
				}
				crazyHairState = shavedHairState;
				spriteName = GetShavedNairName();
			}
			SetAccessorySequence(crazyHairGO, spriteName, crazyHairState);
		}
	}
	
	/**
	 * vampire joe and santa joe would use same crazy hair
	 */
	private string GetShavedNairName() {
		// The sprite name is the costume enum name plus "HairShaved"; vampire and santa joe reuse
		// the BossJoe frames.
		string spriteName = costumeType.ToString() +"HairShaved";
		if(costumeType==CostumeType.BossVampireJoe || costumeType==CostumeType.BossSantaJoe) {
			spriteName=CostumeType.BossJoe.ToString() +"HairShaved";
		}
		return spriteName;
	}

	/// <summary>
	/// Takes a given object as the crazy hair and reparents it onto the head, while a null object
	/// falls back to Normal. hairStyle and the stage counters are not changed.
	/// </summary>
	public void SetHairStyle(GameObject iCrazyHairGO){

		if(hairGO==null){return;}

		if(iCrazyHairGO == null){
			SetHairStyle(HairStyle.Normal);
		}
		else
		{
			hairGO.renderer.enabled = false;
			crazyHairGO = iCrazyHairGO;
			crazyHairGO.renderer.enabled = true;
			crazyHairGO.transform.parent = transform;
			crazyHairGO.transform.localPosition = new Vector3(0,0,-0.002f);
			crazyHairGO.transform.localRotation = Quaternion.identity;
		}
	}

	/**
	 * This method only change the state of the shaver, return if changed successful
	 */
	public bool ShaverSetHairStyle(int iCurrentShaverLevel) {

		if(hairGO==null){return false;}
		
		hairStyle = HairStyle.ShavedHair;
		// Each hit adds the shaver level plus 1; at level 2 that adds 3, so 10 hits reach 30.
		hairHit+=iCurrentShaverLevel+1;
		// A stage is only gained while shavedHairState is below level+2, so a level 0 shaver stops
		// at stage 2. Past that limit, hits keep adding up and the method returns false.
		if (hairHit >= hairHitMax && shavedHairState < (iCurrentShaverLevel + 2)) {
			Handheld.Vibrate();
			hairGO.renderer.enabled = false;
			if (crazyHairGO==null){
				crazyHairGO = Instantiate(Resources.Load("Prefabs/MISC/CrazyHairSprite") as GameObject) as GameObject;
				crazyHairGO.transform.parent = transform;
				crazyHairGO.transform.localPosition = new Vector3(0, 0, -0.002f);
				crazyHairGO.transform.localRotation = Quaternion.identity;
			}
			else if (hasCrazyAfro == true){
				// Only an afro that already exists is thrown off, as a copy, before the shaved
				// frame replaces it.
				flyCrazyHairOut();
			}
			crazyHairGO.renderer.enabled = true;
			shavedHairState++;
			crazyHairState = shavedHairState;
			string lSpriteName;
			lSpriteName = lSpriteName = GetShavedNairName();
			SetAccessorySequence(crazyHairGO, lSpriteName, shavedHairState);
			hairHit = 0;
			
			return true;
		}
		return false;
	}

	public void flyCrazyHairOut() {
		// The copy moves 25 units along the head's up direction over 1.5 s, spins at 1000 degrees
		// per second and gets a destroyTime of 1.5. Clearing hasCrazyAfro stops a second throw.
		GameObject tempGO = Instantiate(crazyHairGO, crazyHairGO.transform.position, crazyHairGO.transform.rotation) as GameObject;
		Vector3 tempMove = Vector3.up * 25f;
		tempMove = transform.rotation * tempMove;
		GHUtility.MoveTo(tempGO, tempMove, 1.5f);
		tempGO.AddComponent<AutoDestroyObject>();
		tempGO.GetComponent<AutoDestroyObject>().destroyTime = 1.5f;
		tempGO.AddComponent<AutoRotate>();
		tempGO.GetComponent<AutoRotate>().rotateSpeedZ = 1000f;
		hasCrazyAfro = false;
	}


	public bool ScissorSetHairStyle() {

		if(hairGO==null){return false;}

		hairStyle = HairStyle.ShavedHair;
		// Scissors add 1 per hit, so a cut takes 30 hits. Stages stop at 2, but every cut still
		// resets hairHit and returns true.
		hairHit++;
		if (hairHit >= hairHitMax) {
			hairGO.renderer.enabled = false;
			if (crazyHairGO==null){
				crazyHairGO = Instantiate(Resources.Load("Prefabs/MISC/CrazyHairSprite") as GameObject) as GameObject;
				crazyHairGO.transform.parent = transform;
				crazyHairGO.transform.localPosition = new Vector3(0,0,-0.002f);
				crazyHairGO.transform.localRotation = Quaternion.identity;
			}else if (hasCrazyAfro == true){
				flyCrazyHairOut();
			}
			crazyHairGO.renderer.enabled = true;
			if (shavedHairState < 2){
				shavedHairState++;
			}
			crazyHairState = shavedHairState;
			string lSpriteName;
			lSpriteName = lSpriteName = GetShavedNairName();
			SetAccessorySequence(crazyHairGO, lSpriteName, shavedHairState);
			hairHit = 0;
			return true;
		}
		return false;
	}
	
}
