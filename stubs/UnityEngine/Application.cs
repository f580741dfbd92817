// Stand-in for Unity's Application (engine not available here).
using System;

namespace UnityEngine
{
	public static class Application
	{
		internal static int loadedLevelValue;

		public static int loadedLevel { get { return loadedLevelValue; } }
		public static bool isEditor { get { return false; } }
		public static int targetFrameRate { get; set; }
		public static string persistentDataPath { get { return Host.DataFolder; } }

		/// <summary>Reachable only when a game server is configured (env KTB_SERVER).</summary>
		public static NetworkReachability internetReachability
		{
			get { return string.IsNullOrEmpty(WWW.ServerBase) ? NetworkReachability.NotReachable : NetworkReachability.ReachableViaLocalAreaNetwork; }
		}

		/// <summary>Loads the level at the end of this frame.</summary>
		public static void LoadLevel(int index) { Host.RequestLevel(index, null); }

		/// <summary>Completes one frame later, when the level is loaded.</summary>
		public static AsyncOperation LoadLevelAsync(int index)
		{
			AsyncOperation op = new AsyncOperation();
			op.startFrame = Time.frameCount;
			Host.RequestLevel(index, op);
			return op;
		}

		public static void OpenURL(string url) { Console.Out.WriteLine("OpenURL: " + url); }

		public static void Quit() { Host.QuitRequested = true; }
	}
}
