using UnityEngine;

/*
 	
*	Class: MatchesWeaponScript
*	This script contains the sort of behavior that only exists on slashing weapons.
*	And scripts on matches should be a description of special behaviors that this 
*	kind of weapons is supposed to have.
*
*/
public class MatchesWeaponScript : SlashWeaponScript {

    public GameObject smokePSPrefab;

	// Use this for initialization
	protected override void Start () {
        base.Start();
		
	}
	
	// Update is called once per frame
	protected override void Update () {

        base.Update();

	}

    protected override void OnTriggerEnter(Collider collider)
    {
        // A maximumExplosionTimes of -1 means there is no limit on explosions.
        if (explosionCount < maximumExplosionTimes || maximumExplosionTimes == -1)
        {
            if (explosionCoolDownTimer <= 0 && collider.rigidbody != null)
            {
                // The slash flag is set before the base call, so the base handler runs with it
                // already true.
                isSlashing = true;
                base.OnTriggerEnter(collider);


                // Add smoke trail and play fly sound
                GameController controller = GameController.instance;
                GameObject victim = collider.gameObject;
                Transform victimTransform = collider.gameObject.transform;
                GameObject ps = controller.InstantiatePS(smokePSPrefab, victimTransform.position, Quaternion.identity);
                // The smoke and the sound happen only when a particle system was actually created.
                if (ps != null)
                {
                    // Parenting to the victim makes the smoke trail follow it.
                    ps.transform.parent = victimTransform;
                    GHUtility.PlaySound(Sound.soundMissleFlying1, victimTransform.position, 0.4f);
                }


                if (willDetonateOtherObjects)
                    DetonateObject(victim);


                WeaponScript script = collider.gameObject.GetComponent<WeaponScript>();
                if (script != null && script.weaponType == WeaponType.Pineapple)
                {
                    // A Pineapple weaponType alone does not guarantee this script type, so the
                    // cast is checked.
                    PineappleWeaponScript pineappleScript = script as PineappleWeaponScript;

                    if (pineappleScript != null)
                    {
                        pineappleScript.LightUpPineapple();
                    }
                }

                collider.enabled = false;
                collider.enabled = true;
            }
        }
    }

}
