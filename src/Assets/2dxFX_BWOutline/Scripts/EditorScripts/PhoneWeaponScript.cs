/*
 * A throwable phone that launches with a physics force, damages the boss on hard hits and wears
 * down with each hit. OnCollisionEnter lets a hit count only when it passes the explosion limit,
 * the cooldown, the drag rule and a squared-speed threshold. Each counted hit subtracts its
 * squared relative speed from phoneLife. When phoneLife drops below zero, the phone either makes a
 * large physics blast or spawns normalDestroyPrefab, and then destroys itself. setSubType picks
 * the sprite and the subtype, and PerformPhoneExplosionAction turns each subtype into a different
 * spawn.
 */
using UnityEngine;

public class PhoneWeaponScript : MeleeWeaponScript {
	
	public AudioClip destroySound;
	public GameObject normalDestroyPrefab = null;
		
	/// <summary>
	/// This field is left at its default of 0, so subtype 0 takes the pineapple branch in
	/// PerformPhoneExplosionAction.
	/// </summary>
	private int SUB_TYPE_BLACK_BERRY;
	private float phoneLife = 2000.0f;
	private int SUB_TYPE_NEXUS1 = 1;
	private int SUB_TYPE_IPHONE = 2;
	
	public void setSubType(int iSubType) {
		tk2dSprite mySprite = gameObject.GetComponent<tk2dSprite>();
		// The sprite name is the subtype plus one; for example, subtype 2 selects "phone3".
		mySprite.spriteId = mySprite.GetSpriteIdByName("phone"+(iSubType+1));
		subType = iSubType;
	}
	
	protected override void Start() {
		
	}
	
	public override void InitialLaunch(Vector3 aimPosition, float force) {
		Vector3 shootDirection = Vector3.zero;
		// A zero aim means no target was given. In that case x is drawn from [-0.3, 0.3] with y
		// fixed at 1, so the phone goes mostly upward. For example, a random value of 0.25 gives
		// 0.25 * -0.6 + 0.3 = 0.15.
		if(aimPosition == Vector3.zero) {
			float randomRange = 0.6f;
			float randomMaxX = 0.3f;
			float randomMinX = randomMaxX-randomRange;
			float randomX = UnityEngine.Random.value*(randomMinX-randomMaxX)+randomMaxX;
			shootDirection = new Vector3(randomX,1.0f,0.0f);
		} else {
			shootDirection = aimPosition-transform.position;
		}
		force*=initialForce;
		// Multiplying by mass gives the same acceleration whatever the rigidbody's mass is.
		gameObject.rigidbody.AddForce(shootDirection.normalized*force*gameObject.rigidbody.mass);
		Quaternion lookRotation = Quaternion.LookRotation(shootDirection,new Vector3(0.0f,0.0f,-1.0f));
		// Clearing x and y of the look rotation leaves only a rotation about z, so the sprite
		// points along the launch direction in the 2D plane.
		lookRotation.x = 0.0f;
		lookRotation.y = 0.0f;
		gameObject.transform.rotation = lookRotation;
		GHUtility.PlaySound(creationSounds, transform.position);
	}
	
	protected override void OnCollisionEnter(Collision collision) {
		// A maximumExplosionTimes of -1 means there is no limit on how many times the phone can
		// explode.
		if((explosionCount < maximumExplosionTimes || maximumExplosionTimes == -1)) {
			if(explosionCoolDownTimer <= 0.0f) {
				if(dragger.isBeingDragged || onlyExplodeOnDragged == false) {
					float tempAmount = collision.relativeVelocity.sqrMagnitude;
					if(tempAmount >= velocityToExplode) {
						if(collision.gameObject.tag == "BodyPart") {
							SendBossDamage(collision);
							GHUtility.PlaySound(collideBossSounds, transform.position);
							DoExplosion(explosionRadius,explosionForce,explosionUpwardMult,gameObject.transform.position);
							explosionCoolDownTimer = explosionCoolDown;
							// The wear uses squared speed. With phoneLife at 2000, hits at
							// relative speed 30 subtract 900 each: 2000, then 1100, then 200, then
							// -700. The phone therefore breaks on the third such hit.
							phoneLife -= tempAmount;
							if(phoneLife < 0) {
								// There is a 10% chance of the large blast. Otherwise the ordinary
								// destroy prefab is spawned.
								if(Random.value<0.1) {
									DoHugeExplosion(2.0f, 2000.0f, 2.0f, transform.position);
								} else {
									Instantiate(normalDestroyPrefab, transform.position, Quaternion.identity);
								}
								Destroy(gameObject);
							}
						}
					}
				}
			}
		}
	}
	
