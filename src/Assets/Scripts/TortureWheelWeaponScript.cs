/*
 * Lets the player drag the boss onto a wheel, pins its hands and feet to the wheel's rope joints
 * for a time set per level, then breaks the ropes and lets it go. The trigger callbacks count
 * draggable colliders inside the zone. Update combines that count with the drag state of the boss
 * body and head to decide when to call attachBoss or detachBoss. attachBoss adds a FixedJoint from
 * each limb to its rope, and detachBoss switches the ropes to broken sprites and destroys those
 * limb joints. The flags bossReleased and bossRemoved stop one continuous drag from both placing
 * the boss and pulling it off again.
 */
using UnityEngine;

public class TortureWheelWeaponScript : WeaponScript {
	/// <summary>
	/// Seconds the boss has been dragged inside the zone while not pinned; it is reset whenever the
	/// boss is not dragged or a dragged piece leaves the trigger.
	/// </summary>
	private float elapsedTimeBossHeldInChair		= 0.0f;
	/// <summary>
	/// The held time must strictly exceed this value before attaching, so with 0.1 the drag has to
	/// last past 0.1 seconds.
	/// </summary>
	public float timeUntilBossInChair				= 0.1f;
	/// <summary>
	/// Indexed by currentLevel, so it needs an entry for every level the weapon can have or Update
	/// throws once the boss is pinned.
	/// </summary>
	public float[] releaseTimeByLevel				= new float[]{ 20f, 20f, 20f };
	
	private bool bossInTriggerZone					= false;
	/// <summary>
	/// Counts colliders with a GHDraggableObject, so body and head can overlap the zone separately,
	/// and the zone counts as occupied while any one remains.
	/// </summary>
	private int bossCollidersInZone					= 0;
	private bool bossPrimedForAttach				= false;
	private bool bossIsInChair						= false;
	/// <summary>
	/// False from attach until a frame where the boss is pinned and not dragged, so the drag that
	/// placed the boss cannot immediately tear it off.
	/// </summary>
	private bool bossReleased						= true;
	/// <summary>
	/// False from attach until the boss is both out of the chair and undragged, or a dragged piece
	/// leaves the trigger; this blocks reattaching within the same drag.
	/// </summary>
	private bool bossRemoved						= true;

	/// <summary>
	/// Reset to zero on each attach and advanced only while the boss is pinned.
	/// </summary>
	private float releaseTimer						= 0.0f;


	protected override void Start() {
		//call base
		base.Start();

		// Ropes get the sprite for the current level and are faded to zero alpha at the start;
		// they are made visible only when a boss is attached.
		FixedJoint[] childJoints = GetComponentsInChildren<FixedJoint> ();
		foreach(FixedJoint tFjoint in childJoints) {
			if(tFjoint.gameObject.name.Contains("Rope")){
				tFjoint.gameObject.GetComponent<tk2dSprite>().spriteId = 
				tFjoint.gameObject.GetComponent<tk2dSprite>().GetSpriteIdByName("tortureWheelRope" + currentLevel);
				GameController.instance.ghTool.FadeTo(tFjoint.gameObject, 0.0f, 0f);
				Vector3 tPos = tFjoint.transform.position;
				tPos.z = -0.5f;
				tFjoint.transform.position = tPos;
			}
		}

		tk2dSprite[] childSprites = GetComponentsInChildren<tk2dSprite>();
		foreach(tk2dSprite tsprite in childSprites) {
			if(tsprite.gameObject.name == "Bracket"){
				GameController.instance.ghTool.FadeTo(tsprite.gameObject, 0.0f, 0f);
			}
		}


		//set parent lower so that it does not get hit
		Vector3 tVec = transform.position;
		tVec.z = -0.48f;
		transform.position = tVec;
	}
	
	//primed for attach = dragging somewhere into the trigger box and NOT boss         is in chair
	//									OR being held for 0.2 secs in the trigger box 
	//attach when primed for attack and no longer being held
	
