/*
 * A tilt-aimed sniper scope. Start records the current device tilt as a neutral pose and picks the
 * per-level clip size and overlay sprite. Update turns tilt relative to that pose into movement,
 * clamped inside a device-dependent box, and refills the clip when it runs empty. WeaponAction
 * casts a ray along the scope's forward axis. It damages the first boss part found in the results,
 * or leaves wall remains on a miss. The three per-level arrays are indexed by currentLevel, so
 * with the defaults it must be 0, 1 or 2.
 */
using UnityEngine;
using System.Collections;

public class SniperRifleWeaponScript : WeaponScript {
    

	public float speed = 1;
	public float sniperHorizontalBoundary = 1.4f;
	public float sniperVerticalBoundary = 1;
	
	public float bulletRadius = 0.5f;
	
	public float[] timeBetweenShots = new float[]{0.5f, 0.5f, 0.5f};
	public float[] reloadTime = new float[]{0.5f, 0.5f, 0.5f};
	public int[] shotsPerCLip =new int[]{1, 5, 10};
	
	public AudioClip fireSound;
	public AudioClip reloadSound;
	
	private float betweenShotsTimer;
	private float reloadTimer;
	private bool isReloading;
	private int ammo;
	public GameObject prefabRemainsOnBoss;
	public AudioClip headShotSound;
	
	private Vector3 initialAcceleration = Vector3.zero;
	/// <summary>
	/// The first WeaponAction call is used up without firing.
	/// </summary>
	private bool firstWeaponAction = true;
	protected override void Start() {
        base.Start();

		Vector3 p = transform.position;
		p.z = -3;
		transform.position = p;
		ammo = shotsPerCLip[currentLevel];
		
		if(currentLevel == 1) {
			GetComponent<tk2dSprite>().spriteId = GetComponent<tk2dSprite>().GetSpriteIdByName("sniperOverlay1");
		} else if (currentLevel == 2) {
			GetComponent<tk2dSprite>().spriteId = GetComponent<tk2dSprite>().GetSpriteIdByName("sniperOverlay2");
		}
		
		// The axes are swapped: negated device y drives screen x and device x drives screen y,
		// matching Update.
		initialAcceleration.x = -Input.acceleration.y;
		initialAcceleration.y = Input.acceleration.x;
		
		// Clamping the neutral pose to ±0.9 keeps the divisors in Update, such as 1 - initial, at
		// least 0.1.
		if(Mathf.Abs(initialAcceleration.x) > 0.9f) {
			if(initialAcceleration.x > 0) { 
				initialAcceleration.x = 0.9f;
			} else {
				initialAcceleration.x = -0.9f;
			}
		}
		if(Mathf.Abs(initialAcceleration.y) > 0.9f) {
			if(initialAcceleration.y > 0) { 
				initialAcceleration.y = 0.9f;
			} else {
				initialAcceleration.y = -0.9f;
			}
		}
		print(initialAcceleration+" IA");
	}
	
	
	protected override void Update () {
		betweenShotsTimer -= Time.deltaTime;
		reloadTimer -= Time.deltaTime;
		// An empty clip is refilled at once, but firing stays blocked for reloadTime. The reload
		// sound plays after timeBetweenShots.
		if(ammo <= 0) {
			isReloading = true;
			reloadTimer = reloadTime[currentLevel];
			ammo = shotsPerCLip[currentLevel];
			StartCoroutine(WaitAndPlayReloadSound());
		}
		if(isReloading && reloadTimer <= 0) {
			isReloading = false;
		}
		base.Update();
		
		Vector3 delPos = Vector3.zero;
		
		
		// Getting the device orientation
		delPos.x = -Input.acceleration.y;
		delPos.y = Input.acceleration.x;
		delPos.x -= initialAcceleration.x;
		delPos.y -= initialAcceleration.y;
		
		
		// Rescales so that tilting from neutral to either extreme maps to ±1. With neutral 0.5, a
		// reading of 0.75 gives 0.25/0.5 = 0.5. A reading of -0.25 gives (-0.75/-1.5)*-1 = -0.5.
		if(delPos.x < 0) {
			delPos.x = (delPos.x/ (-1 - initialAcceleration.x))*-1;
		} else {
			delPos.x = delPos.x/(1-initialAcceleration.x);
		}
		
		if(delPos.y < 0) {
			delPos.y = (delPos.y/ (-1 - initialAcceleration.y))*-1;
		} else {
			delPos.y = delPos.y/ (1- initialAcceleration.y);
		}
		
		// In test mode, the arrow keys override tilt with full deflection on each axis.
		if(GameController.instance.isTestMode) {
			if(Input.GetKey("left")) {
				delPos.x = -1;
			}
			if(Input.GetKey("right")) {
				delPos.x = 1;
			}
			if(Input.GetKey("up")) {
				delPos.y = 1;
			}
			if(Input.GetKey("down")) {
				delPos.y = -1;
			}
		}
		
		// Normalized only when longer than 1, so diagonal input is no faster than straight input.
		if(delPos.sqrMagnitude > 1) {
			delPos.Normalize();
		}
		
		// After this scaling, speed is in world units per second.
		delPos *= Time.deltaTime;
		
		
		float xBoundary = 0;
		float yBoundary = 0;
		
		float sw = 0;
		float sh = 0;
		
		// Any other device type leaves sw and sh at zero, so the box is just the two sniper
		// boundaries.
		if(GameController.instance.deviceType == DeviceType.iPhone4) {
			sw = 2.680391f;
			sh = 1.8f;
		} else if (GameController.instance.deviceType == DeviceType.iPad) {
			sw = 3.01f;
			sh = 2.4f;
		}
		
		float finalSh = sh;
		
		if(GameController.instance.deviceType == DeviceType.iPhone4) {
			// On iPhone4: 2.680391 * (2.680391/1.8 - 1) ≈ 1.311 and y ≈ 1.311 * 640/960 ≈ 0.874.
			// With the default boundaries added, the box is about ±2.711 by ±1.874.
			xBoundary = sw * (sw/finalSh-1);
			yBoundary = xBoundary * 640/960;
		} else if (GameController.instance.deviceType == DeviceType.iPad) {
			xBoundary = sw * (sw/finalSh-1);
			yBoundary = xBoundary * 768/1024;
		}
		yBoundary += sniperVerticalBoundary;
		xBoundary += sniperHorizontalBoundary;
		
		Vector3 newPos = transform.position + delPos*speed;
		if(newPos.x < -xBoundary) {
			newPos.x = -xBoundary;
		} else if(newPos.x > xBoundary) {
			newPos.x = xBoundary;
		}
		if(newPos.y < -yBoundary) {
			newPos.y = -yBoundary;
		} else if(newPos.y > yBoundary) {
			newPos.y = yBoundary;
		}
		transform.position = newPos;
		
	}

