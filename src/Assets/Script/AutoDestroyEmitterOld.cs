/*
 * Stops the legacy particle emitter after stopEmitTime, then destroys the object
 * destroyTimeAfterStopEmit later; with the defaults that is 1 s and then 4 s after Start.
 */
using UnityEngine;
using System.Collections;

public class AutoDestroyEmitterOld : MonoBehaviour {
	public float stopEmitTime = 1.0f;
	public float destroyTimeAfterStopEmit = 3.0f;
	// Use this for initialization
	void Start () {
		StartCoroutine("destoryObject");
	}
	
	IEnumerator destoryObject() {
		yield return new WaitForSeconds(stopEmitTime);
		particleEmitter.emit = false;
		yield return new WaitForSeconds(destroyTimeAfterStopEmit);
		Destroy(gameObject);
	}
	
	public void ResetStopEmitTimer(float newEmitTime) {
		stopEmitTime = newEmitTime;
		// Starting and stopping by name is what lets this cancel the running sequence, which then
		// restarts from the beginning.
		StopCoroutine("destoryObject");
		StartCoroutine("destoryObject");
	}
	
	public void ResetStopEmitTimer() {
		StopCoroutine("destoryObject");
		StartCoroutine("destoryObject");
	}
}
