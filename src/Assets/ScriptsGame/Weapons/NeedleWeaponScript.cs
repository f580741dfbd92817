/*
 * Handles a fast arrow-like projectile's hits on top of the arrow weapon's attach and explosion
 * state. A boss hit damages, may stick to the part, explodes there and adds a stab particle; a hit
 * on another wall or object explodes and may stick. The first wall the needle touches is
 * remembered and contacts with it are ignored, so it can leave that wall without triggering. After
 * any effective hit the needle marks itself attached and may lighten, detonate the object or
 * destroy itself.
 */
using UnityEngine;

/*
 * Needle is an arrow-like projectile weapon that carries incredibly high speed.
 * 
 * 
 */

public class NeedleWeaponScript : ArrowWeaponScript
{
    public GameObject needleOnStabPSPrefab;
    
    // Update is called once per frame
    protected override void Update()
    {
        base.Update();
    }

    public override void DoExplosion(float iRadius, float iPower, float iUpwardMult, Vector3 iPosition, GameObject collisionGO)
    {
        base.DoExplosion(iRadius, iPower, iUpwardMult, iPosition, collisionGO);
        
    }

    protected override void OnCollisionEnter(Collision collision)
    {
        bool isFirstWall = false;
        if (firstWallGO != null)
        {
            print("first wall name:" + firstWallGO.name);
        }
        if (!hasAttached)
        {

            bool needAttachObject = false;

            Vector3 explosionPosition = transform.position;
            if (collision.gameObject.tag == "BodyPart")
            {
                // Moves the effect to the midpoint between needle and body part.
                explosionPosition = (transform.position + collision.transform.position) / 2f;
            
                hasStabbedBoss = true;


                SendBossDamage(collision);


                if (willAttachToBoss)
                {
                    needAttachObject = true;
                    transform.parent = collision.transform;
                }


                GHUtility.PlaySound(collideBossSounds, transform.position);


                        DoExplosion(explosionRadius, explosionForce, explosionUpwardMult, explosionPosition, collision.gameObject);

                    // The stab particle is parented to the needle at local (0, 0.43, 0), so it
                    // travels with it.
                    GameObject obj = GameController.instance.InstantiatePS(needleOnStabPSPrefab , Vector3.zero, Quaternion.identity);
                    obj.transform.parent = gameObject.transform;
                    obj.transform.localPosition = new Vector3(0, 0.43f, 0);


            }
            else if (collision.gameObject.tag == "Wall")
            {
                

                print("firt wall grabbed:" + firstWallGrabbed);
                

                // Example: touching wall A, then A again, then wall B: both A contacts set
                // isFirstWall and do nothing, while B stabs and explodes.
                if (!firstWallGrabbed)
                {
                    firstWallGO = collision.gameObject;
                    firstWallGrabbed = true;
                    isFirstWall = true;
                }

                if (firstWallGrabbed && firstWallGO == collision.gameObject)
                {
                    isFirstWall = true;
                }

                if (!isFirstWall)
                {
                    if (willAttachToWall)
                    {
                        needAttachObject = true;
                        transform.parent = collision.transform;
                        // Swaps the explosion prefab to the wall effect for this and any later
                        // explosion.
                        prefabExplosion = PrefabPSWall;
                    }


                    GHUtility.PlaySound(collideWallSounds, transform.position);

                    DoExplosion(explosionRadius, explosionForce, explosionUpwardMult, explosionPosition);

                    print("explode at wall:" + collision.gameObject.name);
                }
            } 
            else
            {
                    if (willAttachToWall)
                    {
                        needAttachObject = true;
                        transform.parent = collision.transform;
                        prefabExplosion = PrefabPSWall;
                    }

                    GHUtility.PlaySound(collideWallSounds, transform.position);


                    DoExplosion(explosionRadius, explosionForce, explosionUpwardMult, explosionPosition);
                print("explode at other object:" + collision.gameObject.name);
            }

            // Removing the rigidbody leaves the needle moving only with its new parent.
            if ((!isFirstWall) && needAttachObject)
            {
                Destroy(rigidbody);
            }

        }

        
        print("roard: is first wall:" + isFirstWall);
        // Also runs on contacts after hasAttached is already set, since isFirstWall stays false
        // then, so later contacts can still detonate or destroy.
        if (!isFirstWall)
        {
            hasAttached = true;

            if (destroyColliderAfterStabbed)
            {
                StartCoroutine(MakeWeaponLight());
               
            }

            if (willDetonateOtherObjects)
                DetonateObject(collision.gameObject);

            
                if (DESTROY_AFTER_EXPLOSION)
                {
                    DestroyWeapon();
                }
        }



    }

    protected override void AddWallRemains(Vector3 iPosition)
    {
        base.AddWallRemains(iPosition);
    }
	
}
