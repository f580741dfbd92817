/*
 * Sets HasBeenTriggered once any collider enters; nothing here clears it.
 */
using UnityEngine;

public class GHTriggerFlagScript : MonoBehaviour {
	public bool HasBeenTriggered;
	
	public GHTriggerFlagScript() {
	}
	
	public void OnTriggerEnter(Collider icollide) {
		HasBeenTriggered = true;
	}
}
