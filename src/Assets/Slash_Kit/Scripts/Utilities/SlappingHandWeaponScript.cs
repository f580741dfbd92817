/*
 * Drives a slapping hand that faces its direction of travel and knocks boss parts away from the
 * screen centre. Update measures horizontal speed from the change in x each frame and swaps the
 * sprite when that speed passes MIN_VELOCITY_TO_FLIP. OnTriggerEnter reuses that stored speed, so
 * only fast slaps count. Slaps outside the boss's Entering and Recovering states deal damage and
 * feed a counter that periodically makes the boss dizzy and spawns coins.
 */
using UnityEngine;

public class SlappingHandWeaponScript : SlashWeaponScript {
	
	private int  SlAP_DIZZY_COUNT = 20;
	private float lastX = 0;
	private bool isMovingRight;
	private bool isflippedLeft = true;
	public tk2dSprite imageSprite;
	public float MIN_VELOCITY_TO_FLIP = 4;
	
	private float velocity = 0;
	private int slapCount = 0;
	
	protected override void Start () {
		base.Start();
		// Level 0 gives 0.5, level 1 gives 0.75, and any other level keeps full size.
		float scale = 1;
		if(currentLevel == 0) {
			scale = 0.5f;
		} else if (currentLevel == 1) {
			scale = 0.75f;
		}
		transform.localScale = new Vector3(scale, scale, 1);
	}
	

	
	protected override void Update () {
		
		base.Update();
		// Positive means the hand moved left: going from x 2.0 to 1.9 in 0.02 s gives 5, which is
		// above the default 4, so it counts as moving left.
		float v = (lastX - transform.position.x)/Time.deltaTime;
		velocity = v;
		if(Mathf.Abs(v) > MIN_VELOCITY_TO_FLIP) {
			if(v > 0) {
				isMovingRight = false;
			} else {
				isMovingRight = true;
			}
			Vector3 tmpScale = transform.localScale;
			
			if(isMovingRight) {
				// isflippedLeft records the sprite shown, so the name lookup runs only when
				// direction changes.
				if(!isflippedLeft) {
					int spriteId = imageSprite.GetSpriteIdByName("slappingHand");
					if(spriteId > 0) {
						imageSprite.spriteId = spriteId;
					}
					isflippedLeft = true;
				}
				tmpScale.x = tmpScale.y;
			} else {
				if(isflippedLeft) {
					isflippedLeft = false;
					int spriteId = imageSprite.GetSpriteIdByName("slappingHand2");
					if(spriteId > 0) {
						imageSprite.spriteId = spriteId;
					}
				}
			}
			transform.localScale = tmpScale;
		}
		lastX = transform.position.x;
	}
	
	protected override void OnTriggerEnter(Collider collider) {
		// This threshold of 10 is separate from MIN_VELOCITY_TO_FLIP.
		if(Mathf.Abs(velocity) < 10) {
			return;
		}
		if(isSlashing) {
			// A maximum of -1 means unlimited hits.
			if(explosionCount < maximumExplosionTimes || maximumExplosionTimes == -1) {
				if(explosionCoolDownTimer <= 0) {
					GameObject parent = collider.gameObject;
					explosionCoolDownTimer = explosionCoolDown;
	
					if(parent.tag == "BodyPart" || !canOnlySlashBoss) { 
						bool left = false;
						if(parent.transform.position.x < 0) {
							left = true;
						} 
						Vector3 v = collider.rigidbody.velocity;
						
						// Parts left of x 0 are pushed right and others left. With launchSpeed 5,
						// a v.x of 3 becomes 5, while 8 becomes 13.
						if(left) {
							if(v.x <= launchSpeed) {
								v.x = launchSpeed;
							} else {
								v.x += launchSpeed;
							}
						} else {
							if(v.x >= -1 * launchSpeed) {
								v.x = -1 * launchSpeed;
							} else {
								v.x -= launchSpeed;
							}
						}
						if(!parent.rigidbody.isKinematic) {
							parent.rigidbody.velocity = v;
						}
						 
						
						if(GetCurrentExplosionPrefab() != null) {
							DoExplosion(explosionRadius, explosionForce, explosionUpwardMult, gameObject.transform.position);
						}

						if(parent.tag == "BodyPart") {
							print("velo:"+velocity);
							GHUtility.PlaySound(collideBossSounds, transform.position);
							// A hit on the part named "body" doubles the push. Other parts pass
							// the push to the boss body.
							if(parent.name == "body") {
								if(!parent.rigidbody.isKinematic) {
									parent.rigidbody.velocity = v*2;
								}
							} else {
								GameObject go = GameController.instance.currentBossRef.body.gameObject;
								if(!go.rigidbody.isKinematic) {
									go.rigidbody.velocity = v;
								}
							}
							
							if(GameController.instance.currentBossRef != null && GameController.instance.currentBossRef.bossState != BossState.Entering && GameController.instance.currentBossRef.bossState != BossState.Recovering) {
								SendBossDamage(collider);
								if(showBrightLight) {
									foregroundController.ShowBrightLight(1, 0.001f, 0.05f, 0.001f);
								}
								slapCount ++;
								print("slapCount"+slapCount);
								
								// With 20, this fires on the 19th, 39th and later slaps. Level 1
								// gives 8 coins.
								if(slapCount%SlAP_DIZZY_COUNT == SlAP_DIZZY_COUNT-1) {
									new MessageMakeBossDizzy();
									new MessageCreateCoins((currentLevel+1)*4);
								}
							}
						}
					}
				}
			}
		}
	}
}
