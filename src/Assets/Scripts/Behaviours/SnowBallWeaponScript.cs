/*
 * Snowball projectile that damages boss body parts and merges with other snowballs. A fast hit on
 * a body part sends scaled damage, then either a normal explosion or a large snow burst, depending
 * on growth. When two snowballs collide, the newer one adds its size to the older one and is then
 * destroyed. A static counter caps how many balls can be grown at once: a ball takes a slot in
 * growSnowBall and gives it back when merged away or destroyed.
 */
using UnityEngine;

public class SnowBallWeaponScript : FruitWeaponScript
{
    public bool destroyOnHit = true;
	/// <summary>
	/// Shared by all snowballs; counts balls whose hasGrown is true, compared against
	/// maximumGrownBallsCount.
	/// </summary>
	public static int GrownSnowBalls;
	public int maximumGrownBallsCount = 5;
	public int[] maxSizeByLevel = {10, 15, 20};
	
	public int thisSnowBallID;
	public bool hasGrown;
	public int growSize;
	
	public AudioClip bigCollisionSound;
	public GameObject largeSnowPS;

	public static int SnowBallTotal = 0;

	protected override void Start()
    {
        base.Start();
		
		// IDs rise with creation order, so a higher ID marks the newer ball in
		// snowball-to-snowball collisions.
		SnowBallTotal ++;
		thisSnowBallID = SnowBallTotal;
    }
	
	protected override void OnCollisionEnter (Collision collision)
	{
        // Squared speed, so velocityToExplode is compared as a squared threshold.
        float velocity = collision.relativeVelocity.sqrMagnitude;

        if(collision.gameObject.tag == "BodyPart" && velocity > velocityToExplode)
        {
            SendBossSnowBallDamage(collision);
			
			//apply remains
			float remainsScale = 1f;
			float remainsOffSet = 0.3f;
			//remains
			if(collision.gameObject.name == "head" && bossHead != null && Random.Range(1,100) < 30)
			{
				ShowFruitRemains(prefabFruitRemainsOnHead, bossHead.transform.position, bossHead.gameObject, remainsScale,remainsOffSet);
			}

			// Balls under half the level's maximum use the normal explosion; larger ones, e.g.
			// growSize 5 or more at max 10, show the large snow effect instead.
			if(GetCurrentExplosionPrefab() != null && growSize < maxSizeByLevel[currentLevel] / 2)
			{
	            Vector3 hitLoc = (transform.position + collision.transform.position) / 2f;
	            hitLoc.z = -0.7f;

	            DoExplosion(explosionRadius, explosionForce, explosionUpwardMult, hitLoc);

	            GHUtility.PlaySound(collideBossSounds, transform.position);
			}
			else
			{
				Vector3 hitLoc = (transform.position + collision.transform.position) / 2f;
				hitLoc.z = -0.7f;

				GameObject ps = Instantiate(largeSnowPS,hitLoc, Quaternion.identity) as GameObject;

				GHUtility.PlaySound(bigCollisionSound,transform.position);
			}

            if (destroyOnHit)
            {
                DestroyWeapon();
            }
        }
		
		SnowBallWeaponScript iSnowBall = collision.gameObject.GetComponent<SnowBallWeaponScript>();
		// Only the newer ball of a colliding pair runs this, so each pair merges once.
		if(iSnowBall != null && velocity > velocityToExplode && iSnowBall.thisSnowBallID < thisSnowBallID)
		{
			if(iSnowBall.hasGrown || GrownSnowBalls < maximumGrownBallsCount)
			{
				GHUtility.PlaySound(bigCollisionSound,transform.position);
				iSnowBall.growSnowBall(growSize + 1);
				Vector3 hitLoc = (transform.position + collision.transform.position) / 2f;
				
				DoExplosion(explosionRadius, explosionForce, explosionUpwardMult, hitLoc);
				
				if(hasGrown)
				{
					// Clearing hasGrown here stops OnDestroy from releasing the same slot a second
					// time.
					GrownSnowBalls --;
					hasGrown = false;
				}
				
				if (destroyOnHit)
	            {
	                DestroyWeapon();
	            }
			}
		}
    }
	
	public void growSnowBall(int size)
	{
		if(hasGrown || GrownSnowBalls < maximumGrownBallsCount)
		{
			gameObject.GetComponent<AutoDestroyObject>().ResetDestroyTimer();
			
			// Growth only applies if the result stays below the maximum; otherwise growSize is
			// clamped without rescaling.
			if(growSize < maxSizeByLevel[currentLevel] && growSize + size < maxSizeByLevel[currentLevel])
			{
				growSize += size;
				
				if(!hasGrown)
				{
					hasGrown = true;
					GrownSnowBalls ++;
				}
				
				Vector3 currentScale = gameObject.transform.localScale;
				// Each size step multiplies scale by 1.1, so size 2 gives 1.21 times.
				for (int i = 0; i < size; i++)
				{
					currentScale *= 1.1f;
				}
				gameObject.transform.localScale = currentScale;
			}
			else
			{
				growSize = maxSizeByLevel[currentLevel];
			}
		}
	}
		
	protected void SendBossSnowBallDamage(Collision collision)
    {
        BodyPart part = collision.gameObject.GetComponent<BodyPart>();

        if(!hasGrown)
		{
	        new MessageAttackBoss(part, damage[currentLevel], weaponType, woundType, coinsPerHit[currentLevel], criticalMultiplier);
		}
		else
		{
			
			// Grown balls multiply damage and coins by growSize times 1.1; base damage 10 at
			// growSize 3 gives 33.
			new MessageAttackBoss(part, damage[currentLevel] * growSize * 1.1f, weaponType, woundType, coinsPerHit[currentLevel] * growSize * 1.1f, criticalMultiplier);
		}
	}
	
	void OnDestroy()
	{
		if(hasGrown)
		{
			GrownSnowBalls --;
		}
	}
}
