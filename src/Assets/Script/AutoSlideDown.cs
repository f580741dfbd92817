/*
 * Moves the object down the world Y axis by slideAmount units per second, every frame.
 */
using UnityEngine;

public class AutoSlideDown : MonoBehaviour {
	public float slideAmount = .1f;

	void Start () {
	
	}
	
	void Update () {
		Vector3 currentPosition = gameObject.transform.position;
			gameObject.transform.position = new Vector3(currentPosition.x, currentPosition.y - (slideAmount * Time.deltaTime), currentPosition.z);
	}
}
