// Stand-in for Unity's AudioClip and AudioSource (engine not available here): no sound;
// each clip played is printed, one line with its name (its Resources path when loaded) and volume.
using System;
using System.Globalization;

namespace UnityEngine
{
	public class AudioClip : Object
	{
		public float length = 1f;
		internal string path;

		internal void Print(float volume) { Console.WriteLine("sound: " + (path ?? name) + " volume " + volume.ToString(CultureInfo.InvariantCulture)); }
	}

	public class AudioSource : Behaviour
	{
		public static void PlayClipAtPoint(AudioClip clip, Vector3 position, float volume = 1f) { if (clip != null) clip.Print(volume); }
	}
}
