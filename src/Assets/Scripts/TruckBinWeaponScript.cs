/*
 * Handles a truck bin's hits. A shared cooldown allows one explosion per explosionCoolDownTime,
 * and a coin message is created only on the first qualifying hit, while the truck's script reports
 * doesTruckStop and the boss is neither Dead nor Recovering.
 */
using UnityEngine;

public class TruckBinWeaponScript : WeaponScript {
	public GameObject truckGO;
	private float explosionCoolDownTimer			= 0.0f;
	public float explosionCoolDownTime				= 0.2f;

	protected bool hasSpawnedCoins					= false;
	
	protected override void Update() {
		// Only the cooldown is updated here; base.Update is not called.
		explosionCoolDownTimer -= Time.deltaTime;
	}
	
	protected override void OnCollisionEnter(Collision collision) {
		if(explosionCoolDownTimer <= 0.0f) {
			explosionCoolDownTimer = explosionCoolDownTime;

			if( truckGO.GetComponent<SpawnedTruckWeaponScirpt>().doesTruckStop &&
			    hasSpawnedCoins == false &&
			    GameController.instance.currentBossRef.bossState != BossState.Dead &&
			    GameController.instance.currentBossRef.bossState != BossState.Recovering){
				// Set before the message is created, so this bin never makes coins twice.
				hasSpawnedCoins = true;
				MessageCreateCoins tMessage = new MessageCreateCoins(10.0f, this.gameObject.transform);
			}

			DoExplosion(explosionRadius, explosionForce, explosionUpwardMult, collision.transform.position, collision.gameObject);
			
			//damage as boss
			if(collision.collider.gameObject.tag == "BodyPart") {
				print ("sending boss damage");
				SendBossDamage(collision);
			}
		}
	}
}
