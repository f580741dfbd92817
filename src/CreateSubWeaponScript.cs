/*
 * Spawns a set of sub-weapon prefabs from this object's position once, with an optional explosion
 * effect and sound. Each piece is flung outward by a randomized explosion force and, if flagged,
 * registered in the melee or projectile weapon arrays by constructing a MessageAddWeaponToArray.
 */
using UnityEngine;

public class CreateSubWeaponScript : MonoBehaviour
{
	public GameObject[] allSubWeaponPrefabs;
	bool subWeaponsCreated;
	
	public GameObject explosionPrefab;	
	public AudioClip[] explosionSound;
	
	public bool addToMeleeWeaponArray;
	public bool addToProjectileWeaponArray;
	public Transform parentTransform;
	
	public float flyOutForce = 300;
	public float randomMag = 0.6f;
	

	// Use this for initialization
	void Start () 
	{
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}
	
	public void CreateAllSubWeapons()
	{
		
		// The flag turns later calls into no-ops, so repeated triggers don't spawn duplicates.
		if (subWeaponsCreated)
			return;
		
		subWeaponsCreated = true;
		
		Vector3 createPosition = transform.position;
        createPosition.z = -0.54f;
		
		if (explosionPrefab != null)
		{
			Instantiate(explosionPrefab, createPosition, Quaternion.identity);	
		}
		
		if (explosionSound != null)
		{
			GHUtility.PlaySound(explosionSound, createPosition);
		}
		
		foreach (GameObject weaponPrefab in allSubWeaponPrefabs)
		{
		    GameObject goSubWeapon = Instantiate(weaponPrefab) as GameObject;
			
			Vector3 newPos = transform.position;
			// With randomMag 0.6 the x offset spans -0.6 to 0.6, while y only rises, by 0 to 0.6.
			newPos.x += (UnityEngine.Random.value-0.5f) * randomMag * 2;
			newPos.y += UnityEngine.Random.value * randomMag;
			
			newPos.z = -0.54f; 
				
			goSubWeapon.transform.position = newPos;
			
			if (parentTransform != null)			
				goSubWeapon.transform.parent = parentTransform;
			
			// Force ranges from half to all of flyOutForce, e.g. 150 to 300 for 300, centred on
			// the spawner's unjittered position with radius 2.5.
			goSubWeapon.rigidbody.AddExplosionForce(flyOutForce * (0.5f + UnityEngine.Random.value/2), transform.position, 2.5f);
			
			if (addToMeleeWeaponArray)
	        {
				new MessageAddWeaponToArray(WeaponArray.Melee, goSubWeapon);
	        }

            if (addToProjectileWeaponArray)
            {
                new MessageAddWeaponToArray(WeaponArray.Projectile, goSubWeapon);
            }
		}
	}
}
