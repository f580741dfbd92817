/*
 * Spins a giant shuriken all the time and cycles it between hovering and launching. After a short
 * wait plus the level's auto-fire cooldown it is launched. A boss hit deals damage, explodes and
 * freezes it before the next cycle, while a miss clears isLaunching so that Update relaunches it
 * after RELAUNCH_TIME_MAX. hasStabbedBoss acts as a hit lockout, which Update clears on the attack
 * timer.
 */
using UnityEngine;
using System.Collections;

public class GiantShurikenWeaponScript : ArrowWeaponScript
{

	private const float ATTACK_TIME_MAX = 0.6f;
	private const float RELAUNCH_TIME_MAX = 3.0f;

	public GameObject giantShurikenSprite;
	public float rotateSpeedX;
	public float rotateSpeedY;
	public float rotateSpeedZ = 90;
	
	
	private float attackTimer;
	private float relaunchTimer;
	private bool isLaunching;
	private Transform goTransform;
	
	protected override void Awake () {
		base.Awake();
	}
	
	protected override void Start () 
	{
		base.Start();
		goTransform = this.gameObject.transform;
		if (giantShurikenSprite == null) {
			// use function to get child with this name
			Transform s = goTransform.FindChild("Sprite");
			if (s != null) {
				giantShurikenSprite = s.gameObject;
			}
		}
	}
	
	protected override void Update () 
	{
		base.Update();
		
		Vector3 rotator = new Vector3(rotateSpeedX, rotateSpeedY, rotateSpeedZ);
		this.transform.Rotate(rotator * Time.deltaTime);
		
		// handle attack
    	if (hasStabbedBoss) {
    		// The timer starts at 0, so the first stab is cleared on the next frame; later stabs
    		// stay locked for ATTACK_TIME_MAX because the timer was refilled.
    		if (attackTimer > 0) {
    			attackTimer -= Time.deltaTime;
    		} else {    			
    			attackTimer = ATTACK_TIME_MAX;
    			hasStabbedBoss = false;
    		}
		} 
		
		// handle relaunch
		if (!isLaunching) {
			// relaunchTimer also starts at 0, so the first Update launches at once and refills the
			// timer to 3 s.
			if (relaunchTimer > 0) {
				relaunchTimer -= Time.deltaTime;
			} else {    			
				relaunchTimer = RELAUNCH_TIME_MAX;
				isLaunching = true;
				InitialLaunch(Vector3.zero, initialForce);				
    		}
		}
	}
	
	// Overrride Functions
	public override void InitialLaunch(Vector3 aimPosition, float force) {
		float duration = timeToDestroy - 2;		
		StartCoroutine(HoveringKnife(duration, aimPosition, force));
	}
	
	protected IEnumerator HoveringKnife(float iDuration, Vector3 aimPosition, float force) {
	    yield return new WaitForSeconds(0.2f);
		// The wait before launching is 0.2 s plus COOL_DOWN_AUTO_FIRE for the current level.
		iDuration = COOL_DOWN_AUTO_FIRE[currentLevel];
		yield return new WaitForSeconds(iDuration); // wait for some time before next launch
		LaunchHoveringKnife();
	}
	
	public void LaunchHoveringKnife() {
		isLaunching = true;
		gameObject.rigidbody.isKinematic = false;
    	base.InitialLaunch(Vector3.zero, initialForce);
    	gameObject.layer = 18; // zoom back layer 
	}
	
	protected override void OnCollisionEnter (Collision collision) 
	{		
		if (!hasStabbedBoss) {
			Vector3 missilePosition = transform.position;			
			if (collision.gameObject.tag == "BodyPart") {
				// Damage effects are centred halfway between the shuriken and the body part it
				// hit.
				missilePosition = (transform.position + collision.transform.position)/2.0f;
				
				hasStabbedBoss = true;
				
				SendBossDamage(collision);
           		GHUtility.PlaySound(collideBossSounds, transform.position);
				
				DoExplosion(explosionRadius, explosionForce, explosionUpwardMult, missilePosition, collision.gameObject);
				
				StartCoroutine(MakeStationery());
			} else {
				isLaunching = false;
			}
		} 
	}
	
	protected IEnumerator MakeStationery() {
		yield return new WaitForSeconds(0.3f);
		gameObject.rigidbody.isKinematic = true;
		InitialLaunch(Vector3.zero, initialForce);
	}
} // end class
