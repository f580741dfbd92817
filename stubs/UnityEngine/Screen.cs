// Stand-in for Unity's Screen (engine not available here): a 960×640 landscape phone screen.
namespace UnityEngine
{
	public static class Screen
	{
		public static int width { get { return 960; } }
		public static int height { get { return 640; } }
	}
}
