/*
 * A bullet projectile built on ArrowWeaponScript. A launcher calls FireBullet or
 * FireShotgunBullet, which places the bullet at the muzzle, pushes it along its local negative Y
 * axis and detaches it from the launcher shortly afterwards. On collision it runs the arrow hit
 * logic for boss body parts, walls and other objects. Every explosion goes through its own
 * DoExplosion, which switches to the wall particle prefab for wall hits. The base-class flags
 * hasAttached and firstWallGrabbed decide which hits count.
 */
using UnityEngine;
using System.Collections;

public class GunWeaponScript : ArrowWeaponScript
{
	public bool destroyAfterAttached;
	
    /// <summary>
    /// Spawn offset from the launcher. FireBullet swaps its axes as (y, -x, z) before using it as a
    /// local position, so the x value here ends up along local negative Y.
    /// </summary>
    public Vector3 MuzzlePosition = new Vector3( 0.0f, 0.0f, 0.0f );
	
	// Use this for initialization
	protected override void Start ()
	{
        base.Start();		
	}
	
	// Update is called once per frame
	protected override void Update ()
	{		
        base.Update();
	}
	
	/// <summary>
	/// Left empty and the base is not called, so the inherited launch does nothing. Bullets are
	/// pushed by FireBullet or FireShotgunBullet instead.
	/// </summary>
	public override void InitialLaunch( Vector3 aimPosition, float force )
	{
	}
	
    public virtual void FireBullet()
    {
        // Transform and rotate the spawned bullet to the desired position
        Transform t = this.gameObject.transform;
        // The position is local, so it relies on the bullet still being parented to the launcher;
        // WaitAndReleaseParent detaches it afterwards.
        t.localRotation = Quaternion.identity;
        t.localPosition = new Vector3( MuzzlePosition.y, -MuzzlePosition.x, MuzzlePosition.z );

		// Multiplying by mass makes the acceleration independent of the bullet's mass. Negative
		// local Y is the forward direction.
		this.gameObject.rigidbody.AddRelativeForce( 0, -initialForce * this.gameObject.rigidbody.mass, 0 );
		GHUtility.PlaySound( creationSounds, this.transform.position );
        // Detaching is deferred by 0.02 seconds in a coroutine instead of happening here.
        StartCoroutine( WaitAndReleaseParent() );
    }
	
    // Shotgun only frame bullets
    public void FireShotgunBullet( int iNumBullet, int iTotalBullets )
    {
        // Transform and rotate the spawned bullet to the desired position
        Transform t = this.gameObject.transform;
        t.localRotation = Quaternion.identity;
        t.localPosition = new Vector3( MuzzlePosition.y, -MuzzlePosition.x, MuzzlePosition.z );

		float shotgunSpread = 10.0f;
		// Sideways force depends on the bullet's index. With 5 bullets, iTotalBullets/2 is the
		// integer 2, so the offsets for indices 0 to 4 run from -2 to 2. Each offset is then
		// divided by 5 and multiplied by 10, giving -4 to 4 times initialForce. With 4 bullets the
		// offsets are -2 to 1. The sideways part is not scaled by mass.
		this.gameObject.rigidbody.AddRelativeForce( initialForce * (iNumBullet - iTotalBullets/2)/iTotalBullets * shotgunSpread, -initialForce * this.gameObject.rigidbody.mass, 0 );
		GHUtility.PlaySound( creationSounds, this.transform.position );
        StartCoroutine( WaitAndReleaseParent() );
    }
    IEnumerator WaitAndReleaseParent()
    {
        // After the wait, the bullet is reparented only if it is still under a LauncherScript. It
        // moves to the launcher's own parent, so it no longer follows the launcher.
        yield return new WaitForSeconds( 0.02f );
        if ( this.gameObject.transform.parent != null &&
             this.gameObject.transform.parent.gameObject.GetComponent<LauncherScript>() != null )
        {
            this.gameObject.transform.parent = this.gameObject.transform.parent.parent;
        }
        // Scale is reset to 1 after the reparenting, which drops any scale inherited from the
        // launcher.
        this.gameObject.transform.localScale = new Vector3( 1.0f, 1.0f, 1.0f );
    }
	
