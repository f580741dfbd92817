/*
 * Drives a touch-dragged pitchfork that slashes the boss and, after enough hits, stabs into its
 * head and drags it. WeaponAction handles each touch phase. While the fork is free it follows the
 * finger and aims at the head, and OnTriggerEnter counts qualifying hits. Past the threshold it
 * enters stabbed mode and feeds its tip's screen position to the head's
 * GHDraggableObjectBossVersion as touchBegan, touchMoved and touchEnded. On release the fork stays
 * parented to the head until it is grabbed again, tapped away, lifted too far above the head in
 * Update, or slammed into a wall for bonus damage.
 */
using UnityEngine;

public class PitchforkWeaponScript : SlashWeaponScript {
   public int subType;
   
   /// <summary>
   /// True from the hit that takes the stab count past stabThreshold until the boss is dropped or
   /// the stab ends; it selects the boss-dragging branch in WeaponAction and the wall-hit branch in
   /// OnTriggerEnter.
   /// </summary>
   private bool bossStabbed;
   private bool pitchforkSelected;
   /// <summary>
   /// False only while the finger holds a stabbed fork; it starts true so a fresh fork counts as
   /// released.
   /// </summary>
   private bool hasPlayerLetGo = true;
   
   /// <summary>
   /// Qualifying slash hits since the last stab ended; it sets how often blood is added and when
   /// stabbing starts.
   /// </summary>
   private int numberOfStabs;
   /// <summary>
   /// Stabbing begins on the hit that takes numberOfStabs above this value, so with 5 it is the
   /// sixth qualifying hit.
   /// </summary>
   private int stabThreshold = 5;
   
   private Vector3 stabOffset = Vector3.zero;
   
   /// <summary>
   /// Indexed by currentLevel, so it needs an entry for every level; each value is compared with
   /// Random.value, so 0.1 gives about a one-in-ten critical.
   /// </summary>
   public float[] wallHitCriticalChanceByLevel = new float[] {0.1f, 0.15f, 0.25f};   
   public float wallHitDamageMultiplier = 4.0f;
   public float wallHitCoinMultiplier = 2.0f;
   /// <summary>
   /// Compared with currentVelocity; a held stabbed fork that hits a wall slower than this just
   /// drops the boss and deals no damage.
   /// </summary>
   public float wallHitMinimumVelocity = 0.035f;
   public float wallHitCriticalDamageMultiplier = 4.0f;
   public float wallHitCritcalCoinAmount = 5.0f;
   
   private Vector3 previousBossHeadPosition = Vector3.zero;
   
   public GameObject wallHitEffect;
   
   public GameObject bloodPrefab;
   /// <summary>
   /// Zero when the Blood child is first made, then one higher on each later AddBlood.
   /// </summary>
   private int bloodLevel;
   public int numberOfBloodLevels = 3;
   public string bloodStringName;

	// Use this for initialization
	override protected void Start() {
		base.Start();
	   
      
      // Because the fork starts selected, Update keeps resetting the auto-destroy timer from spawn
      // until the first release.
      pitchforkSelected = true;
	}
     
   // Update is called once per frame
   override protected void Update () {
      base.Update();
      
      // Keeps the fork alive while it is held on the boss or selected; the AutoDestroyObject timer
      // can only run out once both are cleared.
      if(hasPlayerLetGo == false || pitchforkSelected == true){
         GetComponent<AutoDestroyObject>().ResetDestroyTimer();
      }
      
         // The fork removes itself once the boss head is gone, since every path below reads
         // bossHead.
         if(bossHead == null){
            DestroyWeapon();
         }
      
      if(bossStabbed){
      
         Vector3 effectOffsetPosition = Vector3.zero;
         SphereCollider tempCollider = (SphereCollider)GetComponent("SphereCollider");
         // Tip position: the sphere collider's local centre, turned by the fork's rotation and
         // added to its world position; the same formula is used wherever this script needs the
         // fork's tip.
         effectOffsetPosition = (transform.rotation * tempCollider.center)+tempCollider.transform.position;
  
          // A stabbed fork whose tip ends up more than 5 units above the head lets go of the boss,
          // and it sets the same cooldown that OnTriggerEnter checks before another slash
          // explosion.
          if(effectOffsetPosition.y - bossHead.transform.position.y > 5){
             print("stabbed pitchfork release on collider boss head distance contingency, distance:" + (effectOffsetPosition.y - bossHead.transform.position.y));
             explosionCoolDownTimer = 1.0f;
             dropBoss();
          }
      
   }
   }
   
