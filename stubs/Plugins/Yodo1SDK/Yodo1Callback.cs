// Stand-in for the Yodo1 SDK's Yodo1Callback, the callback type of its answers (SDK not available here).
using System.Collections;
using UnityEngine;

namespace Yodo1SDK
{
	public class Yodo1Callback
	{
		public delegate void Callback(string message);

		// The SDK answers on a later frame, as the phone's SDK does through the object that asked:
		// next frame when that object is active, else at once.
		internal static void Deliver(MonoBehaviour obj, Callback callback, string message)
		{
			if (callback == null)
				return;
			if (obj != null && obj.gameObject != null && obj.gameObject.activeInHierarchy)
				obj.StartCoroutine(DeliverNextFrame(callback, message));
			else
				callback(message);
		}

		static IEnumerator DeliverNextFrame(Callback callback, string message)
		{
			yield return null;
			callback(message);
		}
	}
}
