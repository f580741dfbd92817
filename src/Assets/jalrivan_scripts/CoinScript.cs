/*
 * A collectible coin. A tap or click within one world unit of it starts collection once. After a
 * random delay of up to half a second it flies to a fixed point while fading. Half a second later
 * it adds coinAmount of cash, dings again and destroys itself. Subclasses can override each
 * collect step.
 */
using System.Collections;
using UnityEngine;

public class CoinScript : MonoBehaviour {
	
	protected static float FLY_TIME = .5f;
	protected bool collecting;

	protected float touchCircleBigger = 1f;
	public float coinAmount = 1;

	protected Sound dingSound = Sound.soundImpact14;

	void Start() {

	}
	
	void Update() {
		CheckForTouches();
	}
	
	protected virtual void CheckForTouches() {
		
		if (collecting) {
			return;
		}
		
		if (GameController.instance.IsMenuOpen()) {
			return;
		}
		
		bool hasTouch = false;
		Vector3 worldTouchPoint = Vector3.zero;
		for (int i = 0; i < Input.touches.Length; i++) {
			Touch oneTouch = Input.GetTouch(i);
			if (oneTouch.phase == TouchPhase.Began) {
				hasTouch = true;
				worldTouchPoint = GameController.instance.ghTool.GetWorldPos(oneTouch.position);
			}
		}
		
		if(Input.GetMouseButtonDown(0)) { 
			hasTouch = true;
			worldTouchPoint = GameController.instance.ghTool.GetWorldPos(Input.mousePosition);
		}
		
		if (hasTouch) {
			// Comparing the squared distance with touchCircleBigger (1) gives a radius of 1, with
			// z included: a tap 0.6 right and 0.7 up gives 0.85 and collects.
			float sqrMagnitude = (transform.position - worldTouchPoint).sqrMagnitude;
			if (sqrMagnitude < touchCircleBigger) {
				CollectCoin();
			}
		}
	}
	
	protected virtual void CollectCoin() {
		// Set first, so later taps during the delay and flight are ignored.
		collecting = true;
		GHUtility.PlaySound(dingSound);
		StartCoroutine("CollectSoon");
	}
	
	protected virtual IEnumerator CollectSoon() {
		yield return new WaitForSeconds(Random.value * .5f);
		
		GHUtility.MoveTo(gameObject, new Vector3(2.9f, 2.3f, 0), FLY_TIME);
		GameController.instance.ghTool.FadeTo(gameObject, 0f, FLY_TIME);
		// Kinematic so that physics no longer moves the coin during the tween.
		rigidbody.isKinematic = true;
		StartCoroutine("DestroySoon");
	}
	
	protected virtual IEnumerator DestroySoon() {
		yield return new WaitForSeconds(FLY_TIME);
		
		new MessageAddCash(coinAmount);
		GHUtility.PlaySound(dingSound);
		Destroy(gameObject);
	}

	public void Selected()
	{
		Debug.Log("Selected", this);
	}
}
