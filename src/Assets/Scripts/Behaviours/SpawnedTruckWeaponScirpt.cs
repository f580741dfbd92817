/*
 * A spawned car variant that drives to carCenterPosition first, may pause there, then continues to
 * the far end. InitializeCar decides once, with chance chanceOfTruckStop, whether this truck
 * stops. It also picks a random direction, places an exhaust beside wheel2 and chooses a boss head
 * as the car does. Update counts down the pause and latches when the bin's trigger flag fires. At
 * the centre, Update either holds the truck with its wheels stopped or sends it toward the end
 * that matches directionFlag. On reaching that end, the truck removes itself through the car
 * controller.
 */
using UnityEngine;
using System.Collections;

public class SpawnedTruckWeaponScirpt : SpawnedCarWeaponScript
{

	/// <summary>
	/// Starts at 0 and is set to timeForTruckToPause when a pause begins. It is counted down only
	/// while positive, so after a pause it normally ends slightly below zero.
	/// </summary>
	private float truckPauseTimer;
	public GameObject truckBin;
	protected bool binTrigger;
	/// <summary>
	/// Latched true on the first frame the bin's GHTriggerFlagScript reports a trigger; nothing
	/// here resets it.
	/// </summary>
	private bool binBeenBounced;
	public GameObject wheel3;
	public AudioClip idleSound;
	
	public bool doesTruckStop;
	
	/// <summary>
	/// The first tween target in both directions; Update issues the second leg from here.
	/// </summary>
	public Vector3 carCenterPosition = Vector3.one;
	public float timeForTruckToPause = 1f;
	public float chanceOfTruckStop = 0.2f;
	
	public override void InitializeCar()
	{
		carStartPosition.z = -0.54f;
		carEndPosition.z = -0.54f;
		
		// With the default 0.2, a roll of 0.15 makes this truck stop and a roll of 0.6 does not.
		if(chanceOfTruckStop >= Random.value)
		{
			doesTruckStop = true;
		}
		
		if(Random.Range(0,2) < 1)
		{
			//from right to left
			Vector3 currentScale = transform.localScale;
			currentScale.x *= -1;
			transform.localScale = currentScale;
			
			transform.position = carEndPosition;
			// Both directions tween only to the centre here; Update later moves the truck on to
			// the far end.
			GHUtility.MoveTo(gameObject, carCenterPosition, carDriveTime);
			
			directionFlag = true;
			
			wheel1.GetComponent<AutoRotate>().rotateSpeedZ *= -1;
			wheel2.GetComponent<AutoRotate>().rotateSpeedZ *= -1;
			wheel3.GetComponent<AutoRotate>().rotateSpeedZ *= -1;
		}
		else
		{
			transform.position = carStartPosition;
			GHUtility.MoveTo(gameObject, carCenterPosition, carDriveTime);
			
			directionFlag = false;
		}
		
		// The exhaust is placed from wheel2, offset 0.5 in x toward the rear for the chosen
		// direction and 1.3 in z.
		Vector3 tempPos = wheel2.transform.position;
		tempPos.y = -2.5f;
		if(directionFlag)
		{
			tempPos.x += 0.5f;
		}
		else
		{
			tempPos.x -= 0.5f;
		}
		tempPos.z += 1.3f;
		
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
		
		if(truckPauseTimer > 0)
		{
			truckPauseTimer -= Time.deltaTime;
		}
		
		if(!binBeenBounced)
		{
			if(truckBin.GetComponent<GHTriggerFlagScript>().HasBeenTriggered)
			{
				binBeenBounced = true;
			}
		}
		
		// Unlike the car, a truck with no controller set is not destroyed on arrival and stays at
		// the end.
		if(transform.position == carEndPosition && directionFlag == false)
		{
			if(CarWeaponController != null)
			{
				CarWeaponScript myCarController = CarWeaponController.GetComponent<CarWeaponScript>();
				myCarController.SafeRemoveOldCar();
				
				exhaust.transform.parent = null;
				
				DestroyObject(this.gameObject);
			}
		}
		else if (transform.position == carStartPosition && directionFlag == true)
		{
			if(CarWeaponController != null)
			{
				CarWeaponScript myCarController = CarWeaponController.GetComponent<CarWeaponScript>();
				myCarController.SafeRemoveOldCar();
				
				exhaust.transform.parent = null;
				
				DestroyObject(this.gameObject);
			}
		}
		else if (transform.position == carCenterPosition)
		{
			GHTriggerFlagScript binTriggerFlag = truckBin.GetComponent<GHTriggerFlagScript>();
			
			// A pause starts only when the timer equals its initial 0 and this truck was chosen to
			// stop. After a pause has run, the timer is normally below zero, so the pause does not
			// repeat.
			if(truckPauseTimer == 0f && doesTruckStop)
			{
				truckPauseTimer = timeForTruckToPause;
				
				if(idleSound != null)
				{
					GHUtility.PlaySound(idleSound);
				}
				
			   // temporarily stops the wheels from spinning
				wheel1.GetComponent<AutoRotate>().RotateFlag = false;
				wheel2.GetComponent<AutoRotate>().RotateFlag = false;
				wheel3.GetComponent<AutoRotate>().RotateFlag = false;
			}
			
			// Runs every frame the truck sits at the centre with no pause pending. With a 1 second
			// pause, the truck waits about a second and then restarts the MoveTo toward its end,
			// the creation sounds and the wheels. A truck that does not stop goes straight through
			// on arrival.
			if(truckPauseTimer <= 0f)
			{
				if(directionFlag)
				{
					GHUtility.MoveTo(gameObject, carStartPosition, carDriveTime);
				}
				else
				{
					GHUtility.MoveTo(gameObject, carEndPosition, carDriveTime);
				}
				
				//play the sound
				foreach(AudioClip clip in creationSounds)
				{
					GHUtility.PlaySound(clip);
				}
				
				wheel1.GetComponent<AutoRotate>().RotateFlag = true;
				wheel2.GetComponent<AutoRotate>().RotateFlag = true;
				wheel3.GetComponent<AutoRotate>().RotateFlag = true;
			}
		}
    }
	
	/// <summary>
	/// Starts the bin bounce coroutine and logs that it did.
	/// </summary>
	private void bounceBin()
	{
		StartCoroutine(BounceBinHelper());
		print("Bin Bouncing!");
	}
	
	/// <summary>
	/// Tweens the bin up 0.1 and back twice, holding 0.3 seconds before the final drop. The targets
	/// are handed to GHUtility.MoveTo as given.
	/// </summary>
	IEnumerator BounceBinHelper()
	{
		GHUtility.MoveTo(truckBin, new Vector3(0, 0.1f, 0), 0.1f);
		yield return new WaitForSeconds(0.1f);
		GHUtility.MoveTo(truckBin, new Vector3(0,0,0), 0.1f);
		yield return new WaitForSeconds(0.1f);
		GHUtility.MoveTo(truckBin, new Vector3(0,0.1f,0), 0.1f);
		yield return new WaitForSeconds(0.3f);
		GHUtility.MoveTo(truckBin, new Vector3(0,0f,0), 0.1f);
	}
}
