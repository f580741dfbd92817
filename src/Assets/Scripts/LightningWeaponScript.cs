/*
 * A touch-driven weapon that follows the finger along a fixed height and, while the touch is held,
 * spawns lightning at a steady rhythm and opens its trigger collider to hit things. WeaponAction
 * sets isSlashing when a touch begins and clears it when the touch ends; DragEndedOnMenuButton
 * also clears it. Update counts down the animation cooldown and keeps the collider off while it
 * runs, then re-arms it, spawns LightningPrefab and enables the collider. OnTriggerEnter only acts
 * while slashing and off cooldown. It throws the touched rigidbody upward, then either damages the
 * boss for body parts or launches BulletPrefab at the hit point.
 */
using UnityEngine;

public class LightningWeaponScript : WeaponScript
{
    public GameObject LightningPrefab;
    public int maximumExplosionTimes = -1;
    public float velocityToExplode;
    public float explosionCoolDown = 0.3f;
    public float launchSpeed = 10;
    protected Vector3 startSlashPosition;
    protected Vector3 lastDeltaPosition;
    public Vector2 dragOffset = new Vector2(0, 0);
    protected float explosionCoolDownTimer = 0;
    protected ForegroundController foregroundController;
    public bool showBrightLight;
    public bool canOnlySlashBoss;
    public AudioClip[] allSwingSounds;
    private float swingVolume = 0.15f;

    protected int explosionCount = 0;
    protected bool isSlashing = false;
    public float animationCoolDownTimer = 0;
    public float[] animationCoolDown;
	
	public GameObject BulletPrefab;

    protected override void Reset()
    {
        base.Reset();
        lastForever = true;
    }
	


    protected override void Awake()
    {
        base.Awake();
    }

    protected override void Start()
    {
        base.Start();
        // Requires an object at Controllers/PlaySceneController with a ForegroundController when
        // Start runs; it is used only when showBrightLight is set.
        foregroundController = GameObject.Find("Controllers/PlaySceneController").GetComponent<ForegroundController>();
    }

    protected override void Update()
    {
        // The timer keeps dropping while it is zero or above, so it settles just below zero, which
        // OnTriggerEnter treats as ready.
        if (explosionCoolDownTimer >= 0)
            explosionCoolDownTimer -= Time.deltaTime;

        // While the burst cooldown runs, the collider stays off, so hits only register on the
        // frame a burst fires.
        if (animationCoolDownTimer > 0)
        {
            animationCoolDownTimer -= Time.deltaTime;
            collider.enabled = false;
        }

        if (isSlashing)
        {
            // Example: animationCoolDown[currentLevel] = 0.5 gives one lightning spawn about every
            // 0.5 s while slashing. The collider is enabled here and switched off again on the
            // next Update, because the timer is then above zero.
            if (animationCoolDownTimer <= 0)
            {
                // animationCoolDown needs an entry for every level that currentLevel can take.
                animationCoolDownTimer = animationCoolDown[currentLevel];
                Instantiate(LightningPrefab, transform.position, Quaternion.identity);

                GHUtility.PlaySound(Sound.soundLightning1);
                collider.enabled = true;
            }
        }

    }
	


    /// <summary>
    /// Left empty because this weapon is placed by WeaponAction rather than launched.
    /// </summary>
    public override void InitialLaunch(Vector3 aimPosition, float force)
    {
    }
		
	/// <summary>
	/// Non-boss targets are struck by a fresh BulletPrefab copy, not by the lightning itself. It
	/// inherits willDetonateOtherObjects, is moved onto the hit point and launched there with force
	/// 800. BulletPrefab must carry a WeaponScript.
	/// </summary>
	private void HitObject(Vector3 iAimPosition)
	{
		GameObject tempBullet = Instantiate(BulletPrefab, transform.position, Quaternion.identity) as GameObject;
		WeaponScript weaponScript = tempBullet.GetComponent<WeaponScript>();
		weaponScript.willDetonateOtherObjects = willDetonateOtherObjects;
		
		tempBullet.transform.position = iAimPosition;
		weaponScript.InitialLaunch(iAimPosition, 800); // we launch the bullet we are carrying
	}

