/*
 * Drives a plant enemy that hops toward the current boss, latches onto one of its body parts with
 * a FixedJoint, shakes it, then lets go. Update runs two timers while free (hop and face the boss
 * head) and two while biting (random sideways smash and release), with hasBite choosing which pair
 * runs. OnCollisionEnter is the only place a bite starts, and detatchBoss is the only place the
 * joint is removed. The boss parts are read from GameController.instance.currentBossRef, so that
 * reference must be set while this script runs.
 */
using UnityEngine;
using System;

public class MarioPlantBiteWeaponScript : MonoBehaviour
{


    /// <summary>
    /// Time of the last facing update; compared against updateTime.
    /// </summary>
    private double timestamp;
    /// <summary>
    /// Seconds between facing updates, so the plant re-aims at the boss head about every 0.03 s
    /// instead of every frame.
    /// </summary>
    private double updateTime = 0.03d;
    /// <summary>
    /// Seconds between hops while not biting.
    /// </summary>
    public float jumpTime = 1.0f;
    private bool isGrounded = true;
    /// <summary>
    /// True when the plant is flipped to face +x (boss head to its right); it picks the sign of the
    /// sideways hop force and prevents flipping the scale twice.
    /// </summary>
    private bool directionflag;
    public GameObject JumpPoint;
    /// <summary>
    /// Upward force added on each hop, alongside jumpForwardForce.
    /// </summary>
    public int jumpFource = 100;
    /// <summary>
    /// Sideways force per hop; its sign follows directionflag.
    /// </summary>
    public int jumpForwardForce = 500;
    private double Jumptimestamp;
    public int jumpMultitude = 5;
    public int jumpShock = 1;
    /// <summary>
    /// True while a FixedJoint holds a boss part to this plant; it switches Update between the free
    /// and biting timers and blocks new bites.
    /// </summary>
    private bool hasBite;
    /// <summary>
    /// Records the bitten part: 1 head, 2 leftFoot, 3 rightFoot, 4 leftHand, 5 rightHand.
    /// </summary>
    private int bodyPartBitten;
    private bool hasBitten;
    /// <summary>
    /// Time the current bite started; the bite ends once biteTime seconds have passed.
    /// </summary>
    private double biteTimeStamp;
    public float biteTime = 12;
    /// <summary>
    /// Size of the sideways shake force applied every smashTime seconds while biting.
    /// </summary>
    public float smashForce = 7000;
    /// <summary>
    /// Only set when a shake fires, so the first shake after a bite can come on the next frame if
    /// smashTime has already passed since the last one.
    /// </summary>
    private double smashTimeStamp;
    public float smashTime = 5;
    public GameObject swingJoint;

    /// <summary>
    /// Object whose AudioRepeat is muted every frame while biting.
    /// </summary>
    public GameObject self;

    /// <summary>
    /// The boss part's joint created by the current bite; detatchBoss destroys it.
    /// </summary>
    private FixedJoint jointReference;
	
	// Use this for initialization
	void Start ()
    {
    }
    
