/*
 * Arrow-like weapon that tints the boss head on each body hit and may make the boss vomit.
 */
using UnityEngine;

public class FluVirusWeaponScript : ArrowWeaponScript {
	protected override void OnCollisionEnter(Collision collision) {
		// Collisions with other objects named FluVirus are ignored, so viruses do not set each
		// other off.
		if(collision.gameObject.name=="FluVirus") {
			return;
		}
		
		base.OnCollisionEnter(collision);
		
		if(collision.gameObject.tag == "BodyPart") 
		{	
			// change boss head colour
			if(bossHead != null) {
				Color thecolor = bossHead.GetComponent<tk2dBaseSprite>().color;
				// Red drops by 0.03 while above 0.7, and blue drops by 0.04 while above 0.5.
				// Starting from white, red stops changing after about ten hits and blue after
				// about thirteen.
				if(thecolor.r>0.7f) {
					thecolor.r-=0.03f;
				}
				if(thecolor.b>0.5f) {
					thecolor.b-=0.04f;
				}
				GameController.instance.ghTool.setNewColor(bossHead.GetComponent<tk2dBaseSprite>(), thecolor);
			}
			
			if(GameController.instance.currentBossRef!=null 
				&& GameController.instance.currentBossRef.bossState != BossState.None
				&& GameController.instance.currentBossRef.bossState != BossState.Recovering) 
			{
				// Puking needs an active boss (state not None or Recovering) and one of two
				// conditions: HP at or below this level's damage, or, above level 0, a positive
				// criticalMultiplier.
				if(GameController.instance.currentBossRef.currentHP<=damage[currentLevel]) {
					GameController.instance.currentBossRef.MakeBossPuke();
				} else if(criticalMultiplier>0 && currentLevel>0) {
					GameController.instance.currentBossRef.MakeBossPuke();
				}
			}
		}
	}
}
