/*
 * Holds per-object helpers: a SHA-1 hex digest, a random 40-character alphanumeric identifier,
 * fades that swap in a new FadeScript component, a screen-to-world conversion onto the z = 0
 * plane, and timed slow motion. Slow motion is the only stateful part. PlaySlowMotion lowers the
 * global time scale and raises isInSlowMotion. The TurnOffSlowMotion coroutine it starts restores
 * normal time and clears the flag, and until then further requests are ignored.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Security.Cryptography;
using System.Text;

public class GHTool : MonoBehaviour {
	
	private const float SLOW_MOTION_SPEED = 0.3f;
	public bool isInSlowMotion;
	public string SHA1Sum(string strToEncrypt) {
	    UTF8Encoding ue = new UTF8Encoding();
	    byte[] bytes = ue.GetBytes(strToEncrypt);
	 
	    // hash bytes
	    SHA1CryptoServiceProvider sha1 = new SHA1CryptoServiceProvider();
	    byte[] hashBytes = sha1.ComputeHash(bytes);
	 
	    // Convert the hash bytes to a string (base 16)
	    string hashString = "";
	 
	    for (int i = 0; i < hashBytes.Length; i++)
	    {
	        // Each byte becomes two lowercase hex digits, so 0x0a gives "0a" rather than "a".
	        hashString += Convert.ToString(hashBytes[i], 16).PadLeft(2, '0');
	    }
	 
	    return hashString.PadLeft(32, '0');
	}
	
	public string CreateOpenUDID() { //custom method to create an UDID for device info
		int iLen = 40;
		int iCurVal = 0;
		string strUDIDValue = "";
		int iCnt = 0;
		while (iCurVal < iLen) {
			iCnt = UnityEngine.Random.Range(48,123);
      // Range excludes its upper bound, so codes 48–122 are drawn. Skipping 58–64 and 91–96 leaves
      // only digits and upper- and lowercase letters, and a rejected draw does not advance the
      // count.
      if((iCnt>57 && iCnt<65)||(iCnt>90 && iCnt<97)) continue; 
			strUDIDValue = strUDIDValue + ((char)iCnt);
			iCurVal++;
		}
		print("result udid is:   "+strUDIDValue);
		return strUDIDValue;
	}
	
	public void FadeTo(GameObject iGameObject, float iOpacity, float iDuration) {
		
		if((iGameObject == null)) {
			return;
		}
		
		FadeScript tFadeScript = iGameObject.GetComponent<FadeScript>();
		if(tFadeScript != null) {
			// An existing FadeScript is destroyed so the new fade runs on a freshly added
			// component.
			Destroy(tFadeScript); //if found, destroy it first
		}
		tFadeScript = iGameObject.AddComponent<FadeScript>();
		tFadeScript.FadeObject(iOpacity, iDuration);
	}
	
	public void FadeObject(GameObject iGameObject, float iOpacity, float iInDuration, float iStayDuration, float iOutDuration) {
		
		if((iGameObject == null)) {
			return;
		}
		
		FadeScript tFadeScript = iGameObject.GetComponent<FadeScript>();
		if(tFadeScript != null) {
			Destroy(tFadeScript); //if found, destroy it first
		}
		tFadeScript = iGameObject.AddComponent<FadeScript>();
		tFadeScript.FadeObject(iOpacity, iInDuration, iStayDuration, iOutDuration);
	}
	
	public void setNewColor(tk2dBaseSprite iBaseSprite, Color iColor) {
		if(iBaseSprite != null) {
			iBaseSprite.color = iColor;
		}
	}

	public Vector3 GetWorldPos(Vector2 screenPos) {
		Ray ray = Camera.main.ScreenPointToRay(screenPos);
		 
		// Solves origin.z + t·direction.z = 0. For example, a ray from z −10 with direction z 1
		// gives t = 10, a point on the z = 0 plane.
		float distanceFromCam = -ray.origin.z / ray.direction.z;
		
		return ray.GetPoint(distanceFromCam);
	}

	
	private IEnumerator TurnOffSlowMotion(float iDur) {
		yield return new WaitForSeconds(iDur);
		Time.timeScale = 1;
		Time.fixedDeltaTime = 0.02F * Time.timeScale;
		isInSlowMotion = false;
	}
	
	public void PlaySlowMotion(float iDur) {
		PlaySlowMotion(iDur, SLOW_MOTION_SPEED);
	}
		
	public void PlaySlowMotion(float iDur, float iSlowRate) {
		// While slow motion is active, a new request is ignored rather than extending it.
		if(isInSlowMotion == false) {
			isInSlowMotion = true;
			Time.timeScale = iSlowRate;
			// Scaling the physics step with the time scale keeps steps per real second unchanged:
			// at 0.3 each step is 0.006 scaled seconds.
			Time.fixedDeltaTime = 0.02F * Time.timeScale;
			
			StopCoroutine("TurnOffSlowMotion");
			// WaitForSeconds counts scaled time, so a 2-second request at 0.3 waits 0.6 scaled
			// seconds, which is still 2 real seconds.
			float newDur = iDur * Time.timeScale;
			StartCoroutine("TurnOffSlowMotion", newDur);
		}
	}
}
