/*
 * Grenade that sticks to the first object it hits that is neither a wall nor another sticky bomb.
 * It parents itself to that object, drops its rigidbody and removes its collider 0.1 seconds
 * later. Walls only play an impact sound and leave it free. Once attached, Update beeps a single
 * time when explosionTime minus explosionTimer falls below BEEP_BEEP_SOUND_TIME.
 */
using UnityEngine;
using System.Collections;

public class StickyBombWeaponScript : GrenadeWeaponScript
{
    protected bool hasBeepBeep;
    protected bool hasAttached;
    public AudioClip beepSound;
    public const float BEEP_BEEP_SOUND_TIME = 0.5f;

    protected override void Start()
    {
        base.Start();
    }
	
	protected override void Update()
    {
        base.Update();
        if (hasAttached && !hasBeepBeep)
        {
            float timeSinceExploded = (explosionTime - explosionTimer);
            if (timeSinceExploded < BEEP_BEEP_SOUND_TIME)
            {
                GHUtility.PlaySound(beepSound,gameObject.transform.position,0.5f );
                hasBeepBeep = true;
            }
        }
    }

    protected override void OnCollisionEnter(Collision collision)
    {
        StickyBombWeaponScript otherBomb = collision.gameObject.GetComponent<StickyBombWeaponScript>();
        // Other sticky bombs are ignored, and after attaching every later collision does nothing.
        if(!hasAttached && otherBomb == null)
        {
            if(collision.gameObject.tag != "Wall")
            {
                hasAttached = true;
                gameObject.transform.parent = collision.transform;
                GHUtility.PlaySound(collideBossSounds, transform.position, 0.7f);
                StartCoroutine(MakeWeaponLight());
                // Without a rigidbody, physics no longer moves it, so it rides along with its new
                // parent.
                Destroy(rigidbody);
            }
            else
            {
                GHUtility.PlaySound(Sound.soundImpact9, transform.position, 1f);
            }
        }
    }

    protected IEnumerator MakeWeaponLight()
    {
        yield return new WaitForSeconds(0.1f);
        Destroy(gameObject.collider);
    }
}
