/*
 * A drag-controlled slash weapon that follows the finger and strikes whatever trigger it passes
 * through while a slash is active. WeaponAction moves it on touch begin and move. It switches
 * slashing on once the finger has travelled far enough from its start point, and parks the weapon
 * far away on release. OnTriggerEnter then launches struck objects upward and damages the boss,
 * gated by a cooldown and an optional explosion cap. Update counts down that cooldown and samples
 * squared movement into currentVelocity every VELOCITY_DELTA seconds.
 */
using UnityEngine;

public class SlashWeaponScript : WeaponScript {

	/// <summary>
	/// A value of -1 means explosions are not capped.
	/// </summary>
	public int maximumExplosionTimes = -1;
	public float explosionCoolDown = 0.3f;
	public float launchSpeed = 10;
	public bool canOnlySlashBoss = true;
	public Vector2 dragOffset = new Vector2(0,0);
	public float velocityToExplode;
	
	protected float MIN_SLASH_VELOCITY = 0.15f;
	/// <summary>
	/// Compared against a squared distance in touch coordinates, so the finger must move more than
	/// about 1.73 units before slashing starts.
	/// </summary>
	protected float MIN_SLASH_DISTANCE = 3;
	protected Vector3 startSlashPosition;
	protected Vector3 lastDeltaPosition;
	protected float VELOCITY_DELTA = 0.05f;
	public bool showBrightLight = false;
	protected ForegroundController foregroundController;
	protected float explosionCoolDownTimer;
	protected int explosionCount;
	protected bool isSlashing;

	
	protected ParticleEmitter fireworkPS;
	protected ParticleSystem slashingPS;
	
	protected float currentVelocity;
	protected float velocityTimer;
	
	
	protected override void Reset () {
		base.Reset();
		lastForever = true;
	}
	
	protected override void Awake () {
		base.Awake();
		
		slashingPS = gameObject.GetComponent<ParticleSystem>();
	}
	
	// Use this for initialization
	protected override void Start () {
		base.Start();
		// Looked up by path once. Start fails if that object or its ForegroundController is
		// absent.
		foregroundController = GameObject.Find("Controllers/PlaySceneController").GetComponent<ForegroundController>();
		GHUtility.PlaySound(creationSounds, Vector3.zero);
	}
	
	// Update is called once per frame
	protected override void Update () {
		if(explosionCoolDownTimer >= 0) {
			explosionCoolDownTimer -= Time.deltaTime;
		}
		
		// currentVelocity holds the squared distance moved over about 0.05 s and is not divided by
		// time. For example, moving 0.3 units in that window gives 0.09.
		if(velocityTimer <= 0) {
			float v = (gameObject.transform.position - lastDeltaPosition).sqrMagnitude;
			currentVelocity = v;
			lastDeltaPosition = gameObject.transform.position;
			
			velocityTimer = VELOCITY_DELTA;
		} else {
			velocityTimer -= Time.deltaTime;
		}
	}
	
	protected virtual void OnTriggerEnter(Collider icollider) {
		
		if(isSlashing) {
			// Acts only while slashing, under the cap, and after the cooldown. The cooldown
			// restarts for any trigger that passes these checks, even one that is not a valid
			// target.
			if(explosionCount < maximumExplosionTimes || maximumExplosionTimes == -1) {
				if(explosionCoolDownTimer <= 0) {
					GameObject parent = icollider.gameObject;
					explosionCoolDownTimer = explosionCoolDown;
					if(parent.tag == "BodyPart" || !canOnlySlashBoss) {
						Vector3 v = icollider.rigidbody.velocity;
						// If the object rises at or below launchSpeed, its vertical speed becomes
						// exactly launchSpeed; otherwise launchSpeed is added. With launchSpeed
						// 10, vy 3 becomes 10 and vy 12 becomes 22. Kinematic bodies are left
						// alone.
						if(v.y <= launchSpeed) {
							v.y = launchSpeed;
						} else {
							v.y += launchSpeed;
						}
						if(!parent.rigidbody.isKinematic) {
							parent.rigidbody.velocity = v;
						}
						
						// explosion effect particle
						if(GetCurrentExplosionPrefab() != null) {
							DoExplosion(explosionRadius, explosionForce, explosionUpwardMult, gameObject.transform.position);
						}
						
						if(parent.tag == "BodyPart") {
							GHUtility.PlaySound(collideBossSounds, transform.position);
							SendBossDamage(icollider);
							// A hit on the body doubles that velocity. A hit on any other boss
							// part pushes the whole boss body with the single velocity instead.
							if(parent.name == "body") {
								if(!parent.rigidbody.isKinematic) {
									parent.rigidbody.velocity = v*2;
								}
							} else {
								GameObject go = GameController.instance.currentBossRef.body.gameObject;
								if(!go.rigidbody.isKinematic) {
									go.rigidbody.velocity = v;
								}
							}
							if(showBrightLight) {
								foregroundController.ShowBrightLight(0.8f, 0.001f, 0.01f, 0.001f);
							}
						}
					}
				}
			}
		}
		
		// Reset Collider
		icollider.enabled = false;
		// This toggle runs on every trigger entry, including entries ignored by the checks above.
		icollider.enabled = true;
	}
	
