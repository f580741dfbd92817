// Stand-in for 2D Toolkit's tk2dBaseSprite, the base of its sprites (plug-in not available here; nothing is drawn).
using UnityEngine;

[RequireComponent(typeof(Renderer))]
public class tk2dBaseSprite : MonoBehaviour
{
	public int spriteId;
	public Color color = Color.white;
	public Vector3 scale = Vector3.one;
	tk2dSpriteCollectionData spriteCollection;

	public tk2dSpriteCollectionData collection
	{
		get
		{
			if (spriteCollection == null)
				spriteCollection = tk2dSpriteCollectionData.Blank;
			return spriteCollection;
		}
		set { spriteCollection = value; }
	}

	public int GetSpriteIdByName(string spriteName)
	{
		return collection.GetSpriteIdByName(spriteName);
	}

	public void SwitchCollectionAndSprite(tk2dSpriteCollectionData newCollection, int newSpriteId)
	{
		collection = newCollection;
		spriteId = newSpriteId;
	}
}
