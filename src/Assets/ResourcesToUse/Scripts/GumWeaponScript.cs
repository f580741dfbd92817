/*
 * Makes gum stick to the boss. On hitting the head it starts the chewing animation and creates the
 * bubble child once, set up with this weapon's level, damage and coins. It then feeds the bubble
 * one gum and calls DestroyWeapon. Hits on anything else do nothing, since the base collision
 * handling is not called.
 */
using UnityEngine;

public class GumWeaponScript : FruitWeaponScript {
	private bool isHead;
	
	protected override void Reset() {
		base.Reset();
		lastForever = true;
	}
	
	protected override void Awake() {
		base.Awake();
	} // end Awake
	
	protected override void Start() {
		base.Start();
		
	} // end Start
	
	protected override void Update() {
		base.Update();
	} // end Update
	
	protected override void OnCollisionEnter (Collision collision) {
		if (collision.gameObject.name == "head") {
			isHead = true;
			
			BossController boss = collision.gameObject.GetComponent<BodyPart>().bossController;
			boss.PlayChewingAnimation();
			Transform headGO = collision.transform;
			Transform gbsGO = headGO.FindChild("GumBubblePrefab");
			if (gbsGO == null) {
				GameObject testGO = Instantiate(prefabFruitRemainsOnHead[0]) as GameObject;
				testGO.name = "GumBubblePrefab";
				testGO.transform.parent = headGO;
				testGO.transform.localScale = new Vector3(0, 0, 0);
				testGO.transform.localPosition = new Vector3(0, -0.42f, -0.54f - headGO.position.z);
				testGO.transform.rotation = headGO.rotation;
				GumBubbleScript gbs = testGO.GetComponent<GumBubbleScript>();
				gbs.SetCurrentLevel(currentLevel);
				gbs.damage = damage[currentLevel];
				gbs.coinsPerHit = coinsPerHit[currentLevel];
				gbs.bossController = headGO.gameObject.GetComponent<BodyPart>().bossController;
				gbsGO = testGO.transform;	
			} 
			GumBubbleScript gbScript = gbsGO.gameObject.GetComponent<GumBubbleScript>();	
			// When the bubble is still busy chewing, the gum is not counted and this weapon is not
			// destroyed.
			if (gbScript.canAddMoreGum) {
				gbScript.AddGumCount();
				DestroyWeapon();
			}
		} // end if is head
	} // end OnCollisionEnter
} // end class
