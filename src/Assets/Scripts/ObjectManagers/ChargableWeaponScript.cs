/*
 * A projectile that circles a point while charging, then flies at the boss and explodes when it
 * hits something. While _ischarging is set, Update moves it a fixed angle step each frame along a
 * circle of radius _radius around _rotationpoint. LaunchFireBall waits a random time, then calls
 * InitialLaunch. InitialLaunch stops the orbit and starts HoverMissile, which pushes the rigidbody
 * toward the aim point or toward a random point on the boss. If homingEnabled is set, Update then
 * keeps steering toward the boss body. A hit on a body part counts only once charging has stopped.
 */
using UnityEngine;
using System.Collections;

public class ChargableWeaponScript : WeaponScript
{

	public bool DESTROY_AFTER_EXPLOSION = true;
	public float canCollideTime = 0;
	public bool autoAim = true;
	public float homingForce = 100;
	public float homingMaximumSpeed = 2;
	public float homingRotateSpeed = 500;

	public float[] COOL_DOWN_RAPID_CLICK = new float[3] {0.4f, 0.3f, 0.2f };
	public int[] countPerLevel = new int[] {3, 4, 5};
	public float[] chargedDamage = new float[] {1, 1, 1};

	public float[] chargeTimeToNextLevel = new float[] { .45f, .45f, .45f};
	public GameObject PrefabPSWall;
	public float[] chargeTime = new float[]{1.0f, 1.0f, 1.0f};
	public float[] waitTime = new float[]{.5f, 2.0f};
	public GameObject[] chargedExplosion = new GameObject[3];
	public GameObject[] chargedPrefab =	new GameObject[3];	
	public GameObject[] chargingPrefab = new GameObject[3];

	public float rotationSpeed = 10.0f;
	public int chargeLevel;
	protected float weaponTimer;
	
	protected bool isReleased;
	protected Transform goTransform;
	protected Vector3 _rotationpoint;
	protected bool _ischarging = true;
	protected bool _islaunched =false;
	protected bool _charged = false;
	protected float _angle;
	protected float _firstangle;
	protected bool _first=true;

	public bool homingEnabled;

	/// <summary>
	/// Indexed by currentLevel. Each entry is 360 divided by the matching countPerLevel entry
	/// (360/3 = 120, 360/4 = 90, 360/5 = 72). It sets how far apart, in degrees, the starting
	/// angles are for each chargeLevel.
	/// </summary>
	private float[] initialAngle = new float[] { 120.0f, 90.0f, 72.0f }; 

	protected float _minchargetime = 0.15f;
	protected float _radius = 0.6f;
	
	public bool isCharging
	{
		get
		{
			return _ischarging;
		}
		
		set
		{
			_ischarging = value;
		}
	}
	
	public bool isLaunched
	{
		get
		{
			return _islaunched;
		}
		
		set
		{
			_islaunched = value;
		}
	}
	
	public Vector3 rotationPoint
	{
		get
		{
			return _rotationpoint;
		}
		
		set
		{
			_rotationpoint = value;
		}
	}
	
	public float minChargeTime
	{
		get
		{
			return _minchargetime;
		}
	}

	public float Angle
	{
		get
		{
			return _angle;
		}
	}
	
	public float firstAngle
	{
		get
		{
			return _firstangle;
		}
		set{
			_firstangle = value;
		}
	}

	protected override void Reset ()
	{
		base.Reset ();
		lastForever = false;
	}
	
	protected override void Awake()
	{
		base.Awake();
	}

	protected override void Start()
	{
		base.Start();
		goTransform=gameObject.transform;
		_rotationpoint = goTransform.position;
	}

	IEnumerator EnableCollider()
	{
		yield return new WaitForSeconds(this.canCollideTime);
	}

	protected override void Update()
	{
		base.Update();

		weaponTimer += Time.deltaTime;

		// Runs once, and only when chargeLevel is above zero. For example, at level 1 with
		// chargeLevel 2, the start angle is _firstangle - 180. With chargeLevel 0, _angle stays at
		// 0 rather than taking _firstangle.
		if(_first == true && chargeLevel > 0)
		{
			_first = false;
			_angle = _firstangle - initialAngle[currentLevel]*chargeLevel;
		}

		if(_ischarging)
		{
			// Converts degrees to radians and places the object on the circle. For example, _angle
			// 90 gives x = rotation point x and y = rotation point y + 0.6.
			float x1 = _radius*Mathf.Cos(_angle * Mathf.PI/180)+_rotationpoint.x;
			float y1 = _radius*Mathf.Sin(_angle * Mathf.PI/180)+_rotationpoint.y;

			// The step is per frame, not scaled by Time.deltaTime.
			_angle-=rotationSpeed;

			goTransform.position = new Vector3(x1,y1,-.48f);

			// After each step, an angle that has passed -360 is wrapped back by 360.
			if(_angle < -360)
				_angle+=360;

			// Once any charging frame has run, body-part hits use chargedDamage instead of damage.
			_charged = true;
		}

		if(homingEnabled)
		{
			// Multiplying by mass makes the pull give the same acceleration whatever the mass.
			float homingForceTimeMass = homingForce*Time.deltaTime*gameObject.rigidbody.mass;
			gameObject.rigidbody.AddForce((bossBody.transform.position - gameObject.transform.position).normalized * homingForceTimeMass, ForceMode.Force);
			if(gameObject.rigidbody.velocity != Vector3.zero)
			{
				// Looks along the velocity with -Z as up. The x and y parts are then zeroed so the
				// object only turns within the XY plane.
				Quaternion newRotation = Quaternion.LookRotation(gameObject.rigidbody.velocity, new Vector3(0, 0, -1));
				newRotation.x = 0f;
				newRotation.y = 0f;
				gameObject.transform.rotation = Quaternion.Slerp(gameObject.transform.rotation, newRotation, Time.deltaTime * homingRotateSpeed);
			}

			// The test uses the squared speed against homingMaximumSpeed. The velocity is then
			// rescaled so its length equals homingMaximumSpeed.
			if(gameObject.rigidbody.velocity.sqrMagnitude > homingMaximumSpeed)
			{
				gameObject.rigidbody.velocity = gameObject.rigidbody.velocity.normalized * homingMaximumSpeed;
				
			}
		}

	}
	