   public bool isBossStabbed(){
      return bossStabbed;
   }
   
   public bool isHoldingPitchfork(){
      return !hasPlayerLetGo;
   }
   
   public bool isPitchforkSelected(){
     return pitchforkSelected;
   }
   
   /// <summary>
   /// Hands control of the head to the fork. It locks Z position and every rotation so the head is
   /// dragged flat, then starts a drag at the tip's screen point so the head follows the tip.
   /// </summary>
   private void startPitchforkControlBoss(){
      hasPlayerLetGo = false;
      bossHead.rigidbody.constraints = RigidbodyConstraints.FreezePositionZ | RigidbodyConstraints.FreezeRotationX  | RigidbodyConstraints.FreezeRotationY | RigidbodyConstraints.FreezeRotationZ;
      
      Vector3 effectOffsetPosition = Vector3.zero;
      SphereCollider tempCollider = (SphereCollider)GetComponent("SphereCollider");
      effectOffsetPosition = (transform.rotation * tempCollider.center)+tempCollider.transform.position;
      
      GHDraggableObjectBossVersion GHScript = bossHead.GetComponent<GHDraggableObjectBossVersion>();
      GHScript.touchBegan(Camera.main.WorldToScreenPoint(effectOffsetPosition));
   }
   
   private void movePitchforkControlBoss(){
      Vector3 effectOffsetPosition = Vector3.zero;
      SphereCollider tempCollider = (SphereCollider)GetComponent("SphereCollider");
      effectOffsetPosition = (transform.rotation * tempCollider.center)+tempCollider.transform.position;
   
      GHDraggableObjectBossVersion GHScript = bossHead.GetComponent<GHDraggableObjectBossVersion>();
      GHScript.touchMoved(Camera.main.WorldToScreenPoint(effectOffsetPosition));
   }
   
   /// <summary>
   /// Ends the drag but leaves the fork stuck in the head. The head is moved to the tip only long
   /// enough to end the drag there and parent the fork; moving it back carries the child along.
   /// Example: head at H, tip at T = forkPos + r, where r is the rotated centre. After the restore
   /// the fork sits at forkPos + H - T, so its tip lands exactly on H.
   /// </summary>
   private void endPitchforkControlBoss(){
       Vector3 previousHeadPosition = bossHead.transform.position;
      hasPlayerLetGo = true;
      // Z rotation is freed so the released head can spin; the Z position lock and the X and Y
      // rotation locks stay.
      bossHead.rigidbody.constraints = RigidbodyConstraints.FreezePositionZ | RigidbodyConstraints.FreezeRotationX  | RigidbodyConstraints.FreezeRotationY;
      
      Vector3 effectOffsetPosition = Vector3.zero;
      SphereCollider tempCollider = (SphereCollider)GetComponent("SphereCollider");
      effectOffsetPosition = (transform.rotation * tempCollider.center)+tempCollider.transform.position;
      bossHead.transform.position = effectOffsetPosition;
      
      GHDraggableObjectBossVersion GHScript = bossHead.GetComponent<GHDraggableObjectBossVersion>();
      GHScript.touchEnded(Camera.main.WorldToScreenPoint(bossHead.transform.position));
      
      transform.parent = bossHead.transform;
      
      
      bossHead.transform.position = previousHeadPosition;
   }
   
   /// <summary>
   /// Resets the stab state and detaches the fork; numberOfStabs goes back to zero, so the next
   /// stab again needs more than stabThreshold hits.
   /// </summary>
   private void endPitchforkStab(){
      bossStabbed = false;
      transform.parent = null;
      numberOfStabs = 0;
   }
   
   /// <summary>
   /// Releases the head from both the drag and the stab: it frees Z rotation, ends the drag at the
   /// head's own position, then clears the stab.
   /// </summary>
   private void dropBoss(){
       bossHead.rigidbody.constraints = RigidbodyConstraints.FreezePositionZ | RigidbodyConstraints.FreezeRotationX  | RigidbodyConstraints.FreezeRotationY;
      
      GHDraggableObjectBossVersion GHScript = bossHead.GetComponent<GHDraggableObjectBossVersion>();
      GHScript.touchEnded(Camera.main.WorldToScreenPoint(bossHead.transform.position));
      
      endPitchforkStab();
   }
   
