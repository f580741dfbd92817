using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;


/// <summary>
/// Each level of the Items have one of this script to make it work
/// </summary>
public class LauncherScript : MonoBehaviour
{

	public int[] AMMO = {-1, -1, -1};
	public float[] AMMO_RELOAD_TIME = new float[3];
	
	public GameObject bulletShellPrefab;
	public AudioClip reloadSound;
	
	protected int ammoRemain = -1;
	protected float ammoReloadTimer;
	protected ParticleEmitter[] gunFirePE;
	
	public float bulletShellPopForce = 200;
	
	public int CurrentLevel { get; set; }


	protected virtual void Start()
	{
		ammoRemain = AMMO[CurrentLevel];
		
		Transform objTranform = gameObject.transform.FindChild("GunFirePS1");
		if (objTranform != null)
		{
			gunFirePE = objTranform.gameObject.GetComponentsInChildren<ParticleEmitter>();
		}
	}

	protected virtual void Update()
	{
		if(ammoReloadTimer > 0)
		{
			ammoReloadTimer -= Time.deltaTime;
		}		
	}
	
	public virtual bool IsReloadingAmmo()
	{
		if(AMMO[CurrentLevel] == -1)
			return false;
		
		return ammoReloadTimer > 0;
	}
	
	public virtual bool DecrementAmmoAndReload()
	{
		if(ammoRemain <= 1)
		{
			ammoRemain = AMMO[CurrentLevel];
			ammoReloadTimer = AMMO_RELOAD_TIME[CurrentLevel];
			
			// found out that if one plays the sound instantly, the sound of launch will be overwritten
			StartCoroutine(WaitAndPlayReloadSound());
			
			return true;
		}
		else
		{
			--ammoRemain;
			return false;
		}
	}
	
	private IEnumerator WaitAndPlayReloadSound()
	{
		yield return new WaitForSeconds(0.2f);
		GHUtility.PlaySound(reloadSound, gameObject.transform.position);
	}

	
	/// <summary>
	/// Rotate the launcher to the right angle
	/// </summary>
	/// <param name="aimPosition">the 3D world position of the aim</param>
	public void RotateLauncher(Vector3 aimPosition)
	{
		if(aimPosition != Vector3.zero)
		{
			Quaternion tempRotation = Quaternion.LookRotation(aimPosition, new Vector3(0, 0, -1));
			tempRotation.x = 0;
			tempRotation.y = 0;
			gameObject.transform.rotation = tempRotation;		
		}		
	}


	public GameObject PopBulletShell(Vector3 launcherPosition)
	{
		if(bulletShellPrefab == null)
			return null;
		
		
		Vector3 force = new Vector3(UnityEngine.Random.Range(-0.4f,0.4f), 1, 0);
		
		Vector3 shellPos = launcherPosition;
		shellPos.z = -0.48f;
		
		GameObject bulletshell = Instantiate(bulletShellPrefab, shellPos, Quaternion.identity) as GameObject;
		
		bulletshell.transform.Rotate(0f, 0f, 100);
		bulletshell.rigidbody.AddForce(force.normalized * bulletShellPopForce * bulletshell.rigidbody.mass);

		return bulletshell;
	}
	
	
	public virtual void FireLauncherAction()
	{
		// Make the effect
		if (gunFirePE != null)
		{
			foreach (ParticleEmitter tempPS in gunFirePE)
			{
				if (tempPS != null)
				{
					tempPS.Emit();
				}
			}
		}
	}
	
}
