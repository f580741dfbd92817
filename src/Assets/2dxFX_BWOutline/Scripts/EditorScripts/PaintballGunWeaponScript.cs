/*
 * Places a paintball splat at a slightly randomized spot near where the weapon spawned and makes
 * it stick to whatever it lands on. Start randomizes the target, rotation and scale, then parks
 * the object far off-screen and starts FireIEnum. FireIEnum flies a separate paintball projectile
 * to the target, then moves the splat there, pushes nearby rigidbodies and hands the object set by
 * SplashOnObject to AttackObject. AttackObject damages the boss once, parents the splat to the
 * part it hit and subscribes DestroyIfTooFarAction, which detaches the splat again.
 */
using UnityEngine;
using System.Collections;

public class PaintballGunWeaponScript : WeaponScript {
	
	public float[] COOL_DOWN_RAPID_CLICK = {0.2f,0.1f,0.05f};
	public float[] COOL_DOWN_HOLD = {0.9f,0.6f,0.4f};

	private float flyDuration = 0.2f;
	
	private Vector3 targetPosition;
	private GameObject splashObject;
	private bool bodyAttcked = false;
	public float launchSpeedX;
	public float launchSpeedY;
	
	protected override void Start() {
		base.Start();
		
		// The target starts at the spawn point and is jittered by up to 0.2 units on x and y. For
		// example, a spawn at (1, 2) can land anywhere from (0.8, 1.8) to (1.2, 2.2).
		targetPosition = transform.position;
		
		Vector3 tempPos = targetPosition;
		float randomVarianceLengthY = 0.2f;
		tempPos.x += UnityEngine.Random.Range(-randomVarianceLengthY, randomVarianceLengthY);
		tempPos.y += UnityEngine.Random.Range(-randomVarianceLengthY, randomVarianceLengthY);
		targetPosition = tempPos;
		
		float maxAngle = 180.0f;
		Vector3 tempRot = Vector3.zero;
		tempRot.z = UnityEngine.Random.Range(-maxAngle, maxAngle);
		transform.eulerAngles = tempRot;
		
		// The scale is uniform on x and y, from half size to full size; z stays at 1.
		float scaleByRandom = UnityEngine.Random.Range(0.5f,1.0f);
		transform.localScale = new Vector3(scaleByRandom,scaleByRandom,1.0f);
		
		// The splat is parked far away so it stays out of view while the projectile flies.
		// FireIEnum moves it onto targetPosition after flyDuration.
		transform.position = new Vector3(20000.0f,20000.0f,20000.0f);
		
		StartCoroutine(FireIEnum());
	}
	
	public void AttackObject(GameObject attachToObject) {
		if(attachToObject == null) {
			return;
		}
		DestroyIfTooFarFromBossScript bossScript = gameObject.GetComponent<DestroyIfTooFarFromBossScript>();
		// Only body parts take damage and carry the splat. The bodyAttcked flag lets a repeated
		// call re-parent the splat without dealing damage or changing its velocity a second time.
		if(attachToObject.tag == "BodyPart") {
			if(!bodyAttcked) {
				bodyAttcked = true;
				SendBossDamage(attachToObject.GetComponent<BodyPart>());
				// The z value is placed 0.01 in front of the part, so the splat draws over it.
				targetPosition.z = attachToObject.transform.position.z - 0.01f;
				transform.position = targetPosition;
				ApplyRandomLaunchVelocity(attachToObject.rigidbody);
			}
			transform.parent = attachToObject.transform;
			
			bossScript.CheckIfTooFar(attachToObject);
		}
		bossScript.handler += new DestroyIfTooFarFromBossScript.DestroyIfTooFarHandler(DestroyIfTooFarAction);
	}
	
	/// <summary>
	/// Picks a random x velocity in [-launchSpeedX, launchSpeedX] and a y velocity in [0,
	/// launchSpeedY], so the push is never downward. The z velocity is left unchanged. Kinematic
	/// bodies are left alone because physics does not move them.
	/// </summary>
	protected void ApplyRandomLaunchVelocity (Rigidbody iRigidbody) {
		Vector3 tpVel = iRigidbody.velocity;
		
		tpVel.x = UnityEngine.Random.Range(-launchSpeedX,launchSpeedX);
		tpVel.y = UnityEngine.Random.Range(0,launchSpeedY);
		
		if(!iRigidbody.isKinematic) {
			iRigidbody.velocity = tpVel;
		}
	}
	
	/// <summary>
	/// Runs through the boss script's handler. It puts the splat back at the target with z of -0.01
	/// and unparents it, so it no longer follows the part.
	/// </summary>
	public void DestroyIfTooFarAction(string message) {
		print("called in paintballgun ws");
		targetPosition.z = -0.01f;
		transform.position = targetPosition;
		transform.parent = null;
	}
	
	/// <summary>
	/// This is left empty because the paintball's motion comes from the coroutine that Start
	/// launches.
	/// </summary>
	public override void InitialLaunch(Vector3 aimPosition, float force) {
	}
	
	IEnumerator FireIEnum() {
		GHUtility.PlaySound(creationSounds, targetPosition);
		// The projectile's motion comes from PlayAnimation: it starts at a fixed height of -2.9,
		// offset randomly by up to 0.8 on x, and ends at the target after flyDuration.
		GameObject testBall = Instantiate(Resources.Load("Prefabs/Weapon Prefabs/PaintBallPrefab") as GameObject) as GameObject;
		ZProjectileScript testBallScript = testBall.GetComponent<ZProjectileScript>();
		float randomXMax = 0.8f;
		float randomX = UnityEngine.Random.Range(-randomXMax,randomXMax);
		testBallScript.PlayAnimation(
			new Vector2(targetPosition.x+randomX,-2.9f),
			new Vector2(targetPosition.x,targetPosition.y),2.5f,1.0f, flyDuration);
		
		tk2dSprite oneSprite = testBall.GetComponent<tk2dSprite>();
		int newID = oneSprite.GetSpriteIdByName("paintball"+(randomImageIndex+2));
		// The sprite is swapped only when the lookup returns a positive id. Otherwise the prefab's
		// own sprite is kept.
		if(newID > 0) {
			oneSprite.spriteId = newID;
		}
		
		yield return new WaitForSeconds(flyDuration);
		
		targetPosition.z = -0.0100f;
		transform.position = targetPosition;
		
		Collider[] colliders = Physics.OverlapSphere (transform.position, explosionRadius);
		
		// Torque and explosion force apply only above 0.1, so zero settings do nothing.
		// AttackObject runs once per overlapping collider, and the bodyAttcked flag keeps the
		// damage to a single hit.
		foreach (Collider oneCollider in colliders) {
			if(oneCollider.rigidbody != null) {
				if(torqueToOthers > 0.1f) {
					oneCollider.rigidbody.AddTorque(0,0,torqueToOthers);
				}
				if(explosionForce > 0.1f) {
					oneCollider.rigidbody.AddExplosionForce(explosionForce, transform.position, explosionRadius,explosionUpwardMult);
				}
			}
			
			AttackObject(splashObject);
		}
		
		GHUtility.PlaySound(collideBossSounds, transform.position);
	}
	
	/// <summary>
	/// Stores the object the splat should attach to. It must be set before FireIEnum finishes
	/// waiting, or AttackObject receives null and returns.
	/// </summary>
	public void SplashOnObject(GameObject iSplashObject) {
		splashObject = iSplashObject;
	}
}
