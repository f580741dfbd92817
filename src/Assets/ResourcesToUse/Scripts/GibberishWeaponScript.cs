/*
 * Picks a random sprite frame for a thrown taunt and can set a random word on its text object,
 * with higher levels drawing from a larger word pool.
 */
using UnityEngine;

public class GibberishWeaponScript : ArrowWeaponScript {
	public GameObject TextObject;
	
	protected override void Awake() {
		base.Awake();
		
		tk2dSprite s = GetComponent<tk2dSprite>();
		// Five separate rolls run in order and each success overwrites the last, so frame 5 wins
		// whenever its roll passes. For example, rolls of 50, 70, 10, 10 and 95 end on frame 5.
		if (Random.Range(0, 100) > 20) {
			int t = s.GetSpriteIdByName("Annoyingwife_font" + 1);
			s.spriteId = t;
			GetComponent<GHSpriteAnimationScript>().currentFrame = 1;
		}
		if (Random.Range(0, 100) > 40) {
			int a = s.GetSpriteIdByName("Annoyingwife_font" + 2);
			s.spriteId = a;
			GetComponent<GHSpriteAnimationScript>().currentFrame = 2;
		}
		if (Random.Range(0, 100) > 60) {
			int f = s.GetSpriteIdByName("Annoyingwife_font" + 3);
			s.spriteId = f;
			GetComponent<GHSpriteAnimationScript>().currentFrame = 3;
		}
		if (Random.Range(0, 100) > 80) {
			int r = s.GetSpriteIdByName("Annoyingwife_font" + 4);
			s.spriteId = r;
			GetComponent<GHSpriteAnimationScript>().currentFrame = 4;
		}
		if (Random.Range(0, 100) > 90) {
			int e = s.GetSpriteIdByName("Annoyingwife_font" + 5);
			s.spriteId = e;
			GetComponent<GHSpriteAnimationScript>().currentFrame = 5;
		}
		
	} // end function Awake
	
	public void setRandomText() {
		string[] mainStrArr = new string[] {"Stupid", "You're dead", "Ugly", "Dumb", "Failure", "Fat", "Artard", "Dork", "Bald", "Go to hell", "Slow", "Turtle", "&@#$ You", "@$$", "..."};
		int numArrElm = mainStrArr.Length;
		// Level 0 draws from the first 5 words, and any higher level from the first 10.
		if (currentLevel == 0) {
			numArrElm = 5;
		} else if (currentLevel >= 1) {
			numArrElm = 10;
		}
		
		int randomNum = Random.Range(0, numArrElm);
		string mainStr = mainStrArr[randomNum];
		TextObject.GetComponent<SpriteText>().Text = mainStr;

	} // end function setRandomText
} // end class
