// Stand-in for Unity's Debug (engine not available here): the player's log is standard output.
using System;

namespace UnityEngine
{
	public static class Debug
	{
		static string Text(object message) { return message == null ? "Null" : message.ToString(); }

		public static void Log(object message) { Console.Out.WriteLine(Text(message)); }
		public static void Log(object message, Object context) { Log(message); }
		public static void LogWarning(object message) { Console.Out.WriteLine(Text(message)); }
		public static void LogError(object message) { Console.Out.WriteLine(Text(message)); }
	}
}
