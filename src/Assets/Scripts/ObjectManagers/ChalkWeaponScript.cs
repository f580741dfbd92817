/*
 * Runs a weapon that reacts to hard impacts. A collision at or above the speed threshold with a
 * boss body part deals damage, may explode and sticks remains to the boss head or body. A hard hit
 * on anything else plays a wall sound and may explode. Boss hits are limited by a cooldown and an
 * optional cap on how many can happen, and Update destroys the weapon once the cap is reached.
 * SetRandomImage picks the sprite and critical multiplier by a weighted roll limited by level.
 */
using UnityEngine;
using System.Collections;

public class ChalkWeaponScript : WeaponScript
{
	public GameObject[] prefabFruitRemainsOnHead;
	public GameObject[] prefabFruitRemainsOnBody;
	public GameObject[] prefabFruitRemainsOnWall;
	public float velocityToExplode = 20;
	/// <summary>
	/// Counts down in Update; boss explosions are allowed only once it reaches zero or below.
	/// </summary>
	protected float explosionCoolDownTimer = 0;
	public float explosionCoolDown = 0.3f;
	public int maximumExplosionTimes = -1; // -1 for infinite
	/// <summary>
	/// Counts boss hits only; wall impacts do not raise it.
	/// </summary>
	protected int explosionCount = 0;

	float DRAG_WAIT_TIME = 0.8f;
	
	protected override void Reset ()
	{
		base.Reset ();
	}
	
	protected override void Awake()
	{
		base.Awake ();
	}
	
	protected override void Start ()
	{
		base.Start ();
	}
	
	protected override void Update()
	{
		base.Update ();
		if(explosionCoolDownTimer >=0)
			explosionCoolDownTimer -= Time.deltaTime;
		
		// With a cap of -1 the weapon is never destroyed here; otherwise it is destroyed on the
		// frame after the last allowed hit.
		if(explosionCount>=maximumExplosionTimes && maximumExplosionTimes!=-1)
		{
			this.DestroyWeapon(true);
		}
	}
	
	protected override void OnCollisionEnter (Collision collision)
	{
		// The squared speed is compared directly with velocityToExplode, so the default of 20
		// means a speed of about 4.47.
		float sqrVelocityMagnitude = collision.relativeVelocity.sqrMagnitude;
		if (sqrVelocityMagnitude >= velocityToExplode)
		{
			if (collision.gameObject.tag == "BodyPart")
			{
				if (explosionCount < maximumExplosionTimes || maximumExplosionTimes == -1)
				{
					if (explosionCoolDownTimer <= 0)
					{
						GHUtility.PlaySound(collideBossSounds, transform.position);
						explosionCoolDownTimer = explosionCoolDown;
						explosionCount++;
						
						SendBossDamage(collision);

						if(GetCurrentExplosionPrefab() != null)
						{
							// Explodes midway between the weapon and the struck part, at a fixed
							// depth.
							Vector3 explosionForcePosition = (transform.position + collision.transform.position) / 2;
							explosionForcePosition.z = -0.7f;
							DoExplosion(explosionRadius, explosionForce, explosionUpwardMult, explosionForcePosition, collision.gameObject);
						}

						float explosionScale = 1.0f;
						float explosionSpread = 0.3f;	//indicates how far the remains spawn from the position of the attack

						// Remains go on the head only when the struck object is named head; every
						// other body part gets smaller, tighter remains on the body.
						if(collision.gameObject.name == "head")
						{
							ShowFruitRemains(prefabFruitRemainsOnHead, this.bossHead.transform.position, this.bossHead.gameObject, explosionScale, explosionSpread);
						}
						else
						{
							explosionScale = 0.8f;
							explosionSpread = 0.2f;
							ShowFruitRemains(prefabFruitRemainsOnBody, this.bossBody.transform.position, this.bossBody.gameObject, explosionScale, explosionSpread);
						}
					}
				}
			}
			else
			{
				GHUtility.PlaySound(collideWallSounds, transform.position);
				if(GetCurrentExplosionPrefab() != null)
				{
					Vector3 explosionForcePosition = transform.position;
					explosionForcePosition.z = -0.7f;
					DoExplosion(explosionRadius, explosionForce, explosionUpwardMult, explosionForcePosition);
				}
			}
		}
	}
	
	/// <summary>
	/// Makes the object draggable again after a delay; it must be run with StartCoroutine.
	/// </summary>
	IEnumerator WaitAndEnableDragging(float seconds, GHDraggableObject dragScript)
	{
		yield return new WaitForSeconds(seconds);
		
		// after waiting, set the drag state in the such that dragging behavior 
		// is restored
		dragScript.isDraggable = true;
	}

	/// <summary>
	/// Weighted pick, subtracting each weight from the roll: with weights [0.5, 0.3, 0.2] and a
	/// roll of 0.7, index 0 leaves 0.2, which falls within 0.3, so index 1 is chosen.
	/// </summary>
	protected override void SetRandomImage()
	{
		float randomTime;
		randomTime = Random.value;
		int countImages = this.randomImagePercentage.Length;
		// At levels 0 to 2 only the first currentLevel images can be picked, so level 0 skips the
		// loop and keeps the current image and multiplier.
		if(currentLevel<=2 && countImages> currentLevel)
		{
			countImages=currentLevel;
		}
		for(int i=0; i<countImages; i++)
		{
			if(randomTime > this.randomImagePercentage[i])
			{
				randomTime -= this.randomImagePercentage[i];
				continue;
			}
			tk2dSprite weaponSprite = gameObject.GetComponent<tk2dSprite>();
			if(i < this.randomImageNames.Length && this.randomImageNames[i]!= null && this.randomImageNames[i].Trim() !=string.Empty)
			{
				int spriteId = weaponSprite.GetSpriteIdByName(this.randomImageNames[i]);
				// Only ids above 0 are applied; 0 is treated as not found.
				if (spriteId > 0) 
				{
					weaponSprite.spriteId = spriteId;
				} 
			
			}
			if(i<this.randomImageCriticalMultiplier.Length)
			{
				this	.criticalMultiplier = this.randomImageCriticalMultiplier[i];
			}
			break;
		}
	}
	protected void ShowFruitRemains(GameObject[] iFruitRemains, Vector3 iPos, GameObject iObjectToAttach, float randomScale, float randomPos)
	{
		if (iFruitRemains == null || iFruitRemains.Length == 0)
			return;

		float k = randomPos;

		// Scatters the remains within a square of plus or minus randomPos around iPos, at a fixed
		// depth in front of the boss.
		Vector3 remainPos = new Vector3(Random.Range(iPos.x -k, iPos.x + k), Random.Range(iPos.y -k, iPos.y + k), -1.002f);
		int n = (int)(iFruitRemains.Length * Random.value);
		GameObject remains = Instantiate(iFruitRemains[n], remainPos, Quaternion.identity) as GameObject;

		// Uniform scale between randomScale and 1.
		float k1 = Random.Range(randomScale, 1);
		Vector3 localScale = new Vector3 (k1, k1, k1);
		remains.transform.localScale = localScale;

		float h = 180;//the angle range in y-axis of randomness
		Vector3 eulerAngles = Vector3.zero;
		eulerAngles.z = Random.Range(-h, h);
		remains.transform.eulerAngles = eulerAngles;
		// Parenting the remains to the struck part makes them move with the boss.
		remains.transform.parent = iObjectToAttach.transform;
	}
}