   /// <summary>
   /// Hit test between the touch's world position and the fork's origin (not its tip), using full
   /// 3D distance under 1.4 units.
   /// </summary>
   public bool isClickOnFork(Vector3 iTouchPosition){
         Vector3 ghTempWorldPos = GameController.instance.ghTool.GetWorldPos(iTouchPosition);
        
        if((ghTempWorldPos - transform.position).magnitude < 1.4f){
           print("Pitchfork picked up");
           return true;
        }
      
        return false;
   }
   
  
   
   public override void WeaponAction(Vector3 iTouchEndedPosition, TouchType iTouchType){
     
      Vector3 touchPosition = iTouchEndedPosition;
      
      // Handles a released stabbed fork. Beginning a touch on it retakes control, which clears
      // hasPlayerLetGo, so this same touch continues into the dragging branch below. A touch
      // elsewhere ends the stab, so this touch falls into the free branch instead. The fork is
      // unparented in every case.
      if(bossStabbed && hasPlayerLetGo){
         if(isClickOnFork(touchPosition)){
            if(iTouchType == TouchType.OnBegan){
               startPitchforkControlBoss();
               GameController.instance.ghTool.FadeTo(gameObject, 1.0f, 0.10f);
            }
         }else{
           endPitchforkStab();
         }
         transform.parent = null;
      }
      
      // Free fork: it follows the finger and turns toward the head after every touch phase.
      if(!bossStabbed){
         if(iTouchType == TouchType.OnBegan){
            pitchforkSelected = true;
            GameController.instance.ghTool.FadeTo(gameObject, 1.0f, 0.10f);
            
            // startSlashPosition stays in screen coordinates for the slash-distance check;
            // lastDeltaPosition is overwritten with the world position below.
            startSlashPosition = touchPosition;
            lastDeltaPosition = touchPosition;
            
            Vector3 tempWorldPos = GameController.instance.ghTool.GetWorldPos(touchPosition);
                
            // dragOffset keeps the fork to one side of the finger; rotateTowardsBoss turns the
            // offset with the fork.
            tempWorldPos.x += dragOffset.x;
            tempWorldPos.y += dragOffset.y;
         
            tempWorldPos.z = -0.48f;
            
           if(slashingPS != null){
               slashingPS.enableEmission = false; 
            }
            
            gameObject.transform.position = tempWorldPos;
            lastDeltaPosition = tempWorldPos;
            
            GHUtility.PlaySound(creationSounds, tempWorldPos);
            
            if(fireworkPS != null){
                fireworkPS.renderer.enabled = true;
            }
             
         }else if(iTouchType == TouchType.OnMoved){
         
            if(slashingPS != null){
               if(!slashingPS.isPlaying){
                
                  slashingPS.Play();
               }
            }
         
            if(isSlashing == true){
               if(slashingPS != null){
                  slashingPS.enableEmission = true;
               }
                 if(fireworkPS != null){
                    fireworkPS.renderer.enabled = true;
                 }
             
            }
            
            if(isSlashing == false){
               // This is a squared screen distance, so MIN_SLASH_DISTANCE is a squared value. If
               // it were 400, the finger would have to move more than 20 units from where it began
               // before hits count.
               float mag = (touchPosition - startSlashPosition).sqrMagnitude;
				   if(mag > MIN_SLASH_DISTANCE){
					  isSlashing = true;
				   }
			   }
            
            Vector3 tempWorldPos = GameController.instance.ghTool.GetWorldPos(touchPosition);
            
            tempWorldPos.x += dragOffset.x;
            tempWorldPos.y += dragOffset.y;
         
            tempWorldPos.z = -0.48f;
            
            // Moves half the remaining way on each move event, which smooths the drag: a fork 4
            // units behind the finger ends up 2 behind, then 1.
            gameObject.transform.position = Vector3.Lerp(gameObject.transform.position, tempWorldPos, 0.5f);

         }else if(iTouchType == TouchType.OnStationary){
            // Holding still stops the slash, so trigger hits are ignored until a move event sets
            // isSlashing again.
            isSlashing = false;
            
            if(fireworkPS != null){
                fireworkPS.renderer.enabled = true;
             }
         }else if(iTouchType == TouchType.OnEnded){
            pitchforkSelected = false;
            isSlashing = false;
            lastDeltaPosition = Vector3.zero;
            hasPlayerLetGo = true;
            // The fork is parked far off screen rather than destroyed; the auto-destroy timer
            // removes it later.
            gameObject.transform.position = new Vector3(9999, 9999, 9999);
         }
         
         //aim towards boss
         rotateTowardsBoss(); 
      }else{
         // Stabbed and held: the head is first dragged to the tip as it stood before this event's
         // movement. The same slash handling then runs, without turning toward the head.
         movePitchforkControlBoss();
         
         //slash
         if(iTouchType == TouchType.OnBegan){
            
            pitchforkSelected = true;
            GameController.instance.ghTool.FadeTo(gameObject, 1.0f, 0.10f);
            
            startSlashPosition = touchPosition;
            lastDeltaPosition = touchPosition;
            
            Vector3 tempWorldPos = GameController.instance.ghTool.GetWorldPos(touchPosition);
                
            tempWorldPos.x += dragOffset.x;
            tempWorldPos.y += dragOffset.y;
         
            tempWorldPos.z = -0.48f;
            
           if(slashingPS != null){
               slashingPS.enableEmission = false; 
            }
            
            gameObject.transform.position = tempWorldPos;
            lastDeltaPosition = tempWorldPos;
            
            GHUtility.PlaySound(creationSounds, tempWorldPos);
            
            if(fireworkPS != null){
                fireworkPS.renderer.enabled = true;
            }
             
         }else if(iTouchType == TouchType.OnMoved){
         
            if(slashingPS != null){
               if(!slashingPS.isPlaying){
                
                  slashingPS.Play();
               }
            }
         
            if(isSlashing == true){
               if(slashingPS != null){
                  slashingPS.enableEmission = true;
               }
                 if(fireworkPS != null){
                    fireworkPS.renderer.enabled = true;
                 }
             
            }
            
            if(isSlashing == false){
               float mag = (touchPosition - startSlashPosition).sqrMagnitude;
				   if(mag > MIN_SLASH_DISTANCE){
					  isSlashing = true;
				   }
			   }
            
            Vector3 tempWorldPos = GameController.instance.ghTool.GetWorldPos(touchPosition);
            
            tempWorldPos.x += dragOffset.x;
            tempWorldPos.y += dragOffset.y;
         
            tempWorldPos.z = -0.48f;
            
            gameObject.transform.position = Vector3.Lerp(gameObject.transform.position, tempWorldPos, 0.5f);

         }else if(iTouchType == TouchType.OnStationary){
            isSlashing = false;
            
            if(fireworkPS != null){
                fireworkPS.renderer.enabled = true;
             }
         }else if(iTouchType == TouchType.OnEnded){
            print("stabbed pitchfork released");
            pitchforkSelected = false;
            isSlashing = false;
            lastDeltaPosition = Vector3.zero;
            // Leaves the fork parented to the head; bossStabbed stays true, so a later tap can
            // retake it through the branch at the top.
            endPitchforkControlBoss();
            hasPlayerLetGo = true;
         }  
      }
   }
   
