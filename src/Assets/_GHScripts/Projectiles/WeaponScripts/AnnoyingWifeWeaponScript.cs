/*
 * Drives a body that, once landed, spits gibberish projectiles from its mouth in bursts, pauses,
 * then restarts a limited number of times. Awake picks the burst size from currentLevel and starts
 * ReadyPhysics, which after 0.8 s makes the body colliders solid, sets hasLanded and turns on the
 * mouth animation, sound waves, audio and eye fire. Update fires a shot every 0.15 s until the
 * burst is full, then goes quiet and sets canLeave; 1.5 s later it starts a new burst.
 * DestroyWeapon only starts SelfDestruct, which waits for canLeave before flinging the hands and
 * destroying the object.
 */
using UnityEngine;
using System.Collections;

public class AnnoyingWifeWeaponScript : SlashWeaponScript {
	private double timestamp;
	private double Firetimestamp;
	private double Reloadtimestamp;
	private double updateTime = 0.02;
	/// <summary>
	/// Seconds between two shots of a burst; updateReloadTime is the pause before a finished burst
	/// restarts.
	/// </summary>
	private double updateFireTime = 0.15;
	private double updateReloadTime = 1.5; //original is 1.5
	/// <summary>
	/// Shots per burst; Awake replaces it for levels 0, 1 and 2, and any other level keeps 11.
	/// </summary>
	private int maxGibberishCount = 11;

	public GameObject mouthRef;
	public GameObject rightHandRef;
	public GameObject leftHandRef;
	public GameObject leftFootRef;
	public GameObject rightFootRef;
	public GameObject head;
	public GameObject Ammo;
	public GameObject soundWaveEmmiter;
	public GameObject eyeFire1;
	public GameObject eyeFire2;

	public int maxGibberishLvl1 = 11;
	public int maxGibberishLvl2 = 17;
	public int maxGibberishLvl3 = 25;

	/// <summary>
	/// gibberishCount counts shots in the current burst; resetCounts counts how many times a burst
	/// has been restarted.
	/// </summary>
	private int gibberishCount;
	public int CountBeforeReset = 5;
	private int resetCounts;

	/// <summary>
	/// True only from the end of a burst until the next restart, so SelfDestruct can start leaving
	/// only while the body is silent.
	/// </summary>
	private bool canLeave;
	private bool isLeaving;

	/// <summary>
	/// Set by ReadyPhysics; until then Update fires nothing.
	/// </summary>
	private bool hasLanded;

	protected override void Awake() {
		base.Awake();
		
		Firetimestamp = Time.time;

		if(currentLevel == 0)
		{
			maxGibberishCount = maxGibberishLvl1;
		}else if (currentLevel == 1){
			maxGibberishCount = maxGibberishLvl2;
		}else if (currentLevel == 2){
			maxGibberishCount = maxGibberishLvl3;
		}
		
		   // The mouth stays still until ReadyPhysics turns its animation back on.
		   mouthRef.GetComponent<GHSpriteAnimationScript> ().enabled = false; 
		   StartCoroutine(ReadyPhysics()); 
	}

	// Use this for initialization
	protected override void Start () {
		base.Start();
	}
	
	// Update is called once per frame
	protected override void Update () {
		base.Update();
		
		//An event triggered every interval time
		if(Time.fixedTime - timestamp > updateTime){
			//Reset the timestamp
			timestamp = Time.time;
		}	

		// Restarts stop at CountBeforeReset, but firing allows one more: with 5, firing runs at
		// resetCounts 0 to 5, giving the first burst plus 5 restarted ones.
		if(Time.fixedTime - Firetimestamp > updateFireTime && gibberishCount < maxGibberishCount && resetCounts < CountBeforeReset + 1 && !isLeaving && hasLanded){
			GetComponent<AudioRepeat>().volume = 1;
			
			Firetimestamp = Time.time;

			Vector3 firePos = mouthRef.transform.position;

			firePos.z -= 0.12f;

			GameObject tempAmmo;

			tempAmmo = Instantiate(Ammo, firePos, Quaternion.identity) as GameObject;

			tempAmmo.GetComponent<GibberishWeaponScript>().currentLevel = this.currentLevel;

			// Range(0,100) gives 0 to 99, so about 10 of every 100 shots get random text and the
			// still "semiTransparentSquare" sprite instead of the animation.
			if(Random.Range(0,100) < 10)
			{
				tempAmmo.GetComponent<GibberishWeaponScript>().setRandomText();
					tempAmmo.GetComponent<GHSpriteAnimationScript>().isAnimating = false;
					int spriteIdFlyTrap = tempAmmo.GetComponent<tk2dSprite>().GetSpriteIdByName("semiTransparentSquare");
					tempAmmo.GetComponent<tk2dSprite>().spriteId = spriteIdFlyTrap; 
			}
			
			// Each shot pushes the mouth's parent down and both hands up.
			mouthRef.transform.parent.GetComponent<Rigidbody>().AddForce(0, -800, 0);
			rightHandRef.GetComponent<Rigidbody>().AddForce(0, 360, 0);
			leftHandRef.GetComponent<Rigidbody>().AddForce(0, 360, 0);
			
			gibberishCount += 1;	
			
			// At the burst's end, the audio, sound waves and mouth animation stop, and the reload
			// timer starts.
			if(gibberishCount >= maxGibberishCount)
			{
				GetComponent<AudioRepeat>().volume = 0;
				GetComponent<AudioRepeat>().isEnabled = false;

				soundWaveEmmiter.GetComponent<ParticleEmitter>().emit = false;
				
				mouthRef.GetComponent<GHSpriteAnimationScript>().enabled = false;

				mouthRef.GetComponent<GHSpriteAnimationScript> ().SetFrame(1); 
				
				Reloadtimestamp = Time.time;

				this.canLeave = true;
			}
		}

		// Needs gibberishCount already at its maximum, so it runs only after a finished burst; at
		// resetCounts 5 with CountBeforeReset 5 it no longer restarts.
		if(Time.fixedTime - Reloadtimestamp > updateReloadTime && gibberishCount >= maxGibberishCount && resetCounts < CountBeforeReset && !isLeaving) {
			Reloadtimestamp = Time.time;

			gibberishCount = 0;

			GetComponent<AudioRepeat>().volume = 1;
			GetComponent<AudioRepeat>().isEnabled = true;;
					
			mouthRef.GetComponent<GHSpriteAnimationScript> ().SetFrame(1);
			mouthRef.GetComponent<GHSpriteAnimationScript> ().enabled = true;

			soundWaveEmmiter.GetComponent<ParticleEmitter>().emit = true;

			resetCounts ++;

			StartCoroutine(AngryPS());

			this.canLeave = false;
		}
	
	}

