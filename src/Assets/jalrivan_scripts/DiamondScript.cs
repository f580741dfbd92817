/*
 * A coin variant that adds diamonds instead of cash.
 */
using System.Collections;
using UnityEngine;

public class DiamondScript : CoinScript {
	
	protected override IEnumerator DestroySoon() {
		// A zero-amount diamond message goes out as the flight starts; the real amount follows
		// after FLY_TIME.
		new MessageAddDiamond(0f);
		yield return new WaitForSeconds(FLY_TIME);
		
		new MessageAddDiamond(coinAmount);
		GHUtility.PlaySound(dingSound);
		Destroy(gameObject);
	}
}
