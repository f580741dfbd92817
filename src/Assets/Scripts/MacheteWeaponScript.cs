/*
 * A blade's collision response: a hard enough hit on a boss body part deals damage, explodes at
 * the contact point and sometimes adds blood. Hits are spaced by explosionCoolDown and capped by
 * maximumExplosionTimes unless that is -1. Hits on NoCut contacts or on non-body objects only play
 * a metal sound. The first cut in each one-second window also pins the blade to the struck
 * rigidbody with a FixedJoint, which is removed after five seconds.
 */
using UnityEngine;
using System.Collections;

public class MacheteWeaponScript : ButcherKnifeWeaponScript
{
    /// <summary>
    /// Cleared when a stab joint is made and restored by CanStabAgainSoon one second later.
    /// </summary>
    private bool canStab = true;

	protected override void OnCollisionEnter(Collision collision)
	{
		if (explosionCount < maximumExplosionTimes || maximumExplosionTimes == -1)//Modification for multiexplosion
		{
			if (explosionCoolDownTimer <= 0)//Modification for multiexplosion
			{
                // This is a squared speed compared directly, so velocityToExplode is squared too:
                // reacting at 5 units/s needs a threshold of 25.
                float velocity = collision.relativeVelocity.sqrMagnitude;

                if(velocity >= velocityToExplode)
                {
				    if(collision.gameObject.tag == "BodyPart")
				    {
					    bool canCutObject = true;
					    Vector3 knifeHit = Vector3.zero;

						// Any contact whose own collider is named NoCut blocks the cut. knifeHit
						// ends as the last other contact point, or zero if there is none.
						foreach (ContactPoint tempContact in collision.contacts)
						{
							if (tempContact.thisCollider.name == "NoCut")
							{
								canCutObject = false;
							}
							else
							{
								knifeHit = tempContact.point;
							}
						}

                        if (canCutObject)
				        {
                            // Boss damage is sent only while the blade is being dragged.
                            if(dragger.isBeingDragged)
                                SendBossDamage(collision);
                            else
                            {
                                BodyPart tempBody = collision.gameObject.GetComponent<BodyPart>();
                                MessageAttackBoss tempAttack = new MessageAttackBoss(tempBody, damage[currentLevel], weaponType, woundType, coinsPerHit[currentLevel] * 0.4f, criticalMultiplier);
                            }
                            GHUtility.PlaySound(collideBossSounds, transform.position);
				            DoExplosion(explosionRadius, explosionForce, explosionUpwardMult, knifeHit);
					        ++explosionCount;
					
					        ++hitCount;

					        // show some blood after some stabbings
					        int bloodRandom = (int)(UnityEngine.Random.value * 100);
					        // Blood follows a three-hit cycle: the third hit always bleeds and
					        // resets the count, the second has a 30% chance and the first a 10%
					        // chance (bloodRandom runs from 0 to 100).
					        if(hitCount == 3)
					        {
						        AddBlood();
						        hitCount = 0; // show blood in next maximum body part hit
					        }
					        else if(hitCount == 2 && bloodRandom < 30) // 30% chance of blood appearing
					        {
						        AddBlood();
					        }
					        else if(hitCount == 1 && bloodRandom < 10) // 10% chance of blood appearing
					        {
						        AddBlood();
					        }

					        // only stab once for every blade hit
					        if(canStab)
					        {
						        // The joint ties the blade to the hit rigidbody until a force
						        // above 500 breaks it or RemoveJointSoon destroys it.
						        FixedJoint stabJoint = gameObject.AddComponent<FixedJoint>();
						        stabJoint.breakForce = 500f;
						        stabJoint.connectedBody = collision.rigidbody;
						
						        canStab = false;
						        StartCoroutine(RemoveJointSoon(stabJoint));
						        StartCoroutine(CanStabAgainSoon());
					        }
                        }
                        else
                        {
                            GHUtility.PlaySound(Sound.soundMetalHit1);
                        }
				    }
				    else // if it is not body part
				    {
					    GHUtility.PlaySound(Sound.soundMetalHit1);
				    }

				    // The cooldown restarts after any contact fast enough, whether it was a cut, a
				    // NoCut hit or a non-body hit.
				    explosionCoolDownTimer = explosionCoolDown;
                }
			}
		}
	}
	
	private IEnumerator RemoveJointSoon(FixedJoint iJoint)
	{
        yield return new WaitForSeconds(5);
        // The joint may already be gone if breakForce was exceeded, hence the check.
        if (iJoint != null)
            Destroy(iJoint);
    }
	
	private IEnumerator CanStabAgainSoon()
	{
		yield return new WaitForSeconds(1f);
		canStab = true;
	}
	
}