	//the force is no longer used...
	public override void InitialLaunch(Vector3 aimPosition, float force)
	{
		// Setting _ischarging false stops the orbit in Update and lets body-part collisions deal
		// damage.
		float tempTimer = timeToDestroy - 2;
		StartCoroutine(HoverMissile(tempTimer, aimPosition, force));
		_ischarging = false;

		
	}
	protected IEnumerator HoverMissile(float iDuration, Vector3 aimPosition, float force)
	{
		Vector3 initialTargetPosition = Vector3.zero;
		GameObject forceDrivingObject = gameObject;
		yield return new WaitForSeconds(0);// this magical line of code is needed so that the launcher creates the missile before the userdrag method is run...
		// Random.value lies in [0,1], so the target is a random point on the segment from the boss
		// body to the boss head.
		if(autoAim || aimPosition == Vector3.zero)
		{
			gameObject.layer = 11;//hit all layers
			Vector3 randomBossPosition = (bossHead.transform.position - bossBody.transform.position) * Random.value + bossBody.transform.position;
			initialTargetPosition = randomBossPosition - forceDrivingObject.transform.position;
			
		}
		else
		{
			initialTargetPosition = aimPosition - forceDrivingObject.transform.position;
		}
		// initialForce comes from the base class and is scaled by mass, the same as the homing
		// pull.
		forceDrivingObject.rigidbody.AddForce(initialTargetPosition.normalized * initialForce * forceDrivingObject.rigidbody.mass);

		Quaternion rotation = Quaternion.LookRotation (initialTargetPosition , new Vector3(0,0,-1));
		rotation.x = 0f;
		rotation.y = 0f;
		forceDrivingObject.transform.rotation = (rotation);
		//rotate the spears force to the direction of travel
		
		GHUtility.PlaySound(creationSounds, transform.position);
		
	}

	protected override void OnCollisionEnter (Collision collision)
	{
		// A Launcher contact returns early, so the weapon is neither damaged nor destroyed by it.
		if (collision.gameObject.tag == "Launcher") {
			return;	
		}

		Vector3 forcePosition = transform.position;
		// Check to see if the collision is with a Wall, Make them tags!
		if (collision.gameObject.tag == "BodyPart" && !_ischarging) {
			// The explosion is centred midway between the weapon and the part it hit.
			forcePosition = (transform.position + collision.transform.position) / 2;
			float collisionDamage = damage[currentLevel];
			if (_charged) {
				collisionDamage = chargedDamage[currentLevel];
			}
			SendBossDamage(collision.collider, collisionDamage);
			// Play a sound
			GHUtility.PlaySound(collideBossSounds, transform.position);
			DoExplosion(explosionRadius, explosionForce, explosionUpwardMult, forcePosition, collision.gameObject);
		} else if (collision.gameObject.tag == "Wall"){
			GHUtility.PlaySound(collideWallSounds, transform.position);
			DoExplosion(explosionRadius, explosionForce, explosionUpwardMult, forcePosition);
			print ("explode at wall:" +collision.gameObject.name);
		}

		// Detonation runs for any contact that is not a Launcher, whatever its tag.
		if(willDetonateOtherObjects)
		{
			DetonateObject(collision.gameObject);
		}

		if(DESTROY_AFTER_EXPLOSION)
		{
			DestroyWeapon();
		}
	}
	
	protected IEnumerator MakeWeaponLight()
	{
		yield return new WaitForSeconds(0.1f);
		Destroy (gameObject.collider);
	}

	public void LaunchFireBall()
	{
		// The guard keeps repeated calls from starting more than one launch coroutine.
		if(!_islaunched)
		{
			StartCoroutine(LaunchFireBallHelper());

		}
		_islaunched = true;
	}

	protected IEnumerator LaunchFireBallHelper()
	{
		this.gameObject.layer = 21;

		// With the default waitTime, the delay is between 0.5 and 2 seconds.
		yield return new WaitForSeconds(Random.Range(waitTime[0], waitTime[1]));
		
			
		this.InitialLaunch(
			GameController.instance.currentBossRef.body.transform.position,
			10000);

		_ischarging = false;
		
		
	}

	protected void SendBossDamage(Collider collision, float damagetodo)
	{
		BodyPart bodyPart = collision.gameObject.GetComponent<BodyPart>();
		// The message is created and not kept. It carries the coins for the current level and the
		// critical multiplier.
		new MessageAttackBoss(bodyPart, damagetodo, weaponType, woundType, coinsPerHit[currentLevel], criticalMultiplier);
	}

}
