using UnityEngine;
using System.Collections;

public class BatWeaponScript : WeaponScript {
	// cache Vector3s for performance
	protected Transform bossBodyTransform;
	protected Transform bossHeadTransform;
	
	/// <summary>
	/// The weapon's time after initialized.
	/// </summary>
	protected float weaponTimer;
	
	/// <summary>
	/// Automatically aim at boss body and boss head. If false, will use finger location as aim point? Not sure.
	/// </summary>
	public bool autoAim = true;

  // This bat can home in on its target
	public bool homingEnabled = true;
	public float homingForce = 100f;
	public float homingMaximumSpeed = 40f;
  public float homingRotateSpeed = 500f;

  public float doHomingWait = 1f;

  // How many times does this hit the boss
  public int hitTimes = 3;

	/// <summary>
	/// Reset this instance. Dont know
	/// </summary>
	protected override void Reset() {
		base.Reset();
		lastForever = false;
	}
	
	/// <summary>
	/// Raises the awake event.
	/// </summary>
	protected override void Awake() {
		base.Awake();
		bossBodyTransform = bossBody.transform;
		bossHeadTransform = bossHead.transform;
	}
	
	/// <summary>
	/// Start for this, so far empty.
	/// </summary>
	protected override void Start() {
		base.Start();
	}

	// Update is called once per frame
	protected override void Update () {
		weaponTimer += Time.deltaTime;
		
    if(homingEnabled && rigidbody != null){
			// using AddForce rather than AddRelativeForce to the rocket always turns towards the boss, rather than forward
			
			float _force = homingForce * Time.deltaTime * gameObject.rigidbody.mass;
			Vector3 _dir = GameController.instance.currentBossRef.body.transform.position - transform.position;
      
      rigidbody.AddForce( _dir * _dir.sqrMagnitude * _force, ForceMode.Force );
	
			if (rigidbody.velocity.magnitude > homingMaximumSpeed) {
				rigidbody.velocity = rigidbody.velocity.normalized * homingMaximumSpeed;
			}
		}

    // Spin the bat
    Vector3 _rotation = gameObject.transform.rotation.eulerAngles;
		_rotation.z -= Time.deltaTime * 400f;
		gameObject.transform.eulerAngles = _rotation;
	}
	
	/// <summary>
	/// The main functioning state after launch, activated by pressing PoweredPS prefab (child of launcher not launcher itself), which 
	/// can fire in slow motion or real-time.
	/// </summary>
	public override void InitialLaunch(Vector3 aimPosition, float force){
		Vector3 weaponVelocity = Vector3.zero;
		
		GameObject gameObject = this.gameObject;
		
		//Adding the impact force to the bullet and aim toward the selected target     
		if (autoAim || aimPosition == Vector3.zero) {
			Vector3 destination = (bossHeadTransform.position - bossBodyTransform.position) * UnityEngine.Random.value + bossBodyTransform.position;     
			weaponVelocity = destination - gameObject.transform.position;
		} else {
			weaponVelocity = aimPosition - gameObject.transform.position;
		}
		gameObject.rigidbody.AddForce(weaponVelocity.normalized * initialForce * gameObject.rigidbody.mass);
		
		Quaternion rotation = Quaternion.LookRotation(weaponVelocity, new Vector3(0,0,-1));
		rotation.x = 0;
		rotation.y = 0;
		gameObject.transform.rotation = rotation;
		
		GHUtility.PlaySound(creationSounds, transform.position);
	}
	
	/// <summary>
	/// Raises the collision enter event.
	/// </summary>
	protected override void OnCollisionEnter(Collision collision){
		if (collision.gameObject.tag == "BodyPart") {
			DoExplosion(explosionRadius, explosionForce, explosionUpwardMult, gameObject.transform.position);
			SendBossDamage(collision);

			GHUtility.PlaySound(collideBossSounds, transform.position);

      // Disable homing and collisions on the bat
			homingEnabled = false;
			collider.enabled = false;
      
      // The bat will start homing again after a certain time
      StartCoroutine( doHomingAgain() );

      // Keep track of how many times the bat hits the boss
      hitTimes--;

      if( hitTimes <= 0 ){
				StartCoroutine( DestorySoonAction() );
			}
		}
	}

  private IEnumerator doHomingAgain(){
    yield return new WaitForSeconds( doHomingWait );

    homingEnabled = true;
    collider.enabled = true;
  }

  private IEnumerator DestorySoonAction() {
    yield return new WaitForSeconds(1f);

		Destroy(gameObject);
	}
}
