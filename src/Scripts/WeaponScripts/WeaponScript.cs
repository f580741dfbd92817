/*
 * Base behaviour for every weapon object. Awake takes the current boss's head and body from
 * GameController. Start then picks a random image, which may replace criticalMultiplier, and
 * starts the life-time countdown unless lastForever is set. currentLevel indexes the per-level
 * damage, coinsPerHit and maximumCount arrays, so SetLevel has to run before Start for the
 * level-limited image choice to see it. Collisions play sounds and can detonate what was hit,
 * SendBossDamage builds a MessageAttackBoss from the level's values, and DoExplosion shows an
 * effect, pushes nearby bodies and leaves wall remains; the countdown and direct calls both end in
 * the virtual DestroyWeapon.
 */
using UnityEngine;
using System.Collections;

// Base of every weapon: level, per-level damage and coins, launching, boss damage,
// explosions, wall remains and destruction. The boss references are taken in Awake.
public class WeaponScript : MonoBehaviour
{
    // Weapon settings
    public WeaponType weaponType;
    /// <summary>
    /// Index into damage, coinsPerHit and maximumCount; it must be a valid index of the first two
    /// when SendBossDamage runs, while GetMaximumCount alone checks the range.
    /// </summary>
    public int currentLevel = 0;
    public float[] damage = new float[0];
    public float[] coinsPerHit = new float[0];
    public int[] maximumCount = new int[0];
    public WoundType woundType;
    /// <summary>
    /// Sent with every hit; SetRandomImage overwrites it when the chosen image has an entry in
    /// randomImageCriticalMultiplier.
    /// </summary>
    public float criticalMultiplier = 1;

    // Life time and creation
    public bool lastForever = false;
    /// <summary>
    /// Seconds until AutoDestroyWeapon runs; it is read once in Start, so a later change has no
    /// effect.
    /// </summary>
    public float timeToDestroy = 10;
    public bool weaponInFrontOfBoss = false;
    public bool maxCountPreventsCreation = false;
    /// <summary>
    /// InitialLaunch multiplies it by the rigidbody's mass, so the push gives every weapon the same
    /// acceleration whatever its mass.
    /// </summary>
    public float initialForce;

    // Explosion
    public float explosionRadius;
    /// <summary>
    /// Defaults for DoExplosion(Vector3); torqueToOthers spins bodies about z only, and a value of
    /// 0 skips the spin.
    /// </summary>
    public float explosionForce;
    public float explosionUpwardMult;
    public float torqueToOthers;
    public bool willDetonateOtherObjects = false;

    // Sounds
    public AudioClip[] creationSounds = new AudioClip[0];
    public AudioClip[] collideBossSounds = new AudioClip[0];
    public AudioClip[] collideWallSounds = new AudioClip[0];
    public AudioClip[] explosionSounds = new AudioClip[0];

    // Effects
    public GameObject prefabExplosion;
    public GameObject prefabDestroyAnimation;
    /// <summary>
    /// Parallel arrays read by AddWallRemains: each percentage is the share of the random value
    /// that picks its remains prefab.
    /// </summary>
    public GameObject[] prefabExplosionOnWall = new GameObject[0];
    public float[] explosionOnWallPercentage = new float[0];
    /// <summary>
    /// Moves the destroy animation to GHConst.WEAPON_FRONT_Z and the explosion effect to
    /// GHConst.WEAPON_FRONT_PS_Z; without it both keep the weapon's z.
    /// </summary>
    public bool destroyAnimationInFrontOfBoss = false;

    // Random image (chosen in Start); its critical multiplier replaces criticalMultiplier
    public int randomImageIndex = -1;
    public float[] randomImagePercentage = new float[0];
    public string[] randomImageNames = new string[0];
    public int[] randomImageCriticalMultiplier = new int[0];
    public bool randomImageRestrictedByLevel = false;

    // Current boss
    protected BodyPartHead bossHead;
    protected BodyPart bossBody;

    // Editor defaults are the field values above
    protected virtual void Reset()
    {
    }

    /// <summary>
    /// The boss references are taken once, so a boss replaced after this weapon wakes is not seen
    /// by it.
    /// </summary>
    protected virtual void Awake()
    {
        if (GameController.instance != null && GameController.instance.currentBossRef != null)
        {
            bossHead = GameController.instance.currentBossRef.head;
            bossBody = GameController.instance.currentBossRef.body;
        }
    }

    protected virtual void Start()
    {
        SetRandomImage();

        if (!lastForever)
        {
            // Started by method name, so it can also be stopped by that name; the life time is
            // passed as its argument.
            StartCoroutine("AutoDestroyWeapon", timeToDestroy);
        }
    }

    protected virtual void Update()
    {
    }

