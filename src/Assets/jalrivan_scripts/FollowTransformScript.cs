/*
 * Keeps this object at the offset it had from a target when SetFollowTransform was called, on
 * whichever of x and y are enabled; z is left unchanged.
 */
using UnityEngine;

public class FollowTransformScript : MonoBehaviour {


	Transform followTransform;

	Vector3 originalDiff = Vector3.zero;
	public float slerpAmount = 2f;
	public bool followX = true;
	public bool followY = true;
	public bool needToSlerp;

	void Start () {

	}

	public void SetFollowTransform(Transform iTransform) {
		// A null argument is ignored and the previous target stays.
		if (iTransform != null) {
			followTransform = iTransform;
			originalDiff = transform.position - followTransform.position;
		}
	}

	void Update () {
		if (followTransform != null) {
			Vector3 targetPos = transform.position;
			
			if (followX) {
				targetPos.x = followTransform.position.x + originalDiff.x;
			}
			if (followY) {
				targetPos.y = followTransform.position.y + originalDiff.y;
			}
			
			// When true the position jumps straight to the target; otherwise Slerp uses
			// slerpAmount, which Unity clamps to 0..1, so the default 2 also reaches the target
			// each frame.
			if (needToSlerp) {
				transform.position = targetPos;
			} else {
				transform.position = Vector3.Slerp(transform.position, targetPos, slerpAmount);
			}

		}
	}
}