	//if being released, detatch boss if already attached and is no longer being dragged
	protected override void Update() {
		base.Update();

		// A drag on either the body or the head counts as dragging the whole boss.
		bool bossBeingDragged = bossBody.GetComponent<GHDraggableObject>().isBeingDragged || bossHead.GetComponent<GHDraggableObject>().isBeingDragged;
		
		//determine if being primed
		bossPrimedForAttach = bossBeingDragged && bossInTriggerZone && !bossIsInChair;

		//check to re-enable boss trigger
		if(!bossIsInChair && !bossBeingDragged){
			// Once the boss is free and let go, a later drag may attach it again.
			bossRemoved = true;
			elapsedTimeBossHeldInChair = 0.0f;
		}

		//not primed for either
		if(bossIsInChair) {
			if(bossReleased && bossBeingDragged){
				//it is being dragged which means we should immediately release the boss
				print ("Boss dragged from wheel");
				detachBoss();
			}

			
			if(!bossBeingDragged){
				//the boss was replaced in the wheel and is capable of dragging again
				bossReleased = true;
			}
		


			// With level 0 and 20 seconds, the boss is released about 20 seconds after being
			// pinned, even if nobody drags it.
			releaseTimer += Time.deltaTime;

			if(releaseTimer >= releaseTimeByLevel[currentLevel]){
				detachBoss();
			}
		}else{
			//not locked in chair

			if(bossPrimedForAttach){

				if(bossInTriggerZone){
					//being held and in trigger zone
					if(bossBody.GetComponent<GHDraggableObject>().isBeingDragged || bossHead.GetComponent<GHDraggableObject>().isBeingDragged){
						elapsedTimeBossHeldInChair +=Time.deltaTime;
						// bossRemoved must also be true, so a boss just torn off while still held
						// cannot snap straight back.
						if( elapsedTimeBossHeldInChair > timeUntilBossInChair && bossRemoved){
							//going to be attached
							print ("Boss being placed in torture wheel");

							//reset
							bossReleased = false;
							bossRemoved = false;
							releaseTimer = 0.0f;

							//attach now
							attachBoss();
						}
					}
				}
			}
		}
	}
	
	/// <summary>
	/// Any object carrying GHDraggableObject is counted, not only the boss.
	/// </summary>
	protected void OnTriggerEnter(Collider icollider){
		if(icollider.GetComponent<GHDraggableObject>() != null){
			bossCollidersInZone++;
			bossInTriggerZone = true;
		}
	}

	protected void OnTriggerExit(Collider iCollider) {
		if(iCollider.GetComponent<GHDraggableObject>() != null && bossCollidersInZone > 0){
			bossCollidersInZone--;
		}
		// A piece that leaves while being dragged resets the hold timer and re-arms attaching.
		if(iCollider.GetComponent<GHDraggableObject>() != null && iCollider.GetComponent<GHDraggableObject>().isBeingDragged){
			bossInTriggerZone = false;
			bossRemoved = true;
			elapsedTimeBossHeldInChair = 0.0f;
			print ("Dragged object has left the torture wheel trigger");
		}
		// Zone status is always recomputed from the counter, so the value set above lasts only if
		// no other draggable collider is still inside.
		bossInTriggerZone = bossCollidersInZone > 0;
	}

