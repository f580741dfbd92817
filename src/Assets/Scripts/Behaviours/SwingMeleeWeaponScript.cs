/*
 * Melee weapon whose swing is measured by its rigidbody's angular velocity. While dragged, it
 * plays the first swing sound when spinning at MIN_SWING_VELOCITY or faster, spaced by
 * SWING_SOUND_COOL_DOWN. When it hits a body part fast enough, it damages the boss and explodes at
 * its own position.
 */
using UnityEngine;

public class SwingMeleeWeaponScript : MeleeWeaponScript
{

    protected override void Reset()
    {
        base.Reset();
    }

    protected override void Awake()
	{
        base.Awake();
        // Assigned after base.Awake, so base.Awake does not overwrite it.
        forceDrivingObject = gameObject;
	}

    protected override void Start()
    {
        base.Start();
    }

    // Update is called once per frame
    protected override void Update()
    {
        // The cooldown counts down only in the else branch, that is while it is still positive,
        // the weapon is not dragged, or there are no swing sounds.
        if (swingCDTimer <= 0f && dragger.isBeingDragged && allSoundSwing.Length > 0)
        {


            float swingVelocity = gameObject.rigidbody.angularVelocity.magnitude;
            if (swingVelocity >= MIN_SWING_VELOCITY)
            {
                GHUtility.PlaySound(allSoundSwing[0], transform.position);
                swingCDTimer = SWING_SOUND_COOL_DOWN;

            }
        }
        else
        {
            swingCDTimer -= Time.deltaTime;
        }

        if (explosionCoolDownTimer >= 0)
        {
            explosionCoolDownTimer -= Time.deltaTime;
        }

    }
    protected override void OnCollisionEnter(Collision collision)
    {
        // A maximumExplosionTimes of -1 removes the limit.
        if (explosionCount < maximumExplosionTimes || maximumExplosionTimes == -1)
        {
            if (explosionCoolDownTimer <= 0f)
            {
                // Hits count only while dragged, unless onlyExplodeOnDragged is off.
                if (dragger.isBeingDragged || !onlyExplodeOnDragged)
                {
                    float swingVelocity = gameObject.rigidbody.angularVelocity.magnitude;
                    print("swing: " + swingVelocity);
                    if (swingVelocity >= velocityToExplode && collision.gameObject.tag == "BodyPart")
                    {
                        
                        SendBossDamage(collision);

                        GHUtility.PlaySound(collideBossSounds, gameObject.transform.position);

                        DoExplosion(explosionRadius, explosionForce, explosionUpwardMult, gameObject.transform.position);

                        explosionCoolDownTimer = explosionCoolDown;
                    }

                }
            }
        }
    }
}
