// Stand-in for Unity's YieldInstruction, WaitForSeconds, Coroutine and AsyncOperation (engine not available here).
using System.Collections;

namespace UnityEngine
{
	public class YieldInstruction { }

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal float seconds;

		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	/// <summary>A running coroutine; the frame loop steps it when what it waits for is over.</summary>
	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal string methodName;
		internal bool finished;
		internal object waitFor;
		internal double resumeAt;
		internal int lastFrame;

		internal Coroutine() { }

		internal bool Ready()
		{
			object w = waitFor;
			if (w is WaitForSeconds) return Time.timeD >= resumeAt;
			if (w is Coroutine) return ((Coroutine)w).finished;
			if (w is WWW) return ((WWW)w).isDone;
			if (w is AsyncOperation) return ((AsyncOperation)w).isDone;
			return true;
		}
	}

	public class AsyncOperation : YieldInstruction
	{
		internal int startFrame;
		internal bool done;

		internal AsyncOperation() { }

		public bool isDone { get { return done; } }
		public float progress { get { return done ? 1f : 0f; } }
	}
}
