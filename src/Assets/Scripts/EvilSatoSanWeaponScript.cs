/*
 * Drives a boss-like character that holds itself up by pushing one rigidbody upward every frame
 * and, on a repeating timer, either grabs weapons or throws them. Update counts the timer down and
 * calls DoOneAction. The first action, and the first one after each throw, spawns random prefabs
 * into any empty hand through a coroutine; the others throw from the left hand, the right hand or
 * both through another coroutine. Held weapons are joined to the hand rigidbodies with FixedJoints
 * and have their scripts, colliders and drag scripts switched off; a throw undoes all of that,
 * detaches them and registers them as projectiles. The needToGrabNewWeapon flag links the two
 * paths, so a spawn follows every throw.
 */
using UnityEngine;
using System.Collections;

public class EvilSatoSanWeaponScript : WeaponScript {
	public GameObject 	leftHandGO;
	public GameObject 	rightHandGO;
	public Rigidbody 	dragForceRigidbody;

	private   float 	dragForce = 800f;
	private   float 	actionTimer;
	public    tk2dSprite	expression;
	
	public	  GameObject[]	allWeaponPrefabs;
	private   GameObject 	leftHandWeapon;
	private   GameObject 	rightHandWeapon;
	private   FixedJoint 	leftHandJoint;
	private   FixedJoint 	rightHandJoint;
	
	/// <summary>
	/// Seconds between actions. Start replaces it per level (4, 3 or 1.5 for levels 0 to 2), and
	/// any other level keeps 2.
	/// </summary>
	private float ACTION_TIMER_WAIT = 2f;
	
	/// <summary>
	/// Cumulative thresholds in DoOneAction: a roll below 0.33 throws left, below 0.66 throws
	/// right, and below 1.0 throws both.
	/// </summary>
	private float THROW_LEFT_WEAPON_CHANCE 	= 0.33f;
	private float THROW_RIGHT_WEAPON_CHANCE 	= 0.33f;
	private float THROW_BOTH_WEAPON_CHANCE 	= 0.34f;
	
	/// <summary>
	/// True until the first spawn and set again by TossWeapon, so the action after a throw refills
	/// the emptied hands.
	/// </summary>
	private bool needToGrabNewWeapon = true;
	
	protected override void Start () {
		base.Start();
		// The timer is loaded before the per-level wait is chosen, so the first action always
		// comes after 2 seconds; only later reloads use the level value.
		actionTimer = ACTION_TIMER_WAIT;
		if(currentLevel==0) {
			ACTION_TIMER_WAIT = 4f;
		} else if(currentLevel==1) {
			ACTION_TIMER_WAIT = 3f;
		} else if(currentLevel==2) {
			ACTION_TIMER_WAIT = 1.5f;
		}
	}
	
	protected override void Update () {
		base.Update();
		DoStandUpAction();
		// The action fires on the first frame the timer drops below zero, and then the timer is
		// reloaded. With a 3 second wait, actions land about 3 seconds plus one frame apart.
		if(actionTimer<0) {
			DoOneAction();
			actionTimer = ACTION_TIMER_WAIT;
		} else {
			actionTimer -= Time.deltaTime;
		}
	}
	
	private void DoStandUpAction() {
		// Applied every frame before any action and scaled by frame time, so it acts as a steady
		// upward lift on this body.
		dragForceRigidbody.AddForce(new Vector3(0, dragForce*Time.deltaTime, 0),ForceMode.Acceleration);
	}
	
	private void DoOneAction() {
		if(needToGrabNewWeapon){
			SpawnWeaponAction();
			needToGrabNewWeapon = false;
		} else {
			// Example: a roll of 0.5 fails the first test (0.5 >= 0.33) and passes the second (0.5
			// < 0.66), so the right hand throws.
			float randNum = Random.value;
			if(randNum<THROW_LEFT_WEAPON_CHANCE) {
				TossWeaponAction(HandType.LeftHand);
			} else if(randNum<THROW_LEFT_WEAPON_CHANCE+THROW_RIGHT_WEAPON_CHANCE) {
				TossWeaponAction(HandType.RightHand);
			} else if(randNum<THROW_LEFT_WEAPON_CHANCE+THROW_RIGHT_WEAPON_CHANCE+THROW_BOTH_WEAPON_CHANCE) {
				TossWeaponAction(HandType.BothHands);
			} else {
				float moveX = 200;
				float jumpY = 400;
				dragForceRigidbody.AddForce(new Vector3(Random.Range(-moveX, moveX), jumpY, 0),ForceMode.Acceleration);
			}
		}
	}
	
