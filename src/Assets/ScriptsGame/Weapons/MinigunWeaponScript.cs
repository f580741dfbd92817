/*
 * Switches the minigun's visual state on each fire action: while more than two rounds remain it
 * turns on the flame and smoke emitters, spins the barrel fast and enables shaking; at two or
 * fewer it turns them off, slows the barrel, disables shaking and waits out the reload time. The
 * shaking flag lives on a ShaverBladeWeaponScript that must sit on the same GameObject.
 */
using UnityEngine;
using System.Collections;

/*
 * Class: MinigunWeaponScript
 * Type: Launcher Script
 * This class contains the data and behavior to describe minigun's behavior.
 * 
 * */ 
public class MinigunWeaponScript : LauncherScript {
    
    public GameObject fire1PS;
    public GameObject fire2PS;
    public GameObject smokePS;
    public GameObject gunBarrel;

    protected float orientation = 0;

	// Use this for initialization
	protected override void Start ()
    {
		base.Start();
        // Stored from the initial x scale; nothing in this class reads it.
        orientation = gameObject.transform.localScale.x;
	}

    public override bool IsReloadingAmmo()
    {
        // An ammo count of -1 for the current level means no reload cycle, so the gun never
        // reports reloading.
        if (AMMO[CurrentLevel] == -1)
        {
            return false;
        }

        return ammoReloadTimer > 0;
    }
	
	// Update is called once per frame
	protected override void Update ()
    {
        base.Update();
    }

    public override void FireLauncherAction()
    {
        DoMinigunHelper();
    }
    public void DoMinigunHelper()
    {
        StartCoroutine(MinigunHelper());
    }
    IEnumerator MinigunHelper()
    {

        if (ammoRemain <= 2)
        {
            if (fire1PS != null)
            {
                fire1PS.GetComponent<ParticleEmitter>().emit = false;
            }
            if (fire2PS != null)
            {
                fire2PS.GetComponent<ParticleEmitter>().emit = false;
            }
            if (smokePS != null)
            {
                smokePS.GetComponent<ParticleEmitter>().emit = false;
            }
            if (gunBarrel != null)
            {
                gunBarrel.GetComponent<GHSpriteAnimationScript>().AnimationRate = 0.3f;
            }


            GetComponent<ShaverBladeWeaponScript>().shakeFlag = false;

            float duration = AMMO_RELOAD_TIME[CurrentLevel];

            // Nothing follows the wait, so it only delays the coroutine's end; the quiet state
            // lasts until a later call finds more ammo.
            yield return new WaitForSeconds(duration);
        }
        else
        {
            if (fire1PS != null)
            {
                fire1PS.GetComponent<ParticleEmitter>().emit = true;
            }
            if (fire2PS != null)
            {
                fire2PS.GetComponent<ParticleEmitter>().emit = true;
            }
            if (smokePS != null)
            {
                smokePS.GetComponent<ParticleEmitter>().emit = true;
            }
            if (gunBarrel != null)
            {
                gunBarrel.GetComponent<GHSpriteAnimationScript>().AnimationRate = 0.07f;
            }


            GetComponent<ShaverBladeWeaponScript>().shakeFlag = true;

        }
    }
}
