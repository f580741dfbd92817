/*
 * Adds firing animations to a candy-cane launcher: each fire runs coroutines that tip the trigger
 * and pump the gun part. Start records the pump's rest position and the launcher's facing from its
 * x scale; the trigger is looked up by child name when it is not assigned.
 */
using UnityEngine;
using System.Collections;

public class CandyCaneLauncherScript : LauncherScript {

	public GameObject magnumTrigger;
    public GameObject gunPump;

    protected float orientation;

    Vector3 origPos = Vector3.zero;

    protected override void Start() {
        base.Start();

        origPos = gunPump.gameObject.transform.localPosition;
        // The x scale serves as facing, with -1 meaning mirrored, and is used to choose the
        // trigger's rotation direction.
        orientation = gameObject.transform.localScale.x;
    }

    public override void FireLauncherAction(){
        base.FireLauncherAction();

        AnimateMagnum();
    }

    void AnimateMagnum() {
        StopCoroutine("'AnimateMagnumTrigger");
        StopCoroutine("'AnimatePump");

        StartCoroutine(AnimateMagnumTrigger());
        StartCoroutine(AnimatePump());
    }

    IEnumerator AnimatePump() {
        if(gunPump != null) {
            // After 0.25 s the pump moves 0.2 up from its recorded rest position, then returns
            // after 0.1 s.
            yield return new WaitForSeconds(.25f);

            Vector3 ipos = origPos;
            ipos.y += .2f;
            GHUtility.MoveTo(gunPump, ipos, .07f);

            yield return new WaitForSeconds(.1f);
            
            GHUtility.MoveTo(gunPump, origPos, .07f);
        }


    }
	
	IEnumerator AnimateMagnumTrigger(){
		if(magnumTrigger == null){
			Transform tempGO = gameObject.transform.FindChild("magnumTrigger");
			
			if(tempGO != null){
				magnumTrigger = tempGO.gameObject;
			}
		}

        if(magnumTrigger != null) {
            float rotateAmount = -40;

            // A mirrored launcher rotates the trigger +40 degrees instead of -40 so it tips the
            // same way on screen.
            if(orientation == -1) {
                rotateAmount = 40;
            }

            GHUtility.RotateTo(magnumTrigger, new Vector3(0,0,rotateAmount), .1f);
            yield return new WaitForSeconds(.1f);

            GHUtility.RotateTo(magnumTrigger, new Vector3(0,0,0), .1f);
		}
	}
}
