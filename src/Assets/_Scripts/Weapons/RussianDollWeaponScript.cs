/*
 * A melee weapon that damages the boss and explodes on hard hits against objects tagged BodyPart.
 * After enough counted hits it splits into sub-weapons through DollPrefabCreateScript and destroys
 * itself.
 */
using UnityEngine;

public class RussianDollWeaponScript : MeleeWeaponScript
{

    public GameObject[] allSubWeaponsToCreate;
    public float hitCountToExplode = 5.0f;

    protected override void OnCollisionEnter(Collision collision)
    {


        // A maximumExplosionTimes of -1 means no limit.
        if (explosionCount < maximumExplosionTimes ||
            maximumExplosionTimes == -1)
        {
            if (explosionCoolDownTimer <= 0)
            {
                if (dragger.isBeingDragged || !onlyExplodeOnDragged)
                {

                    // This is the squared speed, so velocityToExplode is compared in squared
                    // units: an impact at 3 units per second gives 9.
                    float relativeVelocity = collision.relativeVelocity.sqrMagnitude;

                    if (relativeVelocity >= velocityToExplode && collision.gameObject.tag == "BodyPart")
                    {
                        // sent damage message
                        if (dragger.isBeingDragged)
                        {
                            SendBossDamage(collision);
                        }
                        else
                        {
                            BodyPart bodyPart = collision.gameObject.GetComponent<BodyPart>();

                            // Hits made while the weapon is not dragged pay 40% of the level's
                            // coins per hit.
                            new MessageAttackBoss(bodyPart, damage[currentLevel], weaponType, woundType, coinsPerHit[currentLevel]*0.4f, criticalMultiplier);
                        }
                        // play sound
                        GHUtility.PlaySound(collideBossSounds, transform.position);

                        DoExplosion(explosionRadius, explosionForce, explosionUpwardMult, gameObject.transform.position);

                        explosionCoolDownTimer = explosionCoolDown;

                        explosionCount++;
                    }
                }
            }
        }

        // Checked on every collision, counted or not. With the default of 5, the fifth counted hit
        // splits the doll.
        if (explosionCount >= hitCountToExplode)
        {
            DollPrefabCreateScript script = gameObject.GetComponent<DollPrefabCreateScript>();
            script.parentTransform = transform.parent;
            script.CreateSubWeapons();
            DestroyWeapon();
        }
       
    }




}
