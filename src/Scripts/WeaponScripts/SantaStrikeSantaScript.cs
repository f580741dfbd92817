/*
 * Flies one airstrike plane across the screen and releases its payload according to the attack
 * mode it was given. The controller instantiates the plane, hands it a back-reference through
 * setPlaneWeaponController and then calls InitializePlane, which jitters the flight path, picks a
 * direction and starts the movement tween. Each frame, Update watches the plane's x position and
 * fires once for drop, homing and straight-shot modes, or drops bombs on a timer for carpet
 * bombing. When the tween reaches its destination, the plane tells the controller to forget it and
 * destroys itself.
 */
using UnityEngine;

public class SantaStrikeSantaScript : WeaponScript 
{
    public float explosionCoolDownTime = 0.2f;
    protected float explosionCoolDownTimer = 0;

    public AudioClip hohohoSound;

    
    public Vector3 planeStartPosition = Vector3.zero;
    public Vector3 planeEndPosition = Vector3.one;
    public float planeDriveTime = 2.5f;
    /// <summary>
    /// True when the plane flies from planeEndPosition back to planeStartPosition with its sprite
    /// mirrored. It also sets which side counts as ahead when firing and which endpoint ends the
    /// flight.
    /// </summary>
    protected bool directionFlag = false;

    protected GameObject PlaneWeaponController;

    public GameObject missleToLaunchPrefab;
    public GameObject missleToStraightShootPrefab;
    public GameObject missileToHomingPrefab;
    /// <summary>
    /// Index 0 is the usual carpet bomb; the higher indices are picked only through
    /// chanceToCarpetBombOther.
    /// </summary>
    public GameObject[] missileToCarpetBombPrefab;
    
    private Vector3 targetPosition = Vector3.zero;
    private AirStrikeAttackMode attackMode = AirStrikeAttackMode.drop;

    /// <summary>
    /// Latches after the single volley of drop, homing and straight-shot modes, because the firing
    /// test stays true for several frames and would otherwise fire every frame.
    /// </summary>
    private bool hasFiredMissiles = false;
    /// <summary>
    /// Starts at zero, so the first carpet-bomb check runs on the first frame.
    /// </summary>
    private float carpetBombDelayTimer;
    public float carpetBombDelayTime = 0.5f;
    /// <summary>
    /// Set by the wall check of the previous tick, so each drop is gated by where the plane was one
    /// interval earlier. It starts false, so the first tick drops nothing.
    /// </summary>
    private bool canDropBombs;
    private int carpetBombToBomb = 0;
    public float chanceToCarpetBombOther = 0.1f;

    protected override void Start()
    {
        base.Start();
        // The level is read from GameController's array, indexed by the SantaStrike enum value.
        currentLevel = GameController.instance.GetAllWeaponLevels()[(int)WeaponType.SantaStrike];

        if (creationSounds.Length > 0)
        {
            GHUtility.PlaySound(creationSounds[Random.Range(0, creationSounds.Length)]);
        }
    }

    /// <summary>
    /// Sets the mode, target and flight path that Update compares against, so it has to run right
    /// after the plane is instantiated.
    /// </summary>
    public virtual void InitializePlane(Vector3 target, AirStrikeAttackMode attackMode)
    {
        // Both endpoints share one depth. Each y shifts by a random amount between -0.5 and 0.5,
        // and the flight time shrinks by up to 0.25 s, so consecutive planes don't overlap
        // exactly.
        planeStartPosition.z = -.54f;
        planeEndPosition.z = -.54f;

        planeEndPosition.y += (Random.value - .5f);
        planeStartPosition.y += (Random.value - .5f);
        planeDriveTime -= Random.value * 0.25f;



        this.targetPosition = target;
        this.attackMode = attackMode;

        if (this.attackMode == AirStrikeAttackMode.homing)
        {
            // Homing planes ignore the touch point and release at the midpoint of the already
            // jittered flight path.
            targetPosition = (planeStartPosition + planeEndPosition) / 2;
        }

        if (attackMode == AirStrikeAttackMode.carpetBomb)
        {
            if (Random.value < chanceToCarpetBombOther)
            {
                // The int overload of Random.Range excludes its upper bound, so this picks one of
                // the prefabs after index 0.
                carpetBombToBomb = Random.Range(1, missileToCarpetBombPrefab.Length);
            }
            else
            {
                carpetBombToBomb = 0;
            }
        }


        if(attackMode == AirStrikeAttackMode.straightShot)
        {
            // Straight shots enter from the side chosen by the sign of the target's x. A target at
            // x >= 0 starts the plane mirrored at planeEndPosition; a negative x starts it at
            // planeStartPosition.
            if(this.targetPosition.x >= 0)
            {
                Vector3 temp = transform.localScale;
                temp.x *= -1f;
                transform.localScale = temp;

                transform.position = planeEndPosition;
                GHUtility.MoveTo(gameObject, planeStartPosition, planeDriveTime);
                directionFlag = true;
            }
            else
            {
                transform.position = planeStartPosition;
                GHUtility.MoveTo(gameObject, planeEndPosition, planeDriveTime);
                directionFlag = false;
            }
        }
        else if (Random.Range(0, 2) < 1)
        {
            Vector3 temp = transform.localScale;
            temp.x *= -1f;
            transform.localScale = temp;

            transform.position = planeEndPosition;
            GHUtility.MoveTo(gameObject, planeStartPosition, planeDriveTime);
            directionFlag = true;
        }
        else
        {
            transform.position = planeStartPosition;
            GHUtility.MoveTo(gameObject, planeEndPosition, planeDriveTime);
            directionFlag = false;
        }
    }

