/*
 * Runs a draggable bowling ball that hurts the boss on hard hits and manages pins registered
 * through AddPin. Boss hits are limited by explosion count and cooldown. While dragged they use
 * SendBossDamage; otherwise they send an attack message with 40% of the coins. After the ball has
 * been dragged once, a hard hit on a pin pays coins and starts RemoveAllPinsSoon. That routine
 * fades and parks the pins and schedules PlaceNewPins to set them up again. canHitPin blocks
 * further strikes until the pins are placed.
 */
using UnityEngine;
using System.Collections;

public class BowlingBallWeaponScript : MeleeWeaponScript {
	/// <summary>
	/// Pins are kept in the order they were added; currentPinIndex is the next slot to fill.
	/// </summary>
	private UnityEngine.GameObject[] allPins = new GameObject[10];

	private int currentPinIndex = 0;

	private bool hasBeenDragged = false;
	private bool canHitPin = true;

	/*
	 * For placement of the pins
	 */
	private Vector3 pin1Position = new Vector3(-2.294315f, -0.6527117f, -0.48f);
	private Vector3 pin2Position = new Vector3(-2.441411f, -1.619264f, -0.48f);
	private Vector3 pin3Position = new Vector3(-2.174573f, -1.619264f, -0.48f);

	/// <summary>
	/// Placed pins are lowered by MOVE_DOWN; fadePinTime is used for both fading in and fading out.
	/// </summary>
	private float MOVE_DOWN = 0.5f;
	private float fadePinTime = .5f;

	protected override void Update () {
		base.Update();
		
		// Once set, hasBeenDragged stays true, so pin strikes stay possible after the ball is
		// released.
		if ( dragger.isBeingDragged ) {
			hasBeenDragged = true;
		}
	}

	public void AddPin( GameObject iPin ) {
		// should cause mass pin destruction
		if (allPins[ currentPinIndex ] != null) {
			// this causes the pins to be fully destroyed, instead of destroying its state
			Destroy (allPins[ currentPinIndex ]);
		}

		allPins[ currentPinIndex ] = iPin;
		++currentPinIndex;
	}

	protected override void OnCollisionEnter(Collision collision) {
		// A maximumExplosionTimes of -1 means no limit.
		if ( explosionCount < maximumExplosionTimes || maximumExplosionTimes == -1 ) {
			if (explosionCoolDownTimer <= 0) {
				if( dragger.isBeingDragged || onlyExplodeOnDragged == false){
					// This is squared speed: an impact speed of 4 gives 16.
					float force = collision.relativeVelocity.sqrMagnitude;

					if ( force >= velocityToExplode && collision.gameObject.tag == "BodyPart" ){
						if( dragger.isBeingDragged){
							SendBossDamage(collision);
						} else {
							BodyPart _bodyPart = collision.gameObject.GetComponent<BodyPart>();
							
							new MessageAttackBoss( _bodyPart, damage[currentLevel], weaponType, woundType, coinsPerHit[currentLevel] * 0.4f, criticalMultiplier );
						}

						GHUtility.PlaySound(collideBossSounds, transform.position);
						DoExplosion(explosionRadius, explosionForce, explosionUpwardMult, gameObject.transform.position);
						explosionCoolDownTimer = explosionCoolDown;
						++explosionCount;
					}
				}
			}
		}
		if (canHitPin && collision.gameObject.name == "BowlingPin" && hasBeenDragged) {
			float force = collision.relativeVelocity.sqrMagnitude;

			// A squared speed above 15 means an impact speed above about 3.87.
			if ( force > 15 ){
				canHitPin = false;
				
				// BIG POINT - MESSAGE for bowling pins
				new MessageCreateCoins( coinsPerHit[currentLevel] * 3f, transform );

				GHUtility.PlaySound(Sound.soundBowlingStrike);
				
				StartCoroutine( RemoveAllPinsSoon() );
			}
		}

	}

	public IEnumerator PlaceNewPins( float iWaitTime ) {

		yield return new WaitForSeconds( iWaitTime );

		bool pinsOnLeft = false;
		// will need to close this state to true, otherwise pins are from the right
		if ( transform.position.x > 0f ) {
			pinsOnLeft = true;
		}

		Vector3 pinPosition = Vector3.zero;

		// Only slots 0 to 2 are placed. Each pin is made kinematic with no collider, so moving it
		// adds no force; EnablePinSoon makes it live again.
		if ( allPins[0] != null ) { 
			for (int i = 0; i < 3; ++i) {
				if (allPins[i] != null) {
					GameController.instance.ghTool.FadeTo(allPins[i], 1f, fadePinTime);

					if ( i == 0 ) {
						pinPosition = pin1Position;
					}
					else if ( i == 1 ) {
						pinPosition = pin2Position;
					}
					else if ( i == 2 ) {
						pinPosition = pin3Position;
					}

					if ( pinsOnLeft == false ) {
						pinPosition.x *= -1;
					}

					pinPosition.y -= MOVE_DOWN;
					allPins[i].transform.rotation = Quaternion.identity;
					allPins[i].transform.position = pinPosition;
					allPins[i].rigidbody.isKinematic = true;
					allPins[i].collider.enabled = false;
					StartCoroutine( EnablePinSoon( allPins[i] ) );
				}
			}
		}
		// Strikes are allowed again even when no pins were placed.
		canHitPin = true;
	}

	private IEnumerator EnablePinSoon( GameObject iPin ) {
		yield return new WaitForSeconds(0.001f);
		iPin.rigidbody.isKinematic = false;
		// The tiny force makes the rigidbody react right after it stops being kinematic.
		iPin.rigidbody.AddForce(0, 0.0001f, 0);
		iPin.collider.enabled = true;
	}

	private IEnumerator RemoveAllPinsSoon() {
		yield return new WaitForSeconds(1f); // sleep 1 secs
		// Placement comes 3 s after the strike; pins 0 to 2 start fading at 1, 1.3 and 1.6 s and
		// are hidden before then.
		StartCoroutine( PlaceNewPins(2f) );

		for (int i = 0; i < allPins.Length; ++i) {
			if ( allPins[i] != null ) {
				StartCoroutine( DestroyPin( allPins[i] ) );
				yield return new WaitForSeconds(0.3f);
			} else {
				break;
			}
		}
	}

	private IEnumerator DestroyPin( GameObject iPin ) {
		GameController.instance.ghTool.FadeTo(iPin, 0f, fadePinTime);
		yield return new WaitForSeconds( fadePinTime + 0.001f ); // sleep to make sure animation has passed
		// The pin is moved far away instead of destroyed, so PlaceNewPins can reuse it.
		iPin.transform.position = new Vector3(1000,1000,1000);
		iPin.rigidbody.isKinematic = true;
		iPin.collider.enabled = false;
	}
}
