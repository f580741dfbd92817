/*
 * Drives a spawned car across the screen as a weapon. InitializeCar picks a random direction,
 * starts a GHUtility.MoveTo tween between carStartPosition and carEndPosition, attaches an exhaust
 * and swaps the car's head sprite to a boss other than the one being fought. Update then watches
 * for the car reaching the end it is heading to. On arrival it tells the CarWeaponScript set
 * through setCarWeaponController to remove its old car, detaches the exhaust and destroys the car.
 * Collisions explode at most once per explosionCoolDownTime and damage the boss on body parts.
 */
using UnityEngine;

public class SpawnedCarWeaponScript : WeaponScript
{
    /// <summary>
    /// Counts down by frame time in Update. A collision can explode only once it is at or below
    /// zero, and each explosion resets it to explosionCoolDownTime.
    /// </summary>
    protected float explosionCoolDownTimer;
	
	public float explosionCoolDownTime = .2f;
	
	public Vector3 carStartPosition = Vector3.zero;
	public Vector3 carEndPosition = Vector3.one;
	public float carDriveTime = 2.5f;
	public GameObject CarBossHead;
	/// <summary>
	/// True when the car drives from carEndPosition back to carStartPosition; Update uses it to
	/// decide which endpoint counts as arrival.
	/// </summary>
	protected bool directionFlag = false;
	public GameObject wheel1;
	public GameObject wheel2;
	public GameObject CarExhaust;
	protected GameObject exhaust;
	
	/// <summary>
	/// Owner set through setCarWeaponController; when it is null the car just destroys itself on
	/// arrival.
	/// </summary>
	protected GameObject CarWeaponController;
	
	/// <summary>
	/// Parallel to randomColourPercentage: weight i belongs to colour i, and Start reads the
	/// weights cumulatively.
	/// </summary>
	public Color[] randomColours;
	public float[] randomColourPercentage;
	
	protected override void Start()
    {
        base.Start();
		
		foreach(AudioClip clip in creationSounds)
		{
			GHUtility.PlaySound(clip);
		}
		
		if(randomColours != null && randomColourPercentage != null)
		{
			// Example with weights {0.5, 0.3, 0.2} and a roll of 0.65: the running total is 0.5
			// (no match), then 0.8 (match), so colour 1 is used. If the weights sum to less than
			// the roll, nothing matches and the sprite keeps its colour.
			float randomNumber = Random.value;
			float percentageCounter = 0;
			for(int i = 0; i < randomColourPercentage.Length; i++)
			{
				percentageCounter += randomColourPercentage[i];
				if(randomNumber <= percentageCounter)
				{
					GetComponent<tk2dSprite>().color = randomColours[i];
					break;
				}
			}
		}
    }
	
