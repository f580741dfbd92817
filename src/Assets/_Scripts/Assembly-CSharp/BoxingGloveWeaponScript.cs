/*
 * Lets the player drag a glove with touch and punch on release; a punch near the boss head spawns
 * a glove projectile that flies at the head. Update advances the drag, cooldown and combo timers
 * that WeaponAction reads, and doPunch records which side of the boss each punch came from. When
 * the recent side history matches a pattern allowed at currentLevel, doPunch launches a stronger
 * super glove and clears the history. Without a new normal punch, the history is cleared once
 * comboResetTime runs out.
 */
using UnityEngine;
using System.Collections;

public class BoxingGloveWeaponScript : WeaponScript {
    protected bool isSlashing = false;
    
    public GameObject boxingGloveBulletPrefab;
    public GameObject boxingGloveSuperBulletPrefab;

    private float dragTimer = 0;
    public Vector2 dragOffset = new Vector2(0,0);

    public float dragTime = 1;
    public float range = 1;
    /// <summary>
    /// Indexed by currentLevel, so currentLevel must stay within 0 to 2 with the default array.
    /// </summary>
    public float[] punchCoolDownTime = new float[] {.5f, .4f, .3f};

    private float punchCoolDownTimer = 0;

    //combo implementation
    System.Collections.ArrayList comboTracker;
    public float comboResetTime = 1.5f;
    float comboResetTimer = 0;

    /// <summary>
    /// Each pattern is compared from the newest punch backward against comboTracker, where true
    /// means the glove was right of the boss. For example, level 0 alternates sides over five
    /// punches, and level 2 needs four punches in a row from one side.
    /// </summary>
    bool [] level0Combo0 = new bool[]{true, false, true, false, true};
    bool [] level0Combo1 = new bool[]{false, true, false, true, false};

    bool [] level1Combo0 = new bool[]{true, true, false, false};
    bool [] level1Combo1 = new bool[] { false, false, true, true };

    bool[] level2Combo0 = new bool[] { true, true, true, true };
    bool[] level2Combo1 = new bool[] { false, false, false, false };

    protected override void Start() {
        base.Start();
        comboTracker = new System.Collections.ArrayList();
    }

    protected override void Update() {
        base.Update();
        dragTimer += Time.deltaTime;
        punchCoolDownTimer -= Time.deltaTime;

        comboResetTimer -= Time.deltaTime;
        // Normal punches refill this timer, so the history lasts only while punches keep coming
        // faster than comboResetTime.
        if(comboResetTimer <= 0){
            comboTracker.Clear();
        }
    }

	public override void InitialLaunch(Vector3 aimPosition,float force){

	}

    public virtual void WeaponAction(Vector3 iTouchEndedPosition, TouchType iTouchType) {
        
        // A touch start resets dragTimer, so the hold length measured at release counts from this
        // moment.
        if(iTouchType == TouchType.OnBegan) {
            dragTimer = 0;
            isSlashing = true;
        } else {
            if(iTouchType == TouchType.OnMoved || iTouchType == TouchType.OnStationary) {

                Vector3 target = iTouchEndedPosition;

                Vector3 worldTarget = GameController.instance.ghTool.GetWorldPos(target);
                worldTarget.x += dragOffset.x;
                worldTarget.y += dragOffset.y;

                worldTarget.z = -0.54f;

                // Moving halfway toward the offset touch point on each call makes the glove trail
                // the finger smoothly instead of jumping to it.
                gameObject.transform.position = Vector3.Lerp(gameObject.transform.position, worldTarget, .5f);
             
            } else {
                if(iTouchType == TouchType.OnEnded) {
                    
                    // A release counts as a punch only when the touch lasted no longer than
                    // dragTime and the previous punch's cooldown has run out.
                    if(dragTimer <= dragTime && punchCoolDownTimer <= 0) {
                        //The touch is a punch!
                        
                        doPunch();
                        punchCoolDownTimer = punchCoolDownTime[currentLevel];
                    }

                    isSlashing = false;
                }
            }
        }
    }
    void doPunch() {
        //look for nearby enemies
        Collider[] colliders = Physics.OverlapSphere(transform.position, range);

        bool foundHead = false;
        
        //search through the enemies until the head is found
        foreach(Collider col in colliders) {
            // The punch only needs the head to be inside the sphere of radius range around the
            // glove; other colliders are ignored.
            if(col.gameObject.tag == "BodyPart" && col.gameObject.name == "head") {
                foundHead = true;
                break;
            }
        }

        //check if any heads were found
        if(foundHead == true) {
            if(boxingGloveBulletPrefab != null) {                

                Vector3 bossPosition = (bossHead != null) ? bossHead.transform.position : Vector3.zero;
                // hasFlipped is true when the glove is right of the boss; it sets the spawn side,
                // the sprite mirroring and the value pushed into the combo history.
                bool hasFlipped = bossPosition.x < transform.position.x;
                Vector3 pos = bossPosition;
                    // The spawn point starts 1 unit beside the boss on the glove's side, moves up
                    // to 2.5 further out and up to 3 down, so the glove comes in from an offset
                    // spot.
                    pos += (hasFlipped) ? Vector3.right : Vector3.left;
                    pos += ((hasFlipped) ? Vector3.right : Vector3.left)*Random.value*2.5f;
                    pos += Vector3.down*Random.value*3.0f;

                //check for combos
                if(checkForCombo()) {
                    //do combo effect!
                    print("Did combo!");
                    
                    if(boxingGloveSuperBulletPrefab != null) {
                        // The super glove starts 4 below the boss 30% of the time; otherwise it
                        // starts 2.5 beside the boss at an absolute y between -3 and 3, and is
                        // launched with five times its force.
                        if(Random.value < .3) {
                            pos = bossPosition + Vector3.down*4;
                        } else {
                            pos = bossPosition + ((hasFlipped) ? Vector3.right : Vector3.left) * 2.5f;
                            pos.y = (Random.value - .5f) * 6;
                        }
                        GameObject gloveBullet = Instantiate(boxingGloveSuperBulletPrefab, pos, Quaternion.identity) as GameObject;

                        gloveBullet.GetComponent<WeaponScript>().InitialLaunch(bossPosition,
                                                                               gloveBullet.GetComponent<WeaponScript>().initialForce * 5);
                        gloveBullet.GetComponent<WeaponScript>().currentLevel = currentLevel;                        

                        if(hasFlipped) {
                            Vector3 flippedScale = gloveBullet.transform.localScale;
                                    flippedScale.x *= -1;
                            
                            gloveBullet.transform.localScale = flippedScale;
                        }
                    }

                    comboTracker.Clear();

                } else {
                    GameObject gloveBullet = Instantiate(boxingGloveBulletPrefab, pos, Quaternion.identity) as GameObject;

                    gloveBullet.GetComponent<WeaponScript>().InitialLaunch(bossPosition, 
                                                            gloveBullet.GetComponent<WeaponScript>().initialForce);
                    gloveBullet.GetComponent<WeaponScript>().currentLevel = currentLevel;                        

                    if(hasFlipped) {
                        // The normal glove's scale is set to (-1, 1, 1) outright, while the super
                        // glove above keeps its prefab scale and only negates x.
                        Vector3 flippedScale = Vector3.one;        
                        flippedScale.x = -1;

                        gloveBullet.transform.localScale = flippedScale;
                        
                    }

                    // Inserting at index 0 keeps the newest punch first, which is the order
                    // checkForCombo compares against; a combo punch is not recorded and clears the
                    // history instead.
                    comboTracker.Insert(0, hasFlipped);
                    comboResetTimer = comboResetTime;
                }
                


            }

        }
    }

