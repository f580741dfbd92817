using UnityEngine;
using System;
using System.Collections;

public class ArrowWeaponScript : WeaponScript {

	/// <summary>
	/// The COO l_ DOW n_ RAPI d_ CLIC k_ at the 3 different level.
	/// </summary>
	public float[] COOL_DOWN_RAPID_CLICK = new float[3]{0.4f, 0.3f, 0.2f};

	/// <summary>
	/// The COO l_ DOW n_ AUT o_ FIRE at the 3 different level.
	/// </summary>
	public float[] COOL_DOWN_AUTO_FIRE = new float[3]{0.45f, 0.4f, 0.35f};

	/// <summary>
	/// The AUT o_ FIR e_ WAIT to create the first tiny ball.
	/// </summary>
	public float AUTO_FIRE_WAIT = 0.2f;

	/// <summary>
	/// The can collide time. N/A
	/// </summary>
	public float canCollideTime;

	/// <summary>
	/// Whether to destroy after explosion.
	/// new rule for grabbing ball, based upon identify obstacle by tagging.
	/// </summary>
	public bool DESTROY_AFTER_EXPLOSION = true;

	/// <summary>
	/// The prefab P s_ wall. To create a different visual effecct if the wall gets into the wall.
	/// </summary>
	public GameObject PrefabPSWall;

	/// <summary>
	/// The auto aim when fire. If false, it will use the finger location as aim point.
	/// </summary>
	public bool autoAim = true;

	/// <summary>
	/// The will attach to boss.
	/// </summary>
	public bool willAttachToBoss = true;
	
	/// <summary>
	/// The will attach to wall.
	/// </summary>
	public bool willAttachToWall = true;
	
	/// <summary>
	/// The M i n_ FL y_( time ) T o_ STAB_( wall ) to make arrow does not go through wall.
	/// </summary>
	protected float MIN_FLY_TIME_TO_STAB_WALL = 0.02f;
	
	/// <summary>
	/// The destroy collider after stabbed to make sure there is no extra colider collision effect.
	/// For example, there can be two thumbnails for a augmented passed level.
	/// </summary>
	public bool destroyColliderAfterStabbed = true;
	
	/// <summary>
	/// If set to true, have to attack boss to remain this weapon. Otherwise, just anything will remain this weapon.
	/// </summary>
	public bool needToAttackBossToCreateRemain = true;

	/********************** New - Homing properties*************************/
	/// <summary>
	/// If the homing missile should use the homing Laser thing. This is deprecate. Dont use it.
	/// </summary>
	public bool homingEnabled = false;

	/// <summary>
	/// The homingForce of this homing missile.
	/// </summary>
	public float homingForce = 100f;
	
	/// <summary>
	/// The homingMaximumSpeed of this homing missile.
	/// </summary>
	public float homingMaximumSpeed = 2f;
	
	/// <summary>
	/// The homingRotateSpeed of this homing missile.
	/// </summary>
	public float homingRotateSpeed = 500f;
	/************************ New - Homing properties*************************/

	/// <summary>
	/// The time when this weapon initialized. N/A
	/// </summary>
	protected float weaponTimer;
	
	/// <summary>
	/// The has attached.
	/// </summary>
	protected bool hasAttached;
	
	/// <summary>
	/// The has stabbed boss.
	/// </summary>
	protected bool hasStabbedBoss;
	
	/// <summary>
	/// The first wall grabbed. To send grab damage.
	/// </summary>
	protected bool firstWallGrabbed;
	
	/// <summary>
	/// The first wall GO. To send grab damage.
	/// </summary>
	protected GameObject firstWallGO;
	
	/// <summary>
	/// The stab joint. N/A
	/// </summary>
	protected FixedJoint stabJoint;
	
	/// <summary>
	/// Reset this instance for editor default value. N/A
	/// </summary>
	protected override void Reset() {
		base.Reset();
		lastForever = false;
	}
	
	/// <summary>
	/// Raises the awake event. N/A
	/// </summary>
	protected override void Awake() {
		base.Awake();
	}
	
	/// <summary>
	/// Start this instance. N/A
	/// </summary>
	protected override void Start() {
		base.Start();
		StartCoroutine(DisableFirstWallGrabbingSoon());
	}

	/// <summary>
	/// Enables the first wall grabbing soon. To scrap the very first wall grabbed information.
	/// </summary>
	IEnumerator DisableFirstWallGrabbingSoon() {

		yield return new WaitForSeconds(0.01f);
		firstWallGrabbed = true;
	}
	
	/// <summary>
	/// Waits for the can collide time.
	/// </summary>
	/// <returns>The coroutine.</returns>
	IEnumerator EnableCollider() {
		yield return new WaitForSeconds(canCollideTime);

	}
	
