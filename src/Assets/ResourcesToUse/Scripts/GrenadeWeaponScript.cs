/*
 * Runs a timed grenade. It can't be dragged for DRAG_WAIT_TIME after it appears. Once
 * explosionTimer passes explosionTime, it damages the boss body, pushes and detonates nearby
 * objects, and calls DestroyWeapon. Collision explosions from WeaponScript are switched off, so
 * the timer is the only trigger.
 */
using UnityEngine;
using System.Collections;

public class GrenadeWeaponScript : WeaponScript {
	public float[] COOL_DOWN_RAPID_CLICK = new float[] {1.4f, 1.35f, 1.3f};
	
	public float explosionTime = -1;
	protected float explosionTimer;
	private float DRAG_WAIT_TIME = 0.8f;
	
	protected override void Reset() {
		base.Reset();
	}
	
	protected override void Awake() {
		base.Awake();
	}
	
	protected override void Start() {
		base.Start();	
		
		GHDraggableObject grenadeScript = gameObject.GetComponent<GHDraggableObject>();		
		if (grenadeScript != null) {
			grenadeScript.isDraggable = false;
			StartCoroutine(WaitAndEnableDragging(DRAG_WAIT_TIME, grenadeScript));
		}
	} // end Start
	
	protected override void Update() {
		base.Update();
		
		explosionTimer += Time.deltaTime;
		// At the default explosionTime of -1, the first Update already passes it, so a timed fuse
		// needs a positive value.
		if (explosionTimer > explosionTime) {
			DoExplosionWithDamage(explosionRadius, explosionForce, explosionUpwardMult, gameObject.transform.position);
			explosionTimer = 0;
		}		
	} // end Update	
	
	public override void InitialLaunch(Vector3 aimPosition, float force) {
		base.InitialLaunch(aimPosition, force);
		GHUtility.PlaySound(creationSounds, transform.position);
	}
	
	private IEnumerator WaitAndEnableDragging(float seconds, GHDraggableObject dragScript) {
		yield return new WaitForSeconds(seconds);
		dragScript.isDraggable = true;
	}
	/////////////////////////	
	public virtual void DoExplosionWithDamage (float iRadius, float iPower, float iUpwardMult, Vector3 iPosition) {		
		Vector3 newPos = iPosition;
		if (destroyAnimationInFrontOfBoss) {
			// Only the effect is moved in front of the boss; the damage sphere stays at iPosition.
			newPos.z = -0.54f;
		}
		
		GameObject explosionPrefab = GetCurrentExplosionPrefab();
		// Sound, damage and force all sit inside this check, so with no explosion prefab the
		// grenade only reaches DestroyWeapon.
		if (explosionPrefab != null) {
			GameController.instance.InstantiatePS(explosionPrefab, newPos, Quaternion.identity);
			if (explosionSounds.Length > 0) { 
				GHUtility.PlaySound(explosionSounds, transform.position);
			}		
			
		    // This is gated on the explosionForce field, while the push itself uses iPower.
		    if (explosionForce > 1) { 
			    Collider[] colliders = Physics.OverlapSphere (iPosition, iRadius);
		        foreach(Collider oneCollider in colliders){
		            if (!oneCollider) {
			              	continue;
			      	}
			        
			      	BodyPart bodyPart = oneCollider.gameObject.GetComponent<BodyPart>();
			      	// Only a BodyPart of type Body takes damage; other parts are only pushed and
			      	// detonated.
			      	if (bodyPart && bodyPart.bodyPartType == BodyPartType.Body) {
			      		SendBossDamage(bodyPart);
			      	}
			      	
			        if (oneCollider.rigidbody) { // cause explosion
		            	oneCollider.rigidbody.AddExplosionForce(iPower, iPosition, iRadius, iUpwardMult);
		            }
		            DetonateObject(oneCollider.gameObject);
		        }
			} // end if
		} // end this whole giant if
		DestroyWeapon();
	} // end function DoExplosionWithDamage
	
	// delete everything inherited from WeaponScript regarding collision explotion
	protected override void OnCollisionEnter (Collision collision) {
	}
} // end class
