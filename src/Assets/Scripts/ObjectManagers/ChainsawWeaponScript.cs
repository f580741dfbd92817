/*
 * Runs a draggable chainsaw melee weapon whose size, spin-down time and allowed wall remains
 * depend on currentLevel. Each frame Update checks whether the drag handle is held. While it is
 * held, physics is off, the saw follows the handle and faces the boss head, and the blades start
 * after a short hold. Once released, physics comes back and the blades stop after a level-based
 * delay. While revved, hits on body parts deal damage, explode, leave wall remains and sometimes
 * add blood. isRevvedUp, firstGrab and the two rev timers are shared between Update and
 * stopBlades.
 */
using UnityEngine;

public class ChainsawWeaponScript : MeleeWeaponScript
{
	/// <summary>
	/// True from startBlades until stopBlades; both collision handlers deal damage only while it is
	/// set.
	/// </summary>
	private bool isRevvedUp;
	private float revUpTimer;
	private float revDownTimer;
	/// <summary>
	/// Indexed by currentLevel, so it needs an entry for every level used; at level 0 the saw is
	/// scaled to 0.7.
	/// </summary>
	public float[] scaleByLevel = new float[] { 0.7f, 1.0f, 1.3f};

	public float timeToRevUp = 0.5f;
	/// <summary>
	/// Seconds the blades keep spinning after release, indexed by currentLevel; at level 1 the saw
	/// spins for 3 seconds after being let go.
	/// </summary>
	public float[] timeToRevDownByLevel = new float[] { 1.5f, 3.0f, 4.5f};
	public AudioClip onSound;
	public AudioClip offSound;

	bool physicsOn = true;
	/// <summary>
	/// Cleared when the on sound plays; stopBlades plays the off sound only while it is false, so
	/// the stopBlades call in Start is silent.
	/// </summary>
	private bool firstGrab = true;
	public string bloodStringName;
	public GameObject bloodPrefab;
	/// <summary>
	/// Starts at 0 when the Blood child is created and rises by one for each later AddBlood call;
	/// it picks the darker blood sprites.
	/// </summary>
	int bloodLevel;
	/// <summary>
	/// Hits counted toward a guaranteed blood mark on the ninth hit.
	/// </summary>
	int hitCount;
	bool onRight;
	public float flipCoolDownTime = 0.3f;
	float flipCoolDownTimer;
	/// <summary>
	/// Local position of the drag handle taken in Start; Update restores it every frame the handle
	/// is not held.
	/// </summary>
	Vector3 draggerInitialPosiition = Vector3.zero;

	// Use this for initialization
	override protected void Start () {
		base.Start ();
		// Runs before the first grab, with firstGrab still true, so the blades start idle and no
		// off sound plays.
		stopBlades ();
		// Scales x and y by level but takes z from lossyScale, so the depth scale is not changed
		// by level.
		transform.localScale = new Vector3 (scaleByLevel[currentLevel], scaleByLevel[currentLevel], transform.lossyScale.z);

		ShaverBladeWeaponScript[] components = GetComponentsInChildren<ShaverBladeWeaponScript>() as ShaverBladeWeaponScript[];
		foreach (ShaverBladeWeaponScript bladeScript in components) {
			// Shake amplitude grows with the saw's level scale so that the shaking matches its
			// size.
			bladeScript.shake_x *= scaleByLevel[currentLevel];
		}

		this.draggerInitialPosiition = this.GetComponentInChildren<GHDraggableNoPhysics>().transform.localPosition;

		// AddWallRemains skips null entries, so at low levels a roll that lands on index 3 or 5
		// spawns no remains; index 5 is the entry that is also thrown above the boss head.
		if (currentLevel < 1) {
			prefabExplosionOnWall[3] = null;
		}

		if (currentLevel < 2) {
			prefabExplosionOnWall[5] = null;
		}

		
	}

