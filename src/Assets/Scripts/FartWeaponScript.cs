/*
 * Acts once at creation: it plays a sound that grows louder with level, pushes everything within
 * explosionRadius, and damages the boss body if it is among the colliders found.
 */
using UnityEngine;

public class FartWeaponScript : WeaponScript {
	
	public float[] 		COOL_DOWN_RAPID_CLICK = new float[3] {0.4f, 0.35f, 0.3f};
	
	protected override void Start () {
		base.Start();
		// Volume is 0.333 times (level plus one), so about 0.67 at level 1 and about 1.0 at level
		// 2.
		GHUtility.PlaySound(creationSounds, this.transform.position,0.333f*(currentLevel+1));
		Collider[] colliders = Physics.OverlapSphere (transform.position, explosionRadius);
		foreach (Collider col in colliders) {
			if(col.rigidbody!=null) {
				// Torque and explosion force are skipped at 0.1 or below, and AttackObject runs
				// for every collider whether or not it has a rigidbody.
				if(torqueToOthers>0.1f) {
					col.rigidbody.AddTorque(0, 0, torqueToOthers);
				}
				if(explosionForce>0.1f) {
					col.rigidbody.AddExplosionForce(explosionForce, this.transform.position, explosionRadius, explosionUpwardMult);
				}
			}
			AttackObject(col.gameObject);
		}
	}
	
	public void AttackObject(GameObject attachToObject) {
        if (attachToObject == null)
            return;

		if(attachToObject.tag == "BodyPart") 
		{
            // Only parts typed Body take damage; other BodyPart-tagged objects in range are
            // ignored.
            if (attachToObject.GetComponent<BodyPart>().bodyPartType == BodyPartType.Body)
            {
                SendBossDamage(attachToObject.GetComponent<BodyPart>());
            }
        }
	}
	
	//disable parent drag key's function
	public override void InitialLaunch(Vector3 aimPosition, float force){}
}
