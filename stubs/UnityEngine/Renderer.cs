// Stand-in for Unity's Renderer and Material (engine not available here): nothing is drawn, a record of what was set.
namespace UnityEngine
{
	public class Material : Object
	{
	}

	public class Renderer : Component
	{
		public bool enabled = true;
	}
}
