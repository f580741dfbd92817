// Stand-in for Unity's TextMesh (engine not available here): a record of the text shown.
namespace UnityEngine
{
	public class TextMesh : Component
	{
		public string text = "";
		public Color color = Color.white;
		public int fontSize;
		public float characterSize = 1f;
	}
}
