/*
 * Drives a watermelon half that lastForever keeps in place. When it hits an object named "head",
 * it removes any earlier watermelon halves attached there and adds a single remain, flipped at
 * random. Other hits fall back to the fruit base behavior.
 */
using UnityEngine;

public class WatermelonHalfWeaponScript : FruitWeaponScript {
	private bool canStab							= false;
	private bool isHead								= false;
		
	protected override void Reset() {
		base.Reset();

		lastForever = true;
	}
	
	protected override void Awake() {
		base.Awake();
	}
	
	protected override void Start() {
		base.Start();
	}
	
	protected override void Update() {
		base.Update();
	}
	

	protected override void OnCollisionEnter(Collision collision) {
		// isHead is set before the base handler runs and is never set back to false.
		if(collision.gameObject.name == "head")
			isHead = true;
		base.OnCollisionEnter(collision);

	}
	protected override void ShowFruitRemains(GameObject[] iFruitRemains, Vector3 iPos, GameObject iObjectToAttach, float randomScale, float randomPos){
		if(iFruitRemains == null || iFruitRemains.Length == 0){
			return;
		}

		//get existing watermelons
		Transform tHalf1Transform = iObjectToAttach.transform.FindChild("WatermelonRemainHalf1OnBossPrefab");
		Transform tHalf2Transform = iObjectToAttach.transform.FindChild("WatermelonRemainHalf2OnBossPrefab");

		//remove if exists
		if(tHalf1Transform != null){
			Destroy(tHalf1Transform.gameObject);
		}
		if(tHalf2Transform != null){
			Destroy(tHalf2Transform.gameObject);
		}

		//atempt to show fruit remain
		GameObject tFruit = iFruitRemains[0];
		if(isHead == true && tFruit != null) {
			// Moves the remain slightly toward the camera on z, in front of the object it sticks
			// to.
			iPos = iPos + new Vector3(0,0, -1.002f);
			
			GameObject tClonedGO = Instantiate(tFruit, iPos, Quaternion.identity) as GameObject;
			Transform tFruitRemainTransform = tClonedGO.transform;
			tClonedGO.name	= tFruit.name;		
			tFruitRemainTransform.parent = iObjectToAttach.transform;
			tFruitRemainTransform.rotation = iObjectToAttach.transform.rotation;
			
			// Random.Range(0, 2) with int arguments returns 0 or 1, so about half the remains are
			// mirrored on x.
			int tRand = Random.Range(0,2);
			if (tRand == 0)
				tFruitRemainTransform.localScale = new Vector3(-tFruitRemainTransform.localScale.x, tFruitRemainTransform.localScale.y, tFruitRemainTransform.localScale.z);			
			
		}else{
			base.ShowFruitRemains(iFruitRemains, iPos, iObjectToAttach, randomScale, randomPos);
		}
	}



}
