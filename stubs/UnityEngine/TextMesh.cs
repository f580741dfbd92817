// Stand-in for Unity's TextMesh (engine not available here).
namespace UnityEngine
{
	public class TextMesh : Component
	{
	}
}
