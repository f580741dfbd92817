// Stand-in for Unity's TextAsset (engine not available here).

namespace UnityEngine
{
	public class TextAsset : Object
	{
		internal string content = "";

		public string text { get { return content; } }

		public override string ToString() { return content; }
	}
}
