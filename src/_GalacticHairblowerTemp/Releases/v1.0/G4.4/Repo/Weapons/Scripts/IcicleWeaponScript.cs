/*
 * An arrow projectile with the shared arrow hit rules. Boss body parts take damage, may get the
 * icicle attached, and tint the whole boss pale cyan. The first wall touched is ignored, while
 * later walls and other objects explode it. The hasAttached and firstWallGrabbed flags decide
 * whether a hit counts; a hit that counts marks the icicle attached and may detonate, lighten or
 * destroy the weapon.
 */
using UnityEngine;

public class IcicleWeaponScript : ArrowWeaponScript
{
    public GameObject frostTrailPS;

    protected override void OnCollisionEnter(Collision iCollision)
    {
        if(iCollision.gameObject.tag == "Launcher")
			return;
		
		bool cancelOut=false;
		
		if(!hasAttached)
		{
			bool needHitJoint = false;
			Vector3 explosionPos = transform.position;
			if(iCollision.gameObject.tag == "BodyPart")
			{
				explosionPos = (this.transform.position+iCollision.transform.position)/2f;
				hasStabbedBoss = true;
				
				SendBossDamage(iCollision);

				if(willAttachToBoss)
				{
					needHitJoint = true;
					transform.parent = iCollision.transform;
				}
				GameController.instance.currentBossRef.changeEntireBossColour(new Color(
					0.7f, 1.0f, 1.0f, 1.0f), .5f, false,true,1.0f);
			
				GHUtility.PlaySound(collideBossSounds, transform.position);		
				
				// Boss hits call the DoExplosion overload that also takes the hit object; wall
				// hits and other hits use the four-argument version.
				DoExplosion( explosionRadius, explosionForce, explosionUpwardMult, explosionPos, iCollision.gameObject  );
			}
			else if (iCollision.gameObject.tag == "Wall")
			{					
				// The first wall contact is cancelled and remembered, and any later hit on that
				// same wall is cancelled too, so only a different wall counts.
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
						
						prefabExplosion = PrefabPSWall;
					}				
					GHUtility.PlaySound(collideWallSounds, transform.position);			
				
					DoExplosion( explosionRadius, explosionForce, explosionUpwardMult, explosionPos );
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
				
				DoExplosion( explosionRadius, explosionForce, explosionUpwardMult, explosionPos );
				
				print ("explode at other object:" + iCollision.gameObject.name);
			}
			
			if(cancelOut == false)
			{
				if(needHitJoint)
				{
					// Removing the rigidbody fixes the icicle onto its new parent.
					Destroy ( this.rigidbody);
				}
			}
			
		}

		// This also runs when hasAttached was already true on entry, so later hits still trigger
		// detonation and destruction.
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
}