	protected override void OnCollisionEnter(Collision iCollision)
	{		
		// Touching a Launcher-tagged object is ignored entirely, with no change to any flag.
		if(iCollision.gameObject.tag == "Launcher")
			return;
		
		// When cancelOut is true, none of the attach, detonate or destroy steps below run.
		bool cancelOut=false;
		
		if(!hasAttached)
		{
			bool needHitJoint = false;
			Vector3 explosionPos = transform.position;
			if(iCollision.gameObject.tag == "BodyPart")
			{
				// The explosion point is halfway between the bullet and the body part it hit.
				explosionPos = (this.transform.position+iCollision.transform.position)/2f;
				hasStabbedBoss = true;
				
				SendBossDamage(iCollision);
				
				if(willAttachToBoss)
				{
					needHitJoint = true;
					transform.parent = iCollision.transform;
				}
				
				GHUtility.PlaySound(collideBossSounds, transform.position);		
				
				DoExplosion( explosionRadius, explosionForce, explosionUpwardMult, explosionPos, false );
		    }
			else if (iCollision.gameObject.tag == "Wall")
			{					
				// The first wall touched is remembered, and any hit on it, now or later, is
				// cancelled. Example: spawning against wall A is cancelled, hitting A again is
				// cancelled, and hitting wall B explodes the bullet.
				if(!firstWallGrabbed)
				{
					firstWallGO = iCollision.gameObject;
					firstWallGrabbed = true;
					cancelOut = true;
				}
				
				if(firstWallGrabbed && firstWallGO == iCollision.gameObject)
				{
					cancelOut=true;
				}
				
				if(!cancelOut)
				{
					if(willAttachToWall)
					{
						needHitJoint = true;
						transform.parent = iCollision.transform;								
						
						// DoExplosion overwrites prefabExplosion again, choosing the wall prefab
						// or none.
						prefabExplosion = PrefabPSWall;
					}				
					GHUtility.PlaySound(collideWallSounds, transform.position);			
				
					DoExplosion( explosionRadius, explosionForce, explosionUpwardMult, explosionPos, true );
				}							
			}		
			else
			{
				//other unknown obj
				if(willAttachToWall)
				{
					needHitJoint = true;
					transform.parent = iCollision.transform;
					prefabExplosion = PrefabPSWall;
				}				
					
				GHUtility.PlaySound(collideWallSounds, transform.position);		
				
				DoExplosion( explosionRadius, explosionForce, explosionUpwardMult, explosionPos, true );
				
				print ("explode at other object:" + iCollision.gameObject.name);
			}
			
			if(cancelOut == false)
			{
				if(needHitJoint)
				{
					// Removing the rigidbody leaves the bullet fixed to its new parent instead of
					// being simulated.
					Destroy ( this.rigidbody);
				}
			}
			
		}

		// This also runs when hasAttached was already true on entry, so later hits that are not
		// cancelled can still detonate objects or destroy the weapon.
		if (cancelOut == false)
		{
			hasAttached = true;

			if(destroyColliderAfterStabbed)
				StartCoroutine(MakeWeaponLight());
		
			if(willDetonateOtherObjects)
				DetonateObject(iCollision.gameObject);
			
			if(DESTROY_AFTER_EXPLOSION)
				DestroyWeapon();
		}
	}
	
	/// <summary>
	/// Chooses the particle prefab and then runs the four-argument base explosion. Off walls it
	/// uses GetCurrentExplosionPrefab. On walls it uses PrefabPSWall, or no prefab at all if that
	/// field is unset. The choice is stored in prefabExplosion before the base call.
	/// </summary>
	public virtual void DoExplosion( float iRadius, float iPower, float iUpwardMult, Vector3 iPosition, bool onWall)
    {
		GameObject explosionPrefab = GetCurrentExplosionPrefab();
        if ( onWall == true )
        {
            if(PrefabPSWall!=null)
            {
                explosionPrefab=PrefabPSWall;
            }
            else
            {
                explosionPrefab = null;
            }
        }

		prefabExplosion = explosionPrefab;

		base.DoExplosion (iRadius, iPower, iUpwardMult,  iPosition);
    }
	
	public virtual void FireBulletAction()
	{
	}
}
