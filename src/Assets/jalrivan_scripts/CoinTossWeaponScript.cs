/*
 * A thrown weapon whose first hit on an object tagged BodyPart may make the current boss react at
 * random; later hits do nothing.
 */
using UnityEngine;
using System;

public class CoinTossWeaponScript : FruitWeaponScript {

	bool alreadyHit;

	protected override void OnCollisionEnter(Collision collision) {
		if (alreadyHit == false && collision.gameObject.tag == "BodyPart") {
			alreadyHit = true;

			MakeBossDoRandomActions();
		}
	}

	void MakeBossDoRandomActions() {
		
		BossController iBoss = GameController.instance.currentBossRef;
		if (iBoss != null) {
			
			float rndVal = UnityEngine.Random.value;
			// 30% chance of any reaction; within it 60% dizzy (18% overall), 30% laugh (9%, of
			// which 80% pass true) and 10% puke (3%).
			if (rndVal < 0.3) {
				float rndVal2 = UnityEngine.Random.value;
				if (rndVal2 < 0.6) {
					new MessageMakeBossDizzy();
				} else if (rndVal2 < 0.9) {
					if (UnityEngine.Random.value < 0.8) {
						iBoss.MakeBossLaugh(true);
					} else {
						iBoss.MakeBossLaugh(false);
					}
				} else {
					iBoss.MakeBossPuke();
				}
			}
		}
	}
}
