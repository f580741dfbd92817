// Stand-in for Unity's Renderer and Material (engine not available here): nothing is drawn, a record of what was set.
namespace UnityEngine
{
	public class Material : Object
	{
		public Color color = Color.white;

		public Material() { }
		public Material(Material source) { if (source != null) { name = source.name; color = source.color; } }
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		public Material material;

		public Material sharedMaterial { get { return material; } set { material = value; } }
		public Material[] materials { get { return new Material[] { material }; } set { material = value != null && value.Length > 0 ? value[0] : null; } }

		// A 1-unit box scaled by the transform.
		public Bounds bounds { get { return new Bounds(transform.position, Collider.Abs(transform.lossyScale)); } }
	}
}
