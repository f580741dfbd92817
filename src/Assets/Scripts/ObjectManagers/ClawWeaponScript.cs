/*
 * Runs a claw weapon driven by touch instead of throwing. WeaponAction starts slashing when a
 * touch begins, eases the claw toward the touch plus an offset while the finger moves or rests,
 * and stops on release. While slashing, Update spawns a claw swipe with a sound each time the
 * level-based animation cooldown runs out. Trigger contacts launch rigidbodies upward. Boss parts
 * also take damage and may explode, while other objects get a projectile fired at them. The
 * cooldown arrays are indexed by currentLevel.
 */
using UnityEngine;

public class ClawWeaponScript : WeaponScript
{
	public GameObject ClawPrefab;
	public int maximumExplosionTimes = -1; // -1 for infinite
	/// <summary>
	/// Minimum seconds between trigger hits, indexed by currentLevel.
	/// </summary>
	public float[] explosionCoolDown = new float[] {0.2f, 0.15f, 0.1f};
	public float velocityToExplode = 0;
	public float launchSpeed = 10.0f;
	public bool showBrightLight = false;

	/// <summary>
	/// Added to the touch's world position so the claw sits away from the finger.
	/// </summary>
	public Vector2 dragOffset = new Vector2(0,0); // indicates how high the claw should be compared with the touch position
	protected Vector3 startSlashPosition;
	protected Vector3 lastDeltaPosition;
	public bool canOnlySlashBoss = false;
	protected ForegroundController		foregroundController;
	/// <summary>
	/// Seconds between spawned claw swipes, indexed by currentLevel.
	/// </summary>
	public float[] animationCoolDown = new float[] {.6f, .45f, .3f};
	protected float explosionCoolDownTimer = 0;
	public float animationCoolDownTimer = 0;
	protected int explosionCount = 0;
	protected bool isSlashing = false;
	private float swingVolume = .3f;

	public AudioClip[] allSwingSounds;


	public GameObject BulletPrefab;

	
	protected override void Reset ()
	{
		base.Reset ();
		// Sets lastForever on reset.
		lastForever = true;

	}
	
	protected override void Awake()
	{
		base.Awake ();
	}

	
	protected override void Start ()
	{


		base.Start ();
		foregroundController = GameObject.Find("Controllers/PlaySceneController").GetComponent<ForegroundController>();		

		GHUtility.PlaySound(creationSounds, Vector3.zero);
	}
	
	protected override void Update()
	{

		// Both cooldowns run only while slashing, so they stay frozen between touches.
		if(isSlashing)
		{
			if(explosionCoolDownTimer >=0)
				explosionCoolDownTimer -= Time.deltaTime;
			
			// From its starting value of 0 the timer goes negative on the first slashing frame, so
			// the first swipe appears on the second frame.
			if(animationCoolDownTimer >=0)
				animationCoolDownTimer -= Time.deltaTime;
			else
			{
				animationCoolDownTimer = animationCoolDown[this.currentLevel];
				Object.Instantiate(ClawPrefab, this.transform.position, Quaternion.identity);
				//play claw swipe sound. reused code
				if(Random.value <0.5f)
				{
					// Picks one of two knife sounds at equal odds, at the reduced swing volume.
					GHUtility.PlaySound(Sound.soundKnifeCreation1, 
					                          transform.position, 
					                          this.swingVolume);
 					
				}
				else
				{
					
					GHUtility.PlaySound(Sound.soundKnifeCreation2, 
					                          transform.position, 
					                          this.swingVolume);
 					
				}
			}
		}
	}
	
	//the force is no longer used...
	public override void InitialLaunch(Vector3 aimPosition, float force)
	{
		
	}
	
