/*
 * Handles a knife weapon's hits on the boss: a collision fast enough, within the hit limit and
 * past the cooldown either damages a body part or plays a metal sound. Damage goes through
 * SendBossDamage while the knife is dragged, or otherwise through an attack message worth 40% of
 * the usual coins. Every third successful hit, and sometimes earlier ones, AddBlood creates or
 * deepens a blood sprite that is a child of the knife.
 */
using UnityEngine;

public class ButcherKnifeWeaponScript : MeleeWeaponScript {
	//Override base functiosn for variation
	
	public string bloodStringName;

    public GameObject bloodPrefab;

    private int bloodLevel = 0;
    protected int hitCount = 0;
	
	/// <summary>
	/// Left empty without calling base.Start, so the base class's start setup does not run for this
	/// weapon.
	/// </summary>
	protected override void Start(){

	}
	
	
	protected override void Update(){
        base.Update();

	}
	
	/// <summary>
	/// Left empty without calling base.FixedUpdate, so the base class's physics step does not run.
	/// </summary>
	protected override void FixedUpdate(){

	}
	
	protected override void OnCollisionEnter(Collision collision){
        
		// A maximumExplosionTimes of -1 means the number of hits is unlimited.
		if(explosionCount < maximumExplosionTimes || maximumExplosionTimes == -1){
			if(explosionCoolDownTimer <= 0){
				
				// The squared relative speed is compared directly, so velocityToExplode is a
				// squared threshold: a speed of 5 gives 25.
				float magnitude =  collision.relativeVelocity.sqrMagnitude;
				
				if(magnitude >= velocityToExplode){
					if(collision.gameObject.tag == "BodyPart"){
                        bool collidePoint = true;
						
                        Vector3 cutPosition = Vector3.zero;
						// A contact on any collider named "NoCut" blocks the cut for the whole
						// collision; otherwise the last contact point becomes the explosion
						// position.
						foreach(ContactPoint cPoint in collision.contacts){
                            
							if(cPoint.thisCollider.name == "NoCut"){
								collidePoint = false;
							}else{
								cutPosition = cPoint.point;
							}
						}
						
						if(collidePoint == true){
                            
							// Damage while dragged goes through SendBossDamage; otherwise it is
							// sent as an attack message with the level's damage and 0.4 of the
							// level's coins.
							if(dragger.isBeingDragged){
								SendBossDamage(collision);
							}else{
								BodyPart bPart  = collision.gameObject.GetComponent<BodyPart>();
								new MessageAttackBoss(bPart, damage[currentLevel], weaponType, woundType, coinsPerHit[currentLevel] * 0.4f, criticalMultiplier);
							}
							
							GHUtility.PlaySound(collideBossSounds, transform.position);
                            
							DoExplosion(explosionRadius, explosionForce, explosionUpwardMult, cutPosition);
							
							explosionCount++;
                            hitCount++;

                            int randomValue = (int)(Random.value * 100);
                            print("Hitcount:" + hitCount + "  chance:" + randomValue);

                            // hitCount runs 1, 2, 3 and then resets: the first hit adds blood 10%
                            // of the time, the second 30%, and the third always.
                            if(hitCount == 3){
                                AddBlood();
                                hitCount = 0;
                            } else if(hitCount == 2 && randomValue < 30){
                                AddBlood();
                            } else if(hitCount == 1 && randomValue < 10){
                                AddBlood();
                            }
							
						}else{
							
							GHUtility.PlaySound(Sound.soundMetalHit1);
						}
                        
					}else{
						GHUtility.PlaySound(Sound.soundMetalHit1);
					}
					
					// The cooldown restarts after any collision fast enough to count, including
					// the metal-sound cases.
					explosionCoolDownTimer = explosionCoolDown;
				}


			}
		}


	}
	
    //blood
    protected virtual void AddBlood(){
        Transform bloodInChild = gameObject.transform.FindChild("Blood");

        print("transform blood: " + bloodInChild);

        GameObject blood;

        // A newly created blood child starts at level 0; each later call reuses it and raises the
        // level, so calls show sprites 1, 1, 2, 3, then 3 again.
        if(bloodInChild == null){
            blood = Instantiate(bloodPrefab) as GameObject;
            blood.name = "Blood";

            blood.transform.parent = gameObject.transform;
            blood.transform.localPosition = Vector3.zero;
            blood.transform.localRotation = Quaternion.identity;
            blood.transform.localScale = new Vector3(1,1,1);
            bloodLevel = 0;

        } else {
            blood = bloodInChild.gameObject;
            bloodLevel++;
        }

        tk2dSprite bloodSprite = blood.GetComponent<tk2dSprite>();
        
        int bloodSpriteID = 0;

        if(bloodLevel >= 3){
            bloodSpriteID = bloodSprite.GetSpriteIdByName(bloodStringName + "3");

        } else if(bloodLevel == 2){
            bloodSpriteID = bloodSprite.GetSpriteIdByName(bloodStringName + "2");

        } else if(bloodLevel <= 1){
            bloodSpriteID = bloodSprite.GetSpriteIdByName(bloodStringName + "1");

        }

        // An id of 0 is treated as no match, so the current sprite is kept.
        if(bloodSpriteID != 0){
            bloodSprite.spriteId = bloodSpriteID;
        }

        AutoDestroyObject autoDestroy = blood.GetComponent<AutoDestroyObject>();
        
        // Refreshing the timer keeps existing blood visible as long as hits keep adding to it.
        autoDestroy.ResetDestroyTimer();

    }
}
