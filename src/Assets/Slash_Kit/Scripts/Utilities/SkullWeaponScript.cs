/*
 * A skull weapon that hops toward the boss head at a fixed interval, snaps its jaws open and shut
 * in a loop, and damages the boss on contact. Start begins the biting coroutine and turns the
 * sprite to face the head. Update applies jump forces every jumpTime seconds and turns the sprite
 * again. Hitting a boss body part deals damage and can spray teeth and an explosion. On the head
 * there is a small chance the skull latches on for good. Once hasBitten is set, both Update and
 * later collision handling return at once.
 */
using UnityEngine;
using System.Collections;

public class SkullWeaponScript : FruitWeaponScript {
	
	private double updateTime = 0.02;
	public GameObject toothPrefab;
	private double timestamp;
  	public float jumpTime = 1.0f;
	/// <summary>
	/// Stays false until the first boss hit, so the water particle burst only plays on jumps made
	/// after the skull has struck the boss.
	/// </summary>
	private bool canDoJumpPS = false;
	public int jumpFource = 800;
	public int jumpForwardForce = 800;
 	public int jumpMultitude = 5;
 	public int jumpShock = 1;
	/// <summary>
	/// True while the sprite is mirrored to face right, toward a head on its right. Both
	/// AdjustDirection and the jump direction in Update read it.
	/// </summary>
	private bool directionflag = false;
	public GameObject JumpPoint;
	private double Jumptimestamp;
	public GameObject WaterSprite;
	private bool animateBiting = true;
	public tk2dSprite topSkull;
	public tk2dSprite bottomSkull;
	private bool hasBitten = false;
	private float MOUTH_MAX_ANGLE = 20;
	private float BOTTOM_MOUTH_MAX_ANGLE = 5;
	private float ROTATE_DUR = 0.1f;
	private bool isOpening = false;
	private float MOUTH_MAX_ANGLE_OFFSET = 0;
	

	
	// Use this for initialization
	protected override void Awake() {
		base.Awake();
        Jumptimestamp = Time.time;
        // Emission stays off until JumpPS turns it on for the length of one jump.
        WaterSprite.GetComponent<ParticleEmitter>().emit = false;
	}
	
	// Use this for initialization
	protected override void Start() {
		
		base.Start();
		StartCoroutine(StartBiting());
		AdjustDirection();
	}
	
	/// <summary>
	/// Swaps the jaws every ROTATE_DUR seconds. Opening turns the top jaw to +20 and the bottom to
	/// -5 degrees, and closing flips both signs. The wait equals the tween duration, so each tween
	/// ends before the next starts. The loop stops once animateBiting is cleared by a head bite.
	/// </summary>
	IEnumerator StartBiting() {
		while(animateBiting) {
			if(isOpening) {
				GHUtility.RotateTo(topSkull.gameObject, new Vector3(0,0,MOUTH_MAX_ANGLE+MOUTH_MAX_ANGLE_OFFSET), ROTATE_DUR);
				GHUtility.RotateTo(bottomSkull.gameObject, new Vector3(0,0,-BOTTOM_MOUTH_MAX_ANGLE+MOUTH_MAX_ANGLE_OFFSET), ROTATE_DUR);
				isOpening = false;
			} else {
				GHUtility.RotateTo(topSkull.gameObject, new Vector3(0,0,-MOUTH_MAX_ANGLE+MOUTH_MAX_ANGLE_OFFSET), ROTATE_DUR);
				GHUtility.RotateTo(bottomSkull.gameObject, new Vector3(0,0,BOTTOM_MOUTH_MAX_ANGLE+MOUTH_MAX_ANGLE_OFFSET), ROTATE_DUR);
				isOpening = true;
			}
			
			yield return new WaitForSeconds(ROTATE_DUR);
		}
	}
	
	/// <summary>
	/// Flips the x scale only when the head's side disagrees with directionflag, so a repeat call
	/// on the same side changes nothing. The jaws are zeroed instantly first so the mirrored sprite
	/// does not keep a half-open angle. Equal x positions match neither branch.
	/// </summary>
	protected void AdjustDirection() {
		transform.rotation = Quaternion.identity;
		
		if(GameController.instance.currentBossRef.head.transform.position.x > transform.position.x && !directionflag) {
			
			GHUtility.RotateTo(topSkull.gameObject, new Vector3(0,0,0), 0);
			GHUtility.RotateTo(bottomSkull.gameObject, new Vector3(0,0,0), 0);
			Vector3 tmpScale = transform.localScale;
			tmpScale.x*=-1;
			transform.localScale = tmpScale;
			directionflag = true;
		} else if (GameController.instance.currentBossRef.head.transform.position.x < transform.position.x && directionflag) {
			GHUtility.RotateTo(topSkull.gameObject, new Vector3(0,0,0), 0);
			GHUtility.RotateTo(bottomSkull.gameObject, new Vector3(0,0,0), 0);
			Vector3 tmpScale = transform.localScale;
			tmpScale.x*=-1;
			transform.localScale = tmpScale;
			directionflag = false;
		}
	}
	