   override protected  void OnTriggerEnter(Collider collider){
      
      if(bossStabbed){
        
        GameObject colliderObject = collider.gameObject;
         // Only a stabbed fork that is still held reacts to walls; each outcome drops the boss and
         // sets a one-second cooldown.
         if(colliderObject.tag == "Wall"){
             if(hasPlayerLetGo == false){
                if(currentVelocity >= wallHitMinimumVelocity){
                   if(bossHead.bossController.bossState != BossState.Entering){
                     // The fork is moved onto the head first, so the hit position, sound and
                     // explosion below all happen at the head; the explosion's position expression
                     // reduces to transform.position.
                     transform.position = bossHead.transform.position;
                      isSlashing = false;
                      lastDeltaPosition = Vector3.zero;
            
                     dropBoss();
                     
                     Vector3 effectOffsetPosition = transform.position;
                     
                     // Critical damage is damage × 4 × 4, 16 times the base at the defaults,
                     // against 4 times on a normal hit. Coins double in both cases, and a critical
                     // also spawns wallHitCritcalCoinAmount coins at the hit.
                     if(wallHitCriticalChanceByLevel[currentLevel] >= Random.value){
                          print("critical hit!");
                         MessageAttackBoss message = new MessageAttackBoss(bossHead, damage[currentLevel]*wallHitDamageMultiplier*wallHitCriticalDamageMultiplier, weaponType, WoundType.Bruise, coinsPerHit[currentLevel]*wallHitCoinMultiplier, criticalMultiplier);
                        MessageCreateCoins critMessage = new MessageCreateCoins(wallHitCritcalCoinAmount, effectOffsetPosition);
                     }else{
                        new MessageAttackBoss(bossHead, damage[currentLevel]*wallHitDamageMultiplier, weaponType, WoundType.Bruise, coinsPerHit[currentLevel]*wallHitCoinMultiplier, criticalMultiplier);
                     }
                    
                     
                     
                     //play sound
                     
                     GHUtility.PlaySound(collideWallSounds, transform.position);
                     
                     //effect
                     
         DoExplosion(explosionRadius, explosionForce, explosionUpwardMult,  bossHead.transform.position - (bossHead.transform.position - transform.position));
                     
                     if(destroyAnimationInFrontOfBoss == true){
                        effectOffsetPosition.z = -0.48f;
                     }
                     if(wallHitEffect != null){
                        GameObject tempObj2 = GameController.instance.InstantiatePS(wallHitEffect, effectOffsetPosition, Quaternion.identity);
                     }
                     explosionCoolDownTimer = 1.0f;
                  
                  }else{
                      dropBoss();
                       isSlashing = false;
                       explosionCoolDownTimer = 1.0f;
                  }
               }else{
                   isSlashing = false;
                  explosionCoolDownTimer = 1.0f;
                  
                  dropBoss();
               }
            }
         }
         
      }else if(isSlashing){
         // A free fork that is slashing gets at most maximumExplosionTimes explosions (-1 means no
         // limit), spaced by explosionCoolDown.
         if(explosionCount < maximumExplosionTimes || maximumExplosionTimes == -1){
            if(explosionCoolDownTimer <= 0){
            
            GameObject colliderObject = collider.gameObject;
            
            explosionCoolDownTimer = explosionCoolDown;
            
            // With canOnlySlashBoss false, any collider qualifies, not only boss parts.
            if( (colliderObject.tag == "BodyPart" || canOnlySlashBoss == false)){
                
               Vector3 collidingObjVelocity = collider.rigidbody.velocity;
                
                // Guarantees an upward kick: with launchSpeed 5, a y velocity of 2 becomes 5 and
                // one of 7 becomes 12.
                if(collidingObjVelocity.y <= launchSpeed){
                    collidingObjVelocity.y = launchSpeed;
                 }else{
                    collidingObjVelocity.y = collidingObjVelocity.y + launchSpeed;
                 }
                 
                 if(colliderObject.rigidbody.isKinematic == false){
                    colliderObject.rigidbody.velocity = collidingObjVelocity;
                 }
                 Vector3 effectOffsetPosition = Vector3.zero;
                 SphereCollider tempCollider = (SphereCollider)GetComponent("SphereCollider");
                 effectOffsetPosition = (transform.rotation * tempCollider.center)+tempCollider.transform.position;
  
               
                 if(GetCurrentExplosionPrefab() != null){
                      DoExplosion( explosionRadius, explosionForce, explosionUpwardMult, effectOffsetPosition);
                 }
   
                 
                 if(colliderObject.tag == "BodyPart"){
                     //play collideBossSound
                    GHUtility.PlaySound(collideBossSounds, transform.position);
                    
                    SendBossDamage(collider);
                    
                    // The part named body gets twice the kick; any other part kicks the whole boss
                    // body instead, with the single kick.
                    if(colliderObject.name == "body"){
                       if(colliderObject.rigidbody.isKinematic == false){
                          colliderObject.rigidbody.velocity = collidingObjVelocity*2;
                       }
                    }else{
                      GameObject bossBody = GameController.instance.currentBossRef.body.gameObject;
                      bossBody.rigidbody.velocity = collidingObjVelocity;
                    }
                    
                    if(showBrightLight){
                       foregroundController.ShowBrightLight(0.8f, 0.001f, 0.01f,0.001f);
                    }
                 }
                
                   //created stabs
                  int randomInt = (int)(Random.value * 100);
                  
                  // Blood odds fall as stabs add up: counts 0–1 always bleed, 2–3 half the time,
                  // 4–5 one time in ten, and above that never.
                  if(numberOfStabs <= 1){
                     AddBlood();
                  }else if(numberOfStabs <= 3){
                     if(randomInt < 50){
                        AddBlood();
                     }
                  }else if(numberOfStabs <= 5){
                     if(randomInt < 10){
                        AddBlood();
                     }
                  }

                 AddWallRemains(effectOffsetPosition);
                 
                 // Every qualifying hit counts, boss part or not. The hit that takes the count
                 // past stabThreshold sticks the fork, adds two more blood levels and starts
                 // dragging the head.
                 numberOfStabs += 1;
                 if(numberOfStabs > stabThreshold && bossStabbed == false){
                     bossStabbed = true;
                     
                     AddBlood();
                     AddBlood();
                     
                     startPitchforkControlBoss();
                 }
            }
         }
         }
      }
      collider.enabled = false;
      collider.enabled = true;   
   }
   
