// Stand-in for EZ GUI's SpriteText, a text label (plug-in not available here).
using UnityEngine;

[RequireComponent(typeof(Renderer))]
public class SpriteText : MonoBehaviour
{
	public string text = "";
	public Color color = Color.white;
	public float characterSize = 1f;
	public TextAsset font;
	public Material fontMaterial;

	public string Text
	{
		get { return text; }
		set { text = value; }
	}

	public Color Color
	{
		get { return color; }
		set { color = value; }
	}

	public void SetColor(Color c)
	{
		color = c;
	}

	public void SetCharacterSize(float size)
	{
		characterSize = size;
	}

	public void SetFont(TextAsset newFont, Material mat)
	{
		font = newFont;
		fontMaterial = mat;
	}

	// No font metrics here: a character is taken to be half the character size wide.
	public float GetWidth(string str)
	{
		if (str == null)
			return 0f;
		return str.Length * characterSize * 0.5f;
	}
}