	/// <summary>
	/// autoDestoried is not used; destruction is always put off until canLeave is true.
	/// </summary>
	public override void DestroyWeapon( bool autoDestoried ) {
		StartCoroutine(SelfDestruct());
	}

	/// <summary>
	/// Acts only once restarts are used up; clearing resetCounts lets Update restart bursts again.
	/// </summary>
	public void ResetAnnoyingWife()
	{
		print ("reset action called");

		if(resetCounts >= CountBeforeReset)
		{
			StartCoroutine(AngryPS());

			resetCounts = 0;
		}
	}

	/// <summary>
	/// Checks once a second; while bursts keep restarting it keeps waiting.
	/// </summary>
	private IEnumerator SelfDestruct() {
		while(!canLeave){
			yield return new WaitForSeconds(1f);
			print ("trying to leave");
		}

		isLeaving = true;
		
		// Half the time the hands are flung right (+x), otherwise left.
		if(Random.Range(0,100) < 50)
		{
			rightHandRef.GetComponent<Rigidbody>().AddForce(1000, 9360, 0);
			leftHandRef.GetComponent<Rigidbody>().AddForce(1000, 9360, 0);
		} else {
			
			rightHandRef.GetComponent<Rigidbody>().AddForce(-1000, 9360, 0);
			leftHandRef.GetComponent<Rigidbody>().AddForce(-1000, 9360, 0);
		}
		
		// As triggers, the body parts stop colliding during the 1.5 s before destruction.
		head.GetComponent<Collider>().isTrigger = true;
		rightHandRef.GetComponent<Collider>().isTrigger = true;
		leftHandRef.GetComponent<Collider>().isTrigger = true;
		leftFootRef.GetComponent<Collider>().isTrigger = true;
		rightFootRef.GetComponent<Collider>().isTrigger = true;
		
		yield return new WaitForSeconds(1.5f);
		
		Destroy(gameObject);
	}

	private IEnumerator ReadyPhysics(){

		yield return new WaitForSeconds(0.8f);
		
		head.GetComponent<Collider>().isTrigger = false;
		rightHandRef.GetComponent<Collider>().isTrigger = false;
		leftHandRef.GetComponent<Collider>().isTrigger = false;
		leftFootRef.GetComponent<Collider>().isTrigger = false;
		rightFootRef.GetComponent<Collider>().isTrigger = false;

		this.hasLanded = true;
					
		mouthRef.GetComponent<GHSpriteAnimationScript> ().SetFrame(1);
		mouthRef.GetComponent<GHSpriteAnimationScript> ().enabled = true;
		
		soundWaveEmmiter.GetComponent<ParticleEmitter>().emit = true;
		
		GetComponent<AudioRepeat>().volume = 1;
		GetComponent<AudioRepeat>().isEnabled = true;

		StartCoroutine(AngryPS());
	}

	/// <summary>
	/// Eye fire is shown for one second.
	/// </summary>
	private IEnumerator AngryPS(){
		eyeFire1.GetComponent<ParticleEmitter>().emit = true;
		eyeFire2.GetComponent<ParticleEmitter>().emit = true;
		
		yield return new WaitForSeconds(1f);
		
		eyeFire1.GetComponent<ParticleEmitter>().emit = false;
		eyeFire2.GetComponent<ParticleEmitter>().emit = false;
	}
}
