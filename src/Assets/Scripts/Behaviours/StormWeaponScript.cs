/*
 * A draggable cloud held at height fixedY that drifts sideways toward the boss head, speeding up
 * each frame up to maxSpeed. Starting a drag while the cloud is idle begins a storm of rainTime
 * seconds whose type depends on level: rain, snow, or lightning with rain. During a storm it
 * spawns drop or flake weapons every timeBetweenDrops seconds. In lightning storms it also strikes
 * every timeBetweenLightning seconds, damaging the boss when it is close below. The cloud expires
 * after destroyTimeByLevel seconds, but it hands itself to AutoDestroyObject only while no storm
 * is running.
 */
using UnityEngine;

public class StormWeaponScript : WeaponScript
{
	private StormType stormType;
	
	public float fixedY = 1.5f;
    /// <summary>
    /// Indexed by currentLevel in Start, so levels 0, 1 and 2 last 60, 120 and 180 seconds.
    /// </summary>
    public float[] destroyTimeByLevel = {60f, 120f, 180f};
    private float destroyTimer;
	
	public float maxSpeed = 2f;
	public float acceleration = 0.01f;
	public float deceleration = 0.03f;
	/// <summary>
	/// Units moved per frame, not scaled by Time.deltaTime, and clamped to 0..maxSpeed at the start
	/// of the chase code.
	/// </summary>
	private float currentSpeed;
	
	public float rainTime = 5f;
	private float rainTimer;
	public float timeBetweenDrops = 0.5f;
	private float betweenDropsTimer;
	public float dropSpread = 1.5f;
	
	public GameObject rainPS;
	private GameObject rainInstance;
	
	
	private bool isRaining;
	
	public GameObject rainDrops;
	
	public GameObject snowPS;
	private GameObject snowInstance;
	public GameObject snowFlakes;
    
    public GameObject lightningAngryCloudPS;
	private GameObject lightningCloudInstance;
	public GameObject lightningPrefab;
	public float timeBetweenLightning = 1.5f;
	private float betweenLightningTimer;
	public AudioClip lightningSound;
	
	public float chanceOfSnow = 0.3f;
	public float chanceOfLightning = 0.3f;
	
	public AudioClip rainSound;
	
	private GameObject darkCloud;
	
	protected override void Start()
    {
        base.Start();

		Vector3 tempPos = transform.position;
		tempPos.y = fixedY;
		tempPos.z -= 0.4f;
		transform.position = tempPos;
		// The rotation is reset so the cloud sits level whatever it spawned with.
		transform.rotation = Quaternion.identity;
		
		destroyTimer = destroyTimeByLevel[currentLevel];

		Transform newDarkCloud = transform.FindChild("DarkCloud");
		if(newDarkCloud != null)
		{
			darkCloud = newDarkCloud.gameObject;
		}
		if(darkCloud != null)
		{
			// The dark cloud starts fully transparent and fades in only for lightning storms.
			GameController.instance.ghTool.FadeTo(darkCloud, 0, 0);
		}
    }

