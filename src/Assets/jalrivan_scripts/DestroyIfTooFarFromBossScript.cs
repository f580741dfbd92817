/*
 * CheckIfTooFar records a body part and, 0.1 s later, tests whether a tiny sphere of overlapRadius
 * at this object's position still touches that part. If it does not, it calls handler, which
 * decides what happens next.
 */
using System.Collections;
using UnityEngine;

public class DestroyIfTooFarFromBossScript : MonoBehaviour {

	protected GameObject stabbedBodyPart;
	public delegate void DestroyIfTooFarHandler (string message);
	public DestroyIfTooFarHandler handler = null;
	public float overlapRadius = .001f;

	void Start () {
	
	}

	void Update () {
	
	}

	IEnumerator DestroyIfTooFarFromBoss() {
		yield return new WaitForSeconds(.1f);

		Collider[]  colliders = Physics.OverlapSphere(transform.position, overlapRadius);
		bool needToDestroy = true;
		foreach (Collider oneCollider in colliders)
		{
			// Skips colliders whose objects were destroyed in the meantime.
			if (!oneCollider) {
				continue;
			}
			if (oneCollider.gameObject == stabbedBodyPart) {
				needToDestroy = false;
			}
		}
		
		if (needToDestroy) {

			if (handler != null) {
				handler("called in DITF");
			}
		}
	}

	public void CheckIfTooFar(GameObject iStabbedBodyPart) {
		stabbedBodyPart = iStabbedBodyPart;
		StartCoroutine(DestroyIfTooFarFromBoss());
	}
}