	// Update is called once per frame
	override protected void Update () {
		// Both timers keep falling without a floor; the code only tests whether they are at or
		// below zero.
		explosionCoolDownTimer -= Time.deltaTime;
		flipCoolDownTimer -= Time.deltaTime;
		if(GetComponentInChildren<GHDraggableNoPhysics>().isBeingDragged)
		{
			// Plays the on sound once per grab cycle; firstGrab returns to true only when the
			// blades fully stop.
			if(firstGrab)
			{
				firstGrab = false;
				if(onSound !=null)
				{
					GHUtility.PlaySound(onSound);
				}
			}
			if(physicsOn)
			{
				turnPhysicsOff();
			}
			// This also moves the saw to the handle's sphere collider, so it follows the drag.
			rotateTowardsBoss();
			if(!isRevvedUp)
			{
				revUpTimer += Time.deltaTime;
				// Hold time adds up across frames; a release before revving does not clear
				// revUpTimer, so short holds add up toward the 0.5 s default.
				if(revUpTimer > timeToRevUp)
				{
					isRevvedUp = true;
					startBlades();
				}
			}
			else
			{
				// Keeps the spin-down timer full while the saw is held, so the countdown starts
				// only after release.
				revDownTimer = timeToRevDownByLevel[currentLevel];
			}
		}
		else
		{
			// Snaps the handle back so the next drag starts from the same offset.
			this.GetComponentInChildren<GHDraggableNoPhysics>().transform.localPosition = this.draggerInitialPosiition;
			if(!physicsOn)
			{
				turnPhysicsOn();
			}
			if(isRevvedUp)
			{
				revDownTimer -= Time.deltaTime;
				// stopBlades runs while firstGrab is still false, so the off sound plays; after
				// that the cycle resets and the next grab must rev up again.
				if(revDownTimer <= 0)
				{
					stopBlades();
					isRevvedUp = false;
					firstGrab = true;
					revUpTimer = 0.0f;
				}
			}
		}
	}

	/// <summary>
	/// Makes the saw kinematic and gravity-free so that dragging alone sets its position.
	/// </summary>
	void turnPhysicsOff()
	{
		rigidbody.useGravity = false;
		GetComponentInChildren<Rigidbody>().useGravity = false;
		rigidbody.isKinematic = true;
		physicsOn = false;
	}

	void turnPhysicsOn()
	{
		rigidbody.useGravity = true;
		GetComponentInChildren<Rigidbody>().useGravity = true;
		rigidbody.isKinematic = false;
		physicsOn = true;
	}

	/// <summary>
	/// Stops the spin, blade shake and looping audio together.
	/// </summary>
	void stopBlades()
	{
		GetComponentInChildren<AutoRotate>().RotateFlag = false;
		ShaverBladeWeaponScript[] components = GetComponentsInChildren<ShaverBladeWeaponScript>() as ShaverBladeWeaponScript[];
		foreach (ShaverBladeWeaponScript bladeScript in components) {
			bladeScript.shakeFlag = false;
		}
		GetComponent<AudioRepeat>().isEnabled = false;
		if(this.offSound != null && !firstGrab)
		{
			GHUtility.PlaySound(offSound);
		}
		
	}

	void startBlades()
	{
		GetComponentInChildren<AutoRotate>().RotateFlag = true;
		ShaverBladeWeaponScript[] components = GetComponentsInChildren<ShaverBladeWeaponScript>() as ShaverBladeWeaponScript[];
		foreach (ShaverBladeWeaponScript bladeScript in components) {
			bladeScript.shakeFlag = true;
		}
		GetComponent<AudioRepeat>().isEnabled = !(false);
	}


	override protected void OnCollisionEnter (Collision collision)
	{
		// All three conditions must hold: the hit object is a body part, the blades are spinning
		// and the shared cooldown has run out.
		if (collision.gameObject.tag == "BodyPart" && isRevvedUp && explosionCoolDownTimer <= 0)
		{
			explosionCoolDownTimer = explosionCoolDown;
			SendBossDamage(collision);
			// Explodes halfway between the struck part and the spinning blade: with the part at
			// (2,0) and the blade at (0,0), the point is (2,0) - 0.5*(2,0) = (1,0).
			DoExplosion(explosionRadius, explosionForce, explosionUpwardMult, collision.transform.position - (.5f * (collision.transform.position - this.GetComponentInChildren<AutoRotate>().gameObject.transform.position)));
			// Play a sound
			GHUtility.PlaySound(collideBossSounds[Random.Range(0, collideBossSounds.Length)]);
			AddWallRemains(collision.gameObject.transform.position);
			hitCount++;
 
			// A roll from 0 to 100 that sets the blood chance for this hit.
			int percentOfBloodEffect = (int) (Random.value*100);
			// Every ninth hit always adds blood and resets the count; from the sixth hit blood has
			// a 30% chance, and from the third a 10% chance.
			if(hitCount>=9)
			{
				this.AddBlood();
				hitCount=0;
			}
			else if(hitCount>=6 && percentOfBloodEffect < 30)
			{
				this.AddBlood();

			}
			else if(hitCount >= 3 && percentOfBloodEffect<10)
			{
				this.AddBlood();
			}
		}

	}

