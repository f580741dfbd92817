using UnityEngine;

// A wound on a boss body part (prefab "Prefabs/Random Wounds/Wound_<set>_<BodyPartType>").
// BodyPart gives it a type and level; its tk2dSprite shows "<WoundType><level>". A wound with a
// destroy time removes itself once that time has passed without a new hit of its type.
public class WoundScript : MonoBehaviour {
	public int woundLevel;
	public int maxWoundLevel = 3;
	public float woundDestroyTime;
	
	private WoundType woundType;
	private float destroyTimer;
	
	void Awake () {
		destroyTimer = woundDestroyTime;
	}
	
	void Update () {
		if(woundDestroyTime > 0f) {
			destroyTimer -= Time.deltaTime;
			if(destroyTimer <= 0f) {
				Destroy(gameObject);
			}
		}
	}
	
	public void SetWoundImage(WoundType iWoundType, int iWoundLevel) {
		woundType = iWoundType;
		woundLevel = iWoundLevel;
		tk2dSprite sprite = GetComponent<tk2dSprite>();
		if(sprite != null) {
			int id = sprite.GetSpriteIdByName(GetWoundImageName(woundLevel));
			if(id > 0) {
				sprite.spriteId = id;
			}
		}
	}
	
	public bool CheckIfWoundHasMoreLevel() {
		if(woundLevel + 1 >= maxWoundLevel) {
			return false;
		}
		tk2dSprite sprite = GetComponent<tk2dSprite>();
		return sprite == null || sprite.GetSpriteIdByName(GetWoundImageName(woundLevel + 1)) > 0;
	}
	
	public void SetWoundDestroyTime(float iDur) {
		woundDestroyTime = iDur;
		destroyTimer = iDur;
	}
	
	public void ResetWoundDestroyTimer() {
		destroyTimer = woundDestroyTime;
	}
	
	private string GetWoundImageName(int iWoundLevel) {
		return woundType.ToString() + iWoundLevel;
	}
}
