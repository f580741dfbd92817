/*
 * Builds a rope at startup by cloning ropePart at ropeSpot with this object's rotation, parenting
 * the clone under Plunger and giving it a count one lower.
 */
using UnityEngine;

public class PlungerRopeStraightScript : MonoBehaviour {

	public GameObject ropePart;   
   public GameObject Plunger;
   public GameObject ropeSpot;
   
   private bool hasSpawned = false;

   public int count = 2;

   void Start () {
      
      if(!hasSpawned && count > 0){
         GameObject tempObj = Instantiate(ropePart, ropeSpot.transform.position, Quaternion.identity) as GameObject;
         Quaternion tempRot = gameObject.transform.rotation;
         tempObj.transform.rotation = tempRot;
         
         // Passing Plunger on lets the clone parent its own clone under the same object.
         tempObj.GetComponent<PlungerRopeStraightScript>().Plunger = Plunger;

         // Starting from count 2, the clone gets 1 and spawns one more with 0, which spawns
         // nothing.
         tempObj.gameObject.GetComponent<PlungerRopeStraightScript>().count = count - 1;

            tempObj.transform.parent = Plunger.gameObject.transform;
         
      hasSpawned = true;
      }
	}
	
	void Update () {
   }
}