	// Update is called once per frame
	protected override void Update () {
		base.Update();
		weaponTimer += Time.deltaTime;

		if(homingEnabled){

			float _force = homingForce * Time.deltaTime * gameObject.rigidbody.mass;
			gameObject.rigidbody.AddForce( (bossBody.transform.position - gameObject.transform.position).normalized * _force, ForceMode.Force );

			// apply rotation along current movement vector
			if (gameObject.rigidbody.velocity != Vector3.zero)
			{
				Quaternion rot = Quaternion.LookRotation(gameObject.rigidbody.velocity, new Vector3(0,0,-1));
				rot.x = 0;
				rot.y = 0;
				gameObject.transform.rotation = Quaternion.Slerp(gameObject.transform.rotation, rot, Time.deltaTime * homingRotateSpeed);
			}
			if (gameObject.rigidbody.velocity.sqrMagnitude > homingMaximumSpeed) {
				gameObject.rigidbody.velocity = gameObject.rigidbody.velocity.normalized * homingMaximumSpeed;
			}
		}
	}
	
	/// <summary>
	/// Launch the specified weapontype. For heavy gun
	/// </summary>
	/// <param name="weapontype">Only launch this kind of weapon.</param>
	public override void InitialLaunch(Vector3 aimPosition, float force){
		Vector3 weaponVelocity = Vector3.zero;

		GameObject gameObject = this.gameObject;
		
		//Adding the impact force to the bullet and aim toward the selected target     
		if (autoAim || aimPosition == Vector3.zero) {
			//only if being done by finger, is considered as autoLayer
			gameObject.layer = 11;
			Vector3 destination = (bossHead.transform.position - bossBody.transform.position) * UnityEngine.Random.value + bossBody.transform.position;     
			weaponVelocity = destination - gameObject.transform.position;
		} else {
			weaponVelocity = aimPosition - gameObject.transform.position;
		}
		gameObject.rigidbody.AddForce(weaponVelocity.normalized * initialForce * gameObject.rigidbody.mass);

		//This make the weapon being aligned to the right angle, only for practice arrow.
		Quaternion rotation = Quaternion.LookRotation(weaponVelocity, new Vector3(0,0,-1));
		rotation.x = 0;
		rotation.y = 0;
		gameObject.transform.rotation = rotation;

		GHUtility.PlaySound(creationSounds, transform.position);
	}
	
	/// <summary>
	/// Raises the collision enter event. To do the collision effect.
	/// </summary>
	protected override void OnCollisionEnter(Collision iCollision)  {
		
		if (iCollision.gameObject.tag == "Launcher") {
			return;
		}
		
		bool _meaningfulCollision = false;

		if (!hasAttached) {

			bool _stabAttached = false;
			Vector3 attachPosition = transform.position;
			
			// Damage on body parts
			if (iCollision.gameObject.tag == "BodyPart") {
				attachPosition = (transform.position + iCollision.transform.position) / 2;
				
				hasStabbedBoss = true;
				SendBossDamage(iCollision);

				if (willAttachToBoss) {			
					_stabAttached = true;
					transform.parent = iCollision.transform;
				}
				GHUtility.PlaySound(collideBossSounds, transform.position);
				DoExplosion(explosionRadius, explosionForce, explosionUpwardMult, attachPosition, iCollision.gameObject);

			}
			else if (iCollision.gameObject.tag == "Wall") {
			
				if (!firstWallGrabbed) {
					firstWallGO = iCollision.gameObject;
					firstWallGrabbed = true;
					
					_meaningfulCollision = true;
				}
				
				if (firstWallGrabbed && firstWallGO == iCollision.gameObject) {
					_meaningfulCollision = true;					
				}

				if (!_meaningfulCollision) {
			
					if (willAttachToWall) {
						_stabAttached = true;
						transform.parent = iCollision.transform;
						prefabExplosion = PrefabPSWall;
					}
					GHUtility.PlaySound(collideWallSounds, transform.position);

					DoExplosion(explosionRadius, explosionForce, explosionUpwardMult, attachPosition);
				}
			}
			else {
				if (willAttachToWall) {
					_stabAttached = true;
					transform.parent = iCollision.transform;
					prefabExplosion = PrefabPSWall;
				}
				GHUtility.PlaySound(collideWallSounds, transform.position);
				DoExplosion(explosionRadius, explosionForce, explosionUpwardMult, attachPosition);
				
				MonoBehaviour.print("explode at other object:" + iCollision.gameObject.name);
			}
			if (!_meaningfulCollision) {
				if (_stabAttached) {
					Destroy(rigidbody);
				}
			}
		}
		if (!_meaningfulCollision) {
			//can only hit target wall or boss parts once
				hasAttached = true;
				if (destroyColliderAfterStabbed) {
					StartCoroutine(MakeWeaponLight());
				}
	
				if (willDetonateOtherObjects) {
					DetonateObject(iCollision.gameObject);
				}
				if (DESTROY_AFTER_EXPLOSION) {
					DestroyWeapon();
				}
		}
	}
	
	/// <summary>
	/// Adding the wall remainder.
	/// </summary>
	/// <param name="iPosition">The position to add a new wall remainder.</param>
	protected override void AddWallRemains(Vector3 iPosition) {
		if (needToAttackBossToCreateRemain && hasStabbedBoss == false) {
			
		} else {
			base.AddWallRemains(iPosition);
		}
	}
	
	/// <summary>
	/// Destroys the collider shortly after.
	/// </summary>
	/// <returns>The weapon light.</returns>
	protected IEnumerator MakeWeaponLight() {
		yield return new WaitForSeconds(0.1f);
		Destroy(gameObject.collider);
	}
}
