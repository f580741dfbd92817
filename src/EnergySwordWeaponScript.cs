/*
 * Energy-sword slash weapon that, on start, picks a random glow sprite for levels 1 and 2 and
 * extends the blade and glow children. On each slashing trigger it launches what it hits upward
 * and damages the boss, while Update tilts the blade by how fast it moves sideways. Child 0 is the
 * blade and child 2 the glow, so the prefab's child order must match.
 */
using UnityEngine;

public class EnergySwordWeaponScript : SlashWeaponScript
{
	public float activeSpeed = 0.25f;
	
	GameObject glowGO;
	
	float lastX;
	float velocity;
	float initialAngle;
	
	public float MIN_VELOCITY_TO_FLIP = 4.0f;
	private float MAX_ANGLE = 50f;
	
	//---------------------------------------------
	// INIT
	//---------------------------------------------
	protected override void Start()
	{
		
		base.Start();
		
        glowGO = gameObject.transform.GetChild(2).gameObject;
		activeEnergySword();	
	}

    public override void WeaponAction(Vector3 iTouchEndedPosition, TouchType iTouchType)
    {
        base.WeaponAction(iTouchEndedPosition, iTouchType);
    }
    
    private void activeEnergySword()
    {
	    print("currnet lvl" + currentLevel);
	
	    // Level 0 keeps the prefab's glow. The int Range excludes its upper bound, so level 1
	    // picks glow 1 or 2 and level 2 picks 1 to 5, while higher levels fall to glow 0.
	    if (currentLevel > 0) ///replace the glow with regular glow
	    {
		    int level = 0;
		    if (currentLevel == 1) 
		    {
			    level = Random.Range(1, 3); //get a random glow image from resource
		    }
		    else if (currentLevel == 2) 
		    {
			    level = Random.Range(1, 6); //get a random glow image from resource
		    }
		
		    tk2dSprite glowSprite = glowGO.GetComponent<tk2dSprite>();
		    if(glowSprite)
			    glowSprite.spriteId = glowSprite.GetSpriteIdByName("energySwordGlow" + level);
	    }
	
	    extendSword(gameObject.transform.GetChild(0).gameObject);
	    extendSword(glowGO);
	}
    
	private void extendSword(GameObject go)
	{
		// Passes GHUtility start and end values: y scale 0 to 1 and y position 0 to 0.775, both
		// over activeSpeed.
		GHUtility.Scale(go, new Vector3(1, 0, -1), new Vector3(1, 1, -1), activeSpeed);	
		GHUtility.Move(go, new Vector3(0, 0f, -1), new Vector3(0, 0.775f, -1), activeSpeed);	
	}
	
	
	//---------------------------------------------
	// SLASH - IS TOUCHING SOMETHING
	//---------------------------------------------
	protected override void OnTriggerEnter(Collider collider)
	{
		if (isSlashing)
        {
            // A maximumExplosionTimes of -1 removes the hit limit, and the cool-down timer allows
            // at most one hit per explosionCoolDown.
            if (explosionCount < maximumExplosionTimes || maximumExplosionTimes == -1)
            {
                // CAN DO SOME DAMAGE OR HAVE AN EFFECT ON IT?
                if (explosionCoolDownTimer <= 0)
                {
                    GameObject otherGO = collider.gameObject;
                    explosionCoolDownTimer = explosionCoolDown;

                    if (otherGO.tag == "BodyPart" || !canOnlySlashBoss)
                    {
                        // CHANGE THE OBJECTS VELOCITY
                        Vector3 newVelocity = collider.rigidbody.velocity;

                        // With launchSpeed 5, an upward speed of 2 becomes 5, while 7 becomes 12.
                        if (newVelocity.y <= launchSpeed) // if it's a slow wall boss, set the object to that speed
							newVelocity.y = launchSpeed; 
						else
						newVelocity.y += launchSpeed; 

						if (!otherGO.rigidbody.isKinematic)
                            otherGO.rigidbody.velocity = newVelocity;

                        //add explosion forces if there's an explosion
                        if(GetCurrentExplosionPrefab() != null)
                            DoExplosion(explosionRadius, explosionForce, explosionUpwardMult, otherGO.transform.position);

                        if (otherGO.tag == "BodyPart") // IF IT'S THE BOSS, DO DAMAGE
                        {
                            GHUtility.PlaySound(collideBossSounds, transform.position);
                            SendBossDamage(collider);

                            //for the body hits, increase velocity with head
                            if (otherGO.name == "body")
                            {
                                // Body hits are set to double the new velocity.
                                if (!otherGO.rigidbody.isKinematic)
                                    otherGO.rigidbody.velocity = newVelocity * 2;

                            }
                            else //if it's the head, inc body with velocity
                            {
                                // Head hits also give the body the new velocity, so both parts
                                // rise together.
                                GameObject body = GameController.instance.currentBossRef.body.gameObject;
                                body.rigidbody.velocity = newVelocity;
                            }
                            if (showBrightLight)
                            {
                                foregroundController.ShowBrightLight(0.8f, 0.001f, 0.01f, 0.001f);
                            }
                        }
                    }
                }
            }
        }
        collider.enabled = false;
        collider.enabled = true;
	}
	
	//---------------------------------------------
	// UPDATE
	//---------------------------------------------

  	protected override void Update()
    {
        base.Update();

        // Measures horizontal speed since lastX, then clamps it to plus or minus MAX_ANGLE for use
        // as the rotation in degrees.
        float xDistance = lastX - transform.position.x;
        float yVel = xDistance / Time.deltaTime;
        velocity = yVel;

        if (velocity > MAX_ANGLE)
            velocity = MAX_ANGLE;
        else if (velocity < -MAX_ANGLE)
            velocity = -MAX_ANGLE;

        // The threshold uses the unclamped speed, and lastX updates only here, so slow drifts
        // accumulate until they cross it; moving 0.1 left in 0.02 s gives 5, rotating the blade 5
        // degrees.
        if (Mathf.Abs(yVel) > MIN_VELOCITY_TO_FLIP)
        {
            lastX = transform.position.x;
            transform.Rotate(new Vector3(0, 0, 1), velocity);
        }
  }
}
