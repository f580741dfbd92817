/*
 * Runs a tank weapon that drives from initialPosition to driveToPosition, fires the current
 * level's number of shots, drives back, turns around and comes in again, and drives out to be
 * destroyed once deselected. Start finds the pivot, gun, barrel and body children, may mirror the
 * tank at random, then starts the first drive-in. Update moves between states using isInPosition,
 * reloadFlag and destroyFlag, and each step waits for a MoveTo tween to land on an endpoint.
 * WeaponAction aims the gun at the touch and launches prefabToShoot through its ArrowWeaponScript,
 * and Recoil animates the kick.
 */
using UnityEngine;
using System.Collections;

public class TankWeaponScript : WeaponScript {
	
	/// <summary>
	/// Both per-level arrays are indexed by currentLevel, so each needs an entry for every level
	/// used; three entries cover levels 0 to 2.
	/// </summary>
	public int[] shotsUntilRelaod		= new int[]{ 5, 10, 15 };
	public float[] timeBetweenShots		= new float[]{1.0f, 1.0f, 1.0f};
	public Vector3 initialPosition		= Vector3.zero;
	public Vector3 driveToPosition		= Vector3.left;
	public float driveTime				= 1.5f;
	public float explosionCoolDownTime = 0.2f;
	public Vector3 cockToPosition		= Vector3.right;
	private int shotCount = 0;

	public GameObject prefabToShoot;

	private float betweenShotsTimer		= 0.0f;
	private bool isInPosition			= false;
	private bool reloadFlag				= false;
	private bool destroyFlag			= false;
	protected float explosionCoolDownTimer		= 0.0f;

	private GameObject barrel = null;

	private bool directionFlag = false;
	private GameObject tankGun		= null;
	private GameObject tankBody = null;
	private GameObject turretRotationPoint = null;

	private int levelThreeTimer = 0;
	public float levelThreeBigTime = 0.8f;

	public float rotateLeftMaximum = 15f;
	public float rotateRightMaximum = 160f;

	public float iPadAdditionalY = 0.5f;

	protected override void Start () {
		//init location
		if(GameController.instance.deviceType == DeviceType.iPad){
			// Only y is shifted, so the later x mirroring in switchDirection keeps the iPad
			// offset.
			initialPosition += Vector3.down * iPadAdditionalY;
			driveToPosition += Vector3.down * iPadAdditionalY;
		}

		// The lookups are nested: TankGun is searched only under GunRotationPointTransform, and
		// the barrel only under TankGun, so a missing parent leaves every deeper reference null.
		Transform tTransform = this.gameObject.transform.FindChild("GunRotationPointTransform");
		if (tTransform != null) {
			turretRotationPoint = tTransform.gameObject;

			tTransform = turretRotationPoint.transform.FindChild("TankGun");
			if (tTransform != null) {
				tankGun = tTransform.gameObject;
				
				tTransform = tankGun.transform.FindChild("TankGunBarrel");
				if (tTransform != null) {
					barrel = tTransform.gameObject;
				}
			}
		}

		tTransform = this.gameObject.transform.FindChild("TankBody");
		if(tTransform != null) {
			tankBody = tTransform.gameObject;
		}

		// About half of all tanks start mirrored and drive in from the other side with their
		// treads turning clockwise.
		if(Random.value >.5f) {
			switchDirection();
			startTreadsClockwise();
		}

		//init drive to pos
		base.Start();
		// The tank is placed on initialPosition, possibly already mirrored, and then tweened to
		// driveToPosition over driveTime.
		this.transform.position = initialPosition;	
		GHUtility.MoveTo(this.gameObject, driveToPosition, driveTime);
		playDriveSound();
	}
	
	protected override void Update () {
		base.Update();
		// The timers keep counting below zero, and the checks only test for <= 0.
		explosionCoolDownTimer -= Time.deltaTime;
		betweenShotsTimer -= Time.deltaTime;
		if(!isInPosition){
			//reload
			if(reloadFlag && this.transform.position == initialPosition){
				switchDirection();
				GHUtility.MoveTo(this.gameObject, driveToPosition, driveTime);	
				playDriveSound();
				reloadFlag = false;
				if(directionFlag){
					startTreadsClockwise();
				}else{
					startTreadsCounterClockwise();
				}
			}

			//destroy
			if(destroyFlag && this.transform.position == initialPosition){
				// destroyFlag is set only by WeaponDeselectAction.
				Destroy(this.gameObject);
				print("Tank Destroy");
			}

			//check drive in
			if(this.transform.position == driveToPosition && !reloadFlag && !destroyFlag){
				isInPosition = true;
				stopTreads();
				shotCount = shotsUntilRelaod[currentLevel];
			}
		}else{
			//reload
			if(shotCount <= 0){
				if(directionFlag){
					startTreadsCounterClockwise();
				}else{
					startTreadsClockwise();			
				}
				GHUtility.MoveTo(this.gameObject, initialPosition, driveTime);
				playDriveSound();
				isInPosition = false;
				reloadFlag = true;
			}
		}

	}