    bool checkForCombo() {
        //check if the gestures are in a combo
        if(comboTracker.Count < 4) {
            return false;
        }

        // Each flag first checks that enough punches are stored and that currentLevel allows the
        // pattern; level 0 patterns need five punches, the others four.
        bool checkLevel0Combo0 = (comboTracker.Count >= level0Combo0.Length);
        bool checkLevel0Combo1 = (comboTracker.Count >= level0Combo1.Length);

        bool checkLevel1Combo0 = (comboTracker.Count >= level1Combo0.Length && currentLevel > 0);
        bool checkLevel1Combo1 = (comboTracker.Count >= level1Combo1.Length && currentLevel > 0);

        bool checkLevel2Combo0 =(comboTracker.Count >= level2Combo0.Length && currentLevel > 1);
        bool checkLevel2Combo1 = (comboTracker.Count >= level2Combo1.Length && currentLevel > 1);

        
        if(checkLevel0Combo0) {
            for(int i =0; i < level0Combo0.Length && checkLevel0Combo0 == true; i++) {
                // Only the newest entries up to the pattern's length are compared, so older extra
                // entries do not stop a match.
                if((bool)comboTracker[i] != level0Combo0[i]) {
                    checkLevel0Combo0 = false;
                }
            }
        }

        if(checkLevel0Combo1) {
            for(int i =0; i < level0Combo1.Length && checkLevel0Combo1 == true; i++) {
                if((bool)comboTracker[i] != level0Combo1[i]) {
                    checkLevel0Combo1 = false;
                }
            }
        }

        if(checkLevel1Combo0) {
            for(int i =0; i < level1Combo0.Length && checkLevel1Combo0 == true; i++) {
                if((bool)comboTracker[i] != level1Combo0[i]) {
                    checkLevel1Combo0 = false;
                }
            }
        }

        if(checkLevel1Combo1) {
            for(int i =0; i < level1Combo1.Length && checkLevel1Combo1 == true; i++) {
                if((bool)comboTracker[i] != level1Combo1[i]) {
                    checkLevel1Combo1 = false;
                }
            }
        }


        if(checkLevel2Combo0) {
            for(int i =0; i < level2Combo0.Length && checkLevel2Combo0 == true; i++) {
                if((bool)comboTracker[i] != level2Combo0[i]) {
                    checkLevel2Combo0 = false;
                }
            }
        }

        if(checkLevel2Combo1) {
            for(int i =0; i < level2Combo1.Length && checkLevel2Combo1 == true; i++) {
                if((bool)comboTracker[i] != level2Combo1[i]) {
                    checkLevel2Combo1 = false;
                }
            }
        }



        // Any single matching pattern is enough for a combo.
        return checkLevel0Combo0 || checkLevel0Combo1 || checkLevel1Combo0 || checkLevel1Combo1 || checkLevel2Combo0 || checkLevel2Combo1;
    }

    public override void DragEndedOnMenuButton() {
        isSlashing = false;

    }

}
