/*
 * A landmine throwable with an arming step and a delayed blast. It arms one second after Start, or
 * sooner when it hits a wall hard enough. Once armed, a fast enough hit on a boss body part beeps
 * once and starts ExplodeSoon. After 1.1 seconds that coroutine explodes the mine through its own
 * DoExplosion and destroys the weapon. DestroyWeapon also spawns an explosion effect when called
 * with autoDestoried true on a mine that was never triggered.
 */
using UnityEngine;
using System.Collections;

public class LandmineWeaponScript : FruitWeaponScript
{
    bool canExplode;
    /// <summary>
    /// triggered makes the boss hit start the countdown only once per mine.
    /// </summary>
    bool triggered;
    public AudioClip beebeepSound;

	// Use this for initialization
	protected override void Start ()
    {
        base.Start();
        StartCoroutine(AutoCanExplode());
	}

    protected override void OnCollisionEnter(Collision collision)
    {
        float velMag = collision.relativeVelocity.sqrMagnitude;

        // Slow contacts are ignored entirely, including for arming against walls.
        if( velMag >= velocityToExplode )
        {
            if (collision.gameObject.tag == "BodyPart" && canExplode == true && triggered == false)
            {
                triggered = true;
                GHUtility.PlaySound(beebeepSound, this.transform.position);
                StartCoroutine(ExplodeSoon(collision));
            }
            else if (collision.gameObject.tag == "Wall")
            {
                GHUtility.PlaySound(collideWallSounds, this.transform.position);
                canExplode = true;
            }
        }
    }

    IEnumerator AutoCanExplode()
    {
        yield return new WaitForSeconds(1.0f);
        if (canExplode == false)
        {
            canExplode = true;
        }
    }

    /// <summary>
    /// An overload that also takes the triggering Collision. It spawns the prefab, plays the first
    /// explosion sound, then pushes every rigidbody within iRadius and detonates every overlapped
    /// object.
    /// </summary>
    public virtual void DoExplosion( float iRadius, float iPower, float iUpwardMult, Vector3 iPosition, Collision collision )
    {
        Vector3 explosionPos = iPosition;
        // The visual prefab moves to z -0.7, but the physics still uses the unmodified iPosition.
        if (destroyAnimationInFrontOfBoss)
        {
            explosionPos.z = -0.7f;
        }

        if (GetCurrentExplosionPrefab() != null)
        {
            Instantiate(GetCurrentExplosionPrefab(), explosionPos, Quaternion.identity);
        }
        GHUtility.PlaySound(explosionSounds[0]);

        Collider[] cs = Physics.OverlapSphere(iPosition, iRadius);
        bool sentDamage = false;
        foreach (Collider c in cs)
        {
            // Skips colliders whose objects have already been destroyed, through Unity's
            // overloaded bool check.
            if (!c) continue;
            if (c.rigidbody)
            {
                c.rigidbody.AddExplosionForce(iPower, iPosition, iRadius, iUpwardMult);
                // Boss damage is sent at most once per blast even if several body parts are in
                // range, and it uses the original triggering collision.
                if (!sentDamage && c.tag == "BodyPart")
                {
                    SendBossDamage(collision);
                    sentDamage = true;
                }
            }
            // Detonation applies to every collider in range, whether or not it has a rigidbody.
            DetonateObject(c.gameObject);
        }
    }

    IEnumerator ExplodeSoon(Collision collision)
    {
        yield return new WaitForSeconds(1.1f);
        GHUtility.PlaySound(collideBossSounds, transform.position);

        // Without an explosion prefab the mine is destroyed after the delay with no blast, force
        // or damage; only the sound plays.
        if (GetCurrentExplosionPrefab() != null)
        {
            Vector3 explosionPos = transform.position;
            explosionPos.z = -0.7f;
            DoExplosion(explosionRadius, explosionForce, explosionUpwardMult, explosionPos, collision);
        }
        DestroyWeapon();
    }

    /// <summary>
    /// A mine removed with autoDestoried true before being triggered still shows the explosion
    /// effect and sound, at z -0.54 when destroyAnimationInFrontOfBoss is set. No force or damage
    /// is applied, and the object is destroyed in every case.
    /// </summary>
    public override void DestroyWeapon(bool autoDestoried)
    {
        if (triggered == false && autoDestoried == true)
        {
            Vector3 explosionPos = this.gameObject.transform.position;

            if(destroyAnimationInFrontOfBoss == true)
            {
                explosionPos.z = -0.54f;
            }
            Instantiate( GetCurrentExplosionPrefab(), explosionPos, Quaternion.identity );
            GHUtility.PlaySound(explosionSounds, this.transform.position);
        }
        Destroy( this.gameObject );
    }
}
