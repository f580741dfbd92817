/*
 * Russian-doll spawner: on its one CreateSubWeapons call, the first doll instantiates the master
 * controller and registers it as a piece, then every doll spawns its child prefabs. Each nested
 * doll is handed the same master, and each puppet piece is registered with it. DollMasterObject
 * carries the master instance from creation into the spawn loop, so on the first doll
 * CreateMasterDollPrefab must run before CreateAllDollPrefab.
 */
using UnityEngine;

public class DollPrefabCreateScript : CreateSubWeaponScript
{
	public bool firstDoll = false;
	public GameObject DollMaster;
	DollMasterControllerScript CurrentDollController;
	GameObject DollMasterObject;
	bool createdDolls;
	

	public void CreateSubWeapons()
	{
		
		// This flag is separate from the base class flag, since this path doesn't go through
		// CreateAllSubWeapons.
		if (createdDolls)
			return;
		
		createdDolls = true;
		
		if (firstDoll && DollMaster != null)
		{
			CreateMasterDollPrefab();
			
			print("master controller created!!!!!!!");

			CreateAllDollPrefab();
		}
		else if(DollMaster != null)
		{
			// Dolls that aren't first reuse the master already placed in DollMaster by whichever
			// object spawned them.
			DollMasterObject = DollMaster;
			CreateAllDollPrefab();
			
		}
		


        
    }
	
	public void CreateAllDollPrefab()
	{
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
			newPos.x += (UnityEngine.Random.value-0.5f) * randomMag * 2;
			newPos.y += UnityEngine.Random.value * randomMag;

            newPos.z = -0.54f; ;
				
			goSubWeapon.transform.position = newPos;
			
			if (parentTransform != null)			
				goSubWeapon.transform.parent = parentTransform;
			
			// Nested dolls receive the shared master, which their own spawn loop later reads
			// through DollMaster.
			if (goSubWeapon.GetComponent<RussianDollWeaponScript>()!= null)
			{
				DollPrefabCreateScript tempDPCS = goSubWeapon.GetComponent<DollPrefabCreateScript>();
				if (tempDPCS != null)
				{
					tempDPCS.DollMaster = DollMasterObject;
				}
			}
			// Puppet pieces are recorded in the master's list, which ActivateDolls reads from the
			// end, and are pointed back at the master.
			if (goSubWeapon.GetComponent<DollPuppetControllerScript>() != null)
			{
				
				DollMasterObject.GetComponent<DollMasterControllerScript>().AddDollPiece(goSubWeapon.gameObject);
				DollPuppetControllerScript currentDPCS = goSubWeapon.GetComponent<DollPuppetControllerScript>();
				currentDPCS.DollMaster = DollMasterObject;
			}
			// Same fling as the base class: 50 to 100% of flyOutForce from this doll's position,
			// radius 2.5.
			goSubWeapon.rigidbody.AddExplosionForce(flyOutForce * (0.5f + UnityEngine.Random.value/2), transform.position, 2.5f);
			
			if (addToMeleeWeaponArray)
	        {
				print("adding to melee weapon array");
				new MessageAddWeaponToArray(WeaponArray.Melee, goSubWeapon);
	        }

            if (addToProjectileWeaponArray)
            {
				print("adding to projectile weapon array");
				new MessageAddWeaponToArray(WeaponArray.Projectile, goSubWeapon);
            }
		}
	}
	
	public void CreateMasterDollPrefab()
	{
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
		
		
		// Instantiates the master prefab itself; DollMasterObject is switched to this instance
		// below, so later pieces point at the live object and not the asset.
		GameObject goSubWeapon = Instantiate(DollMaster, transform.position, Quaternion.identity) as GameObject;
		
		Vector3 newPos = transform.position;
		newPos.x += (UnityEngine.Random.value-0.5f) * randomMag * 2;
		newPos.y += UnityEngine.Random.value * randomMag;

        newPos.z = -0.54f;
		
		goSubWeapon.transform.position = newPos;
		
		if (parentTransform != null)			
			goSubWeapon.transform.parent = parentTransform;
		
		goSubWeapon.rigidbody.AddExplosionForce(flyOutForce * (0.5f + UnityEngine.Random.value/2), transform.position, 2.5f);
		
		if (addToMeleeWeaponArray)
		{
			print("adding to melee weapon array2");
			new MessageAddWeaponToArray(WeaponArray.Melee, goSubWeapon);
		}

		if (addToProjectileWeaponArray)
		{
			print("adding to projectile weapon array2");
			new MessageAddWeaponToArray(WeaponArray.Projectile, goSubWeapon);
		}
		DollMasterObject = goSubWeapon;
		DollPuppetControllerScript DPCS = goSubWeapon.GetComponent<DollPuppetControllerScript>();
		DPCS.DollMaster = goSubWeapon.gameObject;
		// The master counts itself as a piece too, so with a single piece ActivateDolls pairs the
		// master with itself.
		DollMasterObject.GetComponent<DollMasterControllerScript>().AddDollPiece(goSubWeapon.gameObject);

			
	}
}
