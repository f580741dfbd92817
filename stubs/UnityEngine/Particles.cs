// Stand-in for Unity's ParticleEmitter, ParticleAnimator and ParticleSystem (engine not available here): no particles, a record of what was set.
namespace UnityEngine
{
	public class ParticleEmitter : Component
	{
		public bool enabled = true;
		public bool emit = true;

		public void Emit() { }
	}

	public class ParticleAnimator : Component
	{
		public Color[] colorAnimation = new Color[] { Color.white, Color.white, Color.white, Color.white, Color.white };
	}

	public class ParticleSystem : Component
	{
		public bool enableEmission = true;
		public float startSize = 1f;
		bool playing;

		public bool isPlaying { get { return playing; } }

		public void Play() { playing = true; }
	}
}
