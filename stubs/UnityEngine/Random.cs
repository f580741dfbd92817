// Stand-in for Unity's Random (engine not available here): System.Random with a fixed start seed, so runs repeat.
namespace UnityEngine
{
	public static class Random
	{
		static int currentSeed = 1;
		static System.Random rng = new System.Random(1);

		public static int seed
		{
			get { return currentSeed; }
			set { currentSeed = value; rng = new System.Random(value); }
		}

		public static float value { get { return (float)rng.NextDouble(); } }

		public static float Range(float min, float max) { return min + (float)rng.NextDouble() * (max - min); }

		// Max exclusive; an empty range gives min.
		public static int Range(int min, int max) { return max <= min ? min : rng.Next(min, max); }
	}
}
