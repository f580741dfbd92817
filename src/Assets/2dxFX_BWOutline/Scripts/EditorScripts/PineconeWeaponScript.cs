/*
 * A fruit weapon that marks whether it struck the object named "head" and, only in that case,
 * attaches its first remains prefab to the hit object. The remains are placed at one of five
 * random spots and angles around the head. The flag is set before the base collision handler runs,
 * so any remains shown during that hit already know it was a head hit.
 */
using UnityEngine;

public class PineconeWeaponScript : FruitWeaponScript {
	
	private bool isHead = false;
	
	protected override void Reset () {
		base.Reset ();
		// The pinecone is set to last forever.
		lastForever = true;
	}
	
	protected override void Awake() {
		base.Awake();
	}

	// Use this for initialization
	protected override void Start () {
		base.Start();
	}

	// Update is called once per frame
	protected override void Update () {
		base.Update();
	}
	
	protected override void OnCollisionEnter(Collision collision) {
		if (collision.gameObject.name == "head") {
			isHead = true;
		}
		base.OnCollisionEnter (collision);
	}

	protected override void ShowFruitRemains(GameObject[] iFruitRemains, Vector3 iPos, GameObject iObjectToAttach, float randomScale, float randomPos) {
		// A null or empty array produces nothing, and only element 0 is ever used.
		if(iFruitRemains == null || iFruitRemains.Length == 0) {
			return;
		}
		GameObject fruitRemain = iFruitRemains[0];
		if(isHead && fruitRemain != null) {
			// Moving z by -1.002 puts the remains in front of the head so they draw over it.
			iPos += new Vector3(0,0,-1.002f);
			GameObject newFruit = Instantiate(fruitRemain, iPos, Quaternion.identity) as GameObject;
			Transform newTransform = newFruit.transform;
			newFruit.name = fruitRemain.name;
			
			// The remains are parented to the hit object and copy its rotation, so the local
			// offsets below are measured in the head's own frame.
			newTransform.parent = iObjectToAttach.transform;
			newTransform.rotation = iObjectToAttach.transform.rotation;
			
			// The integer Range gives 0 to 4. Cases 1 and 2 mirror each other on the left and
			// right sides at ±89.2 degrees. Cases 3 and 4 sit on the upper left and upper right at
			// ±43.1 degrees. Case 0 sits straight on top with no rotation.
			int randomType = UnityEngine.Random.Range(0,5);
			Vector3 propellerAxis = new Vector3(0,0,-1);
			if(randomType == 1) {
				newTransform.localPosition +=  new Vector3(-0.83f,-0.11f,0.0f);
				newTransform.RotateAroundLocal(propellerAxis, -89.2f);
			} else if(randomType == 2) {
				newTransform.localPosition += new Vector3(0.83f,0.11f,0.0f);
				newTransform.RotateAroundLocal(propellerAxis, 89.2f);
			} else if(randomType == 3) {
				newTransform.localPosition += new Vector3(-0.7f,0.6f,0.0f);
				newTransform.RotateAroundLocal(propellerAxis, 43.1f);
			} else if(randomType == 4) {
				newTransform.localPosition += new Vector3(0.7f,0.6f,0.0f);
				newTransform.RotateAroundLocal(propellerAxis, -43.1f);
			} else if(randomType == 0) {
				newTransform.localPosition += new Vector3(0.0f,0.9f,0.0f);
			}
		}
	}
}
