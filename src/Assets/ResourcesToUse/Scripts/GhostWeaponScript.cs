/*
 * Runs a ghost attack as a timed sequence in place of a thrown projectile. The sprite starts
 * invisible, fades in, switches to its scare face, hits any boss part within 1.5 units, lingers,
 * then fades out, while a second coroutine keeps wobbling its scale. SetRandomImage picks the
 * ghost's look by weighted chance and sets randomImageIndex, which GhostBegin later uses to name
 * the scare face. Damage and the knock-up are sent once per ghost, guarded by two flags shared
 * across MakeBossCrySoon calls.
 */
using UnityEngine;
using System.Collections;

public class GhostWeaponScript : WeaponScript {
	public tk2dSprite ghostSprite;
	public float[] COOL_DOWN_RAPID_CLICK = new float[] {0.4f, 0.35f, 0.3f};
	private float FADE_DUR = 1.0f;
	private float WAIT_DUR = 0.4f;
	private float STAY_DUR = 1.0f;
	
	public AudioClip femaleScream;
	public AudioClip maleScream;
	
	protected override void Start() {
		base.Start();
		// make ghost invisible 
		Color c = ghostSprite.color;
		c.a= 0;
		ghostSprite.color = c;
		
		// ghost sits belind at first, then fade in, then change face, then hit and hear sound, finally fade out
		StartCoroutine(GhostBegin());
		StartCoroutine(ScaleGhost());
	} // end function start
	
	// sprite fade in from 0 to 1, wait 0.4 
	private IEnumerator GhostBegin() {	
		GameController.instance.ghTool.FadeTo(ghostSprite.gameObject, 1.0f, FADE_DUR);
		yield return new WaitForSeconds(FADE_DUR);
		yield return new WaitForSeconds(WAIT_DUR);
		// The face is looked up by name from the chosen image; for example, randomImageIndex 0
		// gives "ghost2_2".
		string imageName = "ghost" + (randomImageIndex+2) + "_2";
		ghostSprite.spriteId = ghostSprite.GetSpriteIdByName(imageName);
		GHUtility.PlaySound(creationSounds, transform.position, 1.0f);
		Collider[] colliders = Physics.OverlapSphere (transform.position, 1.5f);
        foreach(Collider oneCollider in colliders){
        	AttackObject(oneCollider.gameObject);
        } // end for
		
		yield return new WaitForSeconds(STAY_DUR);
		GameController.instance.ghTool.FadeTo(ghostSprite.gameObject, 0.0f, FADE_DUR);
	} // end function GhostBegin
	
	public void AttackObject(GameObject attachToObject) {
		if (attachToObject == null) {
			return;
		}
				
		if (attachToObject.tag == "BodyPart") {
			StartCoroutine(MakeBossCrySoon(attachToObject));			
		} //end if head
	} // end function AttackObject
	
	private bool bossSoundMade = false;
	private bool alreadyFlyUpBoss = false;
	private IEnumerator MakeBossCrySoon(GameObject iGO) {
		yield return new WaitForSeconds(0.2f); // make hit sound little bit late than foot steps
		// Every body part in range starts this coroutine, but only the first one to get here sends
		// damage.
		if (bossSoundMade == false) {
			bossSoundMade = true;
			SendBossDamage(iGO.GetComponent<BodyPart>());
		}
		
		if (alreadyFlyUpBoss == false && iGO.rigidbody != null) {
			alreadyFlyUpBoss = true;
			// not animated because isKinematic, so push up maually
			if (!iGO.rigidbody.isKinematic) {
				// Integer Range excludes the max, so randX is a whole number from -20 to 19.
				float randX = Random.Range(-20, 20);
				iGO.rigidbody.velocity = new Vector3(randX, 60, 0);
			}
			
			if (torqueToOthers > 0.1f) {
				iGO.rigidbody.AddTorque(0, 0, torqueToOthers);
			}
			if (explosionForce > 0.1f) {
				iGO.rigidbody.AddExplosionForce(explosionForce, transform.position, explosionRadius, explosionUpwardMult);
			}	
		}
	} // end function MakeBossCrySoon
	
	/////////////////////
	
	protected override void SetRandomImage() { // virtual
		float randDecimal = Random.value;
		
		int iRandomImagePercentageLen = randomImagePercentage.Length;
		// With the restriction on, levels 0 and 1 see only the first currentLevel weights: at
		// level 0 the loop runs zero times and the default image stays, and at level 1 only entry
		// 0 can be picked.
		if (randomImageRestrictedByLevel && currentLevel < 2 && iRandomImagePercentageLen > currentLevel) {
			iRandomImagePercentageLen = currentLevel;
		}
		
		for (int i = 0; i < iRandomImagePercentageLen; i ++) {
			// This is a weighted pick: each weight is subtracted until the roll fits. For example,
			// with weights {0.5, 0.3, 0.2} and a roll of 0.65, entry 0 leaves 0.15, and entry 1 is
			// picked.
			if (randDecimal > randomImagePercentage[i]) {
				randDecimal -= randomImagePercentage[i];
			} else {
				// found				
				tk2dSprite sprite = ghostSprite;
				if (sprite != null && i < randomImageNames.Length && randomImageNames[i] != null && randomImageNames[i].Trim() != string.Empty) {
					print("randomImageNames[i]:" + randomImageNames[i]);
					int spriteID = sprite.GetSpriteIdByName(randomImageNames[i]);
					if (spriteID > 0) {
						sprite.spriteId = spriteID;
						gameObject.name = gameObject.name + "_" + randomImageNames[i];
						randomImageIndex = i;
					}
				} 
				
				// The critical multiplier follows the picked entry even when no sprite matched its
				// name.
				if (i < randomImageCriticalMultiplier.Length) {
					criticalMultiplier = randomImageCriticalMultiplier[i];
				}
				
				break;
			} // end if randDecimal
		} // end for
	} // end function SetRandomImage
	
	public override void InitialLaunch(Vector3 aimPosition, float force) {
	}
	
	private IEnumerator ScaleGhost() {
	while (true) {
	float scaleDuration = 0.3f;
		float MAX_SCALE_CHANGE = 0.1f;
		float newX = Random.Range(1.0f - MAX_SCALE_CHANGE, 1.0f + MAX_SCALE_CHANGE);
		float newY = Random.Range(1.0f - MAX_SCALE_CHANGE, 1.0f + MAX_SCALE_CHANGE);
		GHUtility.ScaleBy(this.ghostSprite.gameObject, new Vector3(newX, newY, 1), scaleDuration);
		yield return new WaitForSeconds(scaleDuration+0.01f);
	}
	} // end function ScaleGhost
} // end class GhostWeaponScript
