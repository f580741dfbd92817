/*
 * Gives the boss a chance to vomit when a weapon strikes this object fast enough, spawning a puke
 * effect parented to the boss head and playing a sound.
 */
using UnityEngine;

public class GiantPumpkinPukeScript : MonoBehaviour {	
	public GameObject pukePSPrefab;
	public float pukeChance;
	
	protected GameObject bossHead;
	
	private void Start() {
		if (bossHead == null) {			
			bossHead = GameController.instance.currentBossRef.head.gameObject;
		}
	} // end Start
	
	private void Update() {
	} // end Update
	
	protected void OnCollisionEnter (Collision iCollision) {
		// This uses the other body's own velocity, not relativeVelocity; a sqrMagnitude above 40
		// means faster than about 6.3 units per second.
		float vSqrMag = iCollision.rigidbody.velocity.sqrMagnitude;
		if (vSqrMag > 40) {
			WeaponScript wSc = iCollision.gameObject.GetComponent<WeaponScript>();
			if (wSc != null && Random.value < pukeChance) {
				MakeBossPuke();
			}
		}		
	} // end function OnCollisionEnter
	
	protected void MakeBossPuke() {	
		if (bossHead == null) {
			Debug.LogError("Boss head ref is null.");
			return;	
		}
		Vector3 pPos = Vector3.zero;
		pPos.y -= 0.5f;
		pPos.z -= 0.59f;
		GameObject pGO = Instantiate(pukePSPrefab, Vector3.zero, Quaternion.identity) as GameObject;
		pGO.transform.parent = bossHead.transform;
		pGO.transform.localPosition = pPos;
		GHUtility.PlaySound(Sound.soundPuke);
	} // end function MakeBossPuke
} // en class
