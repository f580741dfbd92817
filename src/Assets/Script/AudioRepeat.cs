/*
 * Repeats a clip from a coroutine started in Start, at this object's position when asked, until
 * the object goes inactive.
 */
using UnityEngine;
using System.Collections;

public class AudioRepeat : MonoBehaviour {
	
	
	public AudioClip repeatSound;
	public bool playAtTransform = false;
	public float volume=1;
	public float repeateGap=0.4f;
	public bool isEnabled=true;
	
	
	IEnumerator PlaySound() {
		while(gameObject.active){
			// Clearing isEnabled mutes without stopping the loop; playback resumes on the next
			// tick.
			if(isEnabled){
			if(playAtTransform){
					GHUtility.PlaySound(repeatSound, transform.position, volume);
				}else{
					GHUtility.PlaySound(repeatSound, volume);
				}
			}
			yield return new WaitForSeconds(repeateGap);
		}
		yield return null;
	}
	
	void Start () {
		StartCoroutine(PlaySound());
	}
	
	// Update is called once per frame
	void Update () {
	}
}
