/*
 * Moves a draggable object straight to the touch point instead of through physics. touchBegan
 * picks the target, using this object when none is set, and flags it as dragged. touchMoved places
 * it at the touch's world position while keeping its own z, and destryoDragger clears the flag.
 */
using UnityEngine;

public class GHDraggableNoPhysics : GHDraggableObject {
	
	public override void touchBegan(Vector3 iPosition){
		
		if(draggedObject == null){
			draggedObject = this.gameObject;
		}
		Vector3 draggedObjectPos = draggedObject.transform.position;
		
		draggedObjectPos.z = draggedObject.transform.position.z;

		if (draggedObject!=null){
			
			draggedObject.GetComponent<GHDraggableObject>().isBeingDragged = true;
		}
		
	}
	public override void touchMoved(Vector3 iPosition){
		Vector3 worldTouchPos = Camera.main.ScreenToWorldPoint(iPosition);
		worldTouchPos.z = draggedObject.transform.position.z;
		if (this.draggedObject != null){
			draggedObject.transform.position = worldTouchPos;
		}
	}
	public override void destryoDragger(){
		if (draggedObject != null){
			draggedObject.GetComponent<GHDraggableObject>().isBeingDragged = false;
		}	
	}
}