    protected virtual void FixedUpdate()
    {
    }

    protected virtual void OnCollisionEnter(Collision collision)
    {
        // Only objects tagged BodyPart get the boss sounds; anything else, not just walls, gets
        // the wall sounds.
        if (collision.gameObject.tag == "BodyPart")
        {
            GHUtility.PlaySound(collideBossSounds, transform.position);
        }
        else
        {
            GHUtility.PlaySound(collideWallSounds, transform.position);
        }

        if (willDetonateOtherObjects)
        {
            DetonateObject(collision.gameObject);
        }
    }

    public void SetLevel(int iLevel)
    {
        currentLevel = iLevel;
    }

    // 0 (or less) means no maximum
    public int GetMaximumCount()
    {
        // A missing array or a level out of range gives 0, e.g. maximumCount {3, 5} at level 2
        // returns 0, meaning no maximum.
        if (maximumCount == null || currentLevel < 0 || currentLevel >= maximumCount.Length)
        {
            return 0;
        }
        return maximumCount[currentLevel];
    }

    protected GameObject GetCurrentExplosionPrefab()
    {
        return prefabExplosion;
    }

    // aimPosition is the swipe vector (zero for a tap: aim at the boss)
    public virtual void InitialLaunch(Vector3 aimPosition, float force)
    {
        // A tap aims at a random point on the line from the body to the head: with Random.value
        // 0.5 the target lies halfway between them.
        Vector3 direction = aimPosition;
        if (aimPosition == Vector3.zero && bossHead != null && bossBody != null)
        {
            Vector3 target = (bossHead.transform.position - bossBody.transform.position) * Random.value + bossBody.transform.position;
            direction = target - transform.position;
        }

        // The push follows the normalized direction; a zero direction, as for a tap with no boss
        // references, normalizes to zero and pushes nothing.
        if (rigidbody != null)
        {
            rigidbody.AddForce(direction.normalized * initialForce * rigidbody.mass);
        }
    }

    public virtual void DragEndedOnMenuButton()
    {
    }

    /// <summary>
    /// These overloads take the BodyPart from the object touched; an object without one gets no
    /// damage.
    /// </summary>
    protected void SendBossDamage(Collision collision)
    {
        SendBossDamage(collision.gameObject.GetComponent<BodyPart>());
    }

    protected void SendBossDamage(Collider collider)
    {
        SendBossDamage(collider.gameObject.GetComponent<BodyPart>());
    }

    protected void SendBossDamage(BodyPart bodyPart)
    {
        if (bodyPart == null)
        {
            return;
        }
        // Damage and coins come from the current level, e.g. level 1 sends damage[1] and
        // coinsPerHit[1].
        new MessageAttackBoss(bodyPart, damage[currentLevel], weaponType, woundType, coinsPerHit[currentLevel], criticalMultiplier);
    }

    /// <summary>
    /// Fills the radius, force and upward lift from the weapon's own explosion fields.
    /// </summary>
    public virtual void DoExplosion(Vector3 iPosition)
    {
        DoExplosion(explosionRadius, explosionForce, explosionUpwardMult, iPosition);
    }

    public virtual void DoExplosion(float iRadius, float iPower, float iUpwardMult, Vector3 iPosition)
    {
        DoExplosion(iRadius, iPower, iUpwardMult, iPosition, null);
    }

    // The explosion effect sticks to collisionGO when there is one
    public virtual void DoExplosion(float iRadius, float iPower, float iUpwardMult, Vector3 iPosition, GameObject collisionGO)
    {
        // Only the effect's position may move to the front z; sound, forces and remains use
        // iPosition unchanged.
        Vector3 position = iPosition;
        if (destroyAnimationInFrontOfBoss)
        {
            position.z = GHConst.WEAPON_FRONT_PS_Z;
        }

        GameObject obj = GameController.instance.InstantiatePS(GetCurrentExplosionPrefab(), position, Quaternion.identity);
        if (collisionGO != null && obj != null)
        {
            // Parented to the object hit, so the effect moves with it.
            obj.transform.parent = collisionGO.transform;
        }

        GHUtility.PlaySound(explosionSounds, iPosition);
        AddForceAndTorque(torqueToOthers, iRadius, iPower, iUpwardMult, iPosition);
        AddWallRemains(iPosition);
    }

    // Pushes and spins the other rigidbodies within the radius
    protected void AddForceAndTorque(float iTorque, float iRadius, float iPower, float iUpwardMult, Vector3 iPosition)
    {
        // Every collider within the radius except the weapon's own is taken; destroyed colliders
        // test as false and are skipped.
        Collider[] colliders = Physics.OverlapSphere(iPosition, iRadius);
        foreach (Collider oneCollider in colliders)
        {
            if (!oneCollider || oneCollider.gameObject == gameObject)
            {
                continue;
            }

            Rigidbody body = oneCollider.rigidbody;
            if (body != null)
            {
                body.AddExplosionForce(iPower, iPosition, iRadius, iUpwardMult);
                if (iTorque != 0)
                {
                    body.AddTorque(0, 0, iTorque);
                }
            }
        }
    }