	private void TossWeaponAction(HandType iHandType) {
		//do wind-up
		StartCoroutine(TossWeaponEnum(iHandType));
	}
	
	IEnumerator TossWeaponEnum(HandType iHandType)
	{
		float handWaveForce = 1000;
		float moveX = 100;
		float jumpY = 0;
		dragForceRigidbody.AddForce(new Vector3(Random.Range(-moveX, moveX), jumpY, 0),ForceMode.Acceleration);
		
		// Wind-up: the hands are pushed up and outward, and after the throw they are pushed down
		// with the same sideways push. DoGetWeaponEnum uses the same pattern.
		leftHandGO.rigidbody.AddForce(new Vector3(-handWaveForce,handWaveForce,0), ForceMode.Acceleration );
		rightHandGO.rigidbody.AddForce(new Vector3(handWaveForce,handWaveForce,0), ForceMode.Acceleration );
		
		expression.spriteId = expression.GetSpriteIdByName("Expression_1_2_0");
		// The 0.1 second pause lets the hands swing before release, and the 0.2 second pause keeps
		// the wind-up face showing until the hands are lowered.
		yield return new WaitForSeconds(0.1f);
		TossWeapon(iHandType);
		yield return new WaitForSeconds(0.2f);
		
		leftHandGO.rigidbody.AddForce(new Vector3(-handWaveForce,-handWaveForce,0), ForceMode.Acceleration );
		rightHandGO.rigidbody.AddForce(new Vector3(handWaveForce,-handWaveForce,0), ForceMode.Acceleration );
		expression.spriteId = expression.GetSpriteIdByName("Expression_1_0_0");
	}
	
	private void TossWeapon(HandType iHandType) {
		// Set even when the chosen hand holds nothing, so the next action always tries a spawn.
		needToGrabNewWeapon = true;
		
		bool toss_left  = false;
		bool toss_right = false;
		if(iHandType==HandType.LeftHand) {
			toss_left = true;
		} else if(iHandType==HandType.RightHand) {
			toss_right = true;
		} else if(iHandType==HandType.BothHands) {
			toss_left  = true;
			toss_right = true;
		}
		if(toss_left && leftHandWeapon!=null){
			// The joint is removed before release so it no longer ties the weapon to the hand
			// body. The field is then cleared so that SpawnWeaponsOnHands sees the hand as empty.
			Destroy(leftHandJoint);
			WeaponScript lWeaponScript = leftHandWeapon.GetComponent<WeaponScript>();
			ThrowOneSpecificWeapon(lWeaponScript);
			leftHandWeapon = null;
		}
		if(toss_right && rightHandWeapon!=null){
			Destroy(rightHandJoint);
			WeaponScript rightWeaponScript = rightHandWeapon.GetComponent<WeaponScript>();
			ThrowOneSpecificWeapon(rightWeaponScript);
			rightHandWeapon = null;
		}
	}
	
	private void ThrowOneSpecificWeapon(WeaponScript iWeaponScript) {
		// Reverses what SpawnWeaponsOnHands switched off, so the thrown weapon acts, collides and
		// can be dragged again.
		iWeaponScript.enabled = true;
		if(iWeaponScript.collider!=null) {
			iWeaponScript.collider.enabled = true;
		}
		GHDraggableObject thisDragScript = iWeaponScript.gameObject.GetComponent<GHDraggableObject>();
		if(thisDragScript!=null) {
			thisDragScript.enabled = true;
		}
		// Scale returns to 1 from the 0.5 used while held. The weapon is also unparented and moved
		// to z -0.54 before launch, so it travels free of the hand.
		iWeaponScript.transform.localScale = new Vector3(1f,1f,1f);
		Vector3 toPos = iWeaponScript.transform.position;
		toPos.z = -0.54f;
		iWeaponScript.transform.parent = null;
		iWeaponScript.transform.position = toPos;
		if(iWeaponScript!=null) {
			iWeaponScript.InitialLaunch(Vector3.zero, 50f);
		}
		// Registers the released object in the projectile array; weapons are not registered while
		// they are held.
		new MessageAddWeaponToArray(WeaponArray.Projectile,iWeaponScript.gameObject);
	}
	
	private void SpawnWeaponAction() {
		//do wind-up
		StartCoroutine(DoGetWeaponEnum());
	}
	
