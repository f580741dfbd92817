/*
 * Destroys its object destroyTime seconds after Start, first fading it to zero over fadeOutTime
 * when fadeOut is set; objects with a WeaponScript are handed to DestroyWeapon instead.
 */
using UnityEngine;
using System.Collections;

public class AutoDestroyObject : MonoBehaviour {
	public float destroyTime;
	public bool fadeOut = false;
	public float fadeOutTime;
	
	// Use this for initialization
	void Start () {
		StartCoroutine("destoryObject");
	}
	
	IEnumerator destoryObject() {
		yield return new WaitForSeconds(destroyTime);
		
		if (fadeOut==true) {
			GameController.instance.ghTool.FadeTo(gameObject, 0.0f, fadeOutTime);
			// The extra millisecond lets the fade finish before removal.
			yield return new WaitForSeconds(fadeOutTime+.001f);
		}

		WeaponScript weaponScript = gameObject.GetComponent<WeaponScript>();
		if (weaponScript != null) {
			weaponScript.DestroyWeapon();
		} else{
			Destroy(gameObject);
		}
	}
	
	public void ResetDestroyTimer(float newDestroyTime) {
		destroyTime = newDestroyTime;
		// Stopping by name cancels the pending sequence, which then restarts with the full delay.
		StopCoroutine("destoryObject");
		StartCoroutine("destoryObject");
	}

	public void ResetDestroyTimer() {
		StopCoroutine("destoryObject");
		StartCoroutine("destoryObject");
	}
}