	/// <summary>
	/// Repeats the OnCollisionEnter logic, so a saw held against the boss keeps hitting once per
	/// cooldown.
	/// </summary>
	protected void OnCollisionStay (Collision collision)
	{
		if (collision.gameObject.tag == "BodyPart" && isRevvedUp && explosionCoolDownTimer <= 0)
		{
			explosionCoolDownTimer = explosionCoolDown;
			SendBossDamage(collision);
			DoExplosion(explosionRadius, explosionForce, explosionUpwardMult, collision.transform.position - (.5f * (collision.transform.position - this.GetComponentInChildren<AutoRotate>().gameObject.transform.position)));
			// Play a sound
			GHUtility.PlaySound(collideBossSounds[Random.Range(0, collideBossSounds.Length)]);
			AddWallRemains(collision.gameObject.transform.position);

			hitCount++;
			int percentOfBloodEffect = (int) (Random.value*100);
			if(hitCount>=9)
			{
				this.AddBlood();
				hitCount=0;
			}
			else if(hitCount>=6 && percentOfBloodEffect < 30)
			{
				this.AddBlood();
				
			}
			else if(hitCount >= 3 && percentOfBloodEffect<10)
			{
				this.AddBlood();
			}
		}
	}

	protected void rotateTowardsBoss()
	{
		// Caches the boss head the first time it is needed.
		if(this.bossHead == null)
		{
			this.bossHead = GameController.instance.currentBossRef.head;
		}

		// Aims 0.4 units above the head's pivot.
		Vector3 directionForBossHead  = this.bossHead.transform.position + new Vector3(0,.4f,0) - this.transform.position;
		Vector3 posistionForPlayer = this.GetComponentInChildren<GHDraggableNoPhysics>().gameObject.GetComponentInChildren<SphereCollider>().transform.position;
		posistionForPlayer.z = -.5f;
		// Uses -z as up; clearing the x and y components leaves a turn about the screen axis only.
		Quaternion newRotation = Quaternion.LookRotation(directionForBossHead, new Vector3(0, 0, -1));
		newRotation.x = 0f;
		newRotation.y = 0f;
		
		// Turns and flips only when the saw is more than about 1.58 units (square root of 2.5)
		// from the aim point, which stops jitter near the head.
		if(directionForBossHead.sqrMagnitude > 2.5f)
		{
			transform.rotation = newRotation;
		
			// Mirrors the sprite when the saw crosses the head's x position; flipCoolDownTime
			// limits how often this happens so the sprite does not flicker at the boundary.
			if(this.transform.position.x > this.bossHead.transform.position.x)
			{
				if(onRight && this.flipCoolDownTimer <= 0)
				{
					onRight = false;
					Vector3 reverseXScale = this.transform.localScale;
					reverseXScale.x *= -1.0f;
					this.transform.localScale = reverseXScale;
					this.flipCoolDownTimer = this.flipCoolDownTime;
				}
			}
			else
			{
				if(!onRight && this.flipCoolDownTimer <= 0)
				{
					
					onRight = true;
					Vector3 reverseXScale = this.transform.localScale;
					reverseXScale.x *= -1.0f;
					this.transform.localScale = reverseXScale;	
					this.flipCoolDownTimer = this.flipCoolDownTime;
				}
			}
		}
		// Moves the saw to the handle on every call, even when it is too close to the head to
		// turn.
		this.transform.position = posistionForPlayer;
	}
	