    // Update is called once per frame
    void Update()
    {
        if (hasBite)
        {
            // Muted each frame, not once, so the sound stays off for the whole bite.
            self.GetComponent<AudioRepeat>().volume = 0;
        }
        // Elapsed time is measured as Time.fixedTime minus a stamp taken from Time.time.
        if (Time.fixedTime-smashTimeStamp > smashTime&&hasBite)
        {
            smashTimeStamp = Time.time;
            
            // Range(0, 100) with ints gives 0 to 99, so below 50 is an even chance of shaking
            // toward +x or -x.
            if (UnityEngine.Random.Range(0, 100) < 50)
            {
                gameObject.GetComponent<Rigidbody>().AddForce(smashForce, 0, 0);
            }
            else
            {
                gameObject.GetComponent<Rigidbody>().AddForce(-smashForce, 0, 0);
            }
        }

        // After biteTime seconds (12 by default) the joint is destroyed and the wing animation and
        // sound of this object resume.
        if (Time.fixedTime-biteTimeStamp > biteTime&&hasBite)
        {
            detatchBoss();
            hasBite = false;

                GHSpriteAnimationScript wingSprite = GetComponent<GHSpriteAnimationScript>();
                wingSprite.isAnimating = true;
                gameObject.GetComponent<AudioRepeat>().volume = 1;

        }
        // Hops only while free; with defaults each hop adds 500 sideways toward the boss and 100
        // upward, once per second.
        if (Time.fixedTime - Jumptimestamp > jumpTime&&hasBite==false)
        {
            Jumptimestamp = Time.time;
            if (directionflag)
            {
                

                    this.gameObject.GetComponent<Rigidbody>().AddForce(jumpForwardForce, 0, 0);
                    this.gameObject.GetComponent<Rigidbody>().AddForce(0, jumpFource, 0);
                
            }
            else
            {
                this.gameObject.GetComponent<Rigidbody>().AddForce(-jumpForwardForce, 0, 0);
                this.gameObject.GetComponent<Rigidbody>().AddForce(0, jumpFource, 0);

                
            }
        }

        // Re-aims at the boss head while free, reading its position every time since the boss
        // moves.
        if (Time.fixedTime - timestamp > updateTime && hasBite == false)
        {
            timestamp = Time.time;
            Vector3 targetDirection = GameController.instance.currentBossRef.head.transform.position - this.transform.position;
            // Flipping localScale.x mirrors the sprite; the directionflag test makes each side
            // change flip exactly once, so the scale sign and flag stay in step.
            if (GameController.instance.currentBossRef.head.transform.position.x > transform.position.x && directionflag == false)
            {
                Vector3 tempScale = transform.localScale;
                tempScale.x *= -1;
                transform.localScale = tempScale;
                directionflag = true;
            }
            else if (GameController.instance.currentBossRef.head.transform.position.x < transform.position.x && directionflag == true)
            {
                Vector3 tempScale = transform.localScale;
                tempScale.x *= -1;
                transform.localScale = tempScale;
                directionflag = false;
            }
            // Looks along the direction to the head with -z as up, then keeps only the z and w
            // parts of the rotation, leaving a turn about the Z axis as in the launcher.
            Quaternion tempRotation = Quaternion.LookRotation(targetDirection, new Vector3(0, 0, -1));
            tempRotation.x = 0;
            tempRotation.y = 0;
            transform.rotation = tempRotation;
        }
    }

