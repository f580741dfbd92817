/*
 * DetonateNow waits detonateDelay seconds. Then, if detonation is still allowed and has not
 * happened yet, the attached WeaponScript explodes with its own radius, force and upward factor
 * and destroys itself.
 */
using System.Collections;
using UnityEngine;


public class DetonatableScript : MonoBehaviour {

	public bool canDetonate = true;
   	public float detonateDelay = .4f;
    private bool detonated = false;

	private IEnumerator DetonateWithDelayIEnum()
	{
		yield return new WaitForSeconds(detonateDelay);
        // canDetonate is read after the delay, so clearing it during the wait cancels the blast;
        // detonated makes repeated calls explode only once.
        if (canDetonate && !detonated)
        {
            WeaponScript weaponScript = gameObject.GetComponent<WeaponScript>();
            // Without a WeaponScript nothing happens and detonated stays false.
            if (weaponScript != null)
            {
                detonated = true;
                weaponScript.DoExplosion(weaponScript.explosionRadius, weaponScript.explosionForce, weaponScript.explosionUpwardMult, transform.position);
                weaponScript.DestroyWeapon();
            }
        }
	}

	public void DetonateNow()
	{
		StartCoroutine(DetonateWithDelayIEnum());
	}

	void Start () {
	}

	void Update () {
	
	}
}
