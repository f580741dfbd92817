/*
 * Makes an ornament weapon that damages and rings on boss hits and can hang from the top wall.
 * Static counters are shared by all ornaments: totalOrnaments, raised in Start and lowered in
 * OnDestroy, caps how many exist, and attachedToCeilingNum caps how many hang. A static
 * jingleNotes counter advances on head hits and ceiling attachments to step through the clips.
 * Once hanging, explosions and destroy animations give way to small particle effects.
 */
using UnityEngine;

/*
 * 
 * class OrnamentWeaponScript : FruitWeaponScript
 * 
 */ 
public class OrnamentWeaponScript : FruitWeaponScript
{
    /// <summary>
    /// Values of 0 or below play jingles[0], 1 to 4 play that clip; from -6, seven plays use clip
    /// 0, then clips 1–4, then it wraps to -7, giving eight clip-0 plays in later cycles, so
    /// jingles needs at least five entries.
    /// </summary>
    private static int jingleNotes = -6;
    public bool destroyOnHit = true;
    public AudioClip[] jingles;
    private bool isAttachedToCeiling = false;
    private static int attachedToCeilingNum = 0;
    public int maxAttachToCeiling = 7;
    public GameObject snowSpawnPS;
    public GameObject attachmentPS;
    public GameObject miniExplodePS;

    // Use this for initialization
    protected override void Start()
    {
        base.Start();
        totalOrnaments++;
        // An ornament beyond maxOrnaments destroys itself; OnDestroy still lowers the count,
        // keeping the total balanced.
        if (totalOrnaments > maxOrnaments)
        {
            Destroy(gameObject);
        }
    }

    protected override void OnCollisionEnter(Collision collision)
    {
        float velocitySquareMag = collision.relativeVelocity.sqrMagnitude;
        // velocityToExplode is compared with the squared relative speed.
        if (collision.gameObject.tag == "BodyPart" && velocitySquareMag > velocityToExplode)
        {
            SendBossDamage(collision);

            if (GetCurrentExplosionPrefab() != null)
            {
                Vector3 mergedPosition = (transform.position + collision.transform.position) / 2f;
                mergedPosition.z = -0.7f;
                if (!isAttachedToCeiling)
                {
                    DoExplosion(explosionRadius, explosionForce, explosionUpwardMult, mergedPosition);
                }
                else
                {
                    GameObject obj = (GameObject)GameObject.Instantiate(miniExplodePS, gameObject.transform.position, Quaternion.identity);
                }
                if (collision.gameObject.name == "head")
                {
                    int jingleID = 0;
                    if (jingleNotes > 0)
                    {
                        jingleID = jingleNotes;
                    }
                    GHUtility.PlaySound(jingles[jingleID], transform.position);
                    jingleNotes++;
                    if (jingleNotes > 4)
                    {
                        jingleNotes = -7;
                    }
                }
                else
                {
                    // Body parts other than the head play the current note without advancing it.
                    int jingleID = 0;
                    if (jingleNotes > 0)
                    {
                        jingleID = jingleNotes;
                    }
                    GHUtility.PlaySound(jingles[jingleID], transform.position);
                }
            }


            if (destroyOnHit)
            {
                DestroyWeapon();
            }
        }

        // The shared count is checked against this instance's maxAttachToCeiling.
        if (collision.gameObject.name == "Top Wall" && attachedToCeilingNum < maxAttachToCeiling)
        {
            GameObject obj = (GameObject)GameObject.Instantiate(attachmentPS, gameObject.transform.position, Quaternion.identity);
            Vector3 moveDelta = gameObject.transform.position;
            moveDelta.y -= 0.3f;
            gameObject.transform.position = moveDelta;
            // After dropping the ornament 0.3 down, a FixedJoint ties it to the top wall's
            // rigidbody so it hangs there.
            FixedJoint joint = gameObject.AddComponent<FixedJoint>();
            joint.connectedBody = collision.gameObject.rigidbody;
            isAttachedToCeiling = true;
            attachedToCeilingNum++;
            int jingleID = 0;
            if (jingleNotes > 0)
            {
                jingleID = jingleNotes;
            }
            GHUtility.PlaySound(jingles[jingleID], transform.position);
            jingleNotes++;
            if (jingleNotes > 4)
            {
                jingleNotes = -7;
            }
        }
    }

    public override void DoExplosion(float iRadius, float iPower, float iUpwardMult, Vector3 iPosition, GameObject collisionGO)
    {
        Vector3 position = iPosition;
        if (destroyAnimationInFrontOfBoss)
        {
            position.z = -0.7f;
        }
        // Hanging ornaments skip the explosion prefab; given a collision object, the effect is
        // parented to it so it follows.
        if (prefabExplosion != null && isAttachedToCeiling == false)
        {
            GameObject obj = GameController.instance.InstantiatePS(prefabExplosion, position, Quaternion.identity);

            if (collisionGO != null && obj != null)
            {
                obj.transform.parent = collisionGO.transform;
            }
        }
        GHUtility.PlaySound(explosionSounds, iPosition);
        AddForceAndTorque(torqueToOthers, iRadius, iPower, iUpwardMult, iPosition);
        AddWallRemains(iPosition);
    }

    public override void DestroyWeapon()
    {
        if (isAttachedToCeiling == true)
        {
            GameObject obj = (GameObject)GameObject.Instantiate(snowSpawnPS, gameObject.transform.position, Quaternion.identity);
        }
        // Passes false; for hanging ornaments the snow particle here replaces the destroy
        // animation skipped below.
        DestroyWeapon(false);
    }

    public override void DestroyWeapon(bool autoDestoried)
    {
        if (prefabDestroyAnimation != null && isAttachedToCeiling == false)
        {
            Vector3 position = gameObject.transform.position;
            if (destroyAnimationInFrontOfBoss)
            {
                position.z = -0.54f;
            }
            GameController.instance.InstantiatePS(prefabDestroyAnimation, position, Quaternion.identity);
        }

        Destroy(gameObject);
    }

    public void OnDestroy()
    {
        // Frees this ornament's ceiling slot and overall slot so others can spawn or hang.
        if (isAttachedToCeiling == true)
            attachedToCeilingNum--;
        totalOrnaments--;
    }
    private static int totalOrnaments = 0;
    public int maxOrnaments = 20;
}
