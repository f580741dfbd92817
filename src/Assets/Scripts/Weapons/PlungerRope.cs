/*
 * Builds a plunger's rope as a hinged chain in which each segment spawns the next, then pulls on
 * it. The segment whose child would get a count of zero becomes the tugger. It registers itself
 * and that last part, the anchor, with the PlungerWeaponScript, and freezes the anchor after 0.8
 * seconds or when it nears the boss head. AutoPull then pushes the tugger toward the anchor in
 * timed bursts. Whether the boss is caught decides if the plunger is destroyed or BackupPull
 * releases the boss.
 */
using UnityEngine;
using System.Collections;

public class PlungerRope : MonoBehaviour {

	public GameObject ropePart;
   
   public GameObject Plunger;
   public GameObject ropeSpot;
   
   /// <summary>
   /// Set only on the tugger: the last, childless segment it spawned.
   /// </summary>
   private GameObject anchorJoint;
   private GameObject bossRef;
   
   private bool hasSpawned = false;
   private bool hasPulled = false;
   
   private bool isTugger = false;
   
   private double timestamp;
   /// <summary>
   /// Minimum seconds between the tugger's proximity checks.
   /// </summary>
   private double updateTime = 0.02;

   /// <summary>
   /// Segments still to spawn after this one; each child gets one less, and a segment with 0 spawns
   /// nothing.
   /// </summary>
   public int count = 2;
   
   public float pushForce = 500;
   public bool isFirstRope = false;

   void Start () {
      
      if(!hasSpawned && count > 0){
         // Fields are set on the new segment after Instantiate but before its Start runs, so it
         // begins with this Plunger and count - 1. With count 2, this segment spawns a count-1
         // segment, which spawns a count-0 anchor and becomes the tugger.
         GameObject tempObj = Instantiate(ropePart, ropeSpot.transform.position, Quaternion.identity) as GameObject;
         tempObj.transform.rotation = gameObject.transform.rotation;
      
         // The hinge joins the new segment to this segment's rigidbody, which links the chain.
         tempObj.GetComponent<HingeJoint>().connectedBody = gameObject.GetComponent<Rigidbody>();
         
         tempObj.GetComponent<PlungerRope>().Plunger = Plunger;
         tempObj.gameObject.GetComponent<PlungerRope>().count = count - 1;
         
         if(isFirstRope){
            Plunger.GetComponent<PlungerWeaponScript>().MasterRope = tempObj.gameObject;
         }
         
         if(count-1 == 0){
            Plunger.GetComponent<PlungerWeaponScript>().Tugger = gameObject;
            Plunger.GetComponent<PlungerWeaponScript>().Anchor = tempObj.gameObject;
            anchorJoint = tempObj.gameObject;
            StartCoroutine(HoldAnchor());
            StartCoroutine(AutoPull());
            bossRef = GameController.instance.currentBossRef.head.gameObject;
            isTugger = true;
         }else{
            // Middle segments are parented to the segment that made them; the anchor stays
            // unparented.
            tempObj.transform.parent = gameObject.transform;
         }
         
      hasSpawned = true;
      }
	}
	
	void Update () {
	
        // Runs on the tugger only, at most about every 0.02 seconds.
        if (isTugger && (Time.fixedTime-timestamp) > updateTime){
      timestamp = Time.time;
      if(bossRef != null){
         // Within about 8.4 units of the boss head (squared distance 70), the anchor is frozen in
         // place: its collider is turned off, its motion is cleared and it becomes kinematic.
         if((gameObject.transform.position - bossRef.gameObject.transform.position).sqrMagnitude < 70){
             if(!anchorJoint.GetComponent<Rigidbody>().isKinematic){
                anchorJoint.GetComponent<Collider>().enabled = false;
                anchorJoint.GetComponent<Rigidbody>().velocity = Vector3.zero;
                anchorJoint.GetComponent<Rigidbody>().angularVelocity = Vector3.zero;
                anchorJoint.GetComponent<Rigidbody>().inertiaTensorRotation = Quaternion.identity;
                anchorJoint.GetComponent<Rigidbody>().inertiaTensor = Vector3.zero;
                anchorJoint.GetComponent<Rigidbody>().isKinematic = true; 
            }
         }
      }
      }
      }
   
   IEnumerator HoldAnchor(){
   // Freezes the anchor after 0.8 s even if the boss never came near; the kinematic check skips
   // the work if Update already did it.
   yield return new WaitForSeconds(0.8f);
   
       if(!anchorJoint.GetComponent<Rigidbody>().isKinematic){
                anchorJoint.GetComponent<Collider>().enabled = false;
                anchorJoint.GetComponent<Rigidbody>().velocity = Vector3.zero;
                anchorJoint.GetComponent<Rigidbody>().angularVelocity = Vector3.zero;
                anchorJoint.GetComponent<Rigidbody>().inertiaTensorRotation = Quaternion.identity;
                anchorJoint.GetComponent<Rigidbody>().inertiaTensor = Vector3.zero;
                anchorJoint.GetComponent<Rigidbody>().isKinematic = true; 
            }
   
   }
   
   IEnumerator AutoPull(){
      yield return new WaitForSeconds(1f);
      
      if(!hasPulled){
         // The anchor becomes dynamic again for the pull.
         anchorJoint.rigidbody.isKinematic = false;
         
         if(!Plunger.GetComponent<PlungerWeaponScript>().bossCaught){
            Plunger.collider.isTrigger = true;
         }
         
         // Pull direction runs from the tugger toward the anchor and is kept in the XY plane.
         Vector3 directionVector = anchorJoint.transform.position - gameObject.transform.position;
         directionVector.z = 0;
         
         // A caught boss gets the stronger first pull, 63000 against 38000.
         if(!Plunger.GetComponent<PlungerWeaponScript>().bossCaught){
            rigidbody.AddForce(Vector3.Normalize(directionVector) * 38000);
         }else{
            rigidbody.AddForce(Vector3.Normalize(directionVector) * 63000);
         }
         
         yield return new WaitForSeconds(0.7f);
         // bossCaught is read again after the wait, so a catch during it switches to the release
         // path. Otherwise the tugger gets one more push and the plunger is removed 0.7 s later.
         if(!Plunger.GetComponent<PlungerWeaponScript>().bossCaught){
            rigidbody.AddForce(Vector3.Normalize(directionVector) * 28000);
            
            yield return new WaitForSeconds(0.7f);
            Destroy(Plunger.gameObject);
         }else{
            // BackupPull acts one second from now, while this push happens at once.
            StartCoroutine(BackupPull(directionVector));
             rigidbody.AddForce(Vector3.Normalize(directionVector) * 43000);
         }
      }
   }
   
   IEnumerator BackupPull(Vector3 directionVector){
      yield return new WaitForSeconds(1f);
      // After one second the boss is let go and the tugger gets a last push of 53000.
      Plunger.GetComponent<PlungerWeaponScript>().ReleaseBoss();
      rigidbody.AddForce(Vector3.Normalize(directionVector) * 53000);
   }
}
