// Stand-in for Unity's ParticleEmitter, ParticleAnimator and ParticleSystem (engine not available here): no particles, a record of what was set.
namespace UnityEngine
{
	public class ParticleEmitter : Component
	{
		public bool enabled = true;
		public bool emit = true;
		public float minSize = 0.1f;
		public float maxSize = 0.1f;
		public float minEnergy = 3f;
		public float maxEnergy = 3f;
		public float minEmission = 50f;
		public float maxEmission = 50f;
		int emitted;

		// How many particles Emit calls asked for since the last clear.
		public int particleCount { get { return emitted; } }

		public void Emit() { emitted += (int)((minEmission + maxEmission) / 2f); }
		public void Emit(int count) { emitted += count; }
		public void ClearParticles() { emitted = 0; }
	}

	public class ParticleAnimator : Component
	{
		public Color[] colorAnimation = new Color[] { Color.white, Color.white, Color.white, Color.white, Color.white };
	}

	public class ParticleSystem : Component
	{
		public bool enableEmission = true;
		public float startSize = 1f;
		public Color startColor = Color.white;
		bool playing;

		public bool isPlaying { get { return playing; } }

		public void Play() { playing = true; }
		public void Stop() { playing = false; }
		public void Clear() { }
	}
}
