using UnityEngine;

public class AutoRotate : MonoBehaviour {
	public float rotateSpeedX = 0;
	public float rotateSpeedY = 0;
	public float rotateSpeedZ = 90;
	public bool RotateFlag=true;//can be disable/enable

	// Use this for initialization
	void Start () {

	}
	
	// Update is called once per frame
	void Update () {
		if (RotateFlag == true) {
			Vector3 rotateSpeed = new Vector3(rotateSpeedX, rotateSpeedY, rotateSpeedZ);
			transform.Rotate(rotateSpeed*Time.deltaTime);
		}
	}

}
