/*
 * Lets a touch drag a rigidbody by joining it with a spring to a hidden kinematic helper object
 * that follows the touch, and can flick the body on release. touchBegan builds the helper if no
 * joint exists, anchors the spring and starts the flick timer. touchMoved moves the helper to the
 * touch's world position. touchEnded applies any flick force, re-enables colliderToDisable and
 * destroys the helper.
 */
using UnityEngine;
using System.Collections;

[RequireComponent(typeof(BoxCollider))]
public class GHDraggableObject : MonoBehaviour {
	/// <summary>
	/// Spring stiffness per unit of mass; touchBegan multiplies it by the body's mass, so heavy and
	/// light bodies follow the touch at a similar rate.
	/// </summary>
	public float SPRING_MULTIPLIER = 3000;
	public bool isBeingDragged;
	public bool isDraggable = true;
	private SpringJoint springJoint;
	private GameObject dragger;
	/// <summary>
	/// Per-axis cap on the flick value before it is scaled by mass; e.g. an x delta of 50 times 30
	/// gives 1500, which is clamped to 1000.
	/// </summary>
	public float MAX_FORCE = 1000;
	public GameObject draggedObject;
	
	/// <summary>
	/// Seconds after touchBegan during which a release still counts as a flick.
	/// </summary>
	protected float MAX_FLICK_TIME = 0.5f;
	
	public bool attachToCenterOfMass;
	
	public bool canFlick;
	protected Vector3 beginPosition;
	
	protected bool flickExpired;
	
	public Collider colliderToDisable;

	
	public virtual void touchBegan(Vector3 iPosition){
		
		if(draggedObject == null){
			draggedObject = this.gameObject;
		}
		Vector3 draggedObjectPos = draggedObject.transform.position;
		
		draggedObjectPos.z = draggedObject.transform.position.z;

		// Destroying the helper in destryoDragger also destroys its joint, so the next touch
		// builds a new helper.
		if (springJoint == false){
			dragger = new GameObject("Rigidbody dragger");
			GHDraggerScript draggerScript = dragger.AddComponent("GHDraggerScript") as GHDraggerScript;
			draggerScript.draggedObject = this.gameObject.GetComponent<GHDraggableObject>();
			BoxCollider boxCollider = dragger.AddComponent("BoxCollider") as BoxCollider;
			float size = 0.001f;
			boxCollider.size = new Vector3(size,size,size);
			// A tiny trigger collider keeps the helper from pushing other bodies.
			boxCollider.isTrigger = true;
			dragger.transform.position = draggedObjectPos;
			dragger.layer = GHConst.LAYER_WATER;
			Rigidbody body = dragger.AddComponent("Rigidbody") as Rigidbody;
			springJoint = dragger.AddComponent("SpringJoint") as SpringJoint;
			// Kinematic, so only touchMoved places the helper while the spring pulls the body
			// toward it.
			body.isKinematic = true;
				
		}
		if(attachToCenterOfMass){
		
			// The local center of mass is turned into a world point, then into the helper's local
			// space for the anchor.
			Vector3 centerOfMass = draggedObject.transform.TransformDirection(draggedObject.rigidbody.centerOfMass) + draggedObject.transform.position;
			centerOfMass = springJoint.transform.InverseTransformPoint(centerOfMass);
		
			springJoint.anchor = centerOfMass;
		}else{
			Vector3 connectionPos = draggedObject.transform.TransformDirection(draggedObject.rigidbody.centerOfMass) + draggedObject.transform.position;
			connectionPos = springJoint.transform.InverseTransformPoint(connectionPos);
		
			springJoint.anchor = connectionPos;
		}
		
		springJoint.spring = SPRING_MULTIPLIER * draggedObject.rigidbody.mass;
		springJoint.damper = 0;
		// With no damper and a maximum distance of 0, the spring pulls the body toward the helper
		// until they meet.
		springJoint.maxDistance = 0f;
		
		springJoint.connectedBody = draggedObject.rigidbody;
		draggedObject.GetComponent<GHDraggableObject>().isBeingDragged = true;
		if(canFlick){
			flickExpired = false;
			beginPosition = iPosition;
			// Stopping first restarts the timer, so each new touch gets the full window.
			StopCoroutine("startCountingFlickExpiration");
			StartCoroutine("startCountingFlickExpiration");
		}
		
		if(colliderToDisable != null){
			colliderToDisable.enabled = false;
		}
	
		
	}
	
	private IEnumerator startCountingFlickExpiration (){
		yield return new WaitForSeconds(MAX_FLICK_TIME);
		flickExpired = true;
	}
	
	public virtual void touchMoved(Vector3 iPosition){
		Vector3 worldTouchPos = Camera.main.ScreenToWorldPoint(iPosition);
		// The body's z is used, so the helper moves only in the body's plane.
		worldTouchPos.z = draggedObject.transform.position.z;
		
		if (dragger != null){
		dragger.transform.position = worldTouchPos;
		}
	}
	public virtual void touchEnded(Vector3 iPosition, bool iCanFlick){
		if(canFlick && iCanFlick && !flickExpired){
			
			Debug.Log("Performing Flick");
			// Only x and y of the delta are used; the force's z is always 0.
			Vector3 flickVector = iPosition - beginPosition;
			float multiplier = 30f;
			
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
			// Scaling by mass gives the same acceleration whatever the body weighs.
			draggedObject.rigidbody.AddForce(new Vector3(xDirection*draggedObject.rigidbody.mass,yDirection * draggedObject.rigidbody.mass,0));
		}
		if(colliderToDisable != null){
			colliderToDisable.enabled = true;
		}
		destryoDragger();
	}
	
	public virtual void touchEnded(Vector3 iPosition){
		
		// Passing false means this overload never flicks.
		touchEnded(iPosition,false);
		
	}	
	public virtual void destryoDragger(){
		if (draggedObject != null){
			draggedObject.GetComponent<GHDraggableObject>().isBeingDragged = false;
		}
		Destroy(dragger);
		
	}	
	// Use this for initialization
	protected virtual void Start () {
		if(draggedObject == null){
			draggedObject = this.gameObject;
		}
	}
	
	// Update is called once per frame
	protected virtual void Update () {
		
	}
	
	/// <summary>
	/// Removes the helper if this object is destroyed mid-drag.
	/// </summary>
	void OnDestroy () {
		
		if (dragger != null){
		Destroy(dragger);
		}
	}
	
}