	/// <summary>
	/// Weighted pick: with percentages [0.5, 0.3, 0.2], a roll of 0.6 passes 0.5 and stops at index
	/// 1. If the roll exceeds the total of the percentages, nothing spawns.
	/// </summary>
	protected override void AddWallRemains(Vector3 iPosition)
	{
		float randomPos = Random.value;
		float accumulatedPercentage = 0.0f;
		for( int i = 0; i < explosionOnWallPercentage.Length; i++ ) 
		{
			accumulatedPercentage += explosionOnWallPercentage[i];
			if(randomPos <= accumulatedPercentage) 
			{
				if(prefabExplosionOnWall != null && prefabExplosionOnWall.Length>0 && prefabExplosionOnWall[i] != null)
				{
					Vector3 explosionRemainsWallPosition = GameController.instance.explosionRemainsWall.transform.position;
					Vector3 explosionRemainsWallSize = GameController.instance.explosionRemainsWall.collider.bounds.size;
					float minX = explosionRemainsWallPosition.x - explosionRemainsWallSize.x / 2;
					float maxX = explosionRemainsWallPosition.x + explosionRemainsWallSize.x / 2;
					float maxY = explosionRemainsWallPosition.y + explosionRemainsWallSize.y / 2;
					float minY = explosionRemainsWallPosition.y - explosionRemainsWallSize.y / 2;
					// Spawns remains only when the hit lies inside the xy bounds of the remains
					// wall's collider.
					if(iPosition.x > minX && iPosition.x < maxX && iPosition.y > minY && iPosition.y < maxY)
					{			
						GameObject remains = GameController.instance.CreateFruitRemains (
							this.prefabExplosionOnWall[i],
							GameController.instance.explosionRemainsWall.transform,
							iPosition,
							.8f);
						
						if(remains != null )
						{
							// Keeps the remains flat on the wall's plane.
							remains.transform.localPosition = new Vector3(
							remains.transform.localPosition.x,
							remains.transform.localPosition.y,
							0.0f );
							
							// Remains at index 5 are moved 1.5 units above the boss head and
							// pushed upward with a force of 2500, but only while the boss is
							// neither Uninitialized nor Recovering.
							if(i==5 && GameController.instance.currentBossRef.bossState != BossState.Uninitialized && GameController.instance.currentBossRef.bossState != BossState.Recovering)
							{
								Vector3 spawnPoint = remains.GetComponentInChildren<Rigidbody>().gameObject.transform.position;
								spawnPoint = (this.bossHead).transform.position + Vector3.up * 1.5f;
								spawnPoint.z = -.54f;
								remains.GetComponentInChildren<Rigidbody>().gameObject.transform.position = spawnPoint;
								Vector3 force = (Vector3.up * 2500);
								remains.GetComponentInChildren<Rigidbody>().AddForce(force);
								
								MessageCreateCoins coinsMessage = new MessageCreateCoins(3, this.transform);
							}
						}
					}
				}
				// Stops at the first matching bucket whether or not anything spawned.
				break;
			}
		}
	}
	protected virtual void AddBlood()
	{
		// Reuses one child named Blood, so blood marks build up on a single object.
		Transform t = this.gameObject.transform.FindChild("Blood");
		print ("transform blood: " + t);
		GameObject bloodMarks;
		if(t == null)
		{
			bloodMarks = Instantiate(this.bloodPrefab) as GameObject;
			bloodMarks.name = "Blood";
			bloodMarks.transform.parent = this.gameObject.transform;
			bloodMarks.transform.localPosition = new Vector3(0.0f, 0.0f, -.1f);
			bloodMarks.transform.localRotation = Quaternion.identity;
			bloodMarks.transform.localScale= new Vector3(1.0f, 1.0f, 1.0f);
			bloodLevel = 0;
		}
		else
		{

			bloodMarks = t.gameObject;			
			bloodLevel ++;
		}
		tk2dSprite sprite = bloodMarks.GetComponent<tk2dSprite>();
		int id = 0;
		// Blood levels 0 and 1 use suffix 0, level 2 uses suffix 1, and level 3 and above use
		// suffix 2.
		if(bloodLevel >= 3)
		{
			id = sprite.GetSpriteIdByName(bloodStringName + "2");
		}
		else if(bloodLevel == 2)
		{
			id = sprite.GetSpriteIdByName(bloodStringName + "1");
		}
		else if(bloodLevel <= 1)
		{
			id = sprite.GetSpriteIdByName(bloodStringName + "0");
		}
		// A lookup result of 0 is treated as not found and leaves the current sprite in place.
		if(id != 0)
		{
			sprite.spriteId = id;
		}
		AutoDestroyObject destructionTimer = bloodMarks.GetComponent<AutoDestroyObject>();
		// Each new hit restarts the destroy timer, so the blood stays visible while hits keep
		// coming.
		destructionTimer.ResetDestroyTimer();
	}
}
