/*
 * A gun projectile that counts down timeToExplode every frame. When the countdown passes zero it
 * explodes, damaging boss body parts and pushing rigidbodies in range, and then destroys itself.
 * Its collision handling sticks it into the boss or a surface, but it ignores launchers and the
 * first wall it touches.
 */
using UnityEngine;

public class FireArrowWeaponScript : GunWeaponScript {
	
	public float 			timeToExplode;
	public GameObject 		firePS;
		
	protected override void Start () {
		base.Start();
	}
	
	protected override void Update () {
		base.Update();
		// The countdown is checked before it is decremented, so the explosion lands on the first
		// frame after the time has run out.
		if(timeToExplode<0) {
			DoExplosionWithDamage(explosionRadius, explosionForce, explosionUpwardMult, this.transform.position);
		} else {
			timeToExplode -= Time.deltaTime;
		}
	}
	
	protected override void OnCollisionEnter(Collision collision) {
		if(collision.gameObject.tag == "Launcher") {
			return;
		}
		bool isRan = false;
		if(!hasAttached)
		{
			bool canAttach = false;
			Vector3 attackPos = transform.position; 
			
			// follow boss body movement
			if(collision.gameObject.tag == "BodyPart") 
			{
				// On a boss hit, the arrow damages the boss. If willAttachToBoss is set, it is
				// parented to the hit part so it follows that part as the boss moves.
				attackPos = ( transform.position + collision.transform.position ) / 2;
				// this weapon should start damage to boss
				hasStabbedBoss = true;
				
				SendBossDamage( collision );
				
				// do we want the weapon to follow boss's body part (when boss is moving)
				if(willAttachToBoss) {
					canAttach = true;
					this.transform.parent = collision.transform;
				}
				
				// sounds and effects
				GHUtility.PlaySound(collideBossSounds, this.transform.position);
			}
			// attach to wall
			else if(collision.gameObject.tag == "Wall") 
			{
				// The first wall touched is recorded, and every hit on it sets isRan, which skips
				// attaching, the sound and hasAttached. Contact with that wall never sticks the
				// arrow; only another surface can.
				if(!firstWallGrabbed) {
					firstWallGO = collision.gameObject;
					firstWallGrabbed = true;
					isRan = true;
				}
				if(firstWallGrabbed && firstWallGO==collision.gameObject) {
					isRan = true;
				}
				if(!isRan) {
					if(willAttachToWall) {
						canAttach = true;
						this.transform.parent = collision.transform;
						prefabExplosion = PrefabPSWall;
					}
					// sound and effects
					GHUtility.PlaySound(collideWallSounds, this.transform.position);
				}
			}
			else {
				if(willAttachToWall) {
					canAttach = true;
					this.transform.parent = collision.transform;
					prefabExplosion = PrefabPSWall;
				}
				// sound and effects
				GHUtility.PlaySound(collideWallSounds, this.transform.position);
			}        
			
			// check to see if weapon can attach to wall/body
			if(!isRan && canAttach) {
				// Removing the rigidbody stops physics on the arrow, so it stays where it was
				// parented.
				Destroy(this.rigidbody);
			}
		}
		
		// hasAttached makes later collisions skip the attach logic; collisions ignored through
		// isRan leave it unset.
		if(!isRan) {
			hasAttached = true;
			if(destroyColliderAfterStabbed) {
				StartCoroutine (MakeWeaponLight());
			}
		}
	}
	
	public virtual void DoExplosionWithDamage(float iRadius, float iPower, float iUpwardMult, Vector3 iPosition) {
		Vector3 posToCreate = iPosition;
		// Moving the effect to z -0.54 places it in front of the boss.
		if(destroyAnimationInFrontOfBoss) {
			posToCreate.z = -0.54f;
		}
		GameObject explosionPS = GetCurrentExplosionPrefab();
		// Sound, force and damage all need an explosion prefab, and force and damage also need
		// explosionForce above 1. The weapon is destroyed in every case.
		if(explosionPS!=null) {
			GameController.instance.InstantiatePS(explosionPS, posToCreate, Quaternion.identity);
			if(explosionSounds.Length>0) {
				GHUtility.PlaySound(explosionSounds, this.transform.position);
			}
			if(explosionForce>1) {
				Collider[] colliders = Physics.OverlapSphere (iPosition, iRadius);
				foreach (Collider col in colliders) {
					if(!col) {
						continue;
					}
					
					BodyPart bodyPart = col.gameObject.GetComponent<BodyPart>();
					// Only Body parts take damage, while every collider in range gets
					// DetonateObject whether or not it was damaged.
					if(bodyPart && bodyPart.bodyPartType == BodyPartType.Body) {
						SendBossDamage( bodyPart );
					}
					
					if(col.rigidbody) {
						col.rigidbody.AddExplosionForce(iPower, iPosition, iRadius, iUpwardMult);
					}
					DetonateObject(col.gameObject);
				}
			}
		}
		DestroyWeapon();
	}
}
