/*
 * A thrown shuriken that homes on the boss body, spins its graphic, and can hit the boss a set
 * number of times. InitialLaunch pushes it toward the aimed point or, with auto-aim, toward a
 * random point between the boss body and head. Each body-part hit explodes, damages and plays a
 * sound, then pauses homing and collisions for doHomingWait seconds. Once hitTimes reaches zero,
 * the shuriken is destroyed a second later.
 */
using System.Collections;
using UnityEngine;

[AddComponentMenu("GalaxyHair2D/Weapon/ShurikenWeapon")]
public class ShurikenWeaponScript : WeaponScript
{
    public bool autoAim = true;
    public bool homingEnabled = true;
    public float homingForce = 100.0f;
    public float homingMaximumSpeed = 40.0f;
    public float homingRotateSpeed = 500.0f;
    public float doHomingWait = 1.0f;
    public int hitTimes = 3;
    public GameObject shurikenGraphic;

    protected float weaponTimer;
    protected Transform bossBodyTransform;
    protected Transform bossHeadTransform;

    protected override void Reset()
    {
        base.Reset();
        this.lastForever = false;
    }

    protected override void Awake()
    {
        base.Awake();
        // Caches the boss transforms used for auto-aim in InitialLaunch.
        this.bossBodyTransform = this.bossBody.transform;
        this.bossHeadTransform = this.bossHead.transform;
    }

    protected override void Start()
    {
        base.Start();
    }

    protected override void Update()
    {
        weaponTimer += Time.deltaTime;

        if (homingEnabled && rigidbody != null)
        {
            // The pull is not normalized: the offset is multiplied by its own squared length, so
            // the force grows with the cube of the distance. At distance 2 it is 8 times the base
            // force; at 0.5 it is an eighth.
            float _force = homingForce * Time.deltaTime * gameObject.rigidbody.mass;
            Vector3 _direction = GameController.instance.currentBossRef.body.transform.position - transform.position;
            gameObject.rigidbody.AddForce(_direction * _direction.sqrMagnitude * _force, ForceMode.Force);

            // Speed is then capped at homingMaximumSpeed.
            if (gameObject.rigidbody.velocity.magnitude > homingMaximumSpeed)
            {
                gameObject.rigidbody.velocity = gameObject.rigidbody.velocity.normalized * homingMaximumSpeed;
            }
        }

        Vector3 _euler = shurikenGraphic.transform.rotation.eulerAngles;
        // Spins the graphic at 700 degrees per second; only the graphic turns, not the physics
        // body.
        _euler.z -= Time.deltaTime * 700.0f;
        shurikenGraphic.transform.eulerAngles = _euler;
    }

    public override void InitialLaunch(Vector3 aimPosition, float force)
    {
        Vector3 direction = Vector3.zero;
        GameObject thisGO = gameObject;

        // Random position between the boss body and head
        if (autoAim || aimPosition == Vector3.zero)
        {
            // body + (head - body) * r picks a point on the line from the body (r = 0) to the head
            // (r = 1).
            Vector3 TargetPoint = (bossHeadTransform.position - bossBodyTransform.position) * Random.value + bossBodyTransform.position;
            direction = TargetPoint - thisGO.transform.position;
        }
        else
        {
            // Aimed position
            direction = aimPosition - thisGO.transform.position;
        }

        // Multiplying by mass gives the same speed change for any mass.
        thisGO.rigidbody.AddForce(direction.normalized * initialForce * thisGO.rigidbody.mass);

        Quaternion rotation = Quaternion.LookRotation(direction, new Vector3(0, 0, -1));
        rotation.x = 0;
        rotation.y = 0;
        thisGO.transform.rotation = rotation;

        GHUtility.PlaySound(creationSounds, this.transform.position);
    }

    protected override void OnCollisionEnter(Collision collision)
    {
        if (collision.gameObject.tag == "BodyPart")
        {
            DoExplosion(explosionRadius, explosionForce, explosionUpwardMult, gameObject.transform.position);
            SendBossDamage(collision);
            GHUtility.PlaySound(collideBossSounds, this.transform.position);

            homingEnabled = false;
            // Disabling the collider for the pause stops the same contact from counting as
            // repeated hits.
            this.collider.enabled = false;
            StartCoroutine(doHomingAgain());

            hitTimes--;
            if (hitTimes <= 0)
            {
                StartCoroutine(DestorySoonAction());
            }
        }
    }

    private IEnumerator doHomingAgain()
    {
        yield return new WaitForSeconds(doHomingWait);
        homingEnabled = true;
        this.collider.enabled = true;
    }

    private IEnumerator DestorySoonAction()
    {
        yield return new WaitForSeconds(1f);
        Destroy(gameObject);
    }
}