    protected override void Update()
    {
        base.Update();

        


        if (attackMode == AirStrikeAttackMode.drop || attackMode == AirStrikeAttackMode.homing)
        {
            // Fires when the point one unit ahead of the plane falls in the same whole-number
            // column as the target. Casting to int truncates toward zero: a plane at x 3.4 with
            // directionFlag true gives 4.4 → 4, which matches a target at 4.9.
            if ((int)(transform.position + (directionFlag ? Vector3.right : Vector3.left)).x == (int)(targetPosition.x) && hasFiredMissiles == false)
            {
                int numberOfMissiles = 0;
                Vector3 spawnPosition = transform.position;
                Vector3 increment = Vector3.right * 0.7f;
                
                if (hohohoSound != null)
                    GHUtility.PlaySound(hohohoSound, transform.position);

                if (attackMode == AirStrikeAttackMode.drop)
                {
                    // Two bombs per level step: level 0 drops 2 and level 2 drops 6.
                    numberOfMissiles = (currentLevel + 1) * 2;
                    spawnPosition += directionFlag ? Vector3.right : Vector3.left;
                    spawnPosition.z += 0.3f;
                    spawnPosition.y -= 0.3f;

                    // Shifts back by (n - 1) / 2 spacings so the row is centred on the point
                    // ahead. With n = 4 the start moves back 1.05, and bombs spawn at -1.05,
                    // -0.35, 0.35 and 1.05.
                    spawnPosition -= increment * ((numberOfMissiles - 3) * .5f + 1);

                    if (missleToLaunchPrefab != null)
                    {
                        for (int i = 0; i < numberOfMissiles; i++)
                        {
                            // Each bomb is turned a quarter turn toward the flight direction, then
                            // pushed and spun the same way.
                            GameObject go = Instantiate(missleToLaunchPrefab, spawnPosition, directionFlag ? Quaternion.AngleAxis(-90, Vector3.forward) : Quaternion.AngleAxis(90, Vector3.forward)) as GameObject;
                            go.rigidbody.AddForce(1000f * (directionFlag ? Vector3.right : Vector3.left));
                            go.rigidbody.AddTorque(80 * (directionFlag ? Vector3.back : Vector3.forward));

                            spawnPosition += increment;
                            if (go.GetComponent<WeaponScript>() != null)
                            {
                                print("WOWOWOWOW" + GameController.instance.GetWeaponLevel(WeaponType.SantaStrike));
                                // Spawned bombs take the weapon level from GameController at this
                                // moment, not this plane's cached currentLevel.
                                go.GetComponent<WeaponScript>().SetLevel(GameController.instance.GetWeaponLevel(WeaponType.SantaStrike));
                            }
                        }
                    }
                }
                else if (attackMode == AirStrikeAttackMode.homing)
                {
                    numberOfMissiles = 1;
                    print("firing " + numberOfMissiles + "Missiles");
                    spawnPosition.z += 0.05f;
                    spawnPosition.y -= 0.5f;
                    // The homing missile spawns two units ahead of the plane and half a unit below
                    // it.
                    spawnPosition.x += directionFlag ? 2 : -2; 

                    if (missileToHomingPrefab != null)
                    {
                        for (int i = 0; i < numberOfMissiles; i++)
                        {
                            GameObject go = Instantiate(missileToHomingPrefab, spawnPosition, directionFlag ? Quaternion.AngleAxis(-90, Vector3.forward) : Quaternion.AngleAxis(90, Vector3.forward)) as GameObject;


                            spawnPosition += increment;
                            if (go.GetComponent<WeaponScript>() != null)
                            {
                                go.GetComponent<WeaponScript>().SetLevel(GameController.instance.GetWeaponLevel(WeaponType.SantaStrike));
                                print("missle level : " + go.GetComponent<WeaponScript>().currentLevel);
                            }
                        }
                    }
                }
                hasFiredMissiles = true;
            }
        }
        else if (attackMode == AirStrikeAttackMode.straightShot)
        {
            // Straight shots ignore the target column and fire when the point ahead reaches the x
            // = 0 column. Because of truncation, that column spans x from just above -1 to just
            // below 1.
            if (((int)(transform.position + (directionFlag ? Vector3.right : Vector3.left)).x) == 0 && hasFiredMissiles == false)
            {
                Vector3 spawnPosition = transform.position;

                spawnPosition.z += 0.05f;
                spawnPosition.y -= 0.5f;

                GameObject go = Instantiate(missleToStraightShootPrefab, spawnPosition, directionFlag ? Quaternion.AngleAxis(-90, Vector3.forward) : Quaternion.AngleAxis(90, Vector3.forward)) as GameObject;
                // The launch aims at targetPosition, which in this mode is the raw touch point.
                go.GetComponent<ArrowWeaponScript>().InitialLaunch(targetPosition, 200);
                hasFiredMissiles = true;
            }
        }
        else if (attackMode == AirStrikeAttackMode.carpetBomb)
        {
            carpetBombDelayTimer -= Time.deltaTime;

            if (carpetBombDelayTimer <= 0)
            {
                // A bomb drops only if the previous tick's wall check passed. The chosen prefab
                // index stays fixed for the whole flight.
                if (missileToCarpetBombPrefab != null && canDropBombs)
                {
                    Vector3 spawnPosition = transform.position;

                    spawnPosition.z += 0.05f;

                    GameObject go = Instantiate(missileToCarpetBombPrefab[carpetBombToBomb], spawnPosition, Quaternion.identity) as GameObject;

                }
                carpetBombDelayTimer = carpetBombDelayTime;

                // Any collider within 0.25 units tagged Wall, other than the one named Top Wall,
                // blocks the next drop.
                Collider[] colliders = Physics.OverlapSphere(transform.position, 0.25f);
                canDropBombs = true;
                foreach (Collider collider in colliders)
                {
                    if (collider.gameObject.tag == "Wall" && collider.gameObject.name != "Top Wall")
                    {
                        canDropBombs = false;
                    }
                }
            }
        }

        // Unity's Vector3 equality is approximate, so this matches once the tween lands on the
        // endpoint in the flight direction.
        if (transform.position == planeEndPosition && directionFlag == false)
        {
            

            // With a controller, SafeRemoveOldPlane clears its handle before the plane is
            // destroyed; without one, the plane just destroys itself.
            if (PlaneWeaponController != null)
            {
                SantaStrikeWeaponScript weaponController = PlaneWeaponController.GetComponent<SantaStrikeWeaponScript>();
                weaponController.SafeRemoveOldPlane();
                DestroyObject(gameObject);
            }
            else
            {
                DestroyObject(gameObject);
            }
        }
        else if (transform.position == planeStartPosition && directionFlag == true)
        {
            if (PlaneWeaponController != null)
            {
                SantaStrikeWeaponScript weaponController = PlaneWeaponController.GetComponent<SantaStrikeWeaponScript>();
                weaponController.SafeRemoveOldPlane();
                DestroyObject(gameObject);
            }
            else
            {
                DestroyObject(gameObject);
            }
        }
    }

    /// <summary>
    /// The controller is notified at the end of the flight only if this was called before then.
    /// </summary>
    public void setPlaneWeaponController(GameObject iPlaneControllerGO)
    {
        PlaneWeaponController = iPlaneControllerGO;
    }
}