	/// <summary>
	/// Sets destroyFlag and clears reloadFlag, so that Update destroys the tank at initialPosition
	/// instead of sending it back in.
	/// </summary>
	public void WeaponDeselectAction(){
		print("tank deselect action");
		if(directionFlag){
			startTreadsCounterClockwise();
		}else{
			startTreadsClockwise();
		}

		GHUtility.MoveTo(this.gameObject, initialPosition, driveTime);
		isInPosition = false;
		reloadFlag = false;
		destroyFlag = true;
		playDriveSound();

	}

	public void WeaponAction(Vector3 iTouchEndedPosition, TouchType iTouchType){
		//rotate gun
		if( turretRotationPoint != null && tankGun != null){
			//calculate angle to turn
			Vector3 tVec = turretRotationPoint.transform.position - GameController.instance.ghTool.GetWorldPos(iTouchEndedPosition) ;
			// tVec points from the touch to the pivot, and Atan2 gives degrees in (-180, 180].
			float tAngle = 180.0f / Mathf.PI * Mathf.Atan2(tVec.y, tVec.x);

			//use bound
			float tRotationMax = directionFlag ? rotateLeftMaximum : rotateRightMaximum;
			// With the defaults 15 and 160, an unmirrored tank (max 160) snaps angles in (15, 160)
			// to 15, so 100 becomes 15 while 170 or 10 pass through. A mirrored tank (max 15)
			// snaps [15, 160] to 160, so 100 becomes 160.
			if(tAngle < 360.0f && tAngle >= tRotationMax){
				if(tAngle <= rotateRightMaximum){
					tAngle = rotateRightMaximum;
				}
			}else if(tAngle >= 0.0f && tAngle < tRotationMax && tAngle > rotateLeftMaximum){
				tAngle = rotateLeftMaximum;
			}
			
			// Rotating by the target angle minus the current z angle leaves the gun at tAngle in
			// absolute terms.
			tankGun.transform.RotateAround(turretRotationPoint.transform.position, Vector3.forward, tAngle - tankGun.transform.rotation.eulerAngles.z);//actual rotation
		}


		if(isInPosition && shotCount > 0 && betweenShotsTimer <= 0.0f){
			shotCount -= 1;
			betweenShotsTimer = timeBetweenShots[currentLevel];

			// At level index 2, every third shot makes the next wait levelThreeBigTime instead of
			// the table value. The counter is not cleared on reload.
			if(currentLevel == 2) {
				levelThreeTimer += 1;
				if(levelThreeTimer >= 3) {
					betweenShotsTimer = levelThreeBigTime;
					levelThreeTimer = 0;
				}
			}


			//end barrel
			if(prefabToShoot != null){
				// The search includes the tank itself and all its descendants, and the last
				// matching name wins.
				Transform[] allChildren = GetComponentsInChildren<Transform> ();
				Transform tEndOfBarrelObject = null;
				foreach(Transform child in allChildren) {
					if(child.gameObject.name == "EndOfBarrelTransform"){
						tEndOfBarrelObject = child;					
					}				
				}
				
				if(tEndOfBarrelObject != null){
					//generate a missile prefab
					Vector3 tPlaneZeroXY = tEndOfBarrelObject.position;
					// The projectile's depth is forced to a fixed z, whatever the depth of the
					// barrel end.
					tPlaneZeroXY.z = -0.48f;
					GameObject tMissile = Instantiate(prefabToShoot, tPlaneZeroXY, tEndOfBarrelObject.rotation) as GameObject;
					
					//do operation to aim and shoot
					//split aim position
					Vector3 tAimPosition = tEndOfBarrelObject.position + tEndOfBarrelObject.rotation * Vector3.up;
					
					//launch
					tMissile.GetComponent<ArrowWeaponScript>().InitialLaunch(tAimPosition, 200.0f);
					tMissile.GetComponent<ArrowWeaponScript>().currentLevel = currentLevel;
				
					Recoil();
				}
			}
		}
	}

