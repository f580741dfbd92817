/*
 * Ends a drag when this trigger leaves a collider named "BoxSize". If ifOutSideKillImmediately is
 * set, the drag ends at once; otherwise it ends after a 0.2-second grace period, and re-entering
 * first clears isOutSide so the delayed check does nothing.
 */
using UnityEngine;
using System.Collections;

public class GHDraggerScript : MonoBehaviour {
		
	public GHDraggableObject draggedObject;
	private bool isOutSide;
	private bool ifOutSideKillImmediately;
	
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {

	}
	
	void OnTriggerExit(Collider iCollider){
		if(iCollider.name.Equals("BoxSize")){
			if(ifOutSideKillImmediately){
				
				draggedObject.touchEnded(draggedObject.transform.position);
			}else{
				isOutSide = true;
				// Stopping before starting keeps a single pending timer, so each exit restarts the
				// full 0.2 seconds.
				StopCoroutine("DestroyIfOutsideForTooLong");
				StartCoroutine("DestroyIfOutsideForTooLong");
			}
			
		}
	}
	
	
	IEnumerator DestroyIfOutsideForTooLong(){
		
		yield return new WaitForSeconds(0.2f);
		if(isOutSide){
			draggedObject.touchEnded(this.transform.position,false);
			
		}
		
	}
	
	
	protected virtual void OnTriggerEnter(Collider iCollider){
		if(iCollider.name.Equals("BoxSize")){
			
			isOutSide = false;
		}
	}
	
	
}
