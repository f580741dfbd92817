using UnityEngine;
using System;
using System.Collections;

// This is very unique as it adds one tiny ball AUTOMATICALLY while launched
public class BeamGunLauncherScript : LauncherScript {

	/// <summary>
	/// The in game GUN script. To get variants from here.
	/// </summary>
	public GunWeaponScript beamGunWeaponScript;
	
	/// <summary>
	/// The PS used by beam charging. N/A
	/// </summary>
	public GameObject chargingPS;
	
	/// <summary>
	/// The add on circle.
	/// </summary>
	private GameObject addOnCircle;

	/// <summary>
	/// The add on line.
	/// </summary>
	private GameObject addOnLine;

	/// <summary>
	/// The charging audio.
	/// </summary>
	private AudioRepeat chargingAudio;
	
	/// <summary>
	/// The multiple times of slashes for each damage ammo.
	/// </summary>
	public float[] ammoMultiple;
	
	/// <summary>
	/// The ammo for damages at 3 levels.
	/// </summary>
	private float thisManyTimes = 150f;
	
	/// <summary>
	/// The over this time.
	/// </summary>
	private float overThisTime = 5f;
	
	/// <summary>
	/// The triggering of new ones.
	/// </summary>
	private float trigger;
	
	/// <summary>
	/// The ammo PS.
	/// </summary>
	public GameObject[] ammoPS;
	
	/// <summary>
	/// The x width of beamed area.
	/// </summary>
	public float xWidth;
	
	/// <summary>
	/// The yWidth of beamed area.
	/// </summary>
	public float yWidth;
	
	/// <summary>
	/// The zWidth of beamed area.
	/// </summary>
	public float zWidth;
	
	/// <summary>
	/// The x width offset.
	/// </summary>
	public float xWidthOffset;
	
	/// <summary>
	/// The y width offset.
	/// </summary>
	public float yWidthOffset;
	
	/// <summary>
	/// The z width offset.
	/// </summary>
	public float zWidthOffset;
	
	/// <summary>
	/// The x rotate max.
	/// </summary>
	public float xRotMax;
	
	/// <summary>
	/// The y rot max.
	/// </summary>
	public float yRotMax;
	
	/// <summary>
	/// The z rot max.
	/// </summary>
	public float zRotMax;
	
	/// <summary>
	/// The x current.
	/// </summary>
	private float x_cur;
	
	/// <summary>
	/// The current y.
	/// </summary>
	private float y_cur;
	
	/// <summary>
	/// The current z.
	/// </summary>
	private float z_cur;
	
	/// <summary>
	/// The current x rotation.
	/// </summary>
	private float xRotCur;
	
	/// <summary>
	/// The current y rotation.
	/// </summary>
	private float yRotCur;
	
	/// <summary>
	/// The current z rotation.
	/// </summary>
	private float zRotCur;
	
	/// <summary>
	/// Whether all rotation angles are same for each instantiated object.
	/// </summary>
	public bool allUseSameRotation;

	/// <summary>
	/// The time counter that each ammo has used to " come into being".
	/// </summary>
	private float timeCounter;
	
	/// <summary>
	/// The effect counter for the total amount that it's charged.
	/// </summary>
	private int effectCounter;
	
	/// <summary>
	/// Whether all rotation angles have been decided.
	/// </summary>
	private bool allRotationDecided;
	
	/// <summary>
	/// Whether should the particles stay at the same level in world hierarchy as this infi shield beam. 
	/// If this value is false, the particles will be the children of this beam.
	/// </summary>
	public bool detachToWorld;
	
