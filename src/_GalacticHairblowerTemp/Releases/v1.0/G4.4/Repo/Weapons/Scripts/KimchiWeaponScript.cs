/*
 * A fruit-style throwable. On Start it shrinks to a random 50–100% of its scale, and it explodes
 * on every collision. Fast hits on a boss body part deal damage. On the living boss's head, such a
 * hit either leaves remains on it or counts toward a shared eat counter. Each time the counter
 * reaches kimchiEatingMax, the boss is tinted and made to vomit; other counted hits play a chewing
 * reaction. Hitting the object named Bottom Wall leaves a randomly mirrored floor piece.
 * destroyOnHit decides whether either kind of hit removes the weapon.
 */
using UnityEngine;
using System.Collections;

public class KimchiWeaponScript : FruitWeaponScript
{
    public GameObject floorKimchi;
    public bool destroyOnHit = true;

    public GameObject kimchiPukePS;
    public int kimchiEatingMax = 9;
    /// <summary>
    /// Static, so the count is shared by all kimchi instances and carries over between throws. It
    /// resets to 0 when the boss pukes.
    /// </summary>
    static int kimchiEatcount = 0;
    public Color kimchiColor = new Color(1,1,1,1);

    protected override void Start()
    {
        base.Start();
        // The float Range includes both ends, so the factor runs from 0.5 to 1.0 and is applied to
        // all axes.
        float randScale = Random.Range(0.5f, 1.0f);
        Vector3 newScale = this.gameObject.transform.localScale;
        newScale *= randScale;
        this.gameObject.transform.localScale = newScale;
    }

    protected override void OnCollisionEnter(Collision collision)
    {
        float velMag = collision.relativeVelocity.sqrMagnitude;
        // The explosion and the wall sound play on every contact, before any tag check.
        DoExplosion(explosionRadius, explosionForce, explosionUpwardMult, this.gameObject.transform.position);

		GHUtility.PlaySound(collideWallSounds, transform.position);		

        if ( collision.gameObject.tag == "BodyPart" && velMag > velocityToExplode )
        {
            SendBossDamage(collision);

            // Head animation
            float scaleEffect = 1.0f;
            float timeEffect = 0.3f;
            if (collision.gameObject.name == "head" && !GameController.instance.currentBossRef.IsBossDead())
            {
                // Range(1, 100) gives 1 to 99, so remains appear for 49 of the 99 values, about
                // half the time. If bossHead is null, the eat branch always runs.
                if (bossHead != null && Random.Range(1, 100) < 50)
                {
                    ShowFruitRemains(prefabFruitRemainsOnHead, bossHead.transform.position,
                                        bossHead.gameObject, scaleEffect, timeEffect);
                }
                else
                {
                    kimchiEatcount++;
                    // With kimchiEatingMax at 9, the ninth counted head hit triggers the puke and
                    // resets the count.
                    if ( kimchiEatcount >= kimchiEatingMax )
                    {
                        GameController.instance.currentBossRef.changeEntireBossColour( kimchiColor, 0.5f, false, true, 1.0f );
                        GameController.instance.currentBossRef.MakeBossPuke( kimchiPukePS );
                        kimchiEatcount = 0;
                    }
                    else
                    {
                        // Stopping the coroutine by name first restarts the reaction instead of
                        // stacking copies of it.
                        StopCoroutine("AnimateKimchiReaction");
                        StartCoroutine("AnimateKimchiReaction");
                    }
                    
                }
            }

            if(GetCurrentExplosionPrefab() != null)
            {
                Vector3 explosionPos = (this.transform.position + collision.transform.position) / 2f;
                explosionPos.z = -0.7f;
            }

            if(destroyOnHit == true)
            {
                DestroyWeapon();
            }
        }

        // The floor check goes by object name and is independent of the body-part branch above.
        if (collision.gameObject.name == "Bottom Wall")
        {
            Vector3 floorPlacement = this.gameObject.transform.position;
            // The floor piece is placed 0.3 below the kimchi with no rotation. It is mirrored in x
            // for values 1–49 out of 1–99.
            floorPlacement.y = floorPlacement.y - 0.3f;
            GameObject hairballOnFloor = Instantiate(floorKimchi, floorPlacement, Quaternion.identity) as GameObject;

            int isFlipping = Random.Range(1, 100);
            if (isFlipping < 50)
            {
                Vector3 kimchiScale = hairballOnFloor.transform.localScale;
                kimchiScale.x *= -1;
                hairballOnFloor.transform.localScale = kimchiScale;
            }

            if(destroyOnHit == true)
            {
                DestroyWeapon();
            }
        }
    }

    /// <summary>
    /// The chewing action and the tint start immediately; the one-second wait only delays the end
    /// of the coroutine.
    /// </summary>
    IEnumerator AnimateKimchiReaction()
    {
        
        GameController.instance.currentBossRef.PlayHappyChewingAction(3);
        GameController.instance.currentBossRef.changeEntireBossColour( kimchiColor, 0.5f, false, true, 1.0f );
        yield return new WaitForSeconds(1.0f);
    }
}
