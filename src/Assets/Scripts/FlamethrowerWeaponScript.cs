/*
 * Projectile that removes itself after a per-level time unless lastForever is set; destoryTime
 * needs an entry for each level used.
 */
using UnityEngine;

public class FlamethrowerWeaponScript : GunWeaponScript {
	public float[] destoryTime;

	protected override void Start () {
		base.Start();
		
		if(!lastForever) {
			StartCoroutine(AutoDestroyWeapon(destoryTime[currentLevel]));
		}
	}
}
