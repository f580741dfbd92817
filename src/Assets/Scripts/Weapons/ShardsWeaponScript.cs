/*
 * A thrown shard that, when allowed to stab, lodges in a boss body part it hits and deals one cut
 * wound. A shard starts able to stab with a 20 % chance and gains the ability after touching a
 * wall. StabBoss swaps to the stuck sprite, restarts the auto-destroy timer with the on-boss time,
 * removes the shard's physics and parents it to the part. A check 0.2 s later destroys the shard
 * if it no longer overlaps that part.
 */
using System.Collections;
using UnityEngine;
[AddComponentMenu("GalaxyHair2D/Weapon/ShardsWeapon")]
public class ShardsWeaponScript : WeaponScript
{
    public int shardNumber;
    public float DESTROY_TIME_ON_BOSS = 15f;

    private bool canStab;
    private GameObject stabbedBodyPart;

    protected override void Reset()
    {
        base.Reset();
        // Marks shards to last forever by default; StabBoss still sets its own destroy timer.
        lastForever = true;
    }

    protected override void Awake()
    {
        base.Awake();
    }

    protected override void Start()
    {
        base.Start();
        if (Random.value < 0.2)
        {
            canStab = true;
        }
    }

    protected override void Update()
    {
        base.Update();
    }

    protected override void OnCollisionEnter(Collision collision)
    {
        base.OnCollisionEnter(collision);
        if (canStab && collision.gameObject.tag == "BodyPart")
        {
            StabBoss(collision);
            return;
        }

        if (collision.gameObject.tag == "Wall")
        {
            // A bounce off a wall arms the shard, so its next body-part hit stabs.
            canStab = true;
            return;
        }
    }

    public void setColor(Vector4 iColor)
    {
        tk2dSprite comp = base.gameObject.GetComponent<tk2dSprite>() as tk2dSprite;
        if (comp)
        {
            comp.color = iColor;
        }
    }

    IEnumerator DestroyIfTooFarFromBoss()
    {
        yield return new WaitForSeconds(0.2f);

        // A tiny sphere at the shard's position finds the colliders it still sits in; if none
        // belongs to the stabbed part, the shard is destroyed.
        Collider[] colliders = Physics.OverlapSphere(transform.position, 0.001f);
        bool needToDestroy = true;
        foreach (Collider oneCollider in colliders)
        {
            if (!oneCollider)
            {
                continue;
            }

            if (oneCollider.gameObject == stabbedBodyPart)
            {
                needToDestroy = false;
            }
        }

        if (needToDestroy)
        {
            DestroyWeapon();
        }
    }

    private void StabBoss(Collision collision)
    {
        // Only the first contact is used, and the shard's up axis is turned to point into the
        // surface.
        ContactPoint contactPoint = collision.contacts[0];
        Quaternion rot = Quaternion.FromToRotation(Vector3.up, -contactPoint.normal);
        Vector3 pos = contactPoint.point;
        rigidbody.velocity = Vector3.zero;
        tk2dSprite thisSprite = gameObject.GetComponent<tk2dSprite>();
        thisSprite.spriteId = thisSprite.GetSpriteIdByName("Shard" + shardNumber + "_2");

        // Stops the pending lifetime and any earlier overlap check before the on-boss timer
        // starts.
        StopAllCoroutines();
        StartCoroutine(AutoDestroyWeapon(DESTROY_TIME_ON_BOSS));

        GameController.instance.InstantiatePS(GetCurrentExplosionPrefab(), transform.position, Quaternion.identity);
        // Fixed depth in front of the boss.
        pos.z = -0.54f;
        canStab = false;
        // Without its collider and rigidbody, the shard simply follows its new parent.
        Destroy(collider);
        Destroy(rigidbody);
        transform.position = pos;
        transform.rotation = rot;
        transform.parent = collision.transform;
        stabbedBodyPart = collision.gameObject;
        StartCoroutine(DestroyIfTooFarFromBoss());
        new MessageAttackBoss(collision.gameObject.GetComponent<BodyPart>(), 2f, weaponType, WoundType.Cut, 0.3f, criticalMultiplier);
    }
}
