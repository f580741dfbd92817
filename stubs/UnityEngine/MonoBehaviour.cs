// Stand-in for Unity's MonoBehaviour (engine not available here).
using System;
using System.Collections;
using System.Reflection;

namespace UnityEngine
{
	public class MonoBehaviour : Behaviour
	{
		internal bool awoken;
		internal bool started;

		public Coroutine StartCoroutine(IEnumerator routine) { return Host.StartCoroutine(this, routine, null); }

		public Coroutine StartCoroutine(string methodName) { return StartCoroutine(methodName, null); }

		public Coroutine StartCoroutine(string methodName, object value)
		{
			MethodInfo m = Host.FindMethod(GetType(), methodName);
			if (m == null || !typeof(IEnumerator).IsAssignableFrom(m.ReturnType))
			{
				Debug.LogError("Coroutine '" + methodName + "' couldn't be started!");
				return null;
			}
			IEnumerator routine;
			try { routine = (IEnumerator)m.Invoke(this, m.GetParameters().Length == 0 ? null : new object[] { value }); }
			catch (Exception e) { Host.LogException(e); return null; }
			return Host.StartCoroutine(this, routine, methodName);
		}

		public void StopCoroutine(string methodName) { Host.StopCoroutines(this, methodName); }

		public void StopAllCoroutines() { Host.StopCoroutines(this, null); }

		/// <summary>
		/// A method name the type lacks is skipped silently when its time comes in this stub,
		/// unlike Unity, which logs that it couldn't be called.
		/// </summary>
		public void Invoke(string methodName, float time) { Host.AddInvoke(this, methodName, time); }

		public static void print(object message) { Debug.Log(message); }
	}
}
