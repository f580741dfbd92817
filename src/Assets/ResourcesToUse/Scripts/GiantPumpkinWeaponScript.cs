using UnityEngine;

public class GiantPumpkinWeaponScript : FruitWeaponScript {
	public GameObject eyes;
	public float CHANCE_ON_BOSS_HEAD;
	public GameObject pumpkinOnHeadPrefab;
	public GameObject pumpkinTopHalfPrefab;
	public GameObject pumpkinBottomHalfPrefab;
	public static string PUMPKIN_PIECE_ON_HEAD_NAME = "PUMPKIN_PIECE_ON_HEAD";
	public static string PUMPKIN_FULL_ON_HEAD_NAME = "PUMPKIN_FULL_ON_HEAD";

	
	// Use this for initialization
	protected override void Start() {
		base.Start();
		if (pumpkinOnHeadPrefab == null) {
			Debug.LogError("pumpkinOnHeadPrefab/pumpkinTopHalfPrefab/pumpkinBottomHalfPrefab is NULL");
		}
		float randomX = Random.value; // min >= 0 && max <= 1
		if (randomX < 0.5f) {
			eyes.transform.localScale = new Vector3(1, -1, 1);
		}
	} // end function Start
	
	// Update is called once per frame
	protected override void Update() {
	} // en function Update
	
	protected override void OnCollisionEnter(Collision iCollision) {
		if (pumpkinOnHeadPrefab == null) {
			Debug.LogError("pumpkinOnHeadPrefab/pumpkinTopHalfPrefab/pumpkinBottomHalfPrefab is NULL");
		}
		base.OnCollisionEnter(iCollision);
		float vSqrMag = iCollision.relativeVelocity.sqrMagnitude;
		if (vSqrMag >= velocityToExplode) {
			float prob = Random.value;
			if (iCollision.gameObject.name == "head" && prob < CHANCE_ON_BOSS_HEAD) { // create a chance for it to be put on boss head
				// delete pieces
				Transform pumpkinPieceOnHead = iCollision.transform.FindChild(PUMPKIN_PIECE_ON_HEAD_NAME);
				
				// delete full if there is one
				Transform pumpkinFullOnHead = iCollision.transform.FindChild(PUMPKIN_FULL_ON_HEAD_NAME);
				if (pumpkinFullOnHead != null) {
					Destroy(pumpkinFullOnHead.gameObject);
				}
				
				// delete pieces if they are, must after full delete
				if (pumpkinPieceOnHead != null) {
					Destroy(pumpkinPieceOnHead.gameObject);
				}
				
				GameObject giantPumpkin = Instantiate(pumpkinOnHeadPrefab) as GameObject;
				Transform trans = giantPumpkin.transform;
				giantPumpkin.name = PUMPKIN_FULL_ON_HEAD_NAME;
				trans.parent = iCollision.transform;
				trans.localPosition = new Vector3(0.03f, 0.14f, -0.54f);
				trans.localScale = new Vector3(1.2f, 1.2f, 1.2f);
				trans.rotation = iCollision.transform.rotation;
				// connect giantPumpkin hingeJoint to boss, so giantPumpkin joint move with boss
				giantPumpkin.hingeJoint.connectedBody = iCollision.gameObject.rigidbody;
				
				// randomly make pumpkin eye direction
				int randomX = Random.Range(0, 2);
				if (randomX == 0) {
					trans.localScale = new Vector3(-trans.localScale.x, trans.localScale.y, trans.localScale.z);
				}
			} else { 
				// create piece for boss 
				new MessageCreateWeapon(WeaponType.PumpkinPiece, currentLevel + 3, gameObject.transform.position, 1);
				new MessageCreateWeapon(WeaponType.PumpkinPiece, currentLevel + 3, gameObject.transform.position, 2);
			
				DestroyWeapon();
			}
		}
	} // end function OnCollisionEnter
} // end class GiantPumpkinWeaponScript
