/*
 * Switches the attached tk2dSprite to a named sprite from its collection.
 */
using UnityEngine;

public class GeneralSpriteScript : MonoBehaviour {
	public void ChangeSprite(string iSpriteName) {
		tk2dSprite theMainSprite = gameObject.GetComponent<tk2dSprite> ();
		int theId = theMainSprite.GetSpriteIdByName (iSpriteName);
		// An id of 0 is treated as not found, so that sprite is never selected here.
		if (theId != 0) {
			theMainSprite.spriteId = theId;
		} else {
			Debug.LogError ("The given sprite name doesn't exist in weapon collection");
		}
	}
}