	public virtual void DoHugeExplosion(float iRadius, float iPower, float iUpwardMult, Vector3 iPosition) {
		// The message is built and not stored, so its only effect comes from its constructor.
		new MessageMakeBossTalk(BossText.PhoneExploded, BossSound.None, BossExpression.Surprised);
		Vector3 pos = iPosition;
		if (destroyAnimationInFrontOfBoss) {
			pos.z = -0.7f;
		}
		if (GetCurrentExplosionPrefab () != null) {
			Instantiate (prefabDestroyAnimation, pos, Quaternion.identity);
		}
		GHUtility.PlaySound(Sound.soundExplosion1);

		Collider[] hitColliders = Physics.OverlapSphere (iPosition, iRadius);
		foreach (Collider hitCollider in hitColliders) {
			// The null check skips colliders that have already been destroyed.
			if (!hitCollider) {
				continue;
			}
			if (hitCollider.rigidbody) {
				hitCollider.rigidbody.AddExplosionForce (iPower, iPosition, iRadius, iUpwardMult);
			}
			if (willDetonateOtherObjects) {
				DetonateObject (hitCollider.gameObject);
			}
		}
	}
	
	private void PerformPhoneExplosionAction() {
		// Subtypes 0 and 2 each spawn six pieces of fruit (pineapples or apples). Each piece is
		// placed within ±0.3 on x and 0 to 0.6 above the phone, and is blasted outward with a
		// force of 50 to 100 over a radius of 2.5.
		if(subType == SUB_TYPE_BLACK_BERRY || subType == SUB_TYPE_IPHONE) {
			for(int i = 0; i < 6; i++) {
				GameObject prefabObject = null;
				if(subType == SUB_TYPE_BLACK_BERRY) {
					prefabObject = Resources.Load("Prefabs/Weapon Prefabs/PineapplePrefab") as GameObject;
				} else if(subType == SUB_TYPE_IPHONE) {
					prefabObject = Resources.Load("Prefabs/Weapon Prefabs/ApplePrefab") as GameObject;
				}
				if(prefabObject) {
					Vector3 newPos = transform.position;
					float randomRange = 0.6f;
					newPos.x += (Random.value - 0.5f)*randomRange;
					newPos.y += Random.value*randomRange;
					newPos.z = -0.54f;
					
					
					GameObject newRock = Instantiate(prefabObject, newPos, Quaternion.identity) as GameObject;
					newRock.rigidbody.AddExplosionForce (100.0f*(Random.value*0.5f+0.5f), transform.position, 2.5f);
					float maxAngle = 180.0f;
					Vector3 tempRot = Vector3.zero;
					tempRot.z = UnityEngine.Random.Range(-maxAngle, maxAngle);
					newRock.transform.eulerAngles = tempRot;
					
					DestroyWeapon();
				}
				else {
					Debug.LogError("Can't find rock prefab!");
				}
			}
		} else if (subType == SUB_TYPE_NEXUS1) {
		
			// The Nexus1 subtype instead spawns a shuriken. It is aimed at the boss body with a
			// force of 800 and allowed 10 hits.
			GameObject shurikenPrefab = Resources.Load("Prefabs/Weapon Prefabs/ShurikenPrefab") as GameObject;
			GameObject shuriken = Instantiate(shurikenPrefab, transform.position, Quaternion.identity) as GameObject;
			ShurikenWeaponScript script = shuriken.GetComponent<ShurikenWeaponScript>();
			script.InitialLaunch(bossBody.transform.position,800.0f);
			script.hitTimes = 10;
			DestroyWeapon();
		}
	}
}
