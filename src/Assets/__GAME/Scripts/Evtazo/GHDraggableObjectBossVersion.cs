/*
 * On touch release, turns the drag offset from beginPosition into a clamped force on
 * flickRigidbody, then re-enables colliderToDisable and calls destryoDragger.
 */
using UnityEngine;

[RequireComponent(typeof(BoxCollider))]
public class GHDraggableObjectBossVersion : GHDraggableObject {

	public Rigidbody flickRigidbody;
	
	
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	public override void touchEnded(Vector3 iPosition){
		
		if(canFlick && !flickExpired){
			
			Vector3 flickVector = iPosition - beginPosition;
			float multiplier = 30f;
			
			// Each axis is offset times 30, clamped to ±MAX_FORCE; an x offset of 2 gives 60
			// before clamping.
			float xDirection = multiplier*flickVector.x;
			float yDirection = multiplier*flickVector.y; 
			if(xDirection > MAX_FORCE){
				xDirection = MAX_FORCE;
			}
			if(yDirection > MAX_FORCE){
				yDirection = MAX_FORCE;
			}
			if(xDirection < -MAX_FORCE){
				xDirection = -MAX_FORCE;
			}
			if(yDirection < -MAX_FORCE){
				yDirection = -MAX_FORCE;
			}
			// Multiplying by mass makes the resulting acceleration independent of the body's mass;
			// z stays zero.
			flickRigidbody.AddForce(new Vector3(xDirection*flickRigidbody.mass,yDirection * flickRigidbody.mass,0));
		}
		
		if(colliderToDisable != null){
			colliderToDisable.enabled = true;
		}
		destryoDragger();
		
	}	
	
	
}
