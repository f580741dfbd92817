/*
 * Grows a gum bubble on the boss's head one chew at a time and pops it when the level's limit is
 * reached. SetCurrentLevel must run first, since it fixes the maximum count and the anchor
 * position. AddGumCount then scales and raises the bubble and locks out further gum for EAT_DUR.
 * The last gum starts PopSoon, which deals the damage and, at level 2, pins the head to the wall
 * while the popped gum lasts.
 */
using UnityEngine;
using System.Collections;

public class GumBubbleScript : MonoBehaviour {
	protected int gumCount;
	private int currentMaxGumCount;
	public int currentLevel { get; private set; }
	public bool canAddMoreGum { get; private set; }
	public BossController bossController;
	public float damage;
	public float coinsPerHit;
	private Vector3 currentPos;

	private float EAT_DUR = 0.10f;
	private float DESTROY_TIME_AFTER_POPPED = 6.0f;
	
	private void Start() {
		canAddMoreGum = true;
	}
	
	private void Update()
	{
	}

	public void SetCurrentLevel(int iCurrentLevel) {
		currentLevel = iCurrentLevel;
		currentMaxGumCount = GetCurrentMaxCount();	
		currentPos = transform.localPosition;
	} // end SetCurrentLevel
	
	/// <summary>
	/// Levels 0, 1 and 2 allow 6, 8 and 10 gums; any other level gives 0.
	/// </summary>
	public int GetCurrentMaxCount() {
		int maxCount = 0;		
		if (currentLevel == 0) {
			maxCount = 6;
		} else if (currentLevel == 1) {
			maxCount = 8;
		} else if (currentLevel == 2) {
			maxCount = 10;
		}		
		return maxCount;
	} // end function GetCurrentMaxCount
	
	public void AddGumCount() {
		gumCount++;				
		canAddMoreGum = false;
		
		float scale = 0;
		if (gumCount == 1) {
			// This shrinks a fresh bubble almost to nothing, so the first ScaleTo grows it from
			// there.
			transform.localScale = new Vector3(0.00001f, 0.00001f, 1);
		}		
		if (gumCount < currentMaxGumCount) {
			bossController.PlayChewingAnimation();
			// Scale grows by 0.13 per gum; for example, at level 0 it reaches 5 × 0.13 = 0.65 by
			// the fifth gum and the bubble pops on the sixth.
			scale = gumCount*0.13f;
			GHUtility.ScaleTo(gameObject, new Vector3(scale, scale, 1), EAT_DUR);
			currentPos.y += 0.01f;
			GHUtility.MoveTo(gameObject, currentPos, EAT_DUR); // need wanted destination, not current destination
			
			GHUtility.PlaySound(Sound.soundGumEating);
			StartCoroutine(ResetCanAddMoreGum());
		} else if (gumCount == currentMaxGumCount) {
       		GHUtility.PlaySound(Sound.soundGumEating);
			StartCoroutine(PopSoon());	
		}
	} // end AddGumCount
	
	private IEnumerator PopSoon() {
		yield return new WaitForSeconds(2);
		// pull back a lit bit to avoid smoke bug
		if (currentLevel == 0) {
			transform.localPosition = new Vector3(0, -0.3f, -0.54f - transform.parent.position.z);
		} else if (currentLevel == 1) {
			transform.localPosition = new Vector3(0, -0.2f, -0.54f - transform.parent.position.z);
		} else if (currentLevel == 2) {
			transform.localPosition = new Vector3(0, -0.1f, -0.54f - transform.parent.position.z);
		}		
		GHUtility.PlaySound(Sound.soundSlap1);
		tk2dSprite oneSprite = gameObject.GetComponent<tk2dSprite>();
		oneSprite.spriteId = oneSprite.GetSpriteIdByName("gumExploded");
		GetComponent<AutoDestroyObject>().ResetDestroyTimer(DESTROY_TIME_AFTER_POPPED);
		new MessageAttackBoss(bossController.head, damage, WeaponType.Gum, WoundType.Bruise, coinsPerHit, 0);
		
		if (currentLevel == 2) {
			bossController.AttachBodyPartToWall(BodyPartType.Head, true, false);
			yield return new WaitForSeconds(DESTROY_TIME_AFTER_POPPED);
			bossController.AttachBodyPartToWall(BodyPartType.Head, false, false);
		}
	} // end function PopSoon
		
	private IEnumerator ResetCanAddMoreGum() {
		yield return new WaitForSeconds(EAT_DUR); // eat animation should finish, so not too fast
		canAddMoreGum = true;
	} // end function ResetCanAddMoreGum	
} // end class
