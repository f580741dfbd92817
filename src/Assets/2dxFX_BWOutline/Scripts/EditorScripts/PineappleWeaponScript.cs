/*
 * A pineapple that needs two hard hits to explode. Only collisions with a rigidbody heavier than
 * mass 1 at or above velocityToExplode count. The first such hit cracks it and swaps its sprite.
 * The second hit damages the boss if it struck a body part, explodes, destroys the weapon and
 * requests a pinecone weapon at the same spot. LightUpPineapple skips the two stages and explodes
 * right away.
 */
using UnityEngine;

public class PineappleWeaponScript : FruitWeaponScript {
	
	public const int STATE_FULL = 0;
	public const int STATE_CRACKED = 1;
	public const int STATE_EXPLODED = 2;
	public const float CRACK_TIMER_DELAY = 0.8f;
	
	private int explodedState;
	private float crackTimer;
	
	protected override void Reset() {
		base.Reset ();
	}
	
	protected override void Awake() {
		base.Awake();
	}

	// Use this for initialization
	protected override void Start () {
		base.Start();
	}

	// Update is called once per frame
	protected override  void Update () {
		base.Update();
		
		if(crackTimer <= CRACK_TIMER_DELAY) {
			crackTimer -= Time.deltaTime;
		}
	}

	protected override void OnCollisionEnter(Collision collision) {
		if(explodedState != STATE_EXPLODED) {
			if(collision.rigidbody != null && collision.rigidbody.mass > 1.0f) {
				float tempAmount = collision.relativeVelocity.sqrMagnitude;
				// The speed test uses the squared relative speed, so velocityToExplode is compared
				// against a squared speed.
				if((explodedState == STATE_FULL || explodedState == STATE_CRACKED) && tempAmount >= velocityToExplode) {
					
					if(explodedState == STATE_FULL) {
						tk2dSprite mySprite = gameObject.GetComponent<tk2dSprite>();
						// The integer Range excludes its upper bound, so this picks "pineapple1"
						// or "pineapple2".
						int randomValue = UnityEngine.Random.Range(1,3);
						mySprite.spriteId = mySprite.GetSpriteIdByName("pineapple"+randomValue);
						explodedState = STATE_CRACKED;
						GHUtility.PlaySound(collideBossSounds, transform.position);
					} else {
						if(collision.gameObject.tag == "BodyPart") {
							SendBossDamage(collision);
						}
						DoExplosion(explosionRadius, explosionForce ,explosionUpwardMult ,gameObject.transform.position);
						GHUtility.PlaySound(collideBossSounds, transform.position);
						explodedState = STATE_EXPLODED;
						DestroyWeapon();
						// The new pinecone comes from constructing the message; the object is not
						// kept.
						new MessageCreateWeapon(WeaponType.Pinecone, 0, gameObject.transform.position, 0);
					}
				}
			}
		}
	}

	public void LightUpPineapple() {
		DoExplosion(explosionRadius, explosionForce ,explosionUpwardMult ,gameObject.transform.position);
		GHUtility.PlaySound(collideBossSounds, transform.position);
		explodedState = STATE_EXPLODED;
		DestroyWeapon();
		new MessageCreateWeapon(WeaponType.Pinecone, 0, gameObject.transform.position, 0);
	}
}
