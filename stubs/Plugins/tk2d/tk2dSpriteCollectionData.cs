// Stand-in for 2D Toolkit's tk2dSpriteCollectionData, a sprite collection (plug-in not available here; no images).
using System.Collections.Generic;
using UnityEngine;

public class tk2dSpriteCollectionData : MonoBehaviour
{
	// The collection that sprites use when none was given: one for all, kept outside the scene.
	static tk2dSpriteCollectionData blank;

	public List<string> spriteNames = new List<string>();

	internal static tk2dSpriteCollectionData Blank
	{
		get
		{
			if (blank == null)
			{
				blank = new tk2dSpriteCollectionData();
				blank.name = "BlankSpriteCollection";
			}
			return blank;
		}
	}

	// The id of a sprite name; a name the collection doesn't have yet is added, so every name keeps one stable id.
	public int GetSpriteIdByName(string spriteName)
	{
		int id = spriteNames.IndexOf(spriteName);
		if (id < 0)
		{
			spriteNames.Add(spriteName);
			id = spriteNames.Count - 1;
		}
		return id;
	}
}