	// Update is called once per frame
	protected override void Update () {
		
		// A skull that has bitten is parented to the head and has no rigidbody, so the base update
		// and jumping are skipped.
		if(hasBitten) return;
		
		base.Update();
		


		// For example, with jumpTime 1 a hop fires about once per second. Each boss hit resets
		// Jumptimestamp, so the skull waits a full interval before the next hop.
		if(Time.fixedTime-Jumptimestamp > jumpTime) {
			Jumptimestamp = Time.time;
			if(directionflag) {
	 			// The horizontal push follows the facing direction, while the upward force
	 			// jumpFource is the same either way.
	 			rigidbody.AddForce(jumpForwardForce, 0, 0);
				rigidbody.AddForce(0, jumpFource, 0);
			} else {
 				rigidbody.AddForce(-jumpForwardForce, 0, 0);
				rigidbody.AddForce(0, jumpFource, 0);
			}
			if(canDoJumpPS) {
				StartCoroutine(JumpPS());
			}
			AdjustDirection();
		}
		if(Time.fixedTime-timestamp > updateTime) {
			timestamp = Time.time;
		}
		
	}
	

	/// <summary>
	/// The water particles emit for exactly one jump interval and then stop.
	/// </summary>
	IEnumerator JumpPS() {
		WaterSprite.GetComponent<ParticleEmitter>().emit = true;
		yield return new WaitForSeconds(jumpTime);
		WaterSprite.GetComponent<ParticleEmitter>().emit = false;
	}
	
	protected override void OnCollisionEnter(Collision collision) {
		
		if(hasBitten) return;
		
		if(collision.gameObject.tag == "BodyPart") {
			canDoJumpPS = true;
			Jumptimestamp = Time.time;
			SendBossDamage(collision);
			// Each body-part hit has roughly a 15% chance to spray three teeth.
			if(UnityEngine.Random.value < 0.15) {
				StartCoroutine(StartFlyingOutTeeth());
			}
			
			GHUtility.PlaySound(collideBossSounds, transform.position);
		 
			if(GetCurrentExplosionPrefab() != null) {
				// The explosion sits midway between the skull and the struck part, pulled forward
				// to z -0.7.
				Vector3 position = (transform.position + collision.transform.position)/2;
				position.z = -0.7f;
				DoExplosion(explosionRadius, explosionForce, explosionUpwardMult, position);
			}
			
			// Bite Head at the end
			if(collision.gameObject.name == "head" && UnityEngine.Random.value < 0.1) {
				Destroy(collider);
				animateBiting = false;
				transform.parent = collision.transform;
				Destroy(rigidbody);
				hasBitten = true;
				Quaternion p = Quaternion.LookRotation(collision.transform.position, new Vector3(0, 0, 1));
				p.x = 0;
				p.y = 0;
				transform.rotation = p;
				
				AudioRepeat ar = gameObject.GetComponent<AudioRepeat>();
				ar.isEnabled = false;
				
				DestroyIfTooFarFromBossScript itfsc = gameObject.GetComponent<DestroyIfTooFarFromBossScript>();
				itfsc.CheckIfTooFar(collision.gameObject);
			}
			
			if(destoryOnHit) {
				DestroyWeapon();
			} else if(!canExplodeMultipleTimes) {
				// If the weapon is neither destroyed on hit nor allowed repeat explosions, its
				// explosion velocity threshold is raised to 100000 after this hit.
				velocityToExplode = 100000;
			}
		}
		
		if(collision.gameObject.tag == "Bottom Wall") {
			print("i'm on the ground!!!");
		} 
	}
	
	/// <summary>
	/// Spawns three teeth 0.2 s apart. Each gets an upward force of 200 and a random sideways force
	/// in [-200, 200]. A null spawn is skipped, but the delay still runs.
	/// </summary>
	IEnumerator StartFlyingOutTeeth() {
		for(int i = 0 ; i < 3 ; i ++) {
			GameObject toothGO = GameController.instance.InstantiatePS(toothPrefab, transform.position, Quaternion.identity);
			float X_AMOUNT = 200;
			float finalXAmount = UnityEngine.Random.Range(-X_AMOUNT, X_AMOUNT);
			
			float Y_AMOUNT = 200;
			
			if(toothGO != null) {
				toothGO.rigidbody.AddForce(finalXAmount, Y_AMOUNT, 0);
			}
		
			yield return new WaitForSeconds(0.2f);
		}
	}
}
