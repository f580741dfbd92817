using UnityEngine;

public class GiantPumpkinPieceWeaponScript : FruitWeaponScript {
	public float CHANCE_ON_BOSS_HEAD;
	public GameObject pumpkinOnHeadPrefab;

	// Use this for initialization
	protected override void Start() {
		base.Start();
		if (pumpkinOnHeadPrefab == null) {
			Debug.LogError("pumpkinOnHeadPrefab/pumpkinTopHalfPrefab/pumpkinBottomHalfPrefab is NULL");
		}
	} // end function Start
	
	// Update is called once per frame
	protected override void Update() {
		base.Update();
	} // en function Update
	
	protected override void OnCollisionEnter(Collision iCollision) {
		if (pumpkinOnHeadPrefab == null) {
			Debug.LogError("pumpkinOnHeadPrefab/pumpkinTopHalfPrefab/pumpkinBottomHalfPrefab is NULL");
		}
		base.OnCollisionEnter(iCollision);
		float vSqrMag = iCollision.relativeVelocity.sqrMagnitude;
		if (vSqrMag >= velocityToExplode) {
			// giant pumpkin can be put on boss head
			float prob = Random.value;
			if (iCollision.gameObject.name == "head" && prob < CHANCE_ON_BOSS_HEAD) { // create a chance for it to be put on boss head
				bool hasPerviousOnBossHead = false;
				Transform oldPumpkinPieceOnHead = iCollision.transform.FindChild(GiantPumpkinWeaponScript.PUMPKIN_PIECE_ON_HEAD_NAME);
				Transform oldPumpkinOnHead = iCollision.transform.FindChild(GiantPumpkinWeaponScript.PUMPKIN_FULL_ON_HEAD_NAME);
				if (oldPumpkinOnHead == null) {
					hasPerviousOnBossHead = true;
				}
				if (oldPumpkinPieceOnHead != null) {
					// already on head, destroy it first
					hasPerviousOnBossHead = true;
					Destroy(oldPumpkinPieceOnHead.gameObject);
				}
				if (hasPerviousOnBossHead) {
					GameObject giantPumpkin = Instantiate(pumpkinOnHeadPrefab) as GameObject;
					Transform trans = giantPumpkin.transform;
					giantPumpkin.name = GiantPumpkinWeaponScript.PUMPKIN_PIECE_ON_HEAD_NAME;
					trans.parent = iCollision.transform;
					trans.localPosition = new Vector3(0.03f, 0.4f, -0.08f);
					trans.localScale = new Vector3(1.25f, 1.25f, 1.25f);			
					trans.rotation = iCollision.transform.rotation;
					
					// randomly make pumpkin eye direction
					int randomX = Random.Range(0, 2);
					if (randomX == 0) {
						trans.localScale = new Vector3(-trans.localScale.x, trans.localScale.y, trans.localScale.z);
					}
				}
			}
			DestroyWeapon();
		}
	} // end function OnCollisionEnter
} // end class GiantPumpkinPieceWeaponScript
