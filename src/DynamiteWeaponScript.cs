/*
 * Grenade variant that sticks to the first non-wall object it touches, becoming its child and
 * dropping its physics. It then plays a single beep once less than half a second of fuse is left.
 */
using UnityEngine;
using System.Collections;

public class DynamiteWeaponScript : GrenadeWeaponScript 
{
    public AudioClip beepSound;
    public const float BEEP_BEEP_SOUND_TIME = 0.5f; //length of beep sound
    protected bool hasBeepBeep = false;
    protected bool hasAttached;
   
    // Use this for initialization
    protected override void Start()
    {
       base.Start();
    }

    // Update is called once per frame
    protected override void Update()
    {
        base.Update();

        if (hasAttached && !hasBeepBeep)
        {
            // With explosionTime 3, the beep plays once explosionTimer passes 2.5.
            float timeRemaining = explosionTime - explosionTimer;

            if(timeRemaining < BEEP_BEEP_SOUND_TIME)
            {
                GHUtility.PlaySound(beepSound, gameObject.transform.position, BEEP_BEEP_SOUND_TIME);
                hasBeepBeep = true;
            }
        }
    }

    protected override void OnCollisionEnter(Collision collision)
    {
        StickyBombWeaponScript hasSB = collision.gameObject.GetComponent<StickyBombWeaponScript>();
        // Sticky bombs are ignored, and the hasAttached check stops it from re-parenting after it
        // has stuck.
        if (!hasAttached && hasSB == null)
        {
            if (collision.gameObject.tag != "Wall")
            {
                hasAttached = true;
                gameObject.transform.parent = collision.transform;
                GHUtility.PlaySound(collideBossSounds, transform.position, 0.7f);
                StartCoroutine(MakeWeaponLight());

                // Removing the rigidbody lets the parent's transform carry it; the collider is
                // removed 0.1 seconds later by MakeWeaponLight.
                Destroy(rigidbody);
            }
            else
            {
                GHUtility.PlaySound(Sound.soundImpact9, transform.position);
            }
        }
    }

    protected IEnumerator MakeWeaponLight()
    {
        yield return new WaitForSeconds(0.1f);
        Destroy(gameObject.collider);
    }
    
	
	
	
}