	/// <summary>
	/// Raise the start event.
	/// </summary>
	protected override void Start () {
		base.Start();
		if ( beamGunWeaponScript != null ) {
			thisManyTimes = AMMO[CurrentLevel] * ammoMultiple[CurrentLevel];
			overThisTime = AMMO[CurrentLevel] * beamGunWeaponScript.COOL_DOWN_AUTO_FIRE[CurrentLevel];
			timeCounter = -beamGunWeaponScript.AUTO_FIRE_WAIT;
		}
		trigger = overThisTime / thisManyTimes;
		Transform _trans = null;
		_trans = gameObject.transform.FindChild("AddOnCircle");
		if (_trans != null) {
			addOnCircle = _trans.gameObject;
		}
		_trans = gameObject.transform.FindChild("AddOnLine");
		if (_trans != null) {
			addOnLine = _trans.gameObject;
		}
		ResetAddOnSprites();
		
		chargingAudio = gameObject.GetComponent<AudioRepeat>();
		
		StartCoroutine(ShowChargingAnimation());
	}
	
	/// <summary>
	/// Update every frame.
	/// </summary>
	protected override void Update () {
		//this make sure the ammo update in terms of levels
		base.Update();
		timeCounter += Time.deltaTime;
		
		if (timeCounter > trigger && effectCounter <= thisManyTimes) {
			
			if (chargingAudio != null && chargingAudio.isEnabled) {
				chargingAudio.isEnabled = false;
			}
			
			x_cur = transform.position.x + UnityEngine.Random.value * xWidth - xWidth * 0.5f;
			y_cur = transform.position.y + UnityEngine.Random.value * yWidth - yWidth * 0.5f;
			z_cur = transform.position.z + UnityEngine.Random.value * zWidth - zWidth * 0.5f;
			if (!allUseSameRotation || !allRotationDecided) {
				xRotCur = transform.rotation.x + UnityEngine.Random.value * xRotMax * 2 - xRotMax;
				yRotCur = transform.rotation.y + UnityEngine.Random.value * yRotMax * 2 - yRotMax;
				zRotCur = transform.rotation.z + UnityEngine.Random.value * zRotMax * 2 - zRotMax;
				allRotationDecided = true;
			}
			GameObject _go = Instantiate(ammoPS[CurrentLevel], new Vector3(x_cur, y_cur, z_cur), transform.rotation) as GameObject;
			_go.transform.Rotate(xRotCur, yRotCur, zRotCur);
			if (!detachToWorld) {
				_go.transform.parent = transform;
				_go.transform.localPosition += new Vector3(xWidthOffset, yWidthOffset, zWidthOffset);
			}
			timeCounter -= trigger;
			effectCounter ++;
		}
	}
	
	/// <summary>
	/// Decrements the ammo and reload.
	/// </summary>
	public override bool DecrementAmmoAndReload() {
		bool _result = base.DecrementAmmoAndReload();
		if (_result) {
			timeCounter = -AMMO_RELOAD_TIME[CurrentLevel];
			effectCounter = 0;
			ResetAddOnSprites();
			StartCoroutine(ShowChargingAnimation());
			
			if (chargingAudio != null && !chargingAudio.isEnabled) {
				chargingAudio.isEnabled = true;
			}
		}
		return _result;
	}
	
	/// <summary>
	/// Resets the add on sprites. To make it fading out
	/// </summary>
	private void ResetAddOnSprites() {
		if (addOnCircle != null) {
			tk2dSprite _tk2dSprite = addOnCircle.GetComponent<tk2dSprite>();
			_tk2dSprite.color = new Color(_tk2dSprite.color.r, _tk2dSprite.color.g, _tk2dSprite.color.b, 0);
		}
		if (addOnLine != null) {
			tk2dSprite _tk2dSprite = addOnLine.GetComponent<tk2dSprite>();
			_tk2dSprite.color = new Color(_tk2dSprite.color.r, _tk2dSprite.color.g, _tk2dSprite.color.b, 0);
		}
	}
	
	/// <summary>
	/// Shows the charging animation. N/A
	/// </summary>
	/// <returns>The charging animation.</returns>
	private IEnumerator ShowChargingAnimation() {
		yield return new WaitForSeconds(0.6f);
		GameController.instance.ghTool.FadeTo(addOnCircle, 1f, 0.5f);
		GameController.instance.ghTool.FadeTo(addOnLine, 1f, 0.5f);
	}
}