    protected virtual void OnTriggerEnter(Collider collider)
    {
        // The velocity boost below reads the touched rigidbody, so colliders without one are
        // ignored.
        if(collider.rigidbody == null)
            return; // if this collider has no rigidbody
        
        if (isSlashing)
        {
            // maximumExplosionTimes of -1 means no limit on hits.
            if (explosionCount < maximumExplosionTimes || maximumExplosionTimes == -1) //Modification for multiexplosion
            {
                if (explosionCoolDownTimer <= 0) //Modification for multiexplosion
                {
                    GameObject oGameObject = collider.gameObject;
                    // The cooldown restarts before any effect, so another contact within
                    // explosionCoolDown (0.3 s by default) is ignored.
                    explosionCoolDownTimer = explosionCoolDown;

                    Vector3 currentVelocity = collider.rigidbody.velocity;

                    // Guarantees at least launchSpeed upward: with launchSpeed 10, a y velocity of
                    // 3 becomes 10 and a y velocity of 12 becomes 22.
                    if (currentVelocity.y <= launchSpeed)
                    {
                        currentVelocity.y = launchSpeed;
                    }
                    else
                    {
                        currentVelocity.y += launchSpeed;
                    }
                    // Kinematic bodies keep their motion; only dynamic ones take the new velocity.
                    if (currentVelocity.y != 0 && oGameObject.rigidbody != null &&
                        !oGameObject.rigidbody.isKinematic)
                    {
                        oGameObject.rigidbody.velocity = currentVelocity;
                    }

                    if (oGameObject.tag == "BodyPart")
                    {
                        SendBossDamage(collider);

                        // A hit on the boss body doubles its velocity. A hit on any other part
                        // pushes the current boss's body with the undoubled velocity, so the whole
                        // boss moves.
                        if (oGameObject.name == "body") //Modification for multiexplosion
                        {
                            if (oGameObject.rigidbody.isKinematic == false)
                            {
                                oGameObject.rigidbody.velocity = currentVelocity * 2f;
                            }
                        }
                        else
                        {
                            GameObject tempBossBody = GameController.instance.currentBossRef.body.gameObject;

                            if (tempBossBody.rigidbody.isKinematic == false)
                            {
                                tempBossBody.rigidbody.velocity = currentVelocity;
                            }

                        }


                        // The explosion only happens if the base class supplies a prefab for the
                        // current level.
                        if (GetCurrentExplosionPrefab() != null)
                            DoExplosion(explosionRadius, explosionForce, explosionUpwardMult, collider.transform.position);
                        
                        if (showBrightLight)
                            foregroundController.ShowBrightLight(1f, 0.001f, 0.05f, 0.001f);

                    }
                    else
                    {
						HitObject(collider.transform.position);
                    }
                }
            }
        }

        // Runs after every contact that has a rigidbody, whether or not a hit was applied; the
        // early return above skips it.
        collider.enabled = false;
        collider.enabled = true;
    }


    public virtual void WeaponAction(Vector3 iTouchEndedPosition, TouchType iTouchType)
    {
        bool needUpdatePosition = false;
        if (iTouchType == TouchType.OnBegan)
        {
            isSlashing = true;
            needUpdatePosition = true;
        }
        else if (iTouchType == TouchType.OnMoved || iTouchType == TouchType.OnStationary)
        {
            needUpdatePosition = true;

        }
        else if (iTouchType == TouchType.OnEnded)
        {
            isSlashing = false;
        }

        if (needUpdatePosition)
        {
            Vector3 touchEndPos = iTouchEndedPosition;
            // X follows the touch plus dragOffset.x, while y is pinned to -2.7 plus dragOffset.y
            // and z to -0.54. Example: a touch at world x 1.2 with dragOffset (0.5, 0.3) places
            // the weapon at (1.7, -2.4, -0.54).
            Vector3 worldPos = GameController.instance.ghTool.GetWorldPos(touchEndPos); 
            
            worldPos.x += dragOffset.x;
            worldPos.y = -2.7f;
            worldPos.y += dragOffset.y;
            worldPos.z = -0.54f;
            
            gameObject.transform.position = worldPos;
        }

    }

    /// <summary>
    /// Stops slashing when a drag ends over a menu button, so lightning stops spawning.
    /// </summary>
    public override void DragEndedOnMenuButton()
    {
        isSlashing = false;
    }

}