    void OnCollisionEnter(Collision collision)
    {

        // Range(0, 100) below 10 gives each collision a 10% chance to bite, and only while not
        // already biting.
        if (hasBite == false && UnityEngine.Random.Range(0, 100) < 10)
        {

            // Only objects tagged BodyPart whose name matches one of the five boss part names
            // below can be bitten; each branch then uses the part from currentBossRef, not the
            // collided object.
            if (collision.gameObject.tag == "BodyPart")
            {


                if (collision.gameObject.name == "head")
                {
                    GameObject tempBossObject = GameController.instance.currentBossRef.head.gameObject;
                    if (tempBossObject != null)
                    {
                        // A part is taken only if it has no FixedJoint or its joint holds nothing,
                        // so a part already held stays with its holder.
                        if (tempBossObject.GetComponent<FixedJoint>() == null || tempBossObject.gameObject.GetComponent<FixedJoint>().connectedBody == null)
                        {
						
                            // Stops the wing animation and shows the biting sprite; the head uses
                            // a different frame from the limbs.
                            GHSpriteAnimationScript wingSprite = GetComponent<GHSpriteAnimationScript>();
                            wingSprite.isAnimating = false;

                            tk2dSprite plantSprite = GetComponent<tk2dSprite>();
                            int spriteIndex = plantSprite.GetSpriteIdByName("marioplant_head3");
                            plantSprite.spriteId = spriteIndex;


                            // Moves the boss head onto the plant, keeping the head's own depth so
                            // it stays in its z layer.
                            Vector3 tempVector = transform.position;
                            tempVector.z = tempBossObject.gameObject.transform.position.z;
                            tempBossObject.gameObject.transform.position = tempVector;
                            // The head is turned 180 degrees about Z relative to the plant so it
                            // meets the plant's mouth; limbs below use 90 degrees.
                            Quaternion qt = Quaternion.AngleAxis(180, Vector3.forward);
                            tempBossObject.gameObject.transform.rotation = this.transform.rotation * qt;
                            // Reuses the part's existing FixedJoint when present, and adds one
                            // only after a previous bite's joint was destroyed.
                            if (tempBossObject.GetComponent<FixedJoint>() == null)
                            {
                                tempBossObject.gameObject.AddComponent(typeof(FixedJoint));
                            }

                            // The joint lives on the boss part and points at this rigidbody, so
                            // the part is dragged along by the plant's hops and shakes.
                            tempBossObject.gameObject.GetComponent<FixedJoint>().connectedBody = this.rigidbody;
                            jointReference = tempBossObject.gameObject.GetComponent<FixedJoint>();
                            hasBite = true;
                            hasBitten = true;
                            bodyPartBitten = 1;
                            // Starts the biteTime countdown checked in Update.
                            biteTimeStamp = Time.time;
                            
                        }
                    }
                }

                if (collision.gameObject.name == "leftFoot")
                {
                    GameObject tempBossObject = GameController.instance.currentBossRef.leftFoot.gameObject;
                    if (tempBossObject != null)
                    {
                        if (tempBossObject.gameObject.GetComponent<FixedJoint>() == null || tempBossObject.gameObject.GetComponent<FixedJoint>().connectedBody == null)
                        {

                            GHSpriteAnimationScript wingSprite = GetComponent<GHSpriteAnimationScript>();
                            wingSprite.isAnimating = false;

                            tk2dSprite plantSprite = GetComponent<tk2dSprite>();
                            int spriteIndex = plantSprite.GetSpriteIdByName("marioplant_head2");
                            plantSprite.spriteId = spriteIndex;


                            Vector3 tempVector = transform.position;
                            tempVector.z = GameController.instance.currentBossRef.leftFoot.gameObject.transform.position.z;
                            // Limbs are placed 0.3 units above the plant's centre, unlike the
                            // head.
                            tempVector.y += 0.3f;
                            tempBossObject.gameObject.transform.position = tempVector;

                            Quaternion qt = Quaternion.AngleAxis(90, Vector3.forward);
                            tempBossObject.gameObject.transform.rotation = this.transform.rotation * qt;

                            if (tempBossObject.GetComponent<FixedJoint>() == null)
                            {
                                tempBossObject.gameObject.AddComponent(typeof(FixedJoint));
                            }

                            tempBossObject.gameObject.GetComponent<FixedJoint>().connectedBody = this.rigidbody;
                            jointReference = tempBossObject.gameObject.GetComponent<FixedJoint>();
                            hasBite = true;
                            hasBitten = true;
                            bodyPartBitten = 2;
                            biteTimeStamp = Time.time;
                        }
                    }
                }
                if (collision.gameObject.name == "rightFoot")
                {
                    GameObject tempBossObject = GameController.instance.currentBossRef.rightFoot.gameObject;
                    if (tempBossObject != null)
                    {
                        if (tempBossObject.gameObject.GetComponent<FixedJoint>() == null || tempBossObject.gameObject.GetComponent<FixedJoint>().connectedBody == null)
                        {

                            GHSpriteAnimationScript wingSprite = GetComponent<GHSpriteAnimationScript>();
                            wingSprite.isAnimating = false;


                            tk2dSprite plantSprite = GetComponent<tk2dSprite>();
                            int spriteIndex = plantSprite.GetSpriteIdByName("marioplant_head2");
                            plantSprite.spriteId = spriteIndex;


                            Vector3 tempVector = transform.position;
                            tempVector.z = tempBossObject.gameObject.transform.position.z;
                            tempVector.y += 0.3f;
                            tempBossObject.gameObject.transform.position = tempVector;

                            Quaternion qt = Quaternion.AngleAxis(90, Vector3.forward);
                            tempBossObject.gameObject.transform.rotation = this.transform.rotation * qt;

                            if (tempBossObject.GetComponent<FixedJoint>() == null)
                            {
                                tempBossObject.gameObject.AddComponent(typeof(FixedJoint));
                            }

                            tempBossObject.gameObject.GetComponent<FixedJoint>().connectedBody = this.rigidbody;
                            jointReference = tempBossObject.gameObject.GetComponent<FixedJoint>();
                            hasBite = true;
                            hasBitten = true;
                            bodyPartBitten = 3;
                            biteTimeStamp = Time.time;

                        }
                    }
                }

                if (collision.gameObject.name == "leftHand")
                {
                    GameObject tempBossObject = GameController.instance.currentBossRef.leftHand.gameObject;
                    if (tempBossObject != null)
                    {
                        if (tempBossObject.gameObject.GetComponent<FixedJoint>() == null || tempBossObject.gameObject.GetComponent<FixedJoint>().connectedBody == null)
                        {

                            GHSpriteAnimationScript wingSprite = GetComponent<GHSpriteAnimationScript>();
                            wingSprite.isAnimating = false;

                            tk2dSprite plantSprite = GetComponent<tk2dSprite>();
                            int spriteIndex = plantSprite.GetSpriteIdByName("marioplant_head2");
                            plantSprite.spriteId = spriteIndex;


                            Vector3 tempVector = transform.position;
                            tempVector.z = tempBossObject.gameObject.transform.position.z;
                            tempVector.y += 0.3f;
                            tempBossObject.gameObject.transform.position = tempVector;

                            Quaternion qt = Quaternion.AngleAxis(90, Vector3.forward);
                            tempBossObject.gameObject.transform.rotation = this.transform.rotation * qt;

                            if (tempBossObject.GetComponent<FixedJoint>() == null)
                            {
                                tempBossObject.gameObject.AddComponent(typeof(FixedJoint));
                            }

                            tempBossObject.gameObject.GetComponent<FixedJoint>().connectedBody = this.rigidbody;
                            jointReference = tempBossObject.gameObject.GetComponent<FixedJoint>();
                            hasBite = true;
                            hasBitten = true;
                            bodyPartBitten = 4;
                            biteTimeStamp = Time.time;
                        }
                    }
                }
                if (collision.gameObject.name == "rightHand")
                {
                    GameObject tempBossObject = GameController.instance.currentBossRef.rightHand.gameObject;
                    if (tempBossObject != null)
                    {
                        if (tempBossObject.gameObject.GetComponent<FixedJoint>() == null || tempBossObject.gameObject.GetComponent<FixedJoint>().connectedBody == null)
                        {

                            GHSpriteAnimationScript wingSprite = GetComponent<GHSpriteAnimationScript>();
                            wingSprite.isAnimating = false;

                            tk2dSprite plantSprite = GetComponent<tk2dSprite>();
                            int spriteIndex = plantSprite.GetSpriteIdByName("marioplant_head2");
                            plantSprite.spriteId = spriteIndex;

                            Vector3 tempVector = transform.position;
                            tempVector.z = tempBossObject.gameObject.transform.position.z;
                            tempVector.y += 0.3f;
                            tempBossObject.gameObject.transform.position = tempVector;

                            Quaternion qt = Quaternion.AngleAxis(90, Vector3.forward);
                            tempBossObject.gameObject.transform.rotation = this.transform.rotation * qt;

                            if (tempBossObject.GetComponent<FixedJoint>() == null)
                            {
                                tempBossObject.gameObject.AddComponent(typeof(FixedJoint));
                            }

                            tempBossObject.gameObject.GetComponent<FixedJoint>().connectedBody = this.rigidbody;
                            jointReference = tempBossObject.gameObject.GetComponent<FixedJoint>();
                            hasBite = true;
                            hasBitten = true;
                            bodyPartBitten = 5;
                            biteTimeStamp = Time.time;

                        }
                    }
                }
            }
        }
        // Mutes this object's sound right after a bite starts, before the next Update.
        if (hasBite)
        {
            gameObject.GetComponent<AudioRepeat>().volume = 0;
        }

    }
    /// <summary>
    /// Clears the field before destroying the joint so the stored reference never points at a
    /// destroyed component; the next bite on that part then adds a fresh FixedJoint.
    /// </summary>
    public void detatchBoss()
    {
        FixedJoint tempRef = jointReference;
        jointReference = null;
        Destroy(tempRef);
        
    }
    /// <summary>
    /// Frees the boss part if the plant is destroyed mid-bite, so the part is not left jointed to
    /// this object.
    /// </summary>
    void OnDestroy()
    {
        
        detatchBoss();
        print("destroy activated");
    }
    void onDisable()
    {
      
        detatchBoss();
    }
}