    protected override void Update()
    {
        base.Update();
        
        destroyTimer -= Time.deltaTime;
        // Expiry waits while a storm runs. Once it fires, it repeats every frame, re-arming
        // AutoDestroyObject with a near-zero delay and making the cloud undraggable.
        if(destroyTimer <= 0  && isRaining == false)
        {
            GetComponent<AutoDestroyObject>().destroyTime = 0.01f;
            GetComponent<AutoDestroyObject>().enabled = true;
            GetComponent<GHDraggableObject>().isDraggable = false;
        }

		Vector3 tempPos = transform.position;
		// With no boss head, the cloud heads toward x = 0.
		float bossPosX = (bossHead != null) ? bossHead.transform.position.x : 0;
		float curPosX = tempPos.x;
		
		// The clamp is applied before this frame's change, so a single move can use up to maxSpeed
		// plus one acceleration step.
		if(currentSpeed > maxSpeed)
		{
			currentSpeed = maxSpeed;
		}
		if(currentSpeed < 0)
		{
			currentSpeed = 0;
		}
		
		if(curPosX == bossPosX)
		{
			//next to the head
			currentSpeed -= deceleration;
		}
		else if(Mathf.Abs(curPosX - bossPosX) < currentSpeed)
		{
			//if it's closer than the current speed
			//can only get this if it's first initialized near the boss, or slingshotted
			
			tempPos.x = bossPosX;
			// Snapping onto the boss x when the gap is smaller than one step stops the cloud
			// overshooting. For example, a gap of 0.05 at speed 0.3 snaps instead of moving.
			transform.position = tempPos;
			currentSpeed -= deceleration;
		}
		else if(bossPosX < curPosX)
		{
			//heading left, subtract
			
			currentSpeed += acceleration;
			// From rest with acceleration 0.01, the steps are 0.01, 0.02, 0.03 and so on, so the
			// cloud covers 0.55 units in 10 frames.
			curPosX -= currentSpeed;
			tempPos.x = curPosX;
			transform.position = tempPos;
		}
		else if(bossPosX > curPosX)
		{
			currentSpeed += acceleration;
			curPosX += currentSpeed;
			tempPos.x = curPosX;
			transform.position = tempPos;
		}
		
		
		if(isRaining == false)
		{
			if(GetComponent<GHDraggableObject>().isBeingDragged)
			{
				print("make it rain");
				
				//determine type of the storm
				stormType = StormType.rain;
				// Snow needs level 1 or higher and lightning level 2 or higher. The lightning roll
				// comes second and replaces snow when both succeed. At level 2 with both chances
				// at 0.3, the odds are 0.3 lightning, 0.21 snow and 0.49 rain.
				if(currentLevel > 0 && Random.value < chanceOfSnow)
				{
					stormType = StormType.snow;
				}
				if(currentLevel > 1 && Random.value < chanceOfLightning)
				{
					stormType = StormType.lightning;
					// Priming this timer puts the first strike one interval after the storm
					// starts.
					betweenLightningTimer = timeBetweenLightning;
				}
				
				isRaining = true;
				rainTimer = rainTime;
				
				
				if(stormType == StormType.rain || stormType == StormType.lightning)
				{
					// Each particle instance is created once, parented to the cloud, and reused in
					// later storms by toggling emit.
					if(rainInstance == null && rainPS != null)
					{
						rainInstance = Instantiate(rainPS,transform.position + Vector3.forward*0.3f, Quaternion.identity) as GameObject;
						rainInstance.transform.parent = transform;
					}
					if(rainInstance != null)
					{
						rainInstance.GetComponent<ParticleEmitter>().emit = true;
						
					}
                    //play the sound
				    if(rainSound != null)
					{
						// Rain is played louder when it comes with lightning.
						GHUtility.PlaySound(rainSound, stormType == StormType.lightning? 1f: 0.75f);
					}
					if(stormType == StormType.lightning)
					{
						if(lightningCloudInstance == null && lightningAngryCloudPS != null)
						{
							lightningCloudInstance = Instantiate(lightningAngryCloudPS,transform.position + Vector3.forward*0.3f + Vector3.down*0.1f, Quaternion.identity) as GameObject;
							lightningCloudInstance.transform.parent = transform;
						}
						if(lightningCloudInstance != null)
						{
							lightningCloudInstance.GetComponent<ParticleEmitter>().emit = true;
						}
						if(darkCloud != null)
						{
							GameController.instance.ghTool.FadeTo(darkCloud, 1,0.75f);
						}
					}
				}
				else if(stormType == StormType.snow)
				{
					if(snowInstance == null && snowPS != null)
					{
						snowInstance = Instantiate(snowPS,transform.position + Vector3.forward*0.3f, Quaternion.identity) as GameObject;
						snowInstance.transform.parent = transform;
					}
					if(snowInstance != null)
					{
						snowInstance.GetComponent<ParticleEmitter>().emit = true;
					}
				}
			}
		}
		else
		{
			rainTimer -= Time.deltaTime;
			// When the storm ends, every effect stops emitting and the dark cloud fades out over
			// 2.3 seconds. The cloud keeps drifting, and a new drag can start another storm.
			if(rainTimer < 0)
			{
				isRaining = false;
				if(rainInstance != null)
				{
					rainInstance.GetComponent<ParticleEmitter>().emit = false;
				}
				if(snowInstance != null)
				{
					snowInstance.GetComponent<ParticleEmitter>().emit = false;
				}
				if(lightningCloudInstance != null)
				{
					lightningCloudInstance.GetComponent<ParticleEmitter>().emit = false;
				}
				if(darkCloud != null)
				{
					GameController.instance.ghTool.FadeTo(darkCloud, 0, 2.3f);
				}
			}
			else
			{
				// betweenDropsTimer starts at 0, so the first drop spawns on the storm's first
				// timed frame.
				betweenDropsTimer -= Time.deltaTime;
				
				if(stormType == StormType.rain || stormType == StormType.lightning)
				{
					if(rainDrops != null && betweenDropsTimer <= 0)
					{
						Vector3 tempWaterDropPos = transform.position;
						// Random.value - 0.5 lies in [-0.5, 0.5], so with dropSpread 1.5 the drops
						// fall up to 0.75 to either side of the cloud.
						tempWaterDropPos.x += (Random.value - 0.5f)*dropSpread;
						GameObject waterDrop = Instantiate(rainDrops,tempWaterDropPos,Quaternion.identity) as GameObject;
						// Each spawned drop or flake takes the cloud's level, so the prefab needs
						// a WeaponScript.
						waterDrop.GetComponent<WeaponScript>().currentLevel = currentLevel;
						
						betweenDropsTimer = timeBetweenDrops;
					}
				}
				else if(stormType == StormType.snow)
				{
					if(snowFlakes != null && betweenDropsTimer <= 0)
					{
						Vector3 tempWaterDropPos = transform.position;
						tempWaterDropPos.x += (Random.value - 0.5f)*dropSpread;
						GameObject waterDrop = Instantiate(snowFlakes,tempWaterDropPos,Quaternion.identity) as GameObject;
						waterDrop.GetComponent<WeaponScript>().currentLevel = currentLevel;
						
						betweenDropsTimer = timeBetweenDrops;
					}
				}
				
				
				// This timer counts down in every storm, but strikes happen only in lightning
				// storms.
				betweenLightningTimer -= Time.deltaTime;
				if(stormType == StormType.lightning && lightningPrefab != null && betweenLightningTimer <= 0)
				{
					betweenLightningTimer = timeBetweenLightning;
					
					Vector3 tempLightningStrikePos = transform.position;
					// The strike spawns 4 units below the cloud and 0.4 deeper in z.
					tempLightningStrikePos += Vector3.down*4;
					tempLightningStrikePos.z += 0.4f;
					GameObject lighteningStrike = Instantiate(lightningPrefab, tempLightningStrikePos,Quaternion.identity) as GameObject;
                    if (lightningSound != null)
                    {
                        GHUtility.PlaySound(lightningSound, transform.position);
					}
					
					// Damage and the explosion at the strike point need the boss head within 0.5
					// units horizontally of the cloud and not above it.
					if(bossHead != null &&  Mathf.Abs(bossPosX - curPosX) < 0.5f)
					{
						if(bossHead.transform.position.y <= transform.position.y)
						{
							SendBossDamage(bossHead);
							DoExplosion(explosionRadius, explosionForce, explosionUpwardMult, tempLightningStrikePos);
						}
					}
				}
			}
		}
    }
}