	IEnumerator DoGetWeaponEnum()
	{
		float handWaveForce = 1000;
		float moveX = 100;
		float jumpY = 0;
		dragForceRigidbody.AddForce(new Vector3(Random.Range(-moveX, moveX), jumpY, 0),ForceMode.Acceleration);
		
		leftHandGO.rigidbody.AddForce(new Vector3(-handWaveForce,handWaveForce,0), ForceMode.Acceleration );
		rightHandGO.rigidbody.AddForce(new Vector3(handWaveForce,handWaveForce,0), ForceMode.Acceleration );
		
		expression.spriteId = expression.GetSpriteIdByName("Expression_1_2_0");
		yield return new WaitForSeconds(0.3f);
		SpawnWeaponsOnHands();
		
		leftHandGO.rigidbody.AddForce(new Vector3(-handWaveForce,-handWaveForce,0), ForceMode.Acceleration );
		rightHandGO.rigidbody.AddForce(new Vector3(handWaveForce,-handWaveForce,0), ForceMode.Acceleration );
		expression.spriteId = expression.GetSpriteIdByName("Expression_1_0_0");
	}
	
	private void SpawnWeaponsOnHands() {
		// Held weapons sit at half scale, 0.3 units out from each hand (negative x for the left,
		// positive for the right) and 0.1 forward on z. Only empty hands are filled, so a one-hand
		// throw replaces just that weapon.
		float weaponScale = 0.5f;
		float weaponXOffset = 0.3f;
		if(leftHandWeapon==null) {
			leftHandWeapon = Instantiate(GetRandomWeaponPrefab()) as GameObject;
			leftHandWeapon.transform.parent = leftHandGO.transform;
			leftHandWeapon.transform.localPosition = new Vector3(-weaponXOffset,0,-0.1f);
			leftHandWeapon.transform.localScale = new Vector3(weaponScale,weaponScale,weaponScale);
			// The FixedJoint on the weapon binds it to the hand's rigidbody, so it follows the
			// hand swings made in the coroutines.
			leftHandJoint = leftHandWeapon.AddComponent<FixedJoint>();
			leftHandJoint.connectedBody = leftHandGO.rigidbody;
			WeaponScript leftWeaponScript = leftHandWeapon.GetComponent<WeaponScript>();
			if(leftWeaponScript!=null){
				// The script and collider stay off while held, so the weapon does nothing and hits
				// nothing until ThrowOneSpecificWeapon turns them back on.
				leftWeaponScript.enabled = false;
				if(leftWeaponScript.collider!=null) {
					leftWeaponScript.collider.enabled = false;
				}
			}
			GHDraggableObject leftDragScript = leftHandWeapon.GetComponent<GHDraggableObject>();
			if(leftDragScript!=null) {
				leftDragScript.enabled = false;
			}
		}
		if(rightHandWeapon==null) {
			rightHandWeapon = Instantiate(GetRandomWeaponPrefab()) as GameObject;
			rightHandWeapon.transform.parent = rightHandGO.transform;
			rightHandWeapon.transform.localPosition = new Vector3(weaponXOffset,0,-0.1f);
			rightHandWeapon.transform.localScale = new Vector3(weaponScale,weaponScale,weaponScale);
			rightHandJoint = rightHandWeapon.AddComponent<FixedJoint>();
			rightHandJoint.connectedBody = rightHandGO.rigidbody;
			WeaponScript rightWeaponScript = rightHandWeapon.GetComponent<WeaponScript>();
			if(rightWeaponScript!=null){
				rightWeaponScript.enabled = false;
				if(rightWeaponScript.collider!=null) {
					rightWeaponScript.collider.enabled = false;
				}
			}
			GHDraggableObject rightDragScript = rightHandWeapon.GetComponent<GHDraggableObject>();
			if(rightDragScript!=null) {
				rightDragScript.enabled = false;
			}
		}
	}
	
	private GameObject GetRandomWeaponPrefab() {
		// Limits the pick by level to the front of the array: level 0 uses at most the first 3
		// prefabs, level 1 at most the first 5, and other levels use all of them. Integer
		// Random.Range excludes its upper bound, so with 8 prefabs at level 1 the index runs from
		// 0 to 4. An empty array leaves no valid index.
		int maxNum = 3;
		int maxLoops = 5;
		int weaponCount = allWeaponPrefabs.Length;
		if(currentLevel==0) {
			if(allWeaponPrefabs.Length > maxNum) {
				weaponCount = maxNum;
			} 
		} else if(currentLevel==1) {
			if(allWeaponPrefabs.Length > maxLoops) {
				weaponCount = maxLoops;
			} 
		}
		
		return allWeaponPrefabs[Random.Range(0,weaponCount)];
	}
}
