/*
 * Drives a plunger projectile that latches onto the boss head and drags it. On trigger contact
 * with an object named head, it adds a FixedJoint to that body, damages it and sets off an
 * explosion. AutoPull starts after PullWaitTime, and QuickPull starts from Update once the plunger
 * is near the boss head; both push along the line from AttachPoint to the plunger, weakly while
 * nothing is caught and much harder once something is. An uncaught plunger is destroyed after the
 * pulls. A caught boss is let go by BackupPull one second later, or earlier by a wall contact,
 * which also explodes, freezes the Anchor and destroys the plunger.
 */
using UnityEngine;
using System.Collections;

public class PlungerWeaponScript : ArrowWeaponScript{
	public GameObject Tugger;
	public GameObject Anchor;
	public GameObject MasterRope;
	public GameObject AttachPoint;

	/// <summary>
	/// Joint holding the caught head; it is cleared before it is destroyed on release, so the null
	/// checks see the released state.
	/// </summary>
	private FixedJoint jointReference;
	/// <summary>
	/// Set only on the first head contact and not reset, it picks the 35000 pull over 5000 and
	/// routes later trigger contacts.
	/// </summary>
	public bool bossCaught;
	private GameObject bossRef;
	private Collision bossCollision;

	/// <summary>
	/// Set by AutoPull after PullWaitTime; until then, wall contacts never release a caught boss.
	/// </summary>
	private bool pullFlag;
	private bool quickPullStarted;


	public GameObject EffectsPS;
	public GameObject psPoint;

	public float PullWaitTime = 1.1f;
	private double timestamp;
	double updateTime = 0.1;

	public PlungerWeaponScript(){}

	protected override void Awake() {
		base.Awake();
	}

	protected override void Start () {
		base.Start ();
		StartCoroutine (AutoPull ());
	}
	
	protected override void Update () {
		base.Update ();

		if (Time.fixedTime - timestamp > updateTime) {
			timestamp = Time.time;

			if (GameController.instance.currentBossRef.head.gameObject != null) {
				bossRef = GameController.instance.currentBossRef.head.gameObject;
			}

			if (bossRef.gameObject != null) {
				// A squared distance under 30 means closer than about 5.48 units; quickPullStarted
				// makes QuickPull start only once.
				if (!quickPullStarted && (gameObject.transform.position - bossRef.gameObject.transform.position).sqrMagnitude < 30f) {
					quickPullStarted = true;
					StartCoroutine (QuickPull ());
				}
			}
		}
	}

	public override void InitialLaunch(Vector3 aimPosition, float force) {
		Vector3 shootDirection = Vector3.zero;
		GameObject thisObject = gameObject;

		if ( autoAim || aimPosition == Vector3.zero ) {
			// Picks a random point on the segment from body to head: Random.value 0.5 aims at the
			// midpoint, 0 at the body.
			Vector3 aimPos = (bossHead.transform.position - bossBody.transform.position) *Random.value + bossBody.transform.position;
			shootDirection = aimPos - thisObject.transform.position;
		} else {
			shootDirection = aimPosition - thisObject.transform.position;
		}
		
		// Shoot it
		thisObject.rigidbody.AddForce(shootDirection.normalized*initialForce*thisObject.rigidbody.mass);
		
		// rotate
		Quaternion targetRotation = Quaternion.LookRotation(shootDirection, new Vector3(0,0,-1));
		targetRotation.x = 0;
		targetRotation.y = 0;
		thisObject.transform.rotation = targetRotation;
		
		// sound
		GHUtility.PlaySound(creationSounds, transform.position);
	}

	/// <summary>
	/// Disconnects and destroys the joint, clearing the field first, then makes the collider a
	/// trigger so later contacts arrive in OnTriggerEnter instead of as physical collisions.
	/// </summary>
	public void ReleaseBoss(){
		if(jointReference != null){
			jointReference.connectedBody = null;
		}

		FixedJoint duplicate = jointReference;
		this.jointReference = null;
		Destroy(duplicate);
		
		GetComponent<Collider>().isTrigger = true;
		
	}