	/// <summary>
	/// Mirrors the tank across x = 0: body scale, collider center and both endpoints. It teleports
	/// the tank to the new initialPosition, moves the pivot to the body's TurretPosition, and
	/// points the gun at 180 degrees when mirrored or 0 otherwise.
	/// </summary>
	protected void switchDirection(){
		directionFlag = !directionFlag;

		//scale
		Vector3 tScale = tankBody.transform.localScale;
		tScale.x *= -1;
		tankBody.transform.localScale = tScale;

		//center
		Vector3 tCenter = this.GetComponent<SphereCollider>().center;
		tCenter.x *= -1;
		this.GetComponent<SphereCollider>().center = tCenter;

		//location
		initialPosition.x *= -1;
		driveToPosition.x *= -1;
		this.transform.position = initialPosition;


		//rotate turret
		Transform tTransform = tankBody.transform.FindChild("TurretPosition");
		turretRotationPoint.transform.position = tTransform.position;
		float tAngle = directionFlag ? 180 : 0;
		tankGun.transform.RotateAround(turretRotationPoint.transform.position, Vector3.forward, tAngle - tankGun.transform.rotation.eulerAngles.z);

	}

	private void playDriveSound(){
		foreach(AudioClip clip in creationSounds){
			GHUtility.PlaySound(clip);
		}
	}
	protected void Recoil(){
		StartCoroutine(RecoilHelper());
	}
	protected IEnumerator RecoilHelper() {
		if(barrel != null) {
			// The timings are fractions of the shot interval; at 1.0 s the kick lasts about 0.045
			// s, then a 0.125 s wait, then 0.2 s returning and 0.2 s more. The body moves by
			// cockToPosition, negated when mirrored.
			GHUtility.MoveTo(barrel, barrel.transform.localPosition + cockToPosition, timeBetweenShots[currentLevel] / 22);
			GHUtility.MoveTo(this.gameObject, this.transform.localPosition + 
			                 (directionFlag? (-cockToPosition): (cockToPosition)), timeBetweenShots[currentLevel] / 22);
			
			yield return new WaitForSeconds(timeBetweenShots[currentLevel] / 8);
			GHUtility.MoveTo(barrel, barrel.transform.localPosition - cockToPosition, timeBetweenShots[currentLevel] / 5);
			GHUtility.MoveTo(this.gameObject, this.transform.localPosition - 
			                 (directionFlag? (-cockToPosition): (cockToPosition)), timeBetweenShots[currentLevel] / 5);
			

			// The treads turn only while shots remain. At zero, Update is already driving the tank
			// out and sets the treads itself.
			if(shotCount > 0) {
				//start reverse ANIMATION!
				if(directionFlag){
					startTreadsClockwise();
				}else{
					startTreadsCounterClockwise();
				}
			}

			yield return new WaitForSeconds(timeBetweenShots[currentLevel] / 5);

			if(shotCount > 0) {
				stopTreads();
			}

		} else {
			yield return new WaitForSeconds(timeBetweenShots[currentLevel]);
		}
	}

	#region collision enter
	protected override void OnCollisionEnter(Collision collision) {
		
		// Several contacts within explosionCoolDownTime give only one explosion and one damage
		// check.
		if(explosionCoolDownTimer <= 0.0f) {
			explosionCoolDownTimer = explosionCoolDownTime;
			DoExplosion(explosionRadius, explosionForce, explosionUpwardMult, collision.transform.position, collision.gameObject);
			
			//damage as boss
			if(collision.collider.gameObject.tag == "BodyPart") {
				SendBossDamage(collision);
			}
		}
	}
	#endregion

	private void stopTreads(){
		//animate messy stuff
		this.GetComponentInChildren<GHSpriteAnimationScript>().isAnimating = false;
		
		AutoRotate[] tAutos = this.GetComponentsInChildren<AutoRotate>();
		foreach(AutoRotate tAuto in tAutos){
			tAuto.RotateFlag = false;
		}
	}

	private void startTreadsClockwise(){
		//animate messy stuff
		this.GetComponentInChildren<GHSpriteAnimationScript>().isAnimating = true;
		
		AutoRotate[] tAutos = this.GetComponentsInChildren<AutoRotate>();
		foreach(AutoRotate tAuto in tAutos){
			tAuto.RotateFlag = true;
			// Clockwise spins the wheels at -90 on z, and counterclockwise at +90.
			tAuto.rotateSpeedZ = -90.0f;
		}
	}
	private void startTreadsCounterClockwise(){
		//animate messy stuff
		this.GetComponentInChildren<GHSpriteAnimationScript>().isAnimating = true;
		
		AutoRotate[] tAutos = this.GetComponentsInChildren<AutoRotate>();
		foreach(AutoRotate tAuto in tAutos){
			tAuto.RotateFlag = true;
			tAuto.rotateSpeedZ = 90.0f;
		}
	}

	/// <summary>
	/// Left empty, since Start places and moves the tank itself.
	/// </summary>
	public override void InitialLaunch(Vector3 aimPosition, float force) {
		
	}
}
