/*
 * A piranha that hops toward the boss and sometimes latches onto its head. Update adds a sideways
 * and upward force every jumpTime seconds and turns on the water particles for one jump period.
 * About every 0.02 seconds it re-aims at the boss head and mirrors the sprite when the head moves
 * to the other side. On hitting a body part it damages the boss and may explode. On a head hit
 * there is a 3 in 100 chance that an animated remains object is stuck to the head and the piranha
 * is removed.
 */
using UnityEngine;
using System.Collections;

public class PiranhaWeaponScript : FruitWeaponScript {
	

	private double updateTime = 0.02;
	
	private double timestamp;
	
	/// <summary>
	/// This flag must match the sprite's current mirroring, because every change of side flips
	/// localScale.x exactly once.
	/// </summary>
	private bool directionflag = false;	// true for right, false for left;
	public GameObject JumpPoint;
	public float jumpTime = 1.0f;
	private double Jumptimestamp;
	private bool isGrounded = true;
	public int jumpFource = 500;
	public int jumpForwardForce = 500;
	public int jumpMultitude = 5;
	public int jumpShock = 1;
	public GameObject body;
	
	public GameObject WaterSprite;
	
	protected override void Awake() {
		base.Awake();
		
		Jumptimestamp = Time.time;
		
		// Particles start off and are turned on only during a jump by JumpPS.
		WaterSprite.GetComponent<ParticleEmitter>().emit = false;
	}
	
	// Use this for initialization
	protected override void Start () {
		
		base.Start();
		
	}
	
	// Update is called once per frame
	protected override void Update () {
		base.Update ();
		// The timestamp is reset before the forces are added, so the next hop waits a full
		// jumpTime. The direction of the sideways force follows directionflag.
		if (Time.fixedTime-Jumptimestamp > jumpTime) {
			Jumptimestamp = Time.time;
			if(directionflag) {
				gameObject.GetComponent<Rigidbody>().AddForce(jumpForwardForce,0,0);
				gameObject.GetComponent<Rigidbody>().AddForce(0,jumpFource,0);
			} else {
				gameObject.GetComponent<Rigidbody>().AddForce(-jumpForwardForce,0,0);
				gameObject.GetComponent<Rigidbody>().AddForce(0,jumpFource,0);
				
			}
			StartCoroutine(JumpPS());
			
		}
		
		
		if(Time.fixedTime - timestamp > updateTime) {
			timestamp = Time.time;
			
			Vector3 dist = GameController.instance.currentBossRef.head.transform.position - transform.position;
			
			// The sprite is flipped only when the head crosses to the other side. This keeps the
			// scale from toggling every tick.
			if (GameController.instance.currentBossRef.head.transform.position.x > transform.position.x&&!directionflag){
				Vector3 temp = transform.localScale;
				temp.x *=-1;
				transform.localScale = temp;
				directionflag =true;
			}else if(GameController.instance.currentBossRef.head.transform.position.x < transform.position.x&&directionflag){
				Vector3 temp = transform.localScale;
				temp.x *=-1;
				transform.localScale = temp;
				directionflag = false;
			}
			
			
			// Clearing the x and y parts of the look rotation keeps only a rotation about z,
			// tilting the fish toward the head.
			Quaternion lookRotation = Quaternion.LookRotation(dist,new Vector3(0.0f,0.0f,-1.0f));
			lookRotation.x = 0.0f;
			lookRotation.y = 0.0f;
			transform.rotation = lookRotation;
			
		}
	}
	
	IEnumerator JumpPS() {
		WaterSprite.GetComponent<ParticleEmitter>().emit = true;
		yield return new WaitForSeconds(jumpTime);
		
		WaterSprite.GetComponent<ParticleEmitter>().emit = false;
		
	}
	
	protected override void OnCollisionEnter(Collision collision) {
		// tempAmount is computed here but never used in this method.
		float tempAmount = collision.relativeVelocity.sqrMagnitude;
		if(collision.gameObject.tag == "BodyPart" ) {
			// Resetting the jump timestamp on a hit delays the next hop by a full jumpTime.
			Jumptimestamp = Time.time;
			SendBossDamage(collision);
			GHUtility.PlaySound(collideBossSounds, transform.position);
			if(GetCurrentExplosionPrefab() != null) {
				Vector3 breakPos = (transform.position+collision.transform.position)/2; 
				breakPos.z = -0.7f;
				DoExplosion(explosionRadius,explosionForce, explosionUpwardMult, breakPos);
			}
			
			float randomPercentage = 1.0f;
			float randomPos = 0.3f;
			if(collision.gameObject.name == "head") {
				int randomNum = UnityEngine.Random.Range(0,100);
				// Range(0,100) gives 0 to 99, so values 0, 1 and 2 give a 3% chance.
				if(randomNum < 3) {
					GameObject newObject = Instantiate(prefabFruitRemainsOnHead[0], gameObject.transform.position,Quaternion.identity) as GameObject;

					// The remains are mirrored to match the fish's facing and turned 90 degrees
					// toward the head, with the direction depending on the side.
					if(directionflag){
						Vector3 tempScale = newObject.transform.localScale;
						tempScale.x *=-1;
						newObject.transform.localScale = tempScale;
						newObject.transform.rotation = transform.rotation;

						newObject.transform.Rotate(0,0,90);
					} else {
						newObject.transform.rotation = transform.rotation;
						newObject.transform.Rotate(0,0,-90);
					}

					tk2dSprite mySprite = newObject.GetComponent<tk2dSprite>();
					// Switching to the body's sprite collection makes the "pIranha" frame names
					// resolve. Frames 2 and 3 then loop at 0.2, and the object removes itself
					// after 12.
					mySprite.SwitchCollectionAndSprite(body.GetComponent<tk2dSprite>().collection,5);
					int newID = mySprite.GetSpriteIdByName("pIranha2");
					mySprite.spriteId = newID;
					
					newObject.transform.parent = collision.gameObject.transform;
					
					newObject.GetComponent<AutoDestroyObject>().destroyTime = 12;
					
					GHSpriteAnimationScript myAnimation = newObject.GetComponent<GHSpriteAnimationScript>();
					myAnimation.AnimationRate = 0.2f;
					myAnimation.currentFrame = 2;
					myAnimation.minframe = 2;
					myAnimation.maxframe = 3;
					myAnimation.spriteName = "pIranha";
					myAnimation.isAnimating = true;
					Destroy(gameObject);
				}
			} else {
				randomPercentage = 0.5f;
				randomPos = 0.2f;
			}
			
			if(destoryOnHit) {
				DestroyWeapon();
			} else if(canExplodeMultipleTimes == false) {
				// When the piranha is not destroyed and may explode only once, the threshold is
				// raised very high. A squared speed of 100000 needs a speed of about 316, which in
				// practice stops further explosions.
				velocityToExplode = 100000.0f;
			}
		}
		if(collision.gameObject.tag == "Bottom Wall") {
			print ("i'm on the ground!!!");
		}
	}
}
