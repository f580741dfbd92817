/*
 * Replaces a grenade's damaging burst with a cascade: a level-2 bomb splits into smaller level-1
 * bombs, each of which splits again into level-0 bombs or, by chance, surprise grenades. Every
 * explosion still plays its effect and, when explosionForce exceeds 1, pushes, damages and
 * detonates whatever lies in the radius. Children are spawned in a fan above the bomb, registered
 * through weapon-array messages, and given a shorter fuse and smaller scale. The level-2 bomb is
 * hidden, moved off screen and stripped of its collider rather than destroyed; lower levels call
 * DestroyWeapon.
 */
using UnityEngine;

/*
	MiniBombWeaponScript
	
	This class creates a grenade but when it explodes, it does not damage
	the boss, it creates more grenades. The number of grenades is defined 
    using mini bomb level.
*/
public class MiniBombWeaponScript : GrenadeWeaponScript
{
    public GameObject minibombsPrefab;
    public GameObject destroyedMinibombsPrefab;
    public float miniBombsExplodeAngle = 5f;
    public int miniBombDetonationLevel = 2;
    public float scaleOfFirstRound = 0.85f;
    public int[] grenadesOnFirstExplosion = { 2, 3, 4 };
    public float secondaryExplosionTime = 2;
    public float tertiaryExplosionTime = 1;
    public float scaleOfSecondRound = 0.5f;
    public int[] grenadesOnSecondExplosion = { 2, 3, 4 };
    public GameObject[] surpriseGrenades;
    public float[] chanceOfGrenadesByLevel = { 0.04f, 0.04f, 0.04f };

	// Use this for initialization
	protected override void Start ()
    {
        base.Start();
	}
    
    public override void DoExplosionWithDamage(float iRadius, float iPower, float iUpwardMult, Vector3 iPosition)
    {
        print("Mini bomb explosion level: " + miniBombDetonationLevel);
        if (miniBombDetonationLevel > 0)
        {
            Vector3 positionDirection = new Vector3(0, 1, 0);
			Vector3 spawnPosition;
			
            // Centres the fan on straight up: with n children and angle a, the first sits at
            // -a*(n-1)/2 and each next one a degrees further, so n=3 and a=5 give -5, 0 and 5
            // degrees.
            float objAngle = -miniBombsExplodeAngle * (((miniBombDetonationLevel == 2 ? grenadesOnFirstExplosion[currentLevel] : grenadesOnSecondExplosion[currentLevel]) - 1f) / 2f);
            GameObject obj;
            // Level 2 reads grenadesOnFirstExplosion and level 1 grenadesOnSecondExplosion, both
            // indexed by currentLevel, so each array needs an entry per weapon level.
            for (int i = 0; i < (miniBombDetonationLevel == 2 ? grenadesOnFirstExplosion[currentLevel] : grenadesOnSecondExplosion[currentLevel]); i++)
            {
                spawnPosition = positionDirection;
                Quaternion rotation = Quaternion.AngleAxis(objAngle, Vector3.forward);
                spawnPosition = rotation * spawnPosition;
                
                // show surprise grenades
                if (miniBombDetonationLevel == 1 && surpriseGrenades != null && surpriseGrenades.Length >= 1 && chanceOfGrenadesByLevel[currentLevel] >= Random.value)
                {
                    obj = (GameObject)Instantiate(surpriseGrenades[Random.Range(0, surpriseGrenades.Length)], gameObject.transform.position + spawnPosition *1.5f, gameObject.transform.rotation);
                }
                else {
					// Originally rendered mini bombs
					obj = (GameObject)Instantiate(minibombsPrefab, gameObject.transform.position + spawnPosition * 0.5f, gameObject.transform.rotation);
					// Set small bomb to secondary level bomb
					obj.GetComponent<MiniBombWeaponScript>().miniBombDetonationLevel = miniBombDetonationLevel - 1;
					// Fuse is a random 0–1 amount added to secondaryExplosionTime for first-round
					// children or tertiaryExplosionTime for second-round ones, e.g. 2 plus 0.37
					// gives 2.37.
					obj.GetComponent<MiniBombWeaponScript>().explosionTime = Random.value + (miniBombDetonationLevel == 2 ? secondaryExplosionTime : tertiaryExplosionTime);
					obj.transform.localScale = obj.transform.localScale * (miniBombDetonationLevel == 2 ? scaleOfFirstRound : scaleOfSecondRound);
				}
                // The position terms cancel, so the force is the spawn direction times 2000.
                obj.rigidbody.AddForce(gameObject.transform.position + spawnPosition * 2000 - gameObject.transform.position);
                new MessageAddWeaponToArray(WeaponArray.Melee, obj);
                objAngle += miniBombsExplodeAngle;
            }

            // The remains object appears only on the first split and copies the parent's world
            // scale.
            if (destroyedMinibombsPrefab != null && miniBombDetonationLevel == 2)
            {
                obj = (GameObject)Instantiate(destroyedMinibombsPrefab, gameObject.transform.position, Quaternion.identity);
                obj.transform.localScale = gameObject.transform.lossyScale;

                new MessageAddWeaponToArray(WeaponArray.Projectile, obj);
            }

        }

        Vector3 explosionPosition = iPosition;
        if (destroyAnimationInFrontOfBoss)
        {
            explosionPosition.z = -0.54f;
        }
        GameObject currentExplosionPrefab = GetCurrentExplosionPrefab();
        if (currentExplosionPrefab != null)
        {
            GameController.instance.InstantiatePS(currentExplosionPrefab, explosionPosition, Quaternion.identity);

            if (explosionSounds.Length > 0)
                GHUtility.PlaySound(explosionSounds, transform.position);


            // Gated on the explosionForce field, not on the iPower argument.
            if (explosionForce > 1f)
            {
                Collider[] allColliders = Physics.OverlapSphere(iPosition, iRadius);

                foreach (Collider collider in allColliders)
                {
                    if (!collider)
                        continue;

                    BodyPart casteScript = collider.gameObject.GetComponent<BodyPart>();
                    // Only parts of type Body take damage; every other collider still gets force
                    // and detonation.
                    if (casteScript && casteScript.bodyPartType == BodyPartType.Body)
                    {
                        SendBossDamage(casteScript);
                    }

                    if (collider.rigidbody)
                    {
                        collider.rigidbody.AddExplosionForce(iPower, iPosition, iRadius, iUpwardMult);
                    }


                    DetonateObject(collider.gameObject);
                }
            }
        }

        if (miniBombDetonationLevel == 2)
        {
            renderer.enabled = false;
            transform.position = GHConst.OFF_SCREEN_VECTOR3;
            Destroy(collider);
        }
        else
        {
            DestroyWeapon();
        }
	}
}
