using UnityEngine;

/*
	Description: There are various melee weapons in Getting Ur Heat's catalogue,
    such as the knights, train and baseball bat. 
    This class provides default behaviors to all of these weapons, 
    such as collision effects, constant up modifications, play sclash/swing noice, etc.
 */
public class MeleeWeaponScript : WeaponScript
{
    public int subType = 0;

    public Collider wallCollider = null;
    public GameObject forceDrivingObject = null;
    public float velocityToExplode = 0f;
    public AudioClip[] allSoundSwing = null;
    public float MIN_SWING_VELOCITY = 20;
    protected float swingCDTimer = 0;
    public float SWING_SOUND_COOL_DOWN = 0.5f;
    public GHDraggableObject dragger = null;
    protected float explosionCoolDownTimer = 0;
    protected int explosionCount = 0;
    public bool onlyExplodeOnDragged = true;
    public int maximumExplosionTimes = -1;
    public float explosionCoolDown = 0.5f;
    public bool canOnlySlashBoss = true;

    // This method reset all modifications to this instance 
    protected override void Reset()
    {
        base.Reset();

    }

    // Use this for initialization
    protected override void Awake()
    {
        base.Awake();
		
		forceDrivingObject = gameObject;
        
    }
    protected override void Start()
    {
        base.Start();
    }

    // Update is called once per frame
    protected override void Update()
    {
        base.Update();

        // Play sound when swing
        if (swingCDTimer <= 0 && dragger != null && dragger.isBeingDragged && allSoundSwing.Length > 0)
        {
            float velocitySqrtMag = forceDrivingObject.rigidbody.velocity.sqrMagnitude;

            if (velocitySqrtMag >= MIN_SWING_VELOCITY)
            {
                GHUtility.PlaySound(allSoundSwing[0], transform.position);
                swingCDTimer = SWING_SOUND_COOL_DOWN;
            }
        }
        else
        {
            swingCDTimer -= Time.deltaTime;
        }

        // Handle explosion coolding
        if (explosionCoolDownTimer >= 0)
        {
            explosionCoolDownTimer -= Time.deltaTime;
        }

        // Turn off wall collider if player drags them away
        if (wallCollider != null)
        {
            wallCollider.enabled = !dragger.isBeingDragged;
        }
    }
		
	public override void InitialLaunch(Vector3 aimPosition, float force)
    {
		aimPosition = new Vector3(0,1,0);
		gameObject.rigidbody.AddForce(aimPosition.normalized * force * gameObject.rigidbody.mass);
		
		Quaternion desiredRotation = Quaternion.LookRotation(aimPosition, new Vector3(0, 0, -1f));
		desiredRotation.x = 0;
		desiredRotation.y = 0;
        gameObject.transform.rotation = desiredRotation;
		
		GHUtility.PlaySound(creationSounds, transform.position);

    }

    protected override void OnCollisionEnter(Collision collision)
    {
        if (explosionCount < maximumExplosionTimes || maximumExplosionTimes == -1)
        {
            if (explosionCoolDownTimer <= 0)
            {
                if (dragger == null || dragger.isBeingDragged || onlyExplodeOnDragged == false)
                {
                    float velocitySquareMag = collision.relativeVelocity.sqrMagnitude;
                    if (velocitySquareMag >= velocityToExplode && collision.gameObject.tag == "BodyPart")
                    {
                        // Do damage only if being dragged
                        if (dragger != null && dragger.isBeingDragged)
                        {
                            SendBossDamage(collision);
                        }
                        else
                        {
                            BodyPart bodyPart = collision.gameObject.GetComponent<BodyPart>();
                            new MessageAttackBoss(bodyPart, damage[currentLevel], weaponType, woundType, coinsPerHit[currentLevel] * 0.4f, criticalMultiplier);
                        }

                        GHUtility.PlaySound(collideBossSounds, transform.position);
                        DoExplosion(explosionRadius, explosionForce, explosionUpwardMult, gameObject.transform.position);
                        explosionCoolDownTimer = explosionCoolDown;
                        explosionCount++;
                    }
                }
            }
        }
    }

    
}