	/// <summary>
	/// Fires a projectile from the claw's xy position at a depth of -0.48 toward the aim point,
	/// passing on willDetonateOtherObjects.
	/// </summary>
	private void HitObject(Vector3 iAimPosition)
	{
		
		GameObject projectile = Instantiate(this.BulletPrefab, this.transform.position, Quaternion.identity) as GameObject;
		WeaponScript projectileScript = projectile.GetComponent<WeaponScript>();
		projectileScript.willDetonateOtherObjects = this.willDetonateOtherObjects;
		projectile.transform.position = new Vector3(
			this.transform.position.x,
			this.transform.position.y,
			-.48f); 
		projectileScript.InitialLaunch(iAimPosition, 800);
	}
	protected virtual void OnTriggerEnter (Collider collider)
	{
		// Contacts without a rigidbody are ignored, since the launch below needs a velocity.
		if(collider.rigidbody == null) return;
		if (isSlashing)
		{
			if (explosionCount < maximumExplosionTimes || maximumExplosionTimes == -1)
			{
				if (explosionCoolDownTimer <= 0)
				{
					GameObject bossPart = collider.gameObject;
					explosionCoolDownTimer = explosionCoolDown[this.currentLevel];
					Vector3 launchForce = collider.rigidbody.velocity;
					// Upward speed is at least launchSpeed: with launchSpeed 10, a y velocity of
					// -3 becomes 10 and a y velocity of 12 becomes 22.
					if (launchForce.y <= this.launchSpeed)
					{
						launchForce.y = this.launchSpeed;
					}
					else
					{
						launchForce.y += this.launchSpeed;
					}
					// Kinematic bodies are never given a velocity.
					if (launchForce.y != 0 && bossPart.rigidbody != null && !bossPart.rigidbody.isKinematic)
						bossPart.rigidbody.velocity = launchForce;
					if(bossPart.tag == "BodyPart")
					{
						GHUtility.PlaySound(collideBossSounds, transform.position);
						SendBossDamage(collider);
						// Hitting the body directly doubles its launch. A hit on any other part
						// sends the whole body at the same velocity so that the boss moves as one.
						if (bossPart.name == "body")
						{
							if (!bossPart.rigidbody.isKinematic)
								bossPart.rigidbody.velocity = launchForce * 2; // make the body follow
						}
						else
						{
							GameObject body = GameController.instance.currentBossRef.body.gameObject;
							if (!body.rigidbody.isKinematic)
								body.rigidbody.velocity = launchForce;
						}
						if(GetCurrentExplosionPrefab() != null)
						{
							DoExplosion(explosionRadius, explosionForce, explosionUpwardMult, collider.transform.position);
						}
						if(this.showBrightLight)
						{
							// Shows a short bright flash through the foreground controller.
							foregroundController.ShowBrightLight(1, 0.001f, 0.05f, 0.001f);
						}
					}
					else
					{
						// Anything that is not a boss part gets a projectile aimed at it.
						HitObject(collider.transform.position);
						GHUtility.PlaySound(collideWallSounds, transform.position);
					}

				}
				
			}
		}
		collider.enabled= false;
		collider.enabled = true;
	}

	public virtual void WeaponAction(Vector3 iTouchEndedPosition, TouchType iTouchType)
	{
		if(iTouchType == TouchType.OnBegan)
		{
			this.isSlashing = true;
		}
		else if(iTouchType == TouchType.OnMoved || iTouchType == TouchType.OnStationary)
		{
			Vector3 localTouchPosition = iTouchEndedPosition;
			Vector3 worldTouchPosition = GameController.instance.ghTool.GetWorldPos(localTouchPosition);
			worldTouchPosition.x += dragOffset.x;
			worldTouchPosition.y += dragOffset.y;
			worldTouchPosition.z = -0.54f;	// everything else is at -.48  with bosshead at - .4, so this z position is to ensure that the claws can slash the bossHead and cannot hit anyother objects other than the boss
			// Moves half the remaining distance each call, which smooths the claw's path.
			gameObject.transform.position = Vector3.Lerp(gameObject.transform.position, worldTouchPosition, .5f);
		}
		else if(iTouchType == TouchType.OnEnded)
		{	
			print ("touch ended");
			this.isSlashing = false;
		}
	}

	/// <summary>
	/// A drag ending on a menu button also ends the slash.
	/// </summary>
	public override void DragEndedOnMenuButton()
	{
		this.isSlashing = false;
	}
}