	public virtual void WeaponAction(Vector3 iTouchEndedPosition, TouchType iTouchType) {
		if(firstWeaponAction) {
			firstWeaponAction = false;
		} else {
			// Level 2 fires on every touch phase, so holding a touch fires at the timeBetweenShots
			// rate. Other levels fire only when a touch begins.
			if(iTouchType == TouchType.OnBegan || currentLevel == 2) {
				if(betweenShotsTimer <= 0) {
					if(ammo > 0 && !isReloading) {
						if(fireSound != null) {
							GHUtility.PlaySound(fireSound);
						}
						// The shot uses the first BodyPart in the returned array, which is not
						// necessarily the nearest hit.
						RaycastHit[] hits = Physics.RaycastAll(transform.position, transform.forward, 100);
						bool hasHit = false;
						foreach(RaycastHit hit in hits) {
							if(hit.collider.tag == "BodyPart") {
								DoShot(hit);
								hasHit = true;
								break;
							}
						}
						if(!hasHit) {
							print("Missed!");
							AddWallRemains(transform.position);
						}
						betweenShotsTimer = timeBetweenShots[currentLevel];
						ammo--;
					}
				}
			}
		} 
	}

	protected override void AddWallRemains (Vector3 iPosition)
	{
		if(prefabExplosionOnWall != null && prefabExplosionOnWall.Length > 0) {
			// The integer Range excludes its upper bound, so any array index can be picked.
			int i = UnityEngine.Random.Range(0, prefabExplosionOnWall.Length);
			if(prefabExplosionOnWall[i] != null) {
				GameObject remainsGO = GameController.instance.CreateFruitRemains(prefabExplosionOnWall[i], GameController.instance.explosionRemainsWall.transform, iPosition, 0.8f);
				if(remainsGO != null) {
					// Local z is zeroed so the remains lie in the wall's plane.
					remainsGO.transform.localPosition = new Vector3(remainsGO.transform.localPosition.x, remainsGO.transform.localPosition.y, 0);
				}
			}
		}
	}
	
	protected virtual void ShowBossRemains(Vector3 iPos, GameObject iObjectToAttach) {
		
		if(prefabRemainsOnBoss == null) {
			return;
		}
		
		GameController.instance.CreateFruitRemains(prefabRemainsOnBoss, iObjectToAttach.transform, iPos, 0.8f);
	}
	
	void DoShot(RaycastHit hit) {
		print("Do Shot");
		SendBossDamage(hit.collider);
		// The remains are placed at the scope position and attached to the part that was hit.
		ShowBossRemains(transform.position, hit.collider.gameObject);
		DoExplosion(explosionRadius, explosionForce, explosionUpwardMult, hit.transform.position);
		if(hit.collider.gameObject.name == bossHead.name) {
			// Random.value is in [0, 1], so the angle falls between -45 and -44 degrees. This
			// tilts the upward push on the head about the z axis.
			float angle = (UnityEngine.Random.value - 45);
			Quaternion q = Quaternion.AngleAxis(angle, Vector3.forward);
			Vector3 dir = Vector3.up * explosionForce * explosionUpwardMult;
			
			dir = q * dir;
			
			bossHead.rigidbody.AddForce(dir);
			if(headShotSound != null) {
				GHUtility.PlaySound(headShotSound);
			}
			print("headshot and force "+dir);
		}
	}
	
	public override void InitialLaunch(Vector3 aimPosition, float force) {
	
	}
	
	/// <summary>
	/// The reload sound is delayed by the current level's time between shots.
	/// </summary>
	IEnumerator WaitAndPlayReloadSound() {
		yield return new WaitForSeconds(timeBetweenShots[currentLevel]);
		if(reloadSound != null) {
			GHUtility.PlaySound(reloadSound);
		}
	}
	
	public override void DragEndedOnMenuButton ()
	{
		base.DragEndedOnMenuButton ();	
	}
}