	void OnTriggerEnter(Collider iCollider){

				if (bossCaught && pullFlag) {
		//if boss has been caught, get any collisions with walls, release boss
						if (iCollider.gameObject.name == "Bottom Wall" || iCollider.gameObject.name == "Top Wall" || iCollider.gameObject.name == "Left Wall" || iCollider.gameObject.name == "Right Wall") {
								if (jointReference != null) {
										jointReference.connectedBody = null;
								}

								FixedJoint temp = jointReference;
								this.jointReference = null;
								Destroy (temp);

								GHUtility.PlaySound (collideWallSounds, transform.position);
								GetComponent<Collider>().isTrigger = true;

								if (bossRef != null) {
										DoExplosion (explosionRadius, explosionForce, explosionUpwardMult, bossRef.transform.position);
								}

								// Only a non-kinematic Anchor is detached, stilled and made
								// kinematic, so this freeze happens once.
								if (Anchor != null && !Anchor.GetComponent<Rigidbody>().isKinematic) {
										Anchor.transform.parent = null;
										Anchor.GetComponent<Collider>().enabled = false;
										Anchor.GetComponent<Rigidbody>().velocity = Vector3.zero;
										Anchor.GetComponent<Rigidbody>().angularVelocity = Vector3.zero;
										Anchor.GetComponent<Rigidbody>().inertiaTensorRotation = Quaternion.identity;
										Anchor.GetComponent<Rigidbody>().inertiaTensor = Vector3.zero;
										Anchor.GetComponent<Rigidbody>().isKinematic = true;
								}

								GameObject obi = Instantiate (EffectsPS, psPoint.transform.position, Quaternion.identity) as GameObject;
								StartCoroutine (AutoDestroy ());
						}
				} else {
						if (iCollider.gameObject.name == "head" && !bossCaught) {
								print ("boss has been hit!");

								if (gameObject.GetComponent<FixedJoint> () == null) {
										//create fixed joint
										if (gameObject.GetComponent<FixedJoint> () == null) {
												gameObject.AddComponent (typeof(FixedJoint));
										}

										//to prevent boss going on weird angle
										Vector3 relativePos = iCollider.gameObject.transform.position - transform.position;
										Quaternion look = Quaternion.LookRotation (relativePos, new Vector3 (0, 0, -1));
										look.x = 0;
										look.y = 0;
										transform.rotation = look;

										// The head moves to AttachPoint but keeps its own z, so
										// the joint forms at the tip without changing the head's
										// depth.
										Vector3 fixedjointpos = AttachPoint.gameObject.transform.position;
										fixedjointpos.z = iCollider.gameObject.transform.position.z;					
										iCollider.gameObject.transform.position = fixedjointpos;

										gameObject.GetComponent<FixedJoint> ().connectedBody = iCollider.gameObject.rigidbody;
										gameObject.GetComponent<Rigidbody>().velocity = Vector3.zero;
										gameObject.GetComponent<Rigidbody>().angularVelocity = Vector3.zero;
										gameObject.GetComponent<Rigidbody>().inertiaTensorRotation = Quaternion.identity;
										gameObject.GetComponent<Rigidbody>().inertiaTensor = Vector3.zero;

										//we've caught the boss!
										bossRef = iCollider.gameObject;


										jointReference = gameObject.GetComponent<FixedJoint> ();
										bossCaught = true;
										SendBossDamage (iCollider);

										// Explosion centre is the midpoint: plunger at (0,0,0) and
										// head at (2,4,0) give (1,2,0).
										Vector3 colpoint = (transform.position + iCollider.transform.position) / 2;

										DoExplosion (explosionRadius, explosionForce, explosionUpwardMult, colpoint, iCollider.gameObject);

										GameObject obi = Instantiate (EffectsPS, psPoint.transform.position, Quaternion.identity) as GameObject;
										bossRef = iCollider.gameObject;
								}
						}
						else if (iCollider.gameObject.name == "Bottom Wall" || iCollider.gameObject.name == "Top Wall" || iCollider.gameObject.name == "Left Wall" || iCollider.gameObject.name == "Right Wall") {
								// Before a catch, or before pullFlag, a wall contact only plays a
								// sound, shows the effect and turns the collider into a trigger.
								GHUtility.PlaySound (collideWallSounds, transform.position);
								GetComponent<Collider>().isTrigger = true;

								GameObject obi = Instantiate (EffectsPS, psPoint.transform.position, Quaternion.identity) as GameObject;
						}
				}

				
	}

	IEnumerator AutoDestroy(){
		yield return new WaitForSeconds (0.5f);
		Destroy (gameObject);
	}

	/// <summary>
	/// Does nothing if a catch happened within 0.2 s. Otherwise it gives a 5000 push, and 0.7 s
	/// later it either pushes again and destroys the plunger after another 0.7 s, or, if a catch
	/// came in between, starts BackupPull and pulls with 35000.
	/// </summary>
	IEnumerator QuickPull(){

		yield return new WaitForSeconds (0.2f);

		if (!bossCaught) {

			Vector3 directionVector = transform.position - AttachPoint.gameObject.transform.position;
			// Zeroing z keeps every pull in the XY plane.
			directionVector.z = 0;
			
			if (!bossCaught) {
				rigidbody.AddForce (Vector3.Normalize (directionVector) * 5000); 
			} else {
				rigidbody.AddForce (Vector3.Normalize (directionVector) * 35000); 
			}
			
			yield return new WaitForSeconds (0.7f);
			
			if (!bossCaught) {
				rigidbody.AddForce (Vector3.Normalize (directionVector) * 5000); 
				yield return new WaitForSeconds (0.7f);
				Destroy (gameObject);
			} else {
				StartCoroutine (BackupPull (directionVector));
				rigidbody.AddForce (Vector3.Normalize (directionVector) * 35000); 
			}
		}
	}

	IEnumerator AutoPull(){

		yield return new WaitForSeconds (PullWaitTime);

		pullFlag = true;

		Vector3 directionVector = transform.position - AttachPoint.gameObject.transform.position;
		directionVector.z = 0;

		// A caught head makes the pull seven times stronger, 35000 against 5000.
		if (!bossCaught) {
						rigidbody.AddForce (Vector3.Normalize (directionVector) * 5000); 
				} else {
						rigidbody.AddForce (Vector3.Normalize (directionVector) * 35000); 
				}

		yield return new WaitForSeconds (0.7f);

		if (!bossCaught) {
						rigidbody.AddForce (Vector3.Normalize (directionVector) * 5000); 
						yield return new WaitForSeconds (0.7f);
						Destroy (gameObject);
				} else {
						StartCoroutine(BackupPull(directionVector));
						rigidbody.AddForce (Vector3.Normalize (directionVector) * 35000); 
				}
	}

	/// <summary>
	/// Lets go one second after the strong pull even without a wall contact, then gives the plunger
	/// a last 5000 push.
	/// </summary>
	IEnumerator BackupPull(Vector3 directionVector){
		yield return new WaitForSeconds (1f);
		ReleaseBoss ();
		rigidbody.AddForce (Vector3.Normalize (directionVector) * 5000);
	}

}
