/*
 * Sprays a burst of randomly chosen prefabs around the launcher, one every trigger seconds, until
 * thisManyTimes of them have spawned. Start derives the count and the interval from the linked
 * beam gun's ammo and cooldown for the current level. Update does the spawning and copies the
 * gun's level onto each spawned weapon. Reloading resets the counters, so the next magazine fires
 * a fresh burst.
 */
using UnityEngine;

public class GatlingGunLauncherScript : LauncherScript {		
	public GunWeaponScript beamGunWeaponScript;
	private float thisManyTimes = 150;
	private float overThisTime = 5;
	// instantiating
	public GameObject[] createThis;
	public float xWidth; 
	public float yWidth;
	public float zWidth;
	public float xRotMax;
	public float yRotMax = 180;
	public float zRotMax;
	public bool allUseSameRotation;
	public bool detachToWorld;
	
	private float x_cur;
	private float y_cur;
	private float z_cur;
	private float xRotCur;
	private float yRotCur;
	private float zRotCur;
	private float timeCounter;
	private int effectCounter;
	private float trigger;
	private int randomNum;
	private bool allRotationDecided;
	
	protected void Awake () {		
	} // end Awake
	
	// Use this for initialization
	protected override void Start () {	
		base.Start();		
		if (beamGunWeaponScript != null) {
			thisManyTimes = AMMO[CurrentLevel];
			overThisTime = AMMO[CurrentLevel]*beamGunWeaponScript.COOL_DOWN_AUTO_FIRE[CurrentLevel];
		}
		// With a beam gun, trigger = AMMO*cooldown/AMMO, which is simply the cooldown (e.g. 0.1 s
		// per spawn); without one it stays 5/150 ≈ 0.033 s per spawn.
		trigger = overThisTime / thisManyTimes;
	} // end Start
	
	// Update is called once per frame
	protected override void Update () {	
		base.Update();
		timeCounter += Time.deltaTime;
		if (timeCounter >= trigger && effectCounter < thisManyTimes) {			
			
			// Each axis offset and each rotation angle is drawn on its own in [-max, max], so a
			// width of 0 keeps that axis on the launcher.
			x_cur = Random.Range(-xWidth, xWidth);
			y_cur = Random.Range(-yWidth, yWidth);
			z_cur = Random.Range(-zWidth, zWidth);
			xRotCur = Random.Range(-xRotMax, xRotMax);
			yRotCur = Random.Range(-yRotMax, yRotMax);
			zRotCur = Random.Range(-zRotMax, zRotMax);
			timeCounter =0;
			effectCounter++;
			randomNum = Random.Range(0, createThis.Length);
			GameObject vFFP;
			// A spawn takes the launcher's rotation only when all three rotation limits are zero;
			// yRotMax defaults to 180, so by default spawns get random rotations.
			if (xRotMax == 0 && yRotMax == 0 && zRotMax == 0) {
				vFFP = Instantiate(createThis[randomNum], new Vector3(transform.position.x + x_cur, transform.position.y + y_cur, transform.position.z + z_cur), transform.rotation) as GameObject;
			} else {
				if (!allUseSameRotation) {
					vFFP = Instantiate(createThis[randomNum], new Vector3(transform.position.x + x_cur, transform.position.y + y_cur, transform.position.z + z_cur), Quaternion.Euler(xRotCur, yRotCur, zRotCur)) as GameObject;
				} else {
					if (!allRotationDecided) {
						vFFP = Instantiate(createThis[randomNum], new Vector3(transform.position.x + x_cur, transform.position.y + y_cur, transform.position.z + z_cur), Quaternion.Euler(xRotCur, yRotCur, zRotCur)) as GameObject;
						allRotationDecided = true;
					} else {
						vFFP = Instantiate(createThis[randomNum], new Vector3(transform.position.x + x_cur, transform.position.y + y_cur, transform.position.z + z_cur), Quaternion.Euler(xRotCur, yRotCur, zRotCur)) as GameObject;
					}
				}
			}
			
			// some specific item may need special characteristics
			WeaponScript wScript = vFFP.GetComponent<WeaponScript>();
			if (wScript != null) {				
				if (beamGunWeaponScript !=null) {
					wScript.currentLevel = beamGunWeaponScript.currentLevel;
				}
			}
			
			if (detachToWorld) { 
				vFFP.transform.parent = null;
			}
		} // end if <= trigger
	} // end Update
	
	public override bool DecrementAmmoAndReload () {
		if (ammoRemain <= 0) {
			// These are cleared before the base reload, so an empty magazine restarts the burst
			// from zero spawns.
			timeCounter =0;
			effectCounter =0;
		}
		return base.DecrementAmmoAndReload();
	} // end function DecrementAmmoAndReload
} // end class GatlingGunLauncherScript