	//methods for attaching and release boss
	public void attachBoss(){
		//play animation for attachment/pulling of joint on ropeLeftSlack,..Right..
		FixedJoint[] childJoints = GetComponentsInChildren<FixedJoint> ();
		// Each rope joint is matched by its object name to one boss limb. The limb is moved to the
		// rope's x and y but keeps its own z, then joined to the rope's rigidbody.
		foreach(FixedJoint tFjoint in childJoints) {
			//replace joint sprite with tight version
			if(tFjoint.gameObject.name.Contains("Rope")){
				tFjoint.gameObject.GetComponent<tk2dSprite>().spriteId = 
				tFjoint.gameObject.GetComponent<tk2dSprite>().GetSpriteIdByName("tortureWheelRope" + currentLevel);
			}

			if(tFjoint.gameObject.name == "RopeLeftFoot"){
				//set foot lower,
				Vector3 tPosLeftFoot = tFjoint.transform.position;
				tPosLeftFoot.z = GameController.instance.currentBossRef.leftFoot.gameObject.transform.position.z;
				GameController.instance.currentBossRef.leftFoot.gameObject.transform.position = tPosLeftFoot;
				
				Quaternion tRotation = Quaternion.AngleAxis(90, Vector3.forward);
				// Feet are turned 90 degrees about z relative to their rope, while hands take the
				// rope's rotation unchanged.
				GameController.instance.currentBossRef.leftFoot.gameObject.transform.rotation = tFjoint.transform.rotation * tRotation;
				
				//attach joint to wheel
				GameController.instance.currentBossRef.leftFoot.gameObject.AddComponent(typeof(FixedJoint));
				GameController.instance.currentBossRef.leftFoot.gameObject.GetComponent<FixedJoint>().connectedBody = tFjoint.rigidbody;
			}else if(tFjoint.gameObject.name == "RopeRightFoot"){
				//set foot lower, 
				Quaternion tRotation = Quaternion.AngleAxis(90, Vector3.forward);
				GameController.instance.currentBossRef.rightFoot.gameObject.transform.rotation = tFjoint.transform.rotation * tRotation;
				
				Vector3 tPosLeftFoot = tFjoint.transform.position;
				tPosLeftFoot.z = GameController.instance.currentBossRef.rightFoot.gameObject.transform.position.z;
				GameController.instance.currentBossRef.rightFoot.gameObject.transform.position = tPosLeftFoot;
				
				//attach joint to wheel
				GameController.instance.currentBossRef.rightFoot.gameObject.AddComponent(typeof(FixedJoint));
				GameController.instance.currentBossRef.rightFoot.gameObject.GetComponent<FixedJoint>().connectedBody = tFjoint.rigidbody;
			}else if(tFjoint.gameObject.name == "RopeLeftHand"){
				//set hand lower,
				Vector3 tPosLeftFoot = tFjoint.transform.position;
				tPosLeftFoot.z = GameController.instance.currentBossRef.leftHand.gameObject.transform.position.z;
				GameController.instance.currentBossRef.leftHand.gameObject.transform.position = tPosLeftFoot;
				GameController.instance.currentBossRef.leftHand.gameObject.transform.rotation = tFjoint.transform.rotation;
				
				//attach joint to wheel
				GameController.instance.currentBossRef.leftHand.gameObject.AddComponent(typeof(FixedJoint));
				GameController.instance.currentBossRef.leftHand.gameObject.GetComponent<FixedJoint>().connectedBody = tFjoint.rigidbody;
			}else if(tFjoint.gameObject.name == "RopeRightHand"){
				//set hand lower,
				Vector3 tPosLeftFoot = tFjoint.transform.position;
				tPosLeftFoot.z = GameController.instance.currentBossRef.rightHand.gameObject.transform.position.z;
				GameController.instance.currentBossRef.rightHand.gameObject.transform.position = tPosLeftFoot;
				GameController.instance.currentBossRef.rightHand.gameObject.transform.rotation = tFjoint.transform.rotation;
				
				//attach joint to wheel
				GameController.instance.currentBossRef.rightHand.gameObject.AddComponent(typeof(FixedJoint));
				GameController.instance.currentBossRef.rightHand.gameObject.GetComponent<FixedJoint>().connectedBody = tFjoint.rigidbody;
			}
				
			// Every child joint, rope or not, is faded to full alpha.
			GameController.instance.ghTool.FadeTo (tFjoint.gameObject, 1.0f, 0.0f);
		}




		// The bracket appears only at level 2.
		if(currentLevel == 2) {
			tk2dSprite[] childSprites = GetComponentsInChildren<tk2dSprite>();
			foreach(tk2dSprite tsprite in childSprites) {
				if(tsprite.gameObject.name == "Bracket"){
					GameController.instance.ghTool.FadeTo(tsprite.gameObject, 1.0f, 0f);
				}
			}
		}
			

		bossIsInChair = true;
	
	}

	/// <summary>
	/// Also runs on timeout, when dragged off, and from OnDestroy, possibly when no boss is
	/// attached.
	/// </summary>
	public void detachBoss(){
		FixedJoint[] childJoints = GetComponentsInChildren<FixedJoint> ();
		foreach(FixedJoint tFjoint in childJoints) {
			if(tFjoint.gameObject.name.Contains("Rope")){
				tFjoint.gameObject.GetComponent<tk2dSprite>().spriteId = 
				tFjoint.gameObject.GetComponent<tk2dSprite>().GetSpriteIdByName("tortureWheelRope" + currentLevel + "Broken");
				GameController.instance.ghTool.FadeTo (tFjoint.gameObject, 0.0f, 1.0f);
			}
		}
		
		//remove join to parents child objects
		if(GameController.instance.currentBossRef.rightFoot != null){
			Destroy (GameController.instance.currentBossRef.rightFoot.gameObject.GetComponent<FixedJoint>());
		}
		if(GameController.instance.currentBossRef.rightHand != null){
			Destroy (GameController.instance.currentBossRef.rightHand.gameObject.GetComponent<FixedJoint>());
		}
		if(GameController.instance.currentBossRef.leftHand != null){
			Destroy (GameController.instance.currentBossRef.leftHand.gameObject.GetComponent<FixedJoint>());
		}
		if(GameController.instance.currentBossRef.leftFoot != null){
			Destroy (GameController.instance.currentBossRef.leftFoot.gameObject.GetComponent<FixedJoint>());
		}
		
		if(currentLevel == 2) {
			tk2dSprite[] childSprites = GetComponentsInChildren<tk2dSprite>();
			foreach(tk2dSprite tsprite in childSprites) {
				if(tsprite.gameObject.name == "Bracket"){
					GameController.instance.ghTool.FadeTo(tsprite.gameObject, 0.0f, 0f);
				}
			}
		}
		
		bossIsInChair = false;
	}

	protected void OnDestroy() {
		// Removes the limb joints that attachBoss added, so none of them stay on the boss after
		// the wheel is destroyed.
		detachBoss ();
	}
}