    protected void DetonateObject(GameObject iObject)
    {
        if (iObject == null || iObject == gameObject)
        {
            return;
        }

        // Only objects with a DetonatableScript react; anything else is left alone.
        DetonatableScript detonatable = iObject.GetComponent<DetonatableScript>();
        if (detonatable != null)
        {
            detonatable.DetonateNow();
        }
    }

    // One remains picked by explosionOnWallPercentage, left on the remains wall
    protected virtual void AddWallRemains(Vector3 iPosition)
    {
        GameObject wall = GameController.instance.explosionRemainsWall;
        if (wall == null)
        {
            return;
        }

        // Cumulative bands: with percentages {0.3, 0.5}, a random value of 0.2 picks entry 0, 0.6
        // picks entry 1 (0.3 < 0.6 <= 0.8) and 0.9 picks none, so remains appear 80% of the time.
        // A chosen entry with no prefab ends the search without remains.
        float randomPos = Random.value;
        float accumulatedPercentage = 0;
        for (int i = 0; i < explosionOnWallPercentage.Length; i++)
        {
            accumulatedPercentage += explosionOnWallPercentage[i];
            if (randomPos > accumulatedPercentage)
            {
                continue;
            }

            if (i < prefabExplosionOnWall.Length && prefabExplosionOnWall[i] != null)
            {
                GameObject remains = GameController.instance.CreateFruitRemains(prefabExplosionOnWall[i], wall.transform, iPosition, 0.8f);
                if (remains != null)
                {
                    Vector3 localPosition = remains.transform.localPosition;
                    // The local z is reset to 0 so the remains lie on the wall's own plane.
                    remains.transform.localPosition = new Vector3(localPosition.x, localPosition.y, 0);
                }
            }
            break;
        }
    }

    protected virtual void SetRandomImage()
    {
        int count = randomImagePercentage.Length;
        // Below level 2, the restriction keeps the first currentLevel images: with three images at
        // level 1, only image 0 can be chosen, and level 0 allows none.
        if (randomImageRestrictedByLevel && currentLevel < 2 && count > currentLevel)
        {
            count = currentLevel;
        }

        float randomValue = Random.value;
        for (int i = 0; i < count; i++)
        {
            // Subtracting each percentage walks the same cumulative bands as AddWallRemains: with
            // {0.5, 0.3, 0.2}, a value of 0.7 passes entry 0 and lands in entry 1, since 0.2 <=
            // 0.3.
            if (randomValue > randomImagePercentage[i])
            {
                randomValue -= randomImagePercentage[i];
                continue;
            }

            randomImageIndex = i;

            tk2dSprite sprite = GetComponent<tk2dSprite>();
            if (sprite != null && i < randomImageNames.Length && randomImageNames[i] != null && randomImageNames[i].Trim() != string.Empty)
            {
                int spriteId = sprite.GetSpriteIdByName(randomImageNames[i]);
                // A lookup result of 0 or less leaves the sprite unchanged.
                if (spriteId > 0)
                {
                    sprite.spriteId = spriteId;
                }
            }

            if (i < randomImageCriticalMultiplier.Length)
            {
                // The chosen image's multiplier replaces criticalMultiplier even when its sprite
                // name was empty or not found.
                criticalMultiplier = randomImageCriticalMultiplier[i];
            }
            break;
        }
    }

    protected IEnumerator AutoDestroyWeapon(float iTime)
    {
        // WaitForSeconds counts scaled game time, so the countdown stands still while
        // Time.timeScale is 0.
        yield return new WaitForSeconds(iTime);
        // Passes true so an override can tell a timed-out weapon from one destroyed on purpose;
        // the base method ignores the flag.
        DestroyWeapon(true);
    }

    public virtual void DestroyWeapon()
    {
        DestroyWeapon(false);
    }

    // autoDestroyed: the life time ran out
    public virtual void DestroyWeapon(bool autoDestroyed)
    {
        // Spawned at the weapon's last position before the weapon's object is destroyed.
        if (prefabDestroyAnimation != null)
        {
            Vector3 position = transform.position;
            if (destroyAnimationInFrontOfBoss)
            {
                position.z = GHConst.WEAPON_FRONT_Z;
            }
            GameController.instance.InstantiatePS(prefabDestroyAnimation, position, Quaternion.identity);
        }

        Destroy(gameObject);
    }
}