   protected void rotateTowardsBoss(){
      // Points the fork at the head and turns dragOffset with it; nothing changes while the head
      // is within one unit.
      Vector3 relativePos = bossHead.transform.position - transform.position;
      
      if(relativePos.sqrMagnitude > 1){
         // The up vector is -Z, and zeroing the quaternion's x and y parts leaves only a turn
         // about Z, which keeps the fork in the play plane.
         Quaternion rotation = Quaternion.LookRotation(relativePos, new Vector3(0, 0, -1));
       
         //clean z comp
         rotation.x = 0.0f;
         rotation.y = 0.0f;
         
         transform.rotation = rotation;
         
        
         
         float rotationRad = Mathf.Deg2Rad * rotation.eulerAngles.z;
         
         float tempMag = dragOffset.magnitude;
         
         // Keeps dragOffset's length m and points it along the fork's turned up axis: an angle of
         // 0 gives (0, m) and 90 degrees gives (-m, 0).
         dragOffset.Set(-tempMag * Mathf.Sin(rotationRad), tempMag * Mathf.Cos(rotationRad));
      }
   }
   
   
   //number of blood levels
   protected virtual void AddBlood(){
   
      // Adds or raises the Blood child sprite. The first call creates the child at level 0, and
      // each later call raises the level. The sprite name is bloodStringName plus 1, 2 or 3, with
      // levels above 3 using 3, and only names allowed by numberOfBloodLevels are used. If no name
      // fits (for example level 3 with only 2 levels) or the lookup returns 0, the sprite stays as
      // it was. Each call also resets the blood's own destroy timer.
      Transform childTransform = gameObject.transform.FindChild("Blood");
      GameObject tempObj;
      if(childTransform == null){
         tempObj = Object.Instantiate(bloodPrefab) as GameObject;
         tempObj.name = "Blood";
         tempObj.transform.parent = gameObject.transform;
         tempObj.transform.localPosition = Vector3.zero;
         tempObj.transform.localRotation = Quaternion.identity;
         tempObj.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
         
          bloodLevel = 0;
      }else{
         tempObj = childTransform.gameObject;
         bloodLevel += 1;
      }
      
      tk2dSprite spriteRef = tempObj.GetComponent<tk2dSprite>();
      
      int index = 0;
      if(bloodLevel >= 3 && numberOfBloodLevels >= 3){
         index = spriteRef.GetSpriteIdByName (bloodStringName + "3");
      }else if(bloodLevel == 2 && numberOfBloodLevels >= 2){
        index = spriteRef.GetSpriteIdByName (bloodStringName + "2");
      }else if(bloodLevel <= 1 && numberOfBloodLevels >= 1){
         index = spriteRef.GetSpriteIdByName (bloodStringName + "1");
      }
      
      if(index != 0){
          spriteRef.spriteId = index;
      }
      
      AutoDestroyObject destroyParent = tempObj.GetComponent<AutoDestroyObject>();
      destroyParent.ResetDestroyTimer();
 
   }
   
   /// <summary>
   /// Dropping the fork on a menu button deselects it and resets its auto-destroy timer with an
   /// argument of 3.
   /// </summary>
   public override void DragEndedOnMenuButton(){
      pitchforkSelected = false;
      GetComponent<AutoDestroyObject>().ResetDestroyTimer(3);
   }
}
