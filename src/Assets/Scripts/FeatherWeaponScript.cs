/*
 * A slash weapon that sways back and forth, changes colour on each swipe, and on a hit may make
 * the boss puke and drop coins instead of landing a normal hit. Start tilts it by half the sway
 * angle, then runs the sway coroutine.
 */
using UnityEngine;
using System.Collections;
public class FeatherWeaponScript : SlashWeaponScript {
	public Color[]		randomColours;
	public bool			rotate = true;
	public float		rotateDegrees = 30;
	public float		rotateTime = 0.5f;
	public float		chanceOfBarf = 0.04f;
	public int			minLevelToBarf = 1;
	
	protected override void Start () {
		base.Start();
		// Tilting back by half the angle centres the sway on the starting angle: with 30 degrees
		// it swings between -15 and +15.
		GHUtility.RotateBy (gameObject, Vector3.forward*-(rotateDegrees/2), 0);
		StartCoroutine (rotateHelper (rotateDegrees, rotateTime));
		GetComponent<tk2dSprite>().color = pickRandomColour();
	}
	
	public override void WeaponAction(Vector3 iTouchEndedPosition, TouchType iTouchType) {
		if(iTouchType==TouchType.Swipe) {
			GetComponent<tk2dSprite>().color = pickRandomColour();
		}
		base.WeaponAction(iTouchEndedPosition, iTouchType);
	}
	
	protected override void OnTriggerEnter(Collider icollider) {
		// The chance grows with level: at level 2 with 0.04 it is 0.08. A puke that succeeds
		// starts the cooldown even when the collider is not a body part, and skips the base hit.
		if(currentLevel>=minLevelToBarf && explosionCoolDownTimer<=0 && Random.value < chanceOfBarf*currentLevel) {
			explosionCoolDownTimer = explosionCoolDown;
			if(icollider.tag=="BodyPart") {
				GameController.instance.currentBossRef.MakeBossPuke();
				new MessageCreateCoins(Random.Range(6,12));
			}
		} else {
			base.OnTriggerEnter(icollider);
		}
	}
	
	private Color pickRandomColour() {
		if(randomColours!=null && randomColours.Length>0) {
			int coloursLen = randomColours.Length;
			int redProbLevel = 2-currentLevel;
			// Lower levels pick only from the front of the array: with 6 colours, level 0 gives
			// 6-2*6/3=2, and level 2 gives all 6.
			int effectiveColoursLen = coloursLen-redProbLevel*coloursLen/3;
			return randomColours [Random.Range(0,effectiveColoursLen)];
		}
		return Color.white;
	}
	
	IEnumerator rotateHelper(float degrees, float time) {
		Vector3 degreesVector = Vector3.zero;
		degreesVector.z = degrees;
		// Each pass swings out and back by the same angle, so the weapon ends where it began.
		// Clearing rotate stops the sway once the current pass ends.
		while (rotate) {
			GHUtility.RotateBy( gameObject, degreesVector, time);
			yield return new WaitForSeconds(time);
			degreesVector.z*=-1;
			GHUtility.RotateBy (gameObject, degreesVector, time);
			yield return new WaitForSeconds(time);
			degreesVector.z*=-1;
		}
	}
}