	public override void InitialLaunch(Vector3 aimPosition, float force) {
		
		// The fireworks emitter is optional; fireworkPS stays null when no child has that name.
		Transform t = gameObject.transform.FindChild("RedDaggerFireworks");
		if(t != null) {
			fireworkPS = t.GetComponent<ParticleEmitter>();
		}
	}
  
	
	public virtual void WeaponAction(Vector3 iTouchEndedPosition, TouchType iTouchType) {
		Vector3 tp = iTouchEndedPosition;
		
		if(iTouchType == TouchType.OnBegan) {
			startSlashPosition = tp; 
			lastDeltaPosition = tp;
			
			Vector3 worldPos = GameController.instance.ghTool.GetWorldPos(tp);
			worldPos.x += dragOffset.x;
			worldPos.y += dragOffset.y;
			worldPos.z = -0.54f;
			if(slashingPS != null) {
				// Emission is turned off before the jump to the touch point, so the teleport
				// leaves no trail; OnMoved turns it back on once slashing.
				slashingPS.enableEmission = false;
			}
			gameObject.transform.position = worldPos;
			lastDeltaPosition = worldPos;
			GHUtility.PlaySound(creationSounds, worldPos);
			if(fireworkPS != null) {
				fireworkPS.renderer.enabled = true;
			}
		} else if (iTouchType == TouchType.OnMoved) {
			if(slashingPS != null && !slashingPS.isPlaying) {
				slashingPS.Play();
			}
			if(isSlashing) {
				if(slashingPS != null) {
					slashingPS.enableEmission = true;
				}
				if(fireworkPS != null) {
					fireworkPS.renderer.enabled = true;
				}
			}
			if(!isSlashing) {
				float sq = (tp - startSlashPosition).sqrMagnitude;
				if(sq > MIN_SLASH_DISTANCE) {
					isSlashing = true;
				}
			}
			Vector3 worldPos = GameController.instance.ghTool.GetWorldPos(tp);
			
			worldPos.x += dragOffset.x;
			worldPos.y += dragOffset.y;
			worldPos.z = -0.54f;
			// Each move event halves the gap to the finger instead of snapping to it, which
			// smooths the motion.
			gameObject.transform.position = Vector3.Lerp(gameObject.transform.position, worldPos, 0.5f);
		} else if (iTouchType == TouchType.OnStationary) {
			isSlashing = false;
			if(fireworkPS != null) {
				fireworkPS.renderer.enabled = true;
			}
		} else if (iTouchType == TouchType.OnEnded) {
			isSlashing = false;
			lastDeltaPosition = Vector3.zero;
			// On release the weapon is parked out of view at 9999 rather than destroyed, ready for
			// the next OnBegan.
			gameObject.transform.position = new Vector3(9999, 9999, 9999);
		}
	}
	
	/// <summary>
	/// Releasing a drag over a menu button does the same park and reset, but only when a slash was
	/// in progress.
	/// </summary>
	public override void DragEndedOnMenuButton() {
		if(isSlashing) {
			isSlashing = false;
			lastDeltaPosition = Vector3.zero;
			gameObject.transform.position = new Vector3(9999, 9999, 9999);
		}
	}
}
