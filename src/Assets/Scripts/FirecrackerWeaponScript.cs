/*
 * A string of firecrackers that waits, then lights. When lit, it starts a fire particle effect and
 * a sound, passes its level to each child grenade, and steadily shortens the string while moving
 * the flame along it. Awake staggers each child's explosion time so the firecrackers go off in
 * sequence.
 */
using UnityEngine;

public class FirecrackerWeaponScript : MeleeWeaponScript {
	public GrenadeWeaponScript[]	firecrackers;
	public GameObject				firecrackerString;
	public GameObject				firecrackerFirePS;
	public float WAIT_TO_START_COMPRESS = 1;
	public float UPDATE_TIME 			= 0.04f;
	
	private Transform firecrackerStringTransform;
	private Transform firecrackerFirePSTransform;
	private float waitStartTimer;
	private float updateTimer;
	private float stringCompressPerUpdate = 0.8f;
	private float firePSMoveUpPerUpdate = 1.8f;
	public ParticleEmitter 	firePS;
	private bool playedStartSound;
	
	protected override void Awake () {
		base.Awake();
		//SET FIRECRACKER TIMER
		float startTimer = WAIT_TO_START_COMPRESS+1f;
		for(int c = 0; c<firecrackers.Length;c++) {
			firecrackers[c].explosionTime = startTimer;
			startTimer += 0.25f;
		}
		firecrackerStringTransform = firecrackerString.transform;
		firecrackerFirePSTransform = firecrackerFirePS.transform;
		updateTimer = UPDATE_TIME;
		waitStartTimer = WAIT_TO_START_COMPRESS;
	}
	
	protected override void Start () {
		base.Start();
	}
	
	protected override void Update () {
		base.Update();
		if(waitStartTimer>0) {
			waitStartTimer-=Time.deltaTime;
		} else {
			if(updateTimer>0) {
				// Guarded by playedStartSound, so the effect, sound and level setup happen only
				// once.
				if(!playedStartSound) {
					firePS.emit = true;
					playedStartSound = true;
					GHUtility.PlaySound(Sound.soundMissleFlying1);
					//SET LEVEL
					for(int c = 0; c<firecrackers.Length;c++) {
						WeaponScript firecrackerWeaponScript = firecrackers[c].GetComponent<WeaponScript>();
						firecrackerWeaponScript.SetLevel(currentLevel);
					}
				}
				updateTimer-=Time.deltaTime;
			} else {
				// Every UPDATE_TIME seconds, the string shrinks and the flame rises by one frame's
				// worth of movement. Each stops once its scale or local y reaches 0.
				if(firecrackerStringTransform.localScale.y>0) {
					firecrackerStringTransform.localScale -= new Vector3(0,stringCompressPerUpdate*Time.deltaTime,0);
				}
				if(firecrackerFirePSTransform.localPosition.y<0) {
					firecrackerFirePSTransform.localPosition += new Vector3(0, firePSMoveUpPerUpdate*Time.deltaTime,0);
				}
				updateTimer = UPDATE_TIME;
			}
		}
	}
	
	protected override void OnCollisionEnter(Collision collision) {
		base.OnCollisionEnter(collision);
	}
}
