/*
 * Acts as a stake arrow. When it hits a BodyPart it adds a large blood effect, makes a cross
 * sprite pulse for several seconds, and moves the boss head's color one step toward a target
 * chosen by costume. Hits on anything else hide the cross. The base arrow collision always runs
 * first.
 */
using UnityEngine;
using System.Collections;

public class VampireStakeWeaponScript : ArrowWeaponScript {
	public tk2dSprite crossSprite;
	public GameObject bigBloodOnImpact;
	
	protected override void Start() {
		base.Start ();
	}
	
	protected override void OnCollisionEnter(Collision iCollision) {
		base.OnCollisionEnter(iCollision);

		if (iCollision.gameObject.tag == "BodyPart")
		{
			GameController.instance.InstantiatePS(bigBloodOnImpact, iCollision.transform.position, Quaternion.identity);
			StartCoroutine(GlowCross(iCollision));

			BossController bossRef = GameController.instance.currentBossRef;

			if(bossRef != null)
			{
				ChangeBossColor(bossRef.costumeType);
			}
		}
		else
		{
			crossSprite.renderer.enabled = false;
		}
	}

	//expect white at start, need to reduce
	private void ChangeBossColor(CostumeType iCostumeType)
	{
		// This is the target for unlisted costumes. Its alpha of 1 means alpha is never lowered
		// for them.
		Color colorToReduceTo = new Color(0.96f, 0.5f, 1,1);

		if (iCostumeType == CostumeType.BossAmber)
		{
			colorToReduceTo = new Color(0.54f, 0.03f, 0.03f, 0.5f);
		}
		else if (iCostumeType == CostumeType.BossDavid)
		{
			colorToReduceTo = new Color(0.96f, 0.5f, 1,0.5f);
		}
		else if (iCostumeType == CostumeType.BossDavidChon)
		{
			colorToReduceTo = new Color(0.58f, 0.73f, 0.56f ,0.5f);
		}
		else if (iCostumeType == CostumeType.BossDmitry)
		{
			colorToReduceTo = new Color(0.84f, 0.96f, 0.27f ,0.5f);
		}
		else if (iCostumeType == CostumeType.BossHeather)
		{
			colorToReduceTo = new Color(0.5f, 0.5f, 0.5f,0.5f);
		}
		else if (iCostumeType == CostumeType.BossJin)
		{
			colorToReduceTo = new Color(0.4f, 0.71f, 0.125f ,0.5f);
		}
		else if (iCostumeType == CostumeType.BossRosenberg)
		{
			colorToReduceTo = new Color(0.46f, 0.66f, 0.8f , 0.5f);
		}
		else if (iCostumeType == CostumeType.BossVampireJoe)
		{
			colorToReduceTo = new Color(0.46f, 0.66f, 0.8f,  0.5f);
		}

		// The step is 0.04 × (level + 1), so 0.04 at level 0 and 0.12 at level 2. Super mode
		// replaces it with 0.1.
		float colorReductionMultiplier = 0.04f;
		colorReductionMultiplier *= ((float) currentLevel + 1.0f);

		if(GameController.instance.isSuperMode){
			colorReductionMultiplier = 0.1f;
		}

		
		//convert to boss color
		if(bossHead != null) {
			Color tTempColor = bossHead.GetComponent<tk2dBaseSprite>().color;
			
			// Each channel drops by a whole step only while it is above its target, so it can
			// overshoot. For example, r at 0.98 with target 0.96 and step 0.12 ends at 0.86 and
			// then stays there.
			if(tTempColor.r > colorToReduceTo.r){ 
				tTempColor.r -= colorReductionMultiplier;
			}
			
			if(tTempColor.b > colorToReduceTo.b){
				tTempColor.b -= colorReductionMultiplier;
			}
			
			if(tTempColor.g > colorToReduceTo.g){
				tTempColor.g -= colorReductionMultiplier;
			}
			
			if(tTempColor.a > colorToReduceTo.a){
				tTempColor.a -= colorReductionMultiplier;
			}
			
			//set color
			GameController.instance.ghTool.setNewColor(bossHead.GetComponent<tk2dBaseSprite>(), tTempColor);
		}
	}
	private IEnumerator GlowCross(Collision iCollision) {
		
		// Twelve pulses of 0.6 s (0.3 s up to full alpha, 0.3 s down to 0.2) last about 7.2 s, and
		// then the cross is hidden with alpha 0.
		float REPEAT = 12;
		float INTERVAL_DURATION = 0.6f;
		
		Color tTempColor = crossSprite.color;
		tTempColor.a = 0;
		crossSprite.color =tTempColor;
		
		
		for(int i = 0; i < REPEAT; i++) {
			GameController.instance.ghTool.FadeTo(crossSprite.gameObject, 1f, INTERVAL_DURATION / 2);
			yield return new WaitForSeconds(INTERVAL_DURATION / 2);
			GameController.instance.ghTool.FadeTo(crossSprite.gameObject, 0.2f,INTERVAL_DURATION / 2);
			yield return new WaitForSeconds(INTERVAL_DURATION / 2);
		}


		tTempColor.a = 0;
		crossSprite.color =tTempColor;
	}

	
}