	public virtual void InitializeCar()
	{
		// Both endpoints are put on the same depth, so the tween moves only in x and y.
		carStartPosition.z = -0.54f;
		carEndPosition.z = -0.54f;
		
		// Random.value lies in [0,1], so each subtraction shortens the trip by up to a second. At
		// level 0 two are taken, e.g. 2.5 - 0.4 - 0.7 = 1.4 seconds.
		carDriveTime -= Random.value;
		if(currentLevel == 0)
		{
			carDriveTime -= Random.value;
		}
		
		// Integer Random.Range(0,2) returns 0 or 1, so each direction has an even chance.
		if(Random.Range(0,2) < 1)
		{
			//from right to left
			Vector3 currentScale = transform.localScale;
			// A negative x scale mirrors the car. The wheels' spin is reversed below to match.
			currentScale.x *= -1;
			transform.localScale = currentScale;
			
			transform.position = carEndPosition;
			GHUtility.MoveTo(gameObject, carStartPosition, carDriveTime);
			
			directionFlag = true;
			
			wheel1.GetComponent<AutoRotate>().rotateSpeedZ *= -1;
			wheel2.GetComponent<AutoRotate>().rotateSpeedZ *= -1;
		}
		else
		{
			transform.position = carStartPosition;
			GHUtility.MoveTo(gameObject, carEndPosition, carDriveTime);
			
			directionFlag = false;
		}
		
		// The exhaust is placed from the car's starting point at a fixed height of -2.5 and
		// parented to the car so it travels with it.
		Vector3 tempPos = transform.position;
		tempPos.y = -2.5f;
		if(directionFlag)
		{
			tempPos.x += 1.3f;
		}
		else
		{
			tempPos.x -= -1.3f;
		}
		
		exhaust = Instantiate(CarExhaust, tempPos, Quaternion.identity) as GameObject;
		exhaust.transform.parent = gameObject.transform;
		
		tk2dSprite bossHead = CarBossHead.GetComponent<tk2dSprite>();
		CostumeType headCostumeType = CostumeType.BossJoe;
		int randomNum = Random.Range(0,4);
		switch(randomNum)
		{
		case 0:
			headCostumeType = CostumeType.BossAmber;
			break;
		case 1:
			headCostumeType = CostumeType.BossDavid;
			break;
		case 2:
			headCostumeType = CostumeType.BossDmitry;
			break;
		case 3:
			headCostumeType = CostumeType.BossJoe;
			break;
		case 4:
			headCostumeType = CostumeType.BossRosenberg;
			break;
		}
		//make sure the head's different from the actual boss currently fighting
		while(GameController.instance.currentBossRef.costumeType == headCostumeType)
		{
			randomNum = Random.Range(0,4);
			if(randomNum == 0)
			{
				headCostumeType = CostumeType.BossAmber;
			}
			else if(randomNum == 1)
			{
				headCostumeType = CostumeType.BossDavid;
			}
			else if(randomNum == 2)
			{
				headCostumeType = CostumeType.BossDmitry;
			}
			else if(randomNum == 3)
			{
				headCostumeType = CostumeType.BossJoe;
			}
			else if(randomNum == 4)
			{
				headCostumeType = CostumeType.BossRosenberg;
			}
		}
		
		
		
		// Maps the chosen costume to a sprite name in the head's tk2d collection. The initial
		// value covers any costume not matched below.
		string carHeadSprite = "carHeadJoe";
		if(headCostumeType == CostumeType.BossAmber)
		{
			carHeadSprite = "carHeadAmber";
		}
		if(headCostumeType == CostumeType.BossDavid)
		{
			carHeadSprite = "carHeadSato";
		}
		if(headCostumeType == CostumeType.BossDmitry)
		{
			carHeadSprite = "carHeadDmitry";
		}
		if(headCostumeType == CostumeType.BossJoe)
		{
			carHeadSprite = "carHeadJoe";
		}
		if(headCostumeType == CostumeType.BossRosenberg)
		{
			carHeadSprite = "carHeadRosenberg";
		}
		
		
		// An id of 0 is treated as not found, and the head then keeps its current sprite.
		int tempPlayerHeadID = bossHead.GetSpriteIdByName(carHeadSprite);
		if(tempPlayerHeadID != 0)
		{
			bossHead.spriteId = tempPlayerHeadID;
		}
	}

    protected override void Update()
    {
		

        base.Update();
        
        explosionCoolDownTimer -= Time.deltaTime;
		
		// Unity's Vector3 == allows a small tolerance, so arrival is seen once the tween lands on
		// the endpoint. Only the endpoint in the direction of travel counts, because the car
		// starts on the other one.
		if(transform.position == carEndPosition && directionFlag == false)
		{
			if(CarWeaponController != null)
			{
				CarWeaponScript myCarController = CarWeaponController.GetComponent<CarWeaponScript>();
				myCarController.SafeRemoveOldCar();
				
				// The exhaust is unparented first so it is not destroyed together with the car.
				exhaust.transform.parent = null;
				
				DestroyObject(this.gameObject);
			}
			else
			{
				DestroyObject(this.gameObject);
			}
		}
		else if(transform.position == carStartPosition && directionFlag == true)
		{
			if(CarWeaponController != null)
			{
				CarWeaponScript myCarController = CarWeaponController.GetComponent<CarWeaponScript>();
				myCarController.SafeRemoveOldCar();
				
				exhaust.transform.parent = null;
				
				DestroyObject(this.gameObject);
			}
			else
			{
				DestroyObject(this.gameObject);
			}
		}
    }
	
	/// <summary>
	/// Must be set for arrival to notify the CarWeaponScript on this object.
	/// </summary>
	public void setCarWeaponController(GameObject iCarControllerGO)
	{
		CarWeaponController = iCarControllerGO;
	}

    /// <summary>
    /// The explosion is centred on the object hit and is given that object. Boss damage is sent
    /// only for colliders tagged BodyPart, and both wait on the same cooldown.
    /// </summary>
    protected override void OnCollisionEnter (Collision collision)
    {
        if (explosionCoolDownTimer <= 0f)
        {
            explosionCoolDownTimer = explosionCoolDownTime;

            DoExplosion(explosionRadius, explosionForce, explosionUpwardMult, collision.transform.position, collision.gameObject);
	
			if (collision.collider.gameObject.tag == "BodyPart")
	        {
	            SendBossDamage(collision);
	        }
        }
    }
}
