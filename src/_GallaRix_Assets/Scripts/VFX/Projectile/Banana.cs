/*
 * Drives a projectile that pops on its first collision at or above the explosion speed. On popping
 * it plays a sound, spawns the explosion, pushes itself toward the boss body, resets its destroy
 * timer and starts small random hops every three seconds. After popping, the first hard hit on a
 * BodyPart sends boss damage and flies up, and other hard hits push it toward the boss again.
 * After the boss hit, every hard collision just tries to fly up. Cooldown coroutines reset
 * canFlyUp and canBounce so a burst of contacts applies each force once.
 */
using UnityEngine;
using System.Collections;

public class PopWeaponScript : FruitWeaponScript {
	public const float CHANCE_EXPLODE = 0.3f;
	bool popped;
	public GameObject cokeParticle;
	public GameObject orangeParticle;
	public GameObject spriteParticle;
	public GameObject psContainer;

	bool alreadyHitBoss = false;

	public float homingForce = 50f;
	public float homingRotateSpeed = 300f;

	/// <summary>
	/// Remaining FlyUp boosts; each boost takes one, so there are at most four, and SmallFlyUp does
	/// not use this count.
	/// </summary>
	int maxFlyUpCount = 4;
	bool canFlyUp = true;
	float flyCoolDown = 0.05f;

	bool canBounce = true;

	public PopWeaponScript(){}

	protected override void Reset() {
		base.Reset();
	}

	protected override void Awake () {
		base.Awake ();
	}

	protected override void Start () {
		base.Start ();
	}
	
	protected override void Update () {
		base.Update ();
	}

	IEnumerator RotateSoon(){
		yield return new WaitForSeconds (0.1f);

		Quaternion rotation = Quaternion.FromToRotation (bossBody.transform.position, transform.position);
		rotation.x = 0;
		rotation.y = 0;

		transform.rotation = rotation;
	}

	protected override void OnCollisionEnter(Collision collision) {
		// Squared speed is compared, so velocityToExplode is in squared units: a value of 25 means
		// a relative speed of 5.
		float relativeVelocity = collision.relativeVelocity.sqrMagnitude;
		if (relativeVelocity >= velocityToExplode){
			
			if (!popped) {
				popped = true;
				GHUtility.PlaySound(Sound.soundPopFly);
				GameController.instance.InstantiatePS(prefabExplosion, transform.position, Quaternion.identity);
				bounceTowardsBoss();
				gameObject.GetComponent<AutoDestroyObject>().ResetDestroyTimer(10);

				bounceTowardsBoss();
				StartCoroutine(DoRandomBounces());
			}
			else if (!alreadyHitBoss){

				if (collision.gameObject.tag == "BodyPart"){
					alreadyHitBoss = true;
					SendBossDamage(collision);
					FlyUp();
				}
				else {
					bounceTowardsBoss();
				}

			}
			else {
				FlyUp();
			}
			
		}
	}

	IEnumerator DoRandomBounces(){
		while(true)
		{
			yield return new WaitForSeconds(3.0f);
			SmallFlyUp();
		}
	}

	IEnumerator CanFlyUpIEnum(){
		yield return new WaitForSeconds(flyCoolDown);

		canFlyUp = true;
	}

	void FlyUp(){
		if (maxFlyUpCount > 0 && canFlyUp) {
						maxFlyUpCount--;

						float flyUpForce = 100 * gameObject.rigidbody.mass;
						gameObject.rigidbody.AddForce (new Vector3 (0, 1, 0) * flyUpForce, ForceMode.Force);
						gameObject.rigidbody.AddTorque (0, 0, 5000);

						canFlyUp = false;

						StartCoroutine (CanFlyUpIEnum ());
				}
	}

	/// <summary>
	/// Runs regardless of canFlyUp and the boost count, but clears canFlyUp, so FlyUp is blocked
	/// for 0.05 s after each hop.
	/// </summary>
	void SmallFlyUp(){
		float flyUpForce = 70 * gameObject.rigidbody.mass;
		gameObject.rigidbody.AddForce (new Vector3 (0, 1, 0) * flyUpForce, ForceMode.Force);

		float mult = 1f;
		if (Random.value < 0.5f) {
						mult = -1f;
				}
		
		gameObject.rigidbody.AddTorque (0, 0, 3000 * mult);

		canFlyUp = false;

		StartCoroutine (CanFlyUpIEnum ());

		if (Random.value < 0.5f) {
						GHUtility.PlaySound (Sound.soundImpact11, transform.position, 0.5f);
				} else {
						GHUtility.PlaySound (Sound.soundPopFly, transform.position, 0.5f);
				}
	}

	IEnumerator CanBounceIEnum(){
		yield return new WaitForSeconds(flyCoolDown);
		
		canBounce = true;
	}


	void bounceTowardsBoss(){
		// A call made while the 0.05 s cooldown runs does nothing, so the second call on popping,
		// in the same frame, adds no force.
		if (canBounce) {
			float bounceForce = 800 * gameObject.rigidbody.mass;
			gameObject.rigidbody.AddForce ((bossBody.transform.position - transform.position).normalized * bounceForce, ForceMode.Force);
			StartCoroutine (RotateSoon ());
			
			//try creating ps				
			GameObject p = null;
			// Index 1 or -1 picks the coke particle, 0 the sprite particle and 2 the orange
			// particle.
			if (randomImageIndex == 1 || randomImageIndex == -1) {
				p = Instantiate (cokeParticle, Vector3.zero, Quaternion.identity) as GameObject;
			}
			else if (randomImageIndex == 0) {
				p = Instantiate (spriteParticle, Vector3.zero, Quaternion.identity) as GameObject;
			}	
			else if (randomImageIndex == 2) {
				p = Instantiate (orangeParticle, Vector3.zero, Quaternion.identity) as GameObject;
			}	
			p.transform.parent = psContainer.transform;
			p.transform.localPosition = Vector3.zero;
			
			canBounce = false;
			
			StartCoroutine (CanBounceIEnum ());
		}
	}

}
