/*
 * Holds a missile pointed at the boss for a level-dependent time, then fires it as a homing
 * missile. InitialLaunch starts HoverMissile, which faces a random point on the boss, waits 0.2 s
 * plus HOVERING_TIME[currentLevel], then calls LaunchHoveringMissile. Until isLaunching is set,
 * Update keeps turning the missile toward bossBody.
 */
using UnityEngine;
using System.Collections;

public class HoveringMissileWeaponScript : ArrowWeaponScript
{
    public float[] HOVERING_TIME = new float[3];
	private const float OSCILLATION = 5.0f;
    private const float AUTO_ROTATE_TIME = 0.1f;
    public ParticleSystem psFire;
    public AudioClip launchSound;
    /// <summary>
    /// Counts down a 0.1 s turning window; it starts at zero, so the first Update only refills it.
    /// </summary>
    float autoRotateTimer;
	bool isLaunching;

    protected override void Awake()
    {
        base.Awake();
    }

    protected override void Start()
    {
        base.Start();
    }

    protected override void Update()
    {
        base.Update();
		if(!isLaunching)
		{
			// auto rotation for missile
        if (autoRotateTimer > 0.0f && bossBody != null && bossBody.transform != null)
        {
            autoRotateTimer -= Time.deltaTime;
            Vector3 lookDirection = bossBody.transform.position - this.gameObject.transform.position;
            Quaternion lookRotation = Quaternion.LookRotation(lookDirection.normalized, new Vector3(0, 0, -1));
            // Keeping only the z and w parts limits the turn to the z axis.
            lookRotation.x = 0.0f;
            lookRotation.y = 0.0f;
            this.gameObject.transform.rotation = lookRotation;
        }
        else
        {
            // No turn happens on this refill frame, so turning pauses for one frame after each 0.1
            // s window and whenever bossBody is missing.
            autoRotateTimer = AUTO_ROTATE_TIME;
			}
		}
    }
	
	public override void InitialLaunch( Vector3 aimPosition, float force )
	{
		float hoveringTime = timeToDestroy - 2.0f;
		StartCoroutine( HoverMissile(hoveringTime, aimPosition, force) );
	}
	
	protected IEnumerator HoverMissile( float iDuration, Vector3 aimPosition, float force )
	{
		// Random.value in [0,1] picks a point on the line from bossBody to bossHead; 0.5 gives the
		// midpoint.
		if( bossBody != null )
		{
			// Try to rotate the missile ahead of time, else it will do a slow turn at target
			Vector3 randomBossPosition =
						(bossHead.transform.position - bossBody.transform.position)*Random.value + 
						bossBody.transform.position;
			Vector3 initialTargetPosition = randomBossPosition - this.gameObject.transform.position;
			Quaternion rotation = Quaternion.LookRotation( initialTargetPosition, new Vector3( 0, 0, -1 ) );
			rotation.x = 0.0f;
			rotation.y = 0.0f;
	        this.gameObject.transform.rotation = rotation;
		}

		yield return new WaitForSeconds( 0.2f );

		// currentLevel must be 0 to 2 to index the three-entry array.
		iDuration = HOVERING_TIME[currentLevel];
        yield return new WaitForSeconds( iDuration );
		LaunchHoveringMissile();
	}

    // Tries to launch the hovering missile, unless it is already launching
    public void LaunchHoveringMissile()
    {
        if (isLaunching == false)
        {
            StartCoroutine(LaunchHoveringMissileHelper());
        }
    }


    protected IEnumerator LaunchHoveringMissileHelper()
    {
        if(psFire != null)
        {
            psFire.startSize = 0.6f;
        }
        GHUtility.PlaySound(launchSound, this.gameObject.transform.position);

        this.gameObject.layer = 21; 

        yield return new WaitForSeconds(0.5f);

		homingEnabled = true;
		// Set only after the 0.5 s delay, so Update keeps turning the missile until then.
		isLaunching = true;
    }
}
