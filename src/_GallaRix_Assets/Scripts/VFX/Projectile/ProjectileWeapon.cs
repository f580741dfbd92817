/*
 * A projectile weapon whose own behaviour is limited to collisions. With DESTROY_AFTER_EXPLOSION
 * set, it destroys itself on its first contact; otherwise contact does nothing.
 */
using UnityEngine;

public class ProjectileWeaponScript : WeaponScript {
	protected FixedJoint stabJoint;

	public float[] COOL_DOWN_RAPID_CLICK = new float[] {0.4f, 0.3f, 0.2f, 0.1f};
	public float[] COOL_DOWN_AUTO_FIRE = new float[] {0.45f, 0.4f, 0.35f, 0.3f};
	public float AUTO_FIRE_WAIT = 0.5f;
	public bool DESTROY_AFTER_EXPLOSION = true;

	public bool willAttachToBoss = true;
	public bool willAttachToWall = true;

	protected float MIN_FLY_TIME_TO_STAB_WALL = 0.02f;

	public ProjectileWeaponScript(){}

	protected override void Reset	() {
		base.Reset();
		// Unlike ProjectileScript, Reset leaves timeToDestroy at its inherited value.
		lastForever = false;
	}

	protected override void Awake () {
		base.Awake ();
	}

	protected override void Start () {
		base.Start ();
	}
	
	protected override void Update () {
		base.Update ();
		
	}

	protected override void OnCollisionEnter(Collision collision) {

		// This runs on every collision, so a destroying projectile never survives its first hit.
		if (DESTROY_AFTER_EXPLOSION) {
			DestroyWeapon();
		}
		else {
			
		}

	}

}
