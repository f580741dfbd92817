/*
 * An arrow weapon that shows song lyrics. It pops in by scaling from zero to full size over half a
 * second, and it sometimes deals a tickle wound instead of its usual one. setRandomText picks an
 * English or a Korean line with even odds, and on level 0 it draws from only the first half of the
 * chosen list.
 */
using UnityEngine;

public class PsyLyricsWeaponScript : ArrowWeaponScript{
	public GameObject TextObject;
	public string[] allTextKorean;
	public string[] allText = new string[] {"Eh" ,"Sexy" ,"Lady" ,"Eeeeh" ,"Op" ,"Op" ,"Gangam Style!", "Eh eh eh Eeeh" ,"Op op op"};
	
	public float chanceToTickle = 0.33f;
	
	public PsyLyricsWeaponScript(){}

	protected override void Awake () {
		base.Awake ();
	}
	
	protected override void Start () {
		base.Start ();
		// Scale starts at zero so the following ScaleTo call grows the object to full size.
		gameObject.transform.localScale = Vector3.zero;
		GHUtility.ScaleTo (gameObject, Vector3.one, 0.5f);
		
		//tickle
		if (Random.value < chanceToTickle) {
			woundType = WoundType.Tickle;
		}
	}
	
	public void setRandomText(){
		//random setText
		if (Random.value < 0.5f) {
			int numOfTexts = allText.Length;
			if (currentLevel == 0) {
				// Integer division halves the pool on level 0. The 9 English lines give 4, so
				// Random.Range(0, 4) picks an index from 0 to 3.
				numOfTexts = allText.Length /2;
			} else if (currentLevel >= 1) {
				numOfTexts = allText.Length;
			}

			int index = Random.Range (0, numOfTexts);
			TextObject.GetComponent<SpriteText> ().Text = allText [index];

		} else {
			int numOfTexts = allTextKorean.Length;
			if (currentLevel == 0) {
				numOfTexts = allTextKorean.Length / 2;
			} else if (currentLevel >= 1) {
				numOfTexts = allTextKorean.Length;
			}

			int index = Random.Range (0, numOfTexts);
			// Only the Korean branch sets a font, taking the Korean font and material from the
			// game controller's font controller.
			TextObject.GetComponent<SpriteText> ().SetFont (GameController.instance.fontController.koreanFont, GameController.instance.fontController.koreanMaterial);
			TextObject.GetComponent<SpriteText> ().Text = allTextKorean [index];
		}
	}
}
