/*
 * Thrown fruit that explodes when it hits hard enough. On an explosive hit it splatters remains
 * onto the boss, then destroys itself or stops exploding. Softer hits play a bump sound at most
 * once every 0.8 seconds. Dragging is blocked for 0.8 seconds after it spawns.
 */
using UnityEngine;
using System.Collections;

public class FruitWeaponScript : WeaponScript {
	public float[] 		COOL_DOWN_RAPID_CLICK = new float[3] {0.8f, 0.4f, 0.2f};
	
	protected const float DRAG_WAIT_TIME 					= 0.8f;
	protected const float NON_EXPLOSION_COLLIDE_MIN_TIME	= 0.8f;
	
	public GameObject[] prefabFruitRemainsOnHead;
	public GameObject[] prefabFruitRemainsOnBody;
	public GameObject[] prefabFruitRemainsOnWall;
	public bool			destoryOnHit = true;
	public bool			canExplodeMultipleTimes = false;
	public float 		velocityToExplode = 20;
	
	public AudioClip[]	nonExplosionCollideSound;
	/// <summary>
	/// Counts down in Update; a bump sound is allowed only once it reaches zero.
	/// </summary>
	private float 		nonExplosionCollideTimer;

	protected override void Reset () {
		base.Reset();
	}
	
	protected override void Awake () {
		base.Awake();
	}

	protected override void Start () {
		base.Start();
		
		// disable dragging for a bit
		GHDraggableObject thisDragScript = gameObject.GetComponent<GHDraggableObject>();
		if(thisDragScript!=null) {
			// isDraggable stays false until WaitAndEnableDragging turns it back on after
			// DRAG_WAIT_TIME.
			thisDragScript.isDraggable = false;
			StartCoroutine(WaitAndEnableDragging(DRAG_WAIT_TIME, thisDragScript));
		}
	}
	
	protected override void Update () {
		base.Update();
		if(nonExplosionCollideTimer>0) {
			nonExplosionCollideTimer-=Time.deltaTime;
		}
	}
	
	public override void InitialLaunch(Vector3 aimPosition, float force) {
		base.InitialLaunch(aimPosition, force);
		GHUtility.PlaySound(creationSounds, this.transform.position);
	}
	
	protected override void OnCollisionEnter(Collision collision) {
		// This is the squared relative speed, so velocityToExplode is compared against speed
		// squared. With 20, a speed of 5 (25) explodes and a speed of 4 (16) does not.
		float thisVelocity = collision.relativeVelocity.sqrMagnitude;
		if(thisVelocity>=velocityToExplode) {
			if(collision.gameObject.tag == "BodyPart") 
			{
				// hit the boss
				SendBossDamage( collision );
				
				// sounds and gore and explosion!
				GHUtility.PlaySound(collideBossSounds, this.transform.position);
				if(GetCurrentExplosionPrefab()!=null) {
					Vector3 posToCreate =(transform.position + collision.transform.position) / 2;
					// The explosion sits midway between the fruit and the hit part, at z -0.7.
					posToCreate.z = -0.7f;
					DoExplosion(explosionRadius, explosionForce, explosionUpwardMult, posToCreate);
				}
				float randomScale = 1;
				float randomPos =  0.3f;
				// Head hits leave full-size remains spread 0.3 around the head; other parts leave
				// half-size remains spread 0.2 around the body.
				if(collision.gameObject.name == "head") {
					if(bossHead != null) {
						ShowFruitRemains(prefabFruitRemainsOnHead, bossHead.transform.position, bossHead.gameObject, randomScale, randomPos);
					}
				} else {
					randomScale = 0.5f;
					randomPos =  0.2f;
					if(bossBody != null) {
						ShowFruitRemains(prefabFruitRemainsOnBody, bossBody.transform.position, bossBody.gameObject, randomScale, randomPos);
					}
				}
				
				if(destoryOnHit) {
					DestroyWeapon();
				} else if(!canExplodeMultipleTimes) {
					// Raising the threshold to 100000 (a speed above about 316) stops later
					// explosions while leaving the fruit in play.
					velocityToExplode = 100000;
				}
			} else if(collision.gameObject.name == "Top Wall" ||
				collision.gameObject.name == "Left Wall"	||
				collision.gameObject.name == "Right Wall") {
				//WALLS
				if(thisVelocity>=velocityToExplode*2) {
					GHUtility.PlaySound(collideWallSounds, this.transform.position);
					if(GetCurrentExplosionPrefab()!=null) {
						Vector3 posToCreate = transform.position;
						posToCreate.z = -0.7f;
						DoExplosion(explosionRadius, explosionForce, explosionUpwardMult, posToCreate);
					}
					if(destoryOnHit) {
						DestroyWeapon();
					} else if(!canExplodeMultipleTimes) {
						velocityToExplode = 100000;
					}
				}
			} else {
				GHUtility.PlaySound(collideWallSounds, this.transform.position);
				if(GetCurrentExplosionPrefab()!=null) {
					Vector3 posToCreate = transform.position;
					posToCreate.z = -0.7f;
					DoExplosion(explosionRadius, explosionForce, explosionUpwardMult, posToCreate);
				}
				if(destoryOnHit) {
					DestroyWeapon();
				} else if(!canExplodeMultipleTimes) {
					velocityToExplode = 100000;
				}
			}
		} else if(thisVelocity>20 && nonExplosionCollideTimer<=0) {
			GHUtility.PlaySound(nonExplosionCollideSound, base.gameObject.transform.position, 0.5f);
			nonExplosionCollideTimer = NON_EXPLOSION_COLLIDE_MIN_TIME;
		}
	}
	
	IEnumerator WaitAndEnableDragging(float seconds, GHDraggableObject dragScript) {
		yield return new WaitForSeconds(seconds);
		dragScript.isDraggable = true;
	}
	
	// called when fruit or whatever hits boss
	protected virtual void ShowFruitRemains(GameObject[] iFruitRemains, Vector3 iPos, GameObject iObjectToAttach, float randomScale, float randomPos) {
		if(iFruitRemains==null || iFruitRemains.Length==0) {
			return;
		}
		// adjust position
		float rangeSpread = randomPos;
		Vector3 posToShow;
		// Remains land within a square of half-width rangeSpread around iPos, at a fixed z of
		// -1.002.
		posToShow.x = Random.Range(iPos.x-rangeSpread, iPos.x+rangeSpread );
		posToShow.y = Random.Range(iPos.y-rangeSpread, iPos.y+rangeSpread );
		posToShow.z = -1.002f;
		
		// show remains
		int j = (int)(iFruitRemains.Length*Random.value);
		GameController.instance.CreateFruitRemains(iFruitRemains[j], iObjectToAttach.transform, posToShow, randomScale);
	}
}
