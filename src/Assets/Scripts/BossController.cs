/*
 * Drives one ragdoll boss made of six body parts: health, death and recovery, wounds, facial
 * expressions, voice clips, speech bubbles, tint fades and crown rewards. Attack, talk, dizzy and
 * hair messages arrive from MessageController after Start registers for them; damage lowers
 * currentHP and picks wounds. Update then runs a state machine that kills the boss at or below
 * DEAD_HP, waits in Dead, heals in Recovering and wakes it or spawns a replacement. A 10 Hz
 * coroutine heals HP and brightens the head tint. Timed expressions share the
 * isPlayingExpressionAnimatin lock, which the SetExpressionBack coroutine clears once the effect
 * ends.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

/// <summary>
/// Boss controller class is attached to the boss. It contains all the methods used with the boss.
/// It is closely coupled with Game Controller
/// </summary>
public class BossController : MonoBehaviour
{
	/// <summary>
	/// Total number of wound stages the body parts can show; updateWoundSequence splits it into
	/// groups of 4, so it must be at least 4 or the modulo there divides by zero.
	/// </summary>
	public int woundSequenceLength = 12;
	public bool applyGravity = true;

	/// <summary>
	/// Chooses the voice folder in initAllSoundClips and keys the per-costume die counters in
	/// GameController.
	/// </summary>
	public CostumeType costumeType;
	
	//for cleaning off wounds. body, left hand, right hand, etc. have a wound set. this is the WoundSetX that is applied.
	public int woundSet;
	
	//expression variables
	public BossExpression bossExpression;
	/// <summary>
	/// Counts how many times in a row the same expression was requested; SetBossExpression passes
	/// it to the head so repeats can show a variant.
	/// </summary>
	public int expressionLevel;
	/// <summary>
	/// HP threshold tested in UpdateBossState; currentHP at or below it kills the boss. It is never
	/// assigned in this class, so it keeps the float default of 0.
	/// </summary>
	private float DEAD_HP;
	
	//Wound variables
	private int currentSequence = 0;
	/// <summary>
	/// Die count snapshot taken at spawn and at each wake-up; it selects the wound group and scales
	/// the dead wait time, and it does not change when KillBoss increments the live counter.
	/// </summary>
	private int lastUpdatedDieCount = 0;

	//Awake variables
	
	public BossState bossState = BossState.Idle;

	//Start variables
	private float MAX_HP = 150;//150
	/// <summary>
	/// Dead wait grows linearly from this value to MAX_DEAD_WAIT_TIME over the first 100 deaths;
	/// see GetDeadWaitTime.
	/// </summary>
	private float DEAD_WAIT_TIME = 5.0f;
	private float MAX_DEAD_WAIT_TIME = 10;//10
	private float BASE_FORCE = 5;
	/// <summary>
	/// Only used by the Idle branch of performMovement as the next action delay.
	/// </summary>
	private float IDLE_ACTION_DURATION = 1.0f;
	/// <summary>
	/// Seconds between random actions; attacks, talk messages, dragging and timed expressions reset
	/// the countdown to this value.
	/// </summary>
	private float NEXT_ACTION_TIME = 5;
	/// <summary>
	/// Start overwrites this with MAX_HP - 5 (145), so a recovering boss wakes once healing passes
	/// 145.
	/// </summary>
	private float WAKE_UP_HP = 90;
	/// <summary>
	/// When false, UpdateBossHP stops healing; KillBoss clears it and StartRecovering sets it
	/// again.
	/// </summary>
	private bool canRecover = true;
	/// <summary>
	/// HP gained per second of slow-update time; each 0.1 s tick adds 5 * 0.1 = 0.5 HP.
	/// </summary>
	private float HEALING_RATE = 5;//5
	
	
	//Update Variables
	private float deadWaitTimer = 0;	
	private float nextActionTimer = 0;
	/// <summary>
	/// Starts at MAX_HP; attacks subtract damage and it may go below zero, which
	/// updateWoundSequence clamps when computing wounds.
	/// </summary>
	public float currentHP = 0;

	/// <summary>
	/// Set by BreakJoint; once true, WakeBossUp spawns a new boss instead of resetting this one.
	/// </summary>
	private bool someJointBroken = false;
	/// <summary>
	/// Read only by HealBossColour, which heals the head tint only when this is false; the colour
	/// change overloads store their flag argument here.
	/// </summary>
	private bool healColourOnDeath = true;
	/// <summary>
	/// Lock for the chewing action coroutines; cleared near the end of each so a new action can
	/// restart it.
	/// </summary>
	private bool isPlayingAction = false;
	/// <summary>
	/// Attacks since the last reset; ApplyWound uses it to widen wounds to more body parts and to
	/// trigger puke or long laugh after more than 8 hits.
	/// </summary>
	private int hitCount = 0;
	
	// sounds
	private AudioClip[] allBossSounds;
	/// <summary>
	/// Default cooldown passed to PlaySound; isSoundInCD is held true for this many seconds after a
	/// clip starts.
	/// </summary>
	private float MIN_SOUND_COOL_DOWN = .3f;
	private bool isSoundInCD = false;
	
	//bubble text
	public GameObject bossBubble;
	/// <summary>
	/// True from ShowText until the bubble has faded out in doneShowingText.
	/// </summary>
	private bool isBubbleInCD = false;
	private float MIN_BUBBLE_COOL_DOWN = 5.0f;
	
	//body part references
	private ArrayList allBodyParts = new ArrayList();
	/// <summary>
	/// Filled with the five joint child objects of the body in GetBodyRefs.
	/// </summary>
	private ArrayList allJoints = new ArrayList();
	
	/// <summary>
	/// Particle prefab spawned by DoRevivePS; when null, no revive effect is shown.
	/// </summary>
	public GameObject spawnPS;
	
	/// <summary>
	/// Slow update runs 10 times per second; the value is also reused as the count of coins or
	/// diamonds spawned for some payouts.
	/// </summary>
	private const float SLOW_UPDATE_FREQUENCY = 10f;
	
	/// <summary>
	/// Length passed to the slow motion effect in DoDramaticKill.
	/// </summary>
	private float slowMotionDur = 5;
	
	/// <summary>
	/// Fixed step the slow update uses for timers and healing; Start sets it to 0.1, matching 1 /
	/// SLOW_UPDATE_FREQUENCY.
	/// </summary>
	private float SLOW_DELTA;
	
	public GameObject goBoss;
	
	/// <summary>
	/// Body part references assigned in the scene; GetBodyRefs copies them into allBodyParts, and
	/// SwapBodyPart replaces head and leftHand at runtime.
	/// </summary>
	public BodyPartHead head;
	public BodyPart body;
	public BodyPart leftHand;
	public BodyPart rightHand;
	public BodyPart leftFoot;
	public BodyPart rightFoot;
	
	private int HairState;
	private int HairSequance;
	
	/// <summary>
	/// Set through setBossID, which also copies it into each body part; _MakeBossTalk compares it
	/// with the message target.
	/// </summary>
	public int bossID { get; private set; }
	
	#region public methods
	
	// ================================================================================================
	void Awake()
	{
		// Runs in Awake so clips are loaded before Start or any message can play one;
		// GameController.instance must already exist and costumeType must already be set.
		initAllSoundClips();
		// Builds allBodyParts before setBossID, SetBossInitialValues or any part loop can run.
		GetBodyRefs();
	}
	
	// Use this for initialization
	void Start() {
		
		// Creates the speech bubble from a Resources prefab, points it at the head and hides it
		// straight away with a zero-length fade.
		GameObject prefab = Resources.Load("Prefabs/MISC/TalkBubble") as GameObject;
        bossBubble = Instantiate(prefab, Vector3.zero, Quaternion.identity) as GameObject;
		bossBubble.GetComponent<BubbleScript>().SetBossTransform(head.transform);
		// The bubble's collider is switched off at once.
		bossBubble.collider.enabled = false;
		// Parenting to the head's parent keeps the bubble in the boss hierarchy rather than on the
		// head itself.
		bossBubble.transform.parent = head.transform.parent;
		bossBubble.GetComponent<BubbleScript>().FadeOutText(0);
		// Overrides the field initializer: with MAX_HP 150, recovery ends once HP exceeds 145.
		WAKE_UP_HP = MAX_HP - 5;

		//finish initializing variables for this model
		SetBossInitialValues();
			
		//Registration for event messages we are interested in
		MessageController.instance.Listen("MSG_ATTACK_BOSS", this);
		// Registers this instance for the named messages; the private underscore handlers below
		// take the matching message types.
		MessageController.instance.Listen("MSG_BOSS_TEXT", this);
		MessageController.instance.Listen("MSG_MAKE_BOSS_DIZZY", this);
		MessageController.instance.Listen("MSG_CHANGE_BOSS_HAIR", this);
		
		// Must be set before the slow update coroutine starts, because SlowUpdate uses it as its
		// step.
		SLOW_DELTA = 0.1f;
		// Starts the 10 Hz loop; 1 / 10 gives a 0.1 s wait between SlowUpdate calls.
		StartCoroutine(SlowUpdateIEnum(SLOW_UPDATE_FREQUENCY));
		
		// Passing true lets the wound sequence be set even when the computed value is not larger,
		// so the first value follows full HP and the current die count.
		updateWoundSequence(true);
		
		// Costume-specific greeting shown once when this boss starts.
		if(costumeType == CostumeType.BossVampireJoe)
			ShowText("万圣节快乐!");
	}
	
	// ================================================================================================
	public bool IsBossDead() {
		// Recovering counts as dead too, so callers treat the boss as dead until it has fully
		// woken up.
		if (bossState == BossState.Dead || bossState == BossState.Recovering)
			return true;
		return false;
	}
	
	// ================================================================================================
	public void initAllSoundClips() {
		// Array length is the number of BossSound names and clips are stored at (int)value, so the
		// enum values must run from 0 without gaps.
		allBossSounds = new AudioClip[Enum.GetNames(typeof(BossSound)).Length];
		
		foreach(BossSound bossSound in Enum.GetValues(typeof(BossSound)))
		{
			AudioClip iClip = null;
			
			// Female costumes read every clip from the female folder; male ones use a shared male
			// folder, except that BossOfficeJerk reads its death and ouch clips from its own
			// folder.
			if(!GameController.instance.IsBossMale(costumeType)) {
				iClip = Resources.Load("Audio/femaleBossSound/" + bossSound.ToString()) as AudioClip;
			}
			else {
				if(costumeType == CostumeType.BossOfficeJerk && (bossSound == BossSound.DieAww1 || bossSound == BossSound.Ouch0 || bossSound == BossSound.Ouch1 || bossSound == BossSound.Ouch2 || bossSound == BossSound.Ouch3)) {
					iClip = Resources.Load("Audio/bossOfficeJerk/" + bossSound.ToString()) as AudioClip;
				}
				else {
					iClip = Resources.Load("Audio/" + CostumeType.BossJoe.ToString() + "/" + bossSound.ToString()) as AudioClip;
				}
			}
			
			// A missing clip leaves a null entry; PlaySound skips null clips, but the overload
			// that reads clip length would throw on one.
			if(iClip == null) {
				Debug.LogWarning("unable to load sound:Audio/" + costumeType.ToString() + "/" + bossSound.ToString());
			}
			else {
				allBossSounds[(int)bossSound] = iClip;
			}
		}
	}
	
	#endregion public methods
	
	
	#region private methods
	// ================================================================================================
	private IEnumerator SlowUpdateIEnum(float frequency)
	{
		// With frequency 10 this waits 0.1 s per loop. WaitForSeconds uses scaled time, so the
		// loop stalls while Update holds Time.timeScale at 0.
		float timeToWait = (1/frequency);
		// The loop ends once the game object is inactive, and is not restarted by this class if it
		// is activated again.
		while(this.gameObject.active) {
			SlowUpdate();			//call the update loop for the script
			yield return new WaitForSeconds(timeToWait);
		}
	}
	
	// ================================================================================================
	private void SlowUpdate()
	{
		// Counts down the dead wait by the fixed step; UpdateBossState leaves Dead once it reaches
		// 0 or below.
		if(deadWaitTimer > 0)
			deadWaitTimer -= SLOW_DELTA;			//update timer for afterlife recovery Time
		
		// Heals HP when allowed and brightens the head tint on each tick.
		UpdateBossHP(SLOW_DELTA);					//pass the delta on to the function to heal hp and update colours and expressions idk
	}
	
	// ================================================================================================
	private IEnumerator PlayChewingAnimationIEnum()
	{
		// Two flexes of 0.1 s Mad and 0.3 s Normal each, so the animation lasts 0.8 s; the lock is
		// released after the last wait.
		const int numFlexes = 2;
		for(int i=0; i<numFlexes; i++) {
			SetBossExpression(BossExpression.Mad, true);
			yield return new WaitForSeconds(0.1f);
			SetBossExpression(BossExpression.Normal, true);
		
			yield return new WaitForSeconds(0.3f);
			
			if(i == numFlexes-1) {
				isPlayingExpressionAnimatin = false;
			}
		}
	}
	
	// ================================================================================================
	public void PlayChewingAnimation()
	{
		// Ignored while any timed expression holds the lock; the coroutine clears it.
		if(isPlayingExpressionAnimatin) {
			return;
		}
		else {			
			//Set to false in the Ienum
			isPlayingExpressionAnimatin = true;
			
			StartCoroutine(PlayChewingAnimationIEnum());
		}
	}
	
	// ================================================================================================
	public void AttachBodyPartToWall( BodyPartType iBodyPartType, bool iAttach, bool iCanRotate ) {
		// Only Head is mapped; any other part type leaves iBP null and the constraint lines below
		// would throw.
		GameObject iBP = null;
		switch( iBodyPartType ) {
			case BodyPartType.Head:
				iBP = head.gameObject;
				break;
		}
		
		// Attached: position frozen, with rotation either free around Z only or frozen entirely.
		if( iAttach ) {
			if( iCanRotate ) {
				iBP.rigidbody.constraints = RigidbodyConstraints.FreezePosition |
					RigidbodyConstraints.FreezeRotationX |
						RigidbodyConstraints.FreezeRotationY;
			}
			else {
				iBP.rigidbody.constraints = RigidbodyConstraints.FreezePosition |
					RigidbodyConstraints.FreezeRotation;
			}
		} else {
			// Detached: only Z position and X/Y rotation stay frozen, so the part moves freely in
			// the 2D plane again.
			iBP.rigidbody.constraints = RigidbodyConstraints.FreezePositionZ |
					RigidbodyConstraints.FreezeRotationX |
						RigidbodyConstraints.FreezeRotationY;
		}
	}
	
	// ================================================================================================
	void Update() {
		UpdateBossState (Time.deltaTime);		//expressions, boss states, Hp yo.

		// Pauses the whole game when HUD.bossAction is false, which also stops physics, the slow
		// update and every WaitForSeconds in this class.
		if (HUD.bossAction) {
			Time.timeScale = 1;
		} else {
			Time.timeScale = 0;
		}

		//test stuff
		if (GameController.instance.isTestMode) {
			// Test-mode keyboard shortcuts for kills, damage, crown, coins and speech.
			if (Input.GetKeyDown ("z")) {
				KillBoss ();
			} else if (Input.GetKeyDown ("x")) {
				SetBossExpression (BossExpression.Normal);
				new MessageAttackBoss (body, 120, WeaponType.None, WoundType.Cut, 1, 0);
				currentHP = -4;
			} else if (Input.GetKeyDown ("v")) {
				print ("test v:");
				SetHasCrown (true, 300, 200);
			} else if (Input.GetKeyDown ("d")) {
				print ("test d: create coins");
				new MessageCreateCoins (8);
			}
			if (Input.GetKeyDown ("j")) {
				print ("test j: say ouch");
				PlayRandomOuch ();
			}
			if (Input.GetKeyDown ("k")) {
				print ("test k: sing");
			}
			if (Input.GetKeyDown ("h")) {
				print ("test h: show test hint");
				ShowText (BossText.None);
			}
			if(Input.GetKeyDown("l")) {
				print("test l: say mean things");
				new MessageMakeBossTalk(BossText.StartUpComment, BossSound.None, BossExpression.Mad);
			}
		}
	}
	
	//break all the joints
	public void BreakAllJoints() {
		// Goes through all six parts; parts without a ConfigurableJoint are skipped by BreakJoint
		// but still mark a joint as broken.
		foreach (BodyPart bodyPart in allBodyParts) {
			BreakJoint( bodyPart );
		}
	}
	
	/// <summary>
	/// Does nothing while another timed expression holds the lock; otherwise takes the lock and
	/// SetExpressionBack releases it after 2 s.
	/// </summary>
	public void MakeBossPuke()
	{
		if(isPlayingExpressionAnimatin) {
			return;
		}
		
		// Resetting the action timer keeps a random jump from starting during the effect.
		nextActionTimer = NEXT_ACTION_TIME;
		
		//Set to false in the Ienum
		isPlayingExpressionAnimatin = true;

		// Forced so the expression shows even though the lock was just taken.
		SetBossExpression(BossExpression.Puke, true);
		
		//play gross sound
		GHUtility.PlaySound(Sound.soundPuke);
		
		//spawn puke gas particle system as child
		Vector3 spawnVector = Vector3.zero;
		// Local offset under the head, half a unit down and slightly toward the camera.
		spawnVector.y -= 0.5f;
		spawnVector.z -= 0.1f;
		
		GameObject prefab = Resources.Load("Prefabs/Particle System Prefabs/PukePS") as GameObject;
        GameObject obj = Instantiate(prefab, Vector3.zero, Quaternion.identity) as GameObject;
		obj.transform.parent = head.transform;
		obj.transform.localPosition = spawnVector;
		
		// Restarting by name replaces any pending revert, so the 2 s starts from this call.
		this.StopCoroutine("SetExpressionBack");
		this.StartCoroutine("SetExpressionBack", 2.0f);
		
		print("play gross sound and ps");
	}
	
	/// <summary>
	/// Same as MakeBossPuke but instantiates the caller's particle prefab instead of loading the
	/// default.
	/// </summary>
	public void MakeBossPuke(GameObject specialPuke)
	{
		if(isPlayingExpressionAnimatin) {
			return;
		}
		
		nextActionTimer = NEXT_ACTION_TIME;
		
		//Set to false in the Ienum
		isPlayingExpressionAnimatin = true;

		SetBossExpression(BossExpression.Puke, true);
		
		//play gross sound
		GHUtility.PlaySound(Sound.soundPuke);
		
		//spawn puke gas particle system as child
		Vector3 spawnVector = Vector3.zero;
		spawnVector.y -= 0.5f;
		spawnVector.z -= 0.1f;
		
        GameObject obj = Instantiate(specialPuke, Vector3.zero, Quaternion.identity) as GameObject;
		obj.transform.parent = head.transform;
		obj.transform.localPosition = spawnVector;
		
		this.StopCoroutine("SetExpressionBack");
		this.StartCoroutine("SetExpressionBack", 2.0f);
		
		print("play gross sound and ps");
	}
	
	/// <summary>
	/// Takes the lock for 2.7 s; the particles spawn at a world point above the head and then
	/// follow the head through FollowTransformScript.
	/// </summary>
	public void DoDizzy()
	{
		if(isPlayingExpressionAnimatin) {
			return;
		}
		
		nextActionTimer = NEXT_ACTION_TIME;
		
		//Set to false in the Ienum
		isPlayingExpressionAnimatin = true;
		
		Vector3 spawnPos = head.transform.position;
		spawnPos.y += 0.5f;
		spawnPos.z -= 0.5f;
		GameObject prefab = Resources.Load("Prefabs/Particle System Prefabs/DizzyPS2") as GameObject;
        GameObject obj = Instantiate(prefab, spawnPos, Quaternion.identity) as GameObject;
		FollowTransformScript followTransform = obj.GetComponent<FollowTransformScript>();
		followTransform.SetFollowTransform(head.transform);
		GHUtility.PlaySound(Sound.soundDizzy);
		SetBossExpression(BossExpression.Dizzy, true);
		this.StopCoroutine("SetExpressionBack");
		this.StartCoroutine("SetExpressionBack", 2.7f);
	}
	
	/// <summary>
	/// like puke or chainsaw done to head. interupts everything since boss wouldn't notice when he's being attacked
	/// by on his asshole and then about to get his brains blown out from the front.
	/// </summary>
	public void DoQuickSurprise()
	{
		// Also refused while dead or recovering, unlike puke and dizzy.
		if(isPlayingExpressionAnimatin || bossState == BossState.Dead || bossState == BossState.Recovering) {
			return;
		}
		else {
			nextActionTimer = NEXT_ACTION_TIME;
		
			//Set to false in the Ienum
			isPlayingExpressionAnimatin = true;
			
			SetBossExpression(BossExpression.Surprised, true);
			
			this.StopCoroutine("SetExpressionBack");
			// The revert also clears the lock, so this is the shortest lock, 0.4 s.
			this.StartCoroutine("SetExpressionBack", 0.4f);	//Stop expression animation in 0.4 seconds
		}
	}

	void PlayRandomFart()
	{
		// Range with integers excludes the maximum, so this yields 0 or 1 for a 50/50 choice.
		int rand = UnityEngine.Random.Range(0, 2);
		if(rand == 1) {		//quick fart
			new MessageMakeBossTalk(BossText.Fart, BossSound.Fart1, BossExpression.Taunt);
		}
		else {				//long fart
			new MessageMakeBossTalk(BossText.Fart, BossSound.Fart2, BossExpression.Taunt);
		}
	}

	/// <summary>
	/// Clips are picked 30/30/30/10 percent by one random value; when the exaggerated ouch flag is
	/// on, the same value picks between the two alternative clips at 0.5.
	/// </summary>
	void PlayRandomOuch()
	{		
		BossSound bossSound;
		float targetVal = UnityEngine.Random.value;
		if(targetVal < .3) {
			bossSound = BossSound.Ouch0;
		}
		else if(targetVal < .6) {
			bossSound = BossSound.Ouch1;
		}
		else if(targetVal < .9) {
			bossSound = BossSound.Ouch2;
		}
		else {
			bossSound = BossSound.Ouch3;
		}
		
		// Which save-file flag applies depends on IsBossMale for this costume.
		bool useExtreme = false;
		if(GameController.instance.IsBossMale(costumeType)) {
			useExtreme = GameController.instance.saveFile.doUnrealisticOuchFemale;
		}
		else {
			useExtreme = GameController.instance.saveFile.doUnrealisticOuch;
		}
		
		if(useExtreme) {
			if(targetVal < .5) {
				bossSound = BossSound.UnrealisticOuch0;
			}
			else {
				bossSound = BossSound.UnrealisticOuch1;
			}
		}
		
		// Mad for 0.5 s while the clip plays; the expression is not forced, so it is skipped
		// during a locked animation or while dead.
		PlaySoundWithExpression(BossExpression.Mad, bossSound, .5f);
	}
	
	/// <summary>
	/// Does the ps when boss spawns.
	/// </summary>
	public void DoRevivePS() {
		// Placed at the body's x with fixed y and z, then kept on the body if the prefab has a
		// FollowTransformScript.
		if(spawnPS != null) {
			GameObject newSpawnPS = Instantiate(spawnPS, new Vector3(body.transform.position.x, -.7f, -.5f), Quaternion.identity) as GameObject;
			FollowTransformScript followTransform = newSpawnPS.GetComponent<FollowTransformScript>();
			if(followTransform != null) {
				followTransform.SetFollowTransform(body.transform);
			}
		}
	}
	
	
	// ================================================================================================
	public void BreakJoint( BodyPart iBodyPart ) {
		// Marked even when the part has no joint, which still makes the next wake-up respawn the
		// boss.
		someJointBroken = true;
		
		ConfigurableJoint iJoint = iBodyPart.gameObject.GetComponent<ConfigurableJoint>();
		
		if( iJoint ){
			// Moves the part to layer 10 before releasing it.
			iBodyPart.gameObject.layer = 10;
			// A break force of 0 lets the physics engine break the joint on its next step.
			iJoint.breakForce = 0;
		}
	}
	
	// ... << set functions - generic >> ...............................
	// ================================================================================================
	public void setBossID( int iBossID ) {
		// Copies the id, costume and a back reference into every part, so it must run after Awake
		// has filled allBodyParts.
		bossID = iBossID;
		
		foreach( BodyPart iBodyPart in allBodyParts )
		{
			iBodyPart.parentBossID = bossID;
			iBodyPart.costumeType = costumeType;
			iBodyPart.bossController = this;
		}
	}
	
	// ================================================================================================
	void GetBodyRefs() {
		// Order of insertion: head, body, left hand, right hand, left foot, right foot.
		allBodyParts.Add( head );
		allBodyParts.Add( body );
		allBodyParts.Add( leftHand );
		allBodyParts.Add( rightHand );
		allBodyParts.Add( leftFoot );
		allBodyParts.Add( rightFoot );
		// FindChild returns null for a missing name, so each of these joint children must exist
		// under body or this throws.
		allJoints.Add( body.transform.FindChild( "headJoint" ).gameObject );
		allJoints.Add( body.transform.FindChild( "leftFootJoint" ).gameObject );
		allJoints.Add( body.transform.FindChild( "leftHandJoint" ).gameObject );
		allJoints.Add( body.transform.FindChild( "rightFootJoint" ).gameObject );
		allJoints.Add( body.transform.FindChild( "rightHandJoint" ).gameObject );
	}
	
	// ================================================================================================
	public void SetBossBackToOriginalPosition() {
		// Restores each part's stored pose and clears linear velocity; angular velocity is left
		// unchanged.
		foreach(BodyPart bodyPart in allBodyParts) {		
			bodyPart.transform.position = bodyPart.originalPosition;
			bodyPart.transform.rotation = bodyPart.originalRotation;
			bodyPart.rigidbody.velocity = Vector3.zero; 
		}
	}
	
	// ================================================================================================
	public void SwapBodyPart( BodyPartType iBodyPartType, GameObject iBodyPartPrefab ) {
		// Only Head and LeftHand are handled; other part types do nothing.
		switch( iBodyPartType ) {
			case BodyPartType.Head:
				Vector3 iSpawnVector = head.transform.position;
				// The new part takes the old one's position, rotation, parent and SpringJoint
				// target, so the prefab must carry a SpringJoint and the matching BodyPart
				// component.
				GameObject iNewHead = Instantiate( iBodyPartPrefab, iSpawnVector, Quaternion.identity ) as GameObject;
				iNewHead.name = "head";
				iNewHead.transform.rotation = head.transform.rotation;
				iNewHead.transform.parent = head.transform.parent;
				iNewHead.gameObject.GetComponent<SpringJoint>().connectedBody = head.gameObject.GetComponent<SpringJoint>().connectedBody;
				// The list is updated before the old object is destroyed so later loops see the
				// new part; the destroyed object goes away at the end of the frame.
				allBodyParts.Remove( head );
				allBodyParts.Add( iNewHead.GetComponent<BodyPartHead>() );
				Destroy( head.gameObject );
				head = iNewHead.GetComponent<BodyPartHead>();
				break;
				
			case BodyPartType.LeftHand:
				Vector3 iSpawnVectorHand = leftHand.transform.position;
				GameObject iNewHand = Instantiate( iBodyPartPrefab, iSpawnVectorHand, Quaternion.identity ) as GameObject;
				iNewHand.name = "leftHand";
				iNewHand.transform.rotation = leftHand.transform.rotation;
				iNewHand.transform.parent = leftHand.transform.parent;
				iNewHand.gameObject.GetComponent<SpringJoint>().connectedBody = leftHand.gameObject.GetComponent<SpringJoint>().connectedBody;
				allBodyParts.Remove( leftHand );
				allBodyParts.Add( iNewHand.GetComponent<BodyPart>() );
				Destroy( leftHand.gameObject );
				leftHand = iNewHand.GetComponent<BodyPart>();
				break;
		}
	}
	
	// ================================================================================================
	public void updateWoundSequence(bool iCanReverse)
	{ 	
		//Current HP
		float currentHPTemp = currentHP;
		// Wound stage = lastUpdatedDieCount % (woundSequenceLength / 4) * 4 plus up to 3 more as
		// HP falls. With length 12, die count 5 and HP 75: 5 % 3 = 2, 2 * 4 = 8, (int)(3 * 0.5) =
		// 1, stage 9. HP 0 gives 11, the last of 12 stages.
		if(currentHPTemp < 0)	currentHPTemp = 0;
		
		 
		//Max Wound factor. The more this number is higher, the faster wounds appear on body
		const int maxWoundFactor = 4;
		
		//How many wounds will be shown per die count. The higher the more random the wounds look.
		int numberOfWoundVariations = woundSequenceLength / maxWoundFactor;
		
		//Number of deaths boss has already received
		int totalWoundSet = lastUpdatedDieCount % numberOfWoundVariations* maxWoundFactor;
		
		//Number of wounds the boss should have based on health
		int numberOfWounds = (int)( ((maxWoundFactor-1) * (1.0f - (currentHPTemp/MAX_HP)))) + totalWoundSet;
		
		// Attacks pass false, so stages only advance and healing does not remove wounds; true
		// forces the value, as at start and wake-up.
		if(currentSequence < numberOfWounds || iCanReverse) {
			currentSequence = numberOfWounds;
			
			//Update each body part's wound sequence, so that it knows which wounds it should show
			foreach(BodyPart bodyPart in allBodyParts) {		
				// Each part receives the same stage and decides for itself which wounds to show.
				bodyPart.SetWoundSequence(currentSequence);
			}
		}
	}

	// ... << over-ride functions >> ...............................
	// ================================================================================================
	public void SetBossExpression( BossExpression iExpression, bool iForceExpressionChange ) {
		// While dead, recovering or locked, only a forced call may change the face.
		if(bossState == BossState.Dead || bossState == BossState.Recovering || isPlayingExpressionAnimatin) {
			if(!iForceExpressionChange) {
				return;
			}
		}
		
		//If current boss expression is being set, increment the expression level to show variation
		//Else, set the new expression and reset the expression level
		if( bossExpression == iExpression ){
			// Repeating the current expression raises its level; a different expression starts
			// again at level 0.
			expressionLevel++;
		} else {
			bossExpression = iExpression;
			expressionLevel = 0;
		}
		
		//Set the expression
		bool setSuccessful = head.GetComponent<BodyPartHead>().SetExpression( iExpression, expressionLevel );
		// If the head has no variant for this level, the count steps back so the next call tries
		// the same level again.
		if(!setSuccessful) {
			expressionLevel--;
		}
	}
	
	/// <summary>
	/// Unforced form: ignored while dead, recovering or during a timed expression.
	/// </summary>
	public void SetBossExpression( BossExpression iExpression ){
		SetBossExpression(iExpression, false);
	}
	
	
	private void SetBossInitialValues() {
		//Set the initial values of boss properties
		//Boss hp, hair, posture, etc.
		currentHP = MAX_HP;
		// Snapshot of this costume's die count, used for wound groups and the dead wait.
		lastUpdatedDieCount = GameController.instance.bossDieCount[costumeType];
		
		//Spring joint
		float iSpringValue = 700;
		// Sets a spring of 700 on the linear limit of every part that has a ConfigurableJoint.
		foreach( BodyPart iBodyPart in allBodyParts ) {
			ConfigurableJoint cj = iBodyPart.GetComponent<ConfigurableJoint>();
			if (cj) {
				SoftJointLimit sjl = cj.linearLimit;
				sjl.spring = iSpringValue;
				cj.linearLimit = sjl;
			}
		}
		
		// First random action comes 3 s after start instead of the usual 5.
		nextActionTimer = 3.0f;
	}
	
	/// <summary>
	/// Reads the rigidbody position, not the transform.
	/// </summary>
	public Vector3 GetBodyPosition() {
		return body.rigidbody.position;
	}

	/// <summary>
	/// Called from the Recovering state once HP passes WAKE_UP_HP. Wounds reset to stage 0 and the
	/// die count snapshot moves on, so the next wounds use the next wound group.
	/// </summary>
	public void WakeBossUp() {
		// 30% chance of a wake-up line with no sound.
		if(UnityEngine.Random.value < 0.3) {
			new MessageMakeBossTalk(BossText.WakeUp, BossSound.None);
		}
				
		//Set iCurrentSequence to 0 to clean the wounds and bruises
		currentSequence = 0;
		
		//Set lastUpdatedDieCount to current die count so the boss shows wounds starting 
		//with next woundset, and not from the beginning of the sequence.
		lastUpdatedDieCount = GameController.instance.bossDieCount[costumeType];
		
		// A boss with a broken joint is replaced by a new spawn at the body position; the reset
		// steps below are skipped for it.
		if(someJointBroken) {
			//If some joint has been broken, spawn another boss and release this current boss.
			new MessageSpawnBoss(costumeType, body.transform.position,true, false);
		}
		else {
			// Forced because the state is still Recovering at this point.
			SetBossExpression(BossExpression.Normal, true);
			bossState = BossState.Stand;
			MakeLimbsLoose(false);
			// With HP just over 145, (int)(3 * (1 - 145/150)) is 0, so the stage becomes the new
			// group's base; the wounds are then removed outright.
			updateWoundSequence(true);
			
			//Remove all wounds to completely clean the boss
			foreach(BodyPart bodyPart in allBodyParts) {
				bodyPart.RemoveAllWounds();
			}
		}
		
		// A hairstyle survives a few wake-ups: a change resets the counter to 1, later wakes count
		// 2, 3, 4, and at 4 the crazy hair flies off and the style goes back to Normal.
		if(head.hairstyleChanged) {
			head.hairstyleChanged = false;
			head.deathsSinceHairStyleChange = 1;
		}
		else {
			head.deathsSinceHairStyleChange++;
			if(head.deathsSinceHairStyleChange > 3) {
				//Remove Crazy Hair
				if(head.crazyHairGO != null)
					head.GetComponent<BodyPartHead>().flyCrazyHairOut();
				head.SetHairStyle(HairStyle.Normal);
			}
		}
		
		// Shaved hair is reset to Normal at every wake-up.
		if(head.hairStyle == HairStyle.ShavedHair)
			head.SetHairStyle(HairStyle.Normal);	//Boss Only has Bloody Scalp when in ShavedHair mode, never in Normal hair mode
	}
	
	// ================================================================================================
	private void StartRecovering() {
		// Re-enables healing and lifts HP to at least 100, so with 5 HP per second the wake at
		// over 145 comes about 9 s later.
		canRecover = true;
		if(currentHP < 100) {
			currentHP = 100;
		}
		
		Debug.Log("Boss starts recovering");
	}
	
	/// <summary>
	/// used when boss dies and the messageCreateRevive is sent.
	/// </summary>
	private void DoDramaticKill()
	{
		// Slow motion, then a random sideways push of up to 20000 either way and 90000 upward on
		// the body.
		GameController.instance.ghTool.PlaySlowMotion(slowMotionDur,  .2f);
		body.rigidbody.AddForce(new Vector3((UnityEngine.Random.value-.5f)*40000, 90000, 0));
		GHUtility.PlaySound(Sound.soundDieAww1);
		new MessageZoomOnBoss(1, body.transform);
	}
	
	/// <summary>
	/// bring up the revive button after 2 seconds.
	/// </summary>
	private IEnumerator BringInReviveButtonSoon()
	{
		// Scaled time, so the 2 s delay also stalls while the game is paused.
		yield return new WaitForSeconds(2);
		new MessageBringInReviveButton(true);
	}
	
	/// <summary>
	/// Kill sequence: reset tint, pay coins or crown rewards, start the revive, ad and free coin
	/// prompts, switch to Dead, then record analytics, achievements and the score.
	/// </summary>
	public void KillBoss() {
		//Change boss to his original colour
		HealEntireBossColour(1);
		
		// A dramatic death spawns coins but disables the revive-triggered prompts: no free coin
		// task and no death ads.
		bool isDramaticDeath = false;
		bool canSendRevive = true;
		
		//create coins above boss after boss is killed, unless he has a crown.
		float zOffset = .8f;
		// Coins spawn 0.8 above the head.
		Vector3 targetVec = head.transform.position;
		targetVec.y += zOffset;									//add offset
		float zoomInDur = 1;
		
		// 6% chance, plus a separate 1% roll in super mode, of the dramatic death.
		if(UnityEngine.Random.value < .06f || (GameController.instance.isSuperMode && UnityEngine.Random.value < .01f)) {
			isDramaticDeath = true;
			DoDramaticKill();
			canSendRevive = false;
			// A crowned boss gets no regular coins here; the crown payout below replaces them.
			if(!hasCrown) new MessageCreateCoins(35, targetVec);		//create coins above boss
			StartCoroutine(BringInReviveButtonSoon());
			zoomInDur = 2.5f;
		}
		else {
			// Regular death: revive button at once, a 30% chance of a dead comment and 5 coins.
			new MessageBringInReviveButton(true);
			if(UnityEngine.Random.value < .3) {
				new MessageMakeBossTalk(BossText.DeadComment, BossSound.None);
			}
			
			//create 5 coins on dead boss
			if(!hasCrown) new MessageCreateCoins(5, targetVec);
		}
		
		// Crown removal runs before paying out, and both reward totals are cleared afterwards.
		if(hasCrown) {
			//when crowned boss dies, give extra payout
			SetHasCrown(false, 0, 0);
			if(pushDiamondReward > 0) {
				
				//send number of diamonds for the number of times updated() has been called
				//cap the number at pushDiamondReward
				float numDiamonds = SLOW_UPDATE_FREQUENCY;
				if(pushDiamondReward > numDiamonds) {
					new MessageAddDiamond(pushDiamondReward - numDiamonds);
				}
				new MessageCreateDiamonds(numDiamonds);		//create diamonds also
			}
			// Same split for coins: anything above 10 is added as cash and 10 coins are spawned.
			if(pushCoinReward > 0) {
				
				//send number of coins for the number of times updated() has been called
				//cap the number at pushCoinReward
				float numCoins = SLOW_UPDATE_FREQUENCY;
				if(pushCoinReward > numCoins) {
					new MessageAddCash(pushCoinReward - numCoins);
				}
				new MessageCreateCoins(numCoins);			//create coins also
			}
			pushDiamondReward = 0;
			pushCoinReward = 0;
		}
		
		print("alreadyShowedOneBossDeadTask:" + GameController.instance.saveFile.alreadyShowedOneBossDeadTask);
		// The free coin task is offered only until the save file records it as shown; it waits for
		// the zoom before checking isShowingDeathAds.
		if( canSendRevive && !GameController.instance.saveFile.alreadyShowedOneBossDeadTask ) {
			StartCoroutine(DoDeadFreeCoinTaskSoon(zoomInDur));
		}
		
		//localized behaviours when boss is dead
		SetBossExpression(BossExpression.Dead);
		bossState = BossState.Dead;
		
		// Uses the die count from spawn or last wake-up, not the one incremented below.
		deadWaitTimer = GetDeadWaitTime();
		// Stops healing until StartRecovering runs after the dead wait.
		canRecover = false;
		MakeLimbsLoose(true);
		// Increments the persistent die counter for this costume.
		GameController.instance.IncrementDieCount(costumeType);
		
		//play death sound for a certain percentage of the time
		if((UnityEngine.Random.value < 0.3) && (!isDramaticDeath)) {
			PlaySound(BossSound.DieAww1);
		}
		
		// CheckDeathAdsSoon sets isShowingDeathAds on its first step, before the free coin task's
		// delay ends; without this branch the flag keeps its earlier value.
		if(canSendRevive && GameController.instance.HasInternet() && GameController.instance.ShouldShowAds()) {
			// show ad stuff for the 1st time
			StartCoroutine(CheckDeathAdsSoon());
		}
		
		//FLURRY EVENT
		GameController gc = GameController.instance;
		// Analytics event for every death, plus one-off events at total death counts 1, 10, 50,
		// 100, 250, 500 and 1000.
		gc.LogFlurryEvent("FLURRY_EVENT_BOSS_DIE");
		if(GameController.instance.saveFile.totalDieCount == 1) {
			gc.LogFlurryEvent("FLURRY_EVENT_BOSS_DIE_1");
		}
		else if(GameController.instance.saveFile.totalDieCount == 10) {
			gc.LogFlurryEvent("FLURRY_EVENT_BOSS_DIE_10");
		}
		else if(GameController.instance.saveFile.totalDieCount == 50) {
			gc.LogFlurryEvent("FLURRY_EVENT_BOSS_DIE_50");
		}
		else if(GameController.instance.saveFile.totalDieCount == 100) {
			gc.LogFlurryEvent("FLURRY_EVENT_BOSS_DIE_100");
		}
		else if(GameController.instance.saveFile.totalDieCount == 250) {
			gc.LogFlurryEvent("FLURRY_EVENT_BOSS_DIE_250");
		}
		else if(GameController.instance.saveFile.totalDieCount == 500) {
			gc.LogFlurryEvent("FLURRY_EVENT_BOSS_DIE_500");
		}
		else if(GameController.instance.saveFile.totalDieCount == 1000) {
			gc.LogFlurryEvent("FLURRY_EVENT_BOSS_DIE_1000");
		}
		
		//KIIP!--------------------------------
		if(GameController.instance.CurrentWeapon == WeaponType.AK47) {
			GameController.instance.UnlockKippAchievement("KIIP_AC_AK_47");
		}
		else if(GameController.instance.CurrentWeapon == WeaponType.Lightning) {
			GameController.instance.UnlockKippAchievement("KIIP_AC_FURY_OF_ZEUS");
		}
		else if(GameController.instance.CurrentWeapon == WeaponType.Plates) {
			GameController.instance.UnlockKippAchievement("KIIP_AC_PLATES");
		}
		else if(GameController.instance.CurrentWeapon == WeaponType.Needle) {
			GameController.instance.UnlockKippAchievement("KIIP_AC_NEEDLE");
		}
		else if(GameController.instance.CurrentWeapon == WeaponType.SlappingHand) {
			GameController.instance.UnlockKippAchievement("KIIP_AC_SLAPPING_HAND");
		}
		else if(GameController.instance.CurrentWeapon == WeaponType.ButcherKnife) {
			GameController.instance.UnlockKippAchievement("KIIP_AC_BUTCHER_KNIFE");
		}
		else if(GameController.instance.CurrentWeapon == WeaponType.Claw) {
			GameController.instance.UnlockKippAchievement("KIIP_AC_CLAWS");
		}
		else if(GameController.instance.CurrentWeapon == WeaponType.Flamethrower) {
			GameController.instance.UnlockKippAchievement("KIIP_AC_FLAME_THROWER");
		}
		else if(GameController.instance.CurrentWeapon == WeaponType.RPG) {
			GameController.instance.UnlockKippAchievement("KIIP_AC_RPG");
		}
		else if(GameController.instance.CurrentWeapon == WeaponType.Fart) {
			GameController.instance.UnlockKippAchievement("KIIP_AC_FART");
		}
		else if(GameController.instance.CurrentWeapon == WeaponType.Crows) {
			GameController.instance.UnlockKippAchievement("KIIP_AC_CROWS");
		}
		else if(GameController.instance.CurrentWeapon == WeaponType.Magnum) {
			GameController.instance.UnlockKippAchievement("KIIP_AC_MAGNUM");
		}
		else if(GameController.instance.CurrentWeapon == WeaponType.FlamingBottle) {
			GameController.instance.UnlockKippAchievement("KIIP_AC_MOLOTOV");
		}
		else if(GameController.instance.CurrentWeapon == WeaponType.WaterBalloon) {
			GameController.instance.UnlockKippAchievement("KIIP_AC_WATER_BALLOONS");
		}
		else if(GameController.instance.CurrentWeapon == WeaponType.Machete) {
			GameController.instance.UnlockKippAchievement("KIIP_AC_MACHETE");
		}
		else if(GameController.instance.CurrentWeapon == WeaponType.CoinToss) {
			GameController.instance.UnlockKippAchievement("KIIP_AC_COINS");
		}
		else if(GameController.instance.CurrentWeapon == WeaponType.GiantShuriken) {
			GameController.instance.UnlockKippAchievement("KIIP_AC_NINJA_STARS");
		}
		else if(GameController.instance.CurrentWeapon == WeaponType.Balls) {
			GameController.instance.UnlockKippAchievement("KIIP_AC_BALLS");
		}
		else if(GameController.instance.CurrentWeapon == WeaponType.EnergySword) {
			GameController.instance.UnlockKippAchievement("KIIP_ENERGY_SWORD");
		}
		else if(GameController.instance.CurrentWeapon == WeaponType.Pitchfork) {
			GameController.instance.UnlockKippAchievement("KIIP_PITCH_FORK");
		}
		else if(GameController.instance.CurrentWeapon == WeaponType.MiniBombs) {
			GameController.instance.UnlockKippAchievement("KIIP_MINI_BOMBS");
		}
		else if(GameController.instance.CurrentWeapon == WeaponType.NailGun) {
			GameController.instance.UnlockKippAchievement("KIIP_NAIL_GUN");
		}
		else if(GameController.instance.CurrentWeapon == WeaponType.Shockwave) {
			GameController.instance.UnlockKippAchievement("KIIP_SHOCKWAVE");
		}
		else if(GameController.instance.CurrentWeapon == WeaponType.Car) {
			GameController.instance.UnlockKippAchievement("KIIP_CAR");
		}
		else if(GameController.instance.CurrentWeapon == WeaponType.PaintballGun) {
			GameController.instance.UnlockKippAchievement("KIIP_PAINTBALL");
		}
		else if(GameController.instance.CurrentWeapon == WeaponType.BeamGun) {
			GameController.instance.UnlockKippAchievement("KIIP_BEAM_GUN");
		}
		else if(GameController.instance.CurrentWeapon == WeaponType.Chainsaw) {
			GameController.instance.UnlockKippAchievement("KIIP_AC_CHAINSAW");
		}
		else if(GameController.instance.CurrentWeapon == WeaponType.Shotgun) {
			GameController.instance.UnlockKippAchievement("KIIP_AC_SHOTGUN");
		}
		else if(GameController.instance.CurrentWeapon == WeaponType.MarioPlant) {
			GameController.instance.UnlockKippAchievement("KIIP_AC_PLANT");
		}
		else if(GameController.instance.CurrentWeapon == WeaponType.AnnoyingWife) {
			GameController.instance.UnlockKippAchievement("KIIP_AC_WIFE");
		}
		else if(GameController.instance.CurrentWeapon == WeaponType.Minigun) {
			GameController.instance.UnlockKippAchievement("KIIP_AC_MINIGUN");
		}
		else if(GameController.instance.CurrentWeapon == WeaponType.Tank) {
			GameController.instance.UnlockKippAchievement("KIIP_AC_TANK");
		}
		else if(GameController.instance.CurrentWeapon == WeaponType.Pineapple) {
			GameController.instance.UnlockKippAchievement("KIIP_AC_PINEAPPLE");
		}
		else if(GameController.instance.CurrentWeapon == WeaponType.Plunger) {
			GameController.instance.UnlockKippAchievement("KIIP_AC_PLUNGER");
		}
		// Submits the total death count as a leaderboard score.
		GameController.instance.SubmitKiipScore(GameController.instance.saveFile.totalDieCount, "KIIP_LB_BOSS_TERMINATOR");
		//END KIIP !-----------------------------
	}
	
	/// <summary>
	/// With probability deathAdsPercentage, waits deathAdsWait seconds and, if the boss is still
	/// dead, picks an ad by cumulative shares; otherwise the flag is cleared at once.
	/// </summary>
	private IEnumerator CheckDeathAdsSoon() {
		// Stays true through the ad path; DoDeadFreeCoinTaskSoon shows its task only while this is
		// true.
		isShowingDeathAds = true;
		
		SaveFile sf = GameController.instance.saveFile;
		float randomAdsFloat = UnityEngine.Random.value;
		if(randomAdsFloat < sf.deathAdsPercentage) {
			yield return new WaitForSeconds(sf.deathAdsWait);

			if(bossState == BossState.Dead || bossState == BossState.Recovering) {
				
				// Equivalent to deathAdsShowOnFirstDay or not the first day of play.
				if(sf.deathAdsShowOnFirstDay || (!GameController.instance.isFirstDayPlaying && !sf.deathAdsShowOnFirstDay)) {
					
					float randomAdsFloat2 = UnityEngine.Random.value;
					// The first share needs no action here; the later shares show an ad placement
					// or a weapon pack offer, and values above all three shares show nothing.
					if(randomAdsFloat2 < sf.deathAdsPercentageChartBoost) { //charboost doesn't need to show anythin since the ad will show on toher screen
					}
					else if(randomAdsFloat2 < (sf.deathAdsPercentageChartBoost + sf.deathAdsPercentagePlayHaven)) {
						GameController.instance.ShowPlayHavenAd(PlayHavenPlacementType.deathAds);
					}
					else if(randomAdsFloat2 < (sf.deathAdsPercentageChartBoost + sf.deathAdsPercentagePlayHaven + sf.deathAdsPercentageEvtaZo)) {
						new MessageShowWeaponPack((StoreItem)sf.deathAdsEvtaZoStoreItem);
					}
				}
			}
		}
		else {
			isShowingDeathAds = false;
		}
	}
	
	/// <summary>
	/// Waits for the death zoom to end before deciding on the free coin task.
	/// </summary>
	private IEnumerator DoDeadFreeCoinTaskSoon(float iWait) {
		yield return new WaitForSeconds(iWait);
		if(isShowingDeathAds) {
	        GameController.instance.ShowBossDeadTask(GameController.instance.bossDieCount[costumeType]);
		}
	}
	
	/// <summary>
	/// Wait = 5 + 5 * dieCount / 100 seconds, capped at 10; for a snapshot of 50 deaths, 5 + 5 * 50
	/// / 100 = 7.5 s.
	/// </summary>
	private float GetDeadWaitTime() {
		float iWaitTime = DEAD_WAIT_TIME;
		const int maxDieCount = 100;
	
		// Above 100 deaths the maximum applies directly; at exactly 100 the formula gives the same
		// 10.
		if(lastUpdatedDieCount > maxDieCount) {
			iWaitTime = MAX_DEAD_WAIT_TIME;
		}
		else {
			iWaitTime = DEAD_WAIT_TIME + (MAX_DEAD_WAIT_TIME - DEAD_WAIT_TIME) * lastUpdatedDieCount / maxDieCount;
		}
		
		return iWaitTime;
	}
	
	/// <summary>
	/// Loose widens the hands' angular Z limit to 180 degrees and disables their colliders; tight
	/// sets 40 and enables them.
	/// </summary>
	private void MakeLimbsLoose(bool iLoose ) {
		float force = 180;
		if( !iLoose ) {
			force = 40;			
		}
		
		// Both hands are changed only when the left hand has a ConfigurableJoint; the right hand
		// receives a copy of the left hand's whole limit struct.
		if( leftHand.GetComponent<ConfigurableJoint>() ) {
			SoftJointLimit sJL = leftHand.GetComponent<ConfigurableJoint>().angularZLimit;
			sJL.limit = force;
			leftHand.GetComponent<ConfigurableJoint>().angularZLimit = sJL;
			leftHand.collider.enabled = !iLoose;
			rightHand.collider.enabled = !iLoose;
			rightHand.GetComponent<ConfigurableJoint>().angularZLimit = sJL;
		}
	}
	
	/// <summary>
	/// Heals only while canRecover, then clamps to MAX_HP; the tint step runs on every tick either
	/// way.
	/// </summary>
	private void UpdateBossHP(float iDelta) {
		if(canRecover) {
			if(currentHP < MAX_HP) {
				currentHP += HEALING_RATE * iDelta;
			}
			if(currentHP > MAX_HP) {			//If hp increased past max, set back to max
				currentHP = MAX_HP;
			}
		}
		// Runs even while dead, so a darkened head slowly returns to white over time.
		restoreColourToBossHead();			//Restore clour to head of boss
	}
	
	/// <summary>
	/// Raises each channel below 1 by 0.004 per tick, 0.04 per second, so a channel at 0 needs 25 s
	/// to reach 1.
	/// </summary>
	private void restoreColourToBossHead() {		//a hack but works
		Color shinyHead = head.GetComponent<tk2dBaseSprite>().color;
		if(shinyHead != Color.white) {
			
			if(shinyHead.b < 1) {
				shinyHead.b += .004f;
			}
			if(shinyHead.g < 1) {
				shinyHead.g += .004f;
			}
			if(shinyHead.r < 1) {
				shinyHead.r += .004f;
			}
			if(shinyHead.a < 1) {
				shinyHead.a += .004f;
			}
		}
		
		// Written back even when unchanged.
		head.GetComponent<tk2dBaseSprite>().color = shinyHead;
	}
	
	/// <summary>
	/// Zeroing the dead timer moves a dead boss to Recovering on the next frame, and full HP then
	/// wakes it one frame later.
	/// </summary>
	public void HealBoss() {
		deadWaitTimer = 0;	//Leave DEAD state by making deadWaitTimer = 0
		currentHP = MAX_HP;
	}
	
	/// <summary>
	/// from spawn button.
	/// </summary>
	public void ReviveBoss() {
		// Flash, sound and particles play on this boss before the spawn message creates its
		// replacement at the body position.
		GameController.instance.ShowBrightLight(0.9f, 0.01f, 0.01f, 0.5f);	//For slow motion
		GHUtility.PlaySound (Sound.soundRevive1);
		DoRevivePS();
		
		new MessageSpawnBoss(costumeType, body.transform.position, true, false);
	}
	
	// ================================================================================================
	// ... called every frame
	// ================================================================================================
	public void UpdateBossState( float iDelta ) {
        //Update states
		if(bossState == BossState.Recovering) {
			
			//If we are recovering, we have to achieve certain hp before getting out of deadstate and going back to normal
			if(currentHP > WAKE_UP_HP) {
				// UpdateBossState runs each frame from Update. Recovering waits for HP above
				// WAKE_UP_HP; Dead waits for the timer; a living boss dies at DEAD_HP, otherwise
				// stands and acts unless a part is being dragged.
				WakeBossUp();
				new MessageBringInReviveButton(false);
			}
			else {
				// Forced every frame while recovering so no other expression shows on a dead boss.
				SetBossExpression(BossExpression.Dead, true);
			}
			
		}
		else if(bossState == BossState.Dead) {
			
			//This is because if the boss is in dead state, boss should be sayin 'ouch' only
			//In that case, if boss plays any other expression in between, the boss looks weird
			SetBossExpression(BossExpression.Dead, true);
			
			// Healing starts only after the dead timer runs out.
			if(deadWaitTimer <= 0) {
				StartRecovering();
				bossState = BossState.Recovering;
			}
		}
		
		else if(currentHP <= DEAD_HP) {
			// Checked only while alive, so a kill happens once; attacks are ignored from then on.
			KillBoss();
		}
		
		//Don't execute other sequences if boss is being dragged.
		else if(!isBeingDragged()){
			
			// Standing force is applied every frame the boss is in Stand and not dragged.
			standUp(iDelta);
			
			// Random actions run only in Stand; in other states the timer still counts down but no
			// action fires.
			if(nextActionTimer > 0){
				nextActionTimer -= iDelta;
			
			}else if(bossState == BossState.Stand) {
			
				doNextRandomAction();
				
			}
		} else {
			// Dragging holds the timer at 5 s, so the boss does not jump straight after release.
			nextActionTimer = NEXT_ACTION_TIME;
		}
	}

	// ================================================================================================
	// These send back the body part position.
	// Used primarily by xbomb to set teh position
	// so that we don't the boss parts from thier correct locations
	public Vector3 GetHeadPosition() {
		// Reads the rigidbody position rather than the transform.
		return head.rigidbody.position;
	}
	
		// ================================================================================================
	public void ApplyWoundPrefab( WoundType iWoundType, GameObject iBodyPart ) {
	}

	public void ResetHitCount() {
		hitCount = 0;
	}
	
	/// <summary>
	/// Requires a GHDraggableObject on every part; the loop keeps going after a match and returns
	/// true if any part is dragged.
	/// </summary>
	private bool isBeingDragged() {
		bool retVal = false;
		
		//If any of the body part is being dragged, then return true
		//Else, return false
		foreach(BodyPart bodyPart in allBodyParts) {
			if(bodyPart.gameObject.GetComponent<GHDraggableObject>().isBeingDragged) {
				retVal = true;
			}
		}
		
		return retVal;
	}
	
	public void doAnimation(BossState iState) {
		
	}
	/// <summary>
	/// One roll: up to 0.43 jumps right, up to 0.87 jumps left, up to 0.9 speaks (10% damn-you,
	/// else a fart), and the remaining 10% does nothing.
	/// </summary>
	private void doNextRandomAction() {
		float randomFloat = UnityEngine.Random.value;

			
		if(randomFloat <= 0.43) {
			
			performMovement(BossState.JumpRight);
		}
		else if(randomFloat <= 0.87f) {
			
			performMovement(BossState.JumpLeft);
		}
		else if(randomFloat <= 0.9f) {
			
			if(UnityEngine.Random.value < .1f) {
				PlaySoundWithExpression(BossExpression.Mad, BossSound.DamnYou);	//10% chance of damnyou
			}
			else {
				PlayRandomFart();	//random fart
			}
		}
		
		// Every path, including doing nothing, waits the full 5 s before the next roll.
		nextActionTimer = NEXT_ACTION_TIME;
	}
	
	/// <summary>
	/// plays the sound you give it. sets the bossExpressionTemporarily. it will set back to normal once it's done saying it's thing.
	/// this is safe from sending a "damn you" then instantly sending another "damn you" while playing the first one.
	/// </summary>
	/// <param name="iExpression">
	/// </param>
	/// <param name="iSound">
	/// </param>
	public void PlaySoundWithExpression(BossExpression iExpression, BossSound iSound, float iDur) {
		// Not forced, so a dead or locked boss keeps its face while the clip still plays.
		SetBossExpression(iExpression);
		PlaySound(iSound);
		
		// Restarting by name makes a later call replace the pending revert rather than add to it.
		this.StopCoroutine("SetExpressionBack");
		this.StartCoroutine("SetExpressionBack", iDur);	
	}
	
	public void PlaySoundWithExpression(BossExpression iExpression, BossSound iSound) {
		// Uses the clip length as the duration; the clip must be loaded or the array entry is null
		// and this throws.
		PlaySoundWithExpression(iExpression, iSound, allBossSounds[(int)iSound].length);
	}
	
	/// <summary>
	/// The argument is object because it is started by name with one value; it must be a boxed
	/// float, which every caller here passes.
	/// </summary>
	IEnumerator SetExpressionBack(object iDur) {
		// Scaled time, so a pause stretches the expression.
		yield return new WaitForSeconds((float)iDur);
		isPlayingExpressionAnimatin = false;
		
		// Dead bosses are forced back to the dead face; living ones get an unforced Normal.
		if(bossState == BossState.Dead || bossState == BossState.Recovering) {
			SetBossExpression(BossExpression.Dead, true);
		}
		else {
			SetBossExpression(BossExpression.Normal);
		}
	}

	/// <summary>
	/// little wrapper to hide use of show text duration (set this up incorrectly in the beginning)
	/// </summary>
	/// <param name="iBossText">
	/// A <see cref="BossText"/>
	/// </param>
	public void ShowTextWithExpression(BossExpression iExpression, BossText iBossText, float iDur) {		
			// The expression is not forced, unlike the revert that follows.
			SetBossExpression(iExpression);
			ShowText(iBossText);//hides use of show text duration - replacement text from .5 to 2
			
			this.StopCoroutine("SetExpressionBack");
			this.StartCoroutine("SetExpressionBack", iDur);	
	}
	
	/// <summary>
	/// Force = 1800 * delta * 5; at 60 frames a second that is about 150, split 70% on the head and
	/// 30% on the body to keep the ragdoll upright.
	/// </summary>
	private void standUp(float iDelta) {
		if(bossState == BossState.Stand) {
			float force = 1800 * iDelta * BASE_FORCE;
			float headModifier = 0.7f;
			float bodyModifier = 0.3f;
			head.rigidbody.AddForce(0, force * headModifier,0,ForceMode.Force);
			body.rigidbody.AddForce(0, force * bodyModifier,0,ForceMode.Force);
		}
	}
	
	/// <summary>
	/// Jumps push the head straight up and the body up and sideways.
	/// </summary>
	private void performMovement(BossState iBossState) {
		if(iBossState == BossState.Idle) {
			nextActionTimer = IDLE_ACTION_DURATION;
		}
		else if(iBossState == BossState.Stand) {
			if(iBossState != BossState.Stand) {
				float force =  600 * BASE_FORCE;
				head.rigidbody.AddForce(0, force,0,ForceMode.Force);
				body.rigidbody.AddForce(0, force,0,ForceMode.Force);
			}
		}
		else if(iBossState == BossState.JumpLeft || iBossState == BossState.JumpRight) {
			// 1250 sideways and 3000 upward; JumpLeft negates the sideways part.
			float forceToLeft = 250 * BASE_FORCE;
			float forceToUp = 600 * BASE_FORCE;
			
			if(iBossState == BossState.JumpLeft) {
				forceToLeft *= -1.0f;
			}
			
			head.rigidbody.AddForce(0, forceToUp,0,ForceMode.Force);
			body.rigidbody.AddForce(forceToLeft, forceToUp,0,ForceMode.Force);
		}
	}
	
	public void PlaySound(BossSound iBossSound) {
		PlaySound(iBossSound, MIN_SOUND_COOL_DOWN);
	}

	/// <summary>
	/// A null entry, from a clip that failed to load, plays nothing and starts no cooldown.
	/// </summary>
	public void PlaySound(BossSound iBossSound, float iSoundCD) {
		AudioClip clip = allBossSounds[ (int)iBossSound ];

		if( clip ) {
			// Each call starts its own cooldown coroutine, so an earlier one may clear the flag
			// before a later one ends.
			isSoundInCD = true;
			GHUtility.PlaySound( clip, GameController.instance.BossVoice );
			StartCoroutine( doneSoundCD( iSoundCD )  );		//cooldown isSoundInCD variable
		}
	}

	private IEnumerator doneSoundCD(float iSoundCD) {
		yield return new WaitForSeconds(iSoundCD);
		isSoundInCD = false;
	}
	
	// ================================================================================================
	public void ShowText( BossText iBossText ) {
		// BossText.None shows nothing; a null text from GameController also shows nothing.
		if(!iBossText.Equals(BossText.None)) {		//boss said not to show text
			string text = GameController.instance.GetRandomBossText(iBossText);
			if(text != null) {
				ShowText(text);
			}
		}
	}
	
	// ================================================================================================
	public void ShowText( string iText ) {
		// Places the bubble half a unit above the head at z -2 and fades it in.
		if(bossBubble != null) {
			bossBubble.GetComponent<BubbleScript>().SetText(iText);
			
			Vector3 position = head.transform.position;
			position.y += .5f;
			position.z = -2f;
			bossBubble.transform.position = position;
			
			bossBubble.GetComponent<BubbleScript>().FadeInText();
			
			isBubbleInCD = true;
			
			// Restarting the hide coroutine by name lets a new text extend the display instead of
			// being cut off by the earlier timer.
			this.StopCoroutine("doneShowingText");
			this.StartCoroutine("doneShowingText");
		}
		else {
			print ("can't display:" + iText + " because no bubble text");
		}
	}
	
	/// <summary>
	/// Shows for GHConst.BUBBLE_FADE_TIME, fades out over 0.3 s and frees the bubble 0.2 s after
	/// that.
	/// </summary>
	IEnumerator doneShowingText() {
		float FADE_TIME = 0.3f;

		yield return new WaitForSeconds( GHConst.BUBBLE_FADE_TIME );
		
		bossBubble.GetComponent<BubbleScript>().FadeOutText(FADE_TIME);
		yield return new WaitForSeconds(FADE_TIME + .2f);
		isBubbleInCD = false;
	}

	/// <summary>
	/// Ignored while another chewing action runs or the boss is dead; both chewing actions share
	/// the same flag.
	/// </summary>
	public void PlayChewingAction( int iNumberOfChews ) {
		if(!isPlayingAction && bossState != BossState.Dead && bossState != BossState.Recovering) {
			isPlayingAction = true;
			// Started and stopped by name, so the stop here can end a running chew before the new
			// one starts.
			StopCoroutine("PlayChewingActionEnum");
		
			StartCoroutine("PlayChewingActionEnum", iNumberOfChews);
		}
	}
	
	/// <summary>
	/// Each chew is 0.1 s Mad and 0.3 s Normal, both unforced. If the boss dies, the rest of the
	/// loop runs without waiting.
	/// </summary>
	IEnumerator PlayChewingActionEnum( int iNumberOfChews ) {
		const float MAD_TIME = 0.1f;
		const float NORMAL_TIME = 0.3f;
		
		for(int i=0; i<iNumberOfChews; i++) {
			if(!IsBossDead()) {
				SetBossExpression( BossExpression.Mad );
				yield return new WaitForSeconds( MAD_TIME );
				SetBossExpression( BossExpression.Normal );
				yield return new WaitForSeconds( NORMAL_TIME );
				
				// The flag drops after the second-to-last chew, so a new request may take over
				// during the last one; for 3 chews that is after the second.
				if(i == iNumberOfChews - 2) {
					isPlayingAction = false;
				}
			}
		}
		// Clears the flag for counts of 0 or 1, where the check above never matches.
		isPlayingAction = false;
	}
	
	/// <summary>
	/// Same as PlayChewingAction with Laugh in place of Mad.
	/// </summary>
	public void PlayHappyChewingAction( int iNumberOfChews ) {
		if(!isPlayingAction && bossState != BossState.Dead && bossState != BossState.Recovering) {
			isPlayingAction = true;
			StopCoroutine("PlayHappyChewingActionEnum");
		
			StartCoroutine("PlayHappyChewingActionEnum", iNumberOfChews);
		}
	}
	
	IEnumerator PlayHappyChewingActionEnum( int iNumberOfChews ) {
		const float LAUGH_TIME = 0.1f;
		const float NORMAL_TIME = 0.3f;
		
		for(int i=0; i<iNumberOfChews; i++) {
			if(!IsBossDead()) {
				SetBossExpression( BossExpression.Laugh );
				yield return new WaitForSeconds( LAUGH_TIME );
				SetBossExpression( BossExpression.Normal );
				yield return new WaitForSeconds( NORMAL_TIME );
				
				if(i == iNumberOfChews -2) {
					isPlayingAction = false;
				}
			}
		}
		isPlayingAction = false;
	}
	
	// ================================================================================================
	public void changeBossColour(Color newColour, float changeTime) {
		// The helpers are started from IEnumerator values, while these stop calls name them by
		// string.
		StopCoroutine("changeEntireBossColourHelper");
		StopCoroutine("changeBossColourHelper");
		StartCoroutine(changeBossColourHelper(newColour, changeTime));
	}
	
	public void changeBossColour(Color newColour, float changeTime, bool dontHealColourUntilNextDeath) {
		// Stores the flag read by HealBossColour.
		healColourOnDeath = dontHealColourUntilNextDeath;
		StopCoroutine("changeEntireBossColourHelper");
		StopCoroutine("changeBossColourHelper");
		StartCoroutine(changeBossColourHelper(newColour, changeTime));
	}
	
	/// <summary>
	/// Fades all six sprites to the colour and does not heal back afterwards.
	/// </summary>
	public void changeEntireBossColour(Color newColour, float changeTime, bool dontHealColourUntilNextDeath) {
		healColourOnDeath = dontHealColourUntilNextDeath;
		StopCoroutine("changeEntireBossColourHelper");
		StopCoroutine("changeBossColourHelper");
		StartCoroutine(changeEntireBossColourHelper(newColour, changeTime, false, 0));
	}
	
	/// <summary>
	/// With autoHealColor set, a fade back to white over autoHealTime starts once the change is
	/// done.
	/// </summary>
	public void changeEntireBossColour(Color newColour, float changeTime, bool dontHealColourUntilNextDeath, bool autoHealColor, float autoHealTime) {
		healColourOnDeath = dontHealColourUntilNextDeath;
		StopCoroutine("changeEntireBossColourHelper");
		StopCoroutine("changeBossColourHelper");
		StartCoroutine(changeEntireBossColourHelper(newColour, changeTime, autoHealColor, autoHealTime));
	}
	
	/// <summary>
	/// Head only; the current colour is read on each step, so other tint changes made during the
	/// fade are kept.
	/// </summary>
	protected IEnumerator changeBossColourHelper(Color newColour, float changeTime) {
		float goodWaitTime = .05f;
		// Steps of 0.05 s; a 1 s change is 20 steps of one twentieth of the difference. Times
		// under 0.05 s give zero steps and no change.
		int changeIterations = (int)(changeTime/goodWaitTime);
		Vector4 colourDifference = head.GetBodyPartSprite().color - newColour;
		colourDifference *= (1.0f/changeIterations);
		for(int i=0; i<changeIterations; i++) {
			Color oldColour = head.GetBodyPartSprite().color;
			oldColour.r -= colourDifference.x;
			oldColour.g -= colourDifference.y;
			oldColour.b -= colourDifference.z;
			oldColour.a -= colourDifference.w;
			head.GetBodyPartSprite().color = oldColour;
			yield return new WaitForSeconds(goodWaitTime);
		}
	}
	
	/// <summary>
	/// Fades the head, body, both feet and both hands together with the same step rule as the
	/// head-only helper.
	/// </summary>
	protected IEnumerator changeEntireBossColourHelper(Color newColour, float changeTime, bool autoHealcolor, float autoHealTime) {
		float goodWaitTime = .05f;
		int changeIterations = (int)(changeTime/goodWaitTime);
		
		tk2dSprite[] allSprites = new tk2dSprite[6];
		allSprites[0] = head.GetBodyPartSprite();
		allSprites[1] = body.GetBodyPartSprite();
		allSprites[2] = leftFoot.GetBodyPartSprite();
		allSprites[3] = rightFoot.GetBodyPartSprite();
		allSprites[4] = leftHand.GetBodyPartSprite();
		allSprites[5] = rightHand.GetBodyPartSprite();

		Vector4[] colourDifference = new Vector4[allSprites.Length];
		for(int i=0; i<allSprites.Length; i++) {
			// Each sprite gets its own step, since they may start from different colours.
			colourDifference[i] = allSprites[i].color - newColour;
			colourDifference[i] *= (1.0f/changeIterations);
		}
		for(int i=0; i<changeIterations; i++) {
			for(int z=0; z<allSprites.Length; z++) {
				Color oldColour = allSprites[z].color;
				oldColour.r -= colourDifference[z].x;
				oldColour.g -= colourDifference[z].y;
				oldColour.b -= colourDifference[z].z;
				oldColour.a -= colourDifference[z].w;
				allSprites[z].color = oldColour;
			}
			
			yield return new WaitForSeconds(goodWaitTime);			
		}
		
		//to deal with headcolour issue
		yield return new WaitForSeconds(0.01f);
		// Runs only after the extra 0.01 s wait that follows the last step.
		if(autoHealcolor) {
			HealEntireBossColour(autoHealTime);
		}
	}
	
	/// <summary>
	/// Darkens the head one step toward newColour: the step is (white - newColour) * percentage,
	/// and each channel stops at the target. For red target (1,0,0,1) and 0.1, green and blue drop
	/// by 0.1 per call.
	/// </summary>
	public void changeBossColourTowards(Color newColour, float percentageToIncrement) {
		Vector4 colourDifference = Color.white - newColour;
		colourDifference *= percentageToIncrement;
		Color newBossHeadColour = head.GetBodyPartSprite().color;
		
		// Each channel is clamped so one step cannot pass the target value.
		if(newBossHeadColour.r-colourDifference.x < newColour.r) {
			newBossHeadColour.r = newColour.r;		
		}
		else {
			newBossHeadColour.r -= colourDifference.x;
		}
		if(newBossHeadColour.g-colourDifference.y < newColour.g) {
			newBossHeadColour.g = newColour.g;	
		}
		else {
			newBossHeadColour.g -= colourDifference.y;
		}
		if(newBossHeadColour.b-colourDifference.z < newColour.b) {
			newBossHeadColour.b = newColour.b;	
		}
		else {
			newBossHeadColour.b -= colourDifference.z;
		}
		if(newBossHeadColour.a-colourDifference.w < newColour.a) {
			newBossHeadColour.a = newColour.a;
		}
		else {
			newBossHeadColour.a -= colourDifference.w;
		}
		
		head.GetBodyPartSprite().color = newBossHeadColour;
	}
	
	/// <summary>
	/// Adds 0.03 * delta to each head channel, capped at 1, only when healColourOnDeath is false.
	/// </summary>
	private void HealBossColour(float iDelta) {
        if(!healColourOnDeath) {	//colour does not heal after boss is dead
			float colourIncrement = 0.03f * iDelta;
			
			if(head.GetBodyPartSprite().color != Color.white) {
				Color tempColour = head.GetBodyPartSprite().color;
				
				tempColour.r += colourIncrement;
				tempColour.g += colourIncrement;
				tempColour.b += colourIncrement;
				tempColour.a += colourIncrement;
				
				if(tempColour.a > 1) {
					tempColour.a = 1;
				}
				if(tempColour.r > 1) {
					tempColour.r = 1;
				}
				if(tempColour.g > 1) {
					tempColour.g = 1;
				}
				if(tempColour.b > 1) {
					tempColour.b = 1;
				}
				
				head.GetBodyPartSprite().color = tempColour;
			}
		}
	}
	
	/// <summary>
	/// Fades the whole boss back to white over the given time and clears healColourOnDeath.
	/// </summary>
	public void HealEntireBossColour(float time) {
		StopCoroutine("changeEntireBossColourHelper");
		StopCoroutine("changeBossColourHelper");
		changeEntireBossColour(Color.white, time, false);
	}
	
	/// <summary>
	/// Handler for the dizzy message; the same lock rules as DoDizzy apply.
	/// </summary>
	private void _MakeBossDizzy(MessageMakeBossDizzy msg) {
		DoDizzy();
	}
	
	/// <summary>
	/// Handler for talk messages: skipped while a timed expression runs or messages are off, and
	/// only the addressed boss speaks. Boss id -1 addresses the current boss.
	/// </summary>
	private void _MakeBossTalk( MessageMakeBossTalk msg ) {
		if(isPlayingExpressionAnimatin) {
			return;
		}
		
		//only say something if message is on
		if(GameController.instance.MessageOn) {
			//only say something if message was supposed to be said by this boss
			if( bossID == msg.bossID || (msg.bossID == -1 && bossID == GameController.instance.currentBossRef.bossID)) {
				// An expression duration of -1 with a sound means use the clip's length; without a
				// sound the message value is used as given.
				float bossExpressionDur = msg.expressionDur;
				if(!msg.bossSound.Equals(BossSound.None))
				{
					if(msg.expressionDur == -1) {
						bossExpressionDur = allBossSounds[(int)msg.bossSound].length;
					}
					PlaySound(msg.bossSound);
				}
				
				if(msg.hasExpression) {
					ShowTextWithExpression(msg.bossExpression, msg.bossText, bossExpressionDur);
				}
				else  {
					ShowText(msg.bossText);
				}
			}
		}
		
		// Every talk message that passes the lock check delays the next random action, even when
		// this boss stays silent.
		nextActionTimer = NEXT_ACTION_TIME;
	}
	
	/// <summary>
	/// Crown rewards accumulated by SetHasCrown and paid out in KillBoss.
	/// </summary>
	public float pushDiamondReward = 0;
	public float pushCoinReward = 0;
	/// <summary>
	/// Handler for attack messages: ignored while dead or recovering; otherwise subtracts damage,
	/// pays cash, advances wounds and picks wound effects.
	/// </summary>
	private void _AttackBoss( MessageAttackBoss msg ) {
		if( bossState == BossState.Dead || bossState == BossState.Recovering ) {
			return;
		}

		float damage = msg.damgeAmount;
		// HP may go below zero here; the kill happens on the next frame in UpdateBossState.
		currentHP -= damage;
		
		//add cash for current attack
		//create coins above hit context. coins don't cycle till pile of cash when clicked
		float multiplier = GameController.instance.CurrentCoinsMultiplier();
		float cashPerHit = msg.coinPerHit * multiplier;
		
		// Critical hits spawn coins at the struck part worth cash times the multiplier; normal
		// hits add the cash directly.
		if(msg.criticalMultiplier > 1) {
			new MessageCreateCoins(cashPerHit*msg.criticalMultiplier, (((MonoBehaviour)msg.bodyPart).transform.position));
		}
		else {
			new MessageAddCash(cashPerHit);
		}
		
		if(GameController.instance.isTestMode) {
			print("Current HP: " + currentHP + "  cash: " + cashPerHit);
		}
		
		// Attacks release the feet from kinematic mode so physics can move them.
		leftFoot.rigidbody.isKinematic = false;
		rightFoot.rigidbody.isKinematic = false;
		
		// False keeps wounds from shrinking, even though HP may have healed since the last hit.
		updateWoundSequence(false);
		
		nextActionTimer = NEXT_ACTION_TIME;
		
		// Incremented before ApplyWound so this hit counts toward its thresholds.
		hitCount++;
		
		ApplyWound(msg);
	}	

	/// <summary>
	/// Handler for the hair message; ApplyHairChange here only logs the call.
	/// </summary>
	private void _ChangeBossHair( MessageChangeBossHair msg ) {
		ApplyHairChange( msg.hairType, msg.sequenceVariable );
	}
	
	private void ApplyHairChange(int hairtype, int variable) {
		print("ApplyHairChange called");
	}
	
	/// <summary>
	/// Positive rewards are added to the totals even when the crown state does not change.
	/// </summary>
	public void SetHasCrown(bool iHasCrown, float iPushDiamondReward, float iPushCoinReward) {
		// Positive rewards always add to the totals; zero or negative values are ignored.
		if(iPushDiamondReward > 0) {
			pushDiamondReward += iPushDiamondReward;
		}
		if(iPushCoinReward > 0) {
			pushCoinReward += iPushCoinReward;
		}
		// Crowning heals the boss fully and plays the revive effects, sound and text.
		if(iHasCrown && !hasCrown) {	//does not have crown, give him one
			HealBoss();	//crowned boss is healed boss since boss just spawned
			DoRevivePS();
			GHUtility.PlaySound (Sound.soundRevive1);
			
			// Attached to the head at a fixed local offset above it, matching the head's rotation.
			crownGO = Instantiate(Resources.Load("Prefabs/Boss/DiamondCrownPrefab")) as GameObject;
			crownGO.transform.parent = head.transform;
			crownGO.transform.rotation = head.transform.rotation;
			crownGO.transform.localPosition = new Vector3(0, .83f, -.01f);
						
			StartCoroutine(ShowCrownText());
		}
		else if(!iHasCrown && hasCrown && crownGO != null) {	//boss has crown and we want to unset it
			// Removing a crown detaches it and flies it 20 units along its own up direction over
			// 3.5 s, then destroys it after 1 s.
			crownGO.transform.parent = null;
			
			//change for direction
			Vector3 targetVec = Vector3.up * 20;
			// Rotating the vector follows the crown's tilt, so a tilted head throws it sideways.
			targetVec = crownGO.transform.rotation * targetVec;
			GHUtility.MoveTo(crownGO, targetVec, 3.5f);
			StartCoroutine(KillCrownGOSoon());
		}
		
		// Set last so the branches above compare against the previous value.
		hasCrown = iHasCrown;
	}
	
	/// <summary>
	/// Waits 0.1 s before the text, then holds the expression lock for 1 s if it was free.
	/// </summary>
	private IEnumerator ShowCrownText() {
		yield return new WaitForSeconds(0.1f);
		
		ShowText("Crowned Boss is in the house!");
		if(!isPlayingExpressionAnimatin) {
			isPlayingExpressionAnimatin = true;
			StopCoroutine("EndEnimationSoon");
			StartCoroutine("EndEnimationSoon");
		}
	}
	/// <summary>
	/// Started and stopped by name, so a second crown restarts the 1 s wait.
	/// </summary>
	private IEnumerator EndEnimationSoon() {
		yield return new WaitForSeconds(1);
		
		isPlayingExpressionAnimatin = false;
	}
	
	/// <summary>
	/// Destroys whichever crownGO the field holds when the second elapses.
	/// </summary>
	private IEnumerator KillCrownGOSoon() {
		yield return new WaitForSeconds(1.0f);
		Destroy(crownGO);
	}
	
	/// <summary>
	/// The body gets a bandage only from stage 8 on; other parts get one at any stage, using level
	/// 12.
	/// </summary>
	private void PutBandageOnBoss( BodyPart iBodyPart ) {
		if(iBodyPart.bodyPartType == BodyPartType.Body) {
			//Only put bandage on body for last two sequence (too many bandages otherwise)
			if(currentSequence >= 8) {
				iBodyPart.ApplyWound(woundSet, WoundType.Bandage, 12);
			}
		}
		else {
			iBodyPart.ApplyWound(woundSet, WoundType.Bandage, 12);
		}
	}
	
	public bool hasCrown = false;
	/// <summary>
	/// The current crown object, set when a crown is added and destroyed 1 s after it is removed.
	/// </summary>
	private GameObject crownGO;
	private bool bossIsDead = false;
	/// <summary>
	/// Shared lock for timed expressions; while true, unforced expression changes, talk messages
	/// and other timed effects are refused.
	/// </summary>
	private bool isPlayingExpressionAnimatin = false;
	/// <summary>
	/// Set by CheckDeathAdsSoon and read by DoDeadFreeCoinTaskSoon.
	/// </summary>
	private bool isShowingDeathAds = false;

	/// <summary>
	/// here is where the calcluations for boss are taken care off. good to know where everything is being done
	/// for pains of debugging issues.
	/// </summary>
	/// <param name="msg">
	/// A <see cref="MessageAttackBoss"/>
	/// </param>
	private void ApplyWound( MessageAttackBoss msg ) {
		// Physical wound types spread by priority: gas tank hits all parts; grenades have 40%;
		// more than 6 hits spreads to all and resets the count; otherwise chance-based hits on the
		// head or struck part.
		bool addedAWound = false;
		if(	msg.woundType == WoundType.Stab 
			|| msg.woundType == WoundType.Cut 
			|| msg.woundType == WoundType.Burn 
			|| msg.woundType == WoundType.Swollen		
			|| msg.woundType == WoundType.Bandage			
			|| msg.woundType == WoundType.Shocked			
		) {
			// Whole number from 0 to 99, or 100 in the rare case Random.value returns 1, compared
			// with percentage thresholds below.
			int randomInt = (int)(UnityEngine.Random.value * 100);
			if(msg.weaponType == WeaponType.GasTank) {
				head.ApplyWound(woundSet, msg.woundType );
				body.ApplyWound(woundSet, msg.woundType );
				leftHand.ApplyWound(woundSet, msg.woundType );
				rightHand.ApplyWound(woundSet, msg.woundType );
				leftFoot.ApplyWound(woundSet, msg.woundType );
				rightFoot.ApplyWound(woundSet, msg.woundType );
				
				print("wound gas tank");
				addedAWound = true;
			}
			else if(msg.weaponType == WeaponType.Grenade && randomInt < 40) {		//40% chance of grenade affecting everywhere.
				head.ApplyWound(woundSet, msg.woundType );
				body.ApplyWound(woundSet, msg.woundType );
				leftHand.ApplyWound(woundSet, msg.woundType );
				rightHand.ApplyWound(woundSet, msg.woundType );
				leftFoot.ApplyWound(woundSet, msg.woundType );
				rightFoot.ApplyWound(woundSet, msg.woundType );
				
				print("wound bruise grenade");
				addedAWound = true;
			}
			
			else if(hitCount > 6) {			//if attacked too many times everywhere
				// Resetting here means after a full spread, the next spread needs more than 6
				// further hits.
				head.ApplyWound(woundSet, msg.woundType );
				body.ApplyWound(woundSet, msg.woundType );
				leftHand.ApplyWound(woundSet, msg.woundType );
				rightHand.ApplyWound(woundSet, msg.woundType );
				leftFoot.ApplyWound(woundSet, msg.woundType );
				rightFoot.ApplyWound(woundSet, msg.woundType );
				ResetHitCount();
				addedAWound = true;
			}else if(hitCount >=4 && randomInt < 40) {		//40% chance of head and random thing
				// From 4 hits on, a 40% roll wounds the head and the struck part; if the struck
				// part is the head it is wounded twice.
				head.ApplyWound(woundSet, msg.woundType );
				msg.bodyPart.ApplyWound(woundSet, msg.woundType );
				addedAWound = true;
			}else if(hitCount >= 2 && randomInt < 20) {		//20% random chance of random when hit more than twice
				// From 2 hits on, a 20% roll wounds only the struck part; failing that, a plain 7%
				// roll does the same.
				msg.bodyPart.ApplyWound(woundSet, msg.woundType );
				addedAWound = true;
			}else if(randomInt < 7) {						//7% chance of random
				msg.bodyPart.ApplyWound(woundSet, msg.woundType );
				addedAWound = true;
			}
			// Physical wounds play an ouch 70% of the time, whether or not a wound was added.
			if(UnityEngine.Random.value < 0.7) {
				PlayRandomOuch();
			}
			
		}else if(msg.woundType == WoundType.Gross) {
			BossSound bossSound = BossSound.None;
			float randomFloat = UnityEngine.Random.value;
			
			// More than 8 gross hits spawns 10 coins, triggers puke and resets the count; fewer
			// shows Mad for 0.5 s with the None sound.
			if(hitCount > 8) {				//since this sound is annoying
				new MessageCreateCoins(SLOW_UPDATE_FREQUENCY);
				MakeBossPuke();
				ResetHitCount();
			}
			else {
				PlaySoundWithExpression(BossExpression.Mad, bossSound, .5f);
			}
		}else if(msg.woundType == WoundType.Tickle) {
			// More than 8 tickles gives 10 coins and a long laugh, then resets the count; fewer
			// picks one of two short laughs evenly.
			if(hitCount > 8) {				//since this sound is annoying
				new MessageCreateCoins(SLOW_UPDATE_FREQUENCY);
				PlaySoundWithExpression(BossExpression.Laugh, BossSound.LongLaugh, 1);
				ResetHitCount();
			}
			else if(UnityEngine.Random.value < 0.5f) {
				PlaySoundWithExpression(BossExpression.Laugh, BossSound.ShortLaugh0, 0.5f);
			}
			else {
				PlaySoundWithExpression(BossExpression.Laugh, BossSound.ShortLaugh1, 0.5f);
			}
		}
		else if(msg.woundType == WoundType.Scared) {
			// Scared hits show the dead face with the Ah clip for 0.7 s.
			PlayScaredSound();
		}
		else if(msg.woundType == WoundType.None && UnityEngine.Random.value < 0.7) {
			// Hits with no wound type still play an ouch 70% of the time.
			PlayRandomOuch();
		}
	}
	
	/// <summary>
	/// Counts by BodyPart.isBeingDragged rather than the draggable component used by
	/// isBeingDragged.
	/// </summary>
	public int GetNumBodyPartsBeingDragged() {
		int numBodyPartsBeingDragged = 0;
		foreach(BodyPart iBP in allBodyParts) {
			if(iBP.isBeingDragged()) {
				numBodyPartsBeingDragged++;
			}
		}
		
		return numBodyPartsBeingDragged;
	}
	
	/// <summary>
	/// Builds the Resources path from the four values; wound set 2, type 1, level 3 and part 0 give
	/// Prefabs/Random Wounds/Wound_2_1_3_0. Returns null if no such prefab exists.
	/// </summary>
	private GameObject GetWoundPrefab( int iWoundSet, WoundType iWoundType, int iWoundLevel, BodyPartType iBodyPartType ) {
		GameObject retVal = null;
		
		//Using resource path, we can get the prefab. For Example:
		// resource path: Prefabs/Random Wounds/Wound_0_0_0_0
		retVal = Resources.Load( "Prefabs/Random Wounds/Wound_" + iWoundSet + "_" + (int)iWoundType 
					+ "_" + iWoundLevel + "_" + (int)iBodyPartType ) as GameObject;
				
		return retVal;
	}
	
	
	/// <summary>
	/// Short laugh lasts 0.5 s; long laugh lasts 1 s whatever the clip length.
	/// </summary>
	public void MakeBossLaugh(bool iIsShort) {
		if(iIsShort) {
			PlaySoundWithExpression(BossExpression.Laugh, BossSound.ShortLaugh0, .5f);
		}
		else {
			PlaySoundWithExpression(BossExpression.Laugh, BossSound.LongLaugh, 1);
		}
	}

	/// <summary>
	/// Uses the dead face for 0.7 s.
	/// </summary>
	public void PlayScaredSound() {
		PlaySoundWithExpression(BossExpression.Dead, BossSound.Ah, .7f);
	}
	#endregion
}
