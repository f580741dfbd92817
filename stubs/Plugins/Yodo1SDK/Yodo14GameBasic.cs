// Stand-in for the Yodo1 SDK's Yodo14GameBasic: channel names, music switch, exit dialog (SDK not available here).
using System;
using UnityEngine;

namespace Yodo1SDK
{
	public class Yodo14GameBasic
	{
		static MonoBehaviour exitObject;
		static Yodo1Callback.Callback exitCallback;

		// From the settings KTB_CHANNEL and KTB_PUBLISH_CHANNEL; empty when unset.
		public static string GetChannelName()
		{
			return Environment.GetEnvironmentVariable("KTB_CHANNEL") ?? "";
		}

		public static string GetPublishChannelName()
		{
			return Environment.GetEnvironmentVariable("KTB_PUBLISH_CHANNEL") ?? "";
		}

		public static bool IsMusicAvailable()
		{
			return true;
		}

		public static void SetExitGameCallback(MonoBehaviour obj, Yodo1Callback.Callback callback)
		{
			exitObject = obj;
			exitCallback = callback;
		}

		// The exit dialog: the player confirms. The answer is "Yes".
		public static void ExitGame()
		{
			Debug.Log("Yodo1: ExitGame -> Yes");
			Yodo1Callback.Deliver(exitObject, exitCallback, ExitGameCallbackParams.Result.Yes.ToString());
		}

		public class ExitGameCallbackParams
		{
			public enum Result
			{
				Yes,
				No
			}

			public Result result;

			// Reads "Yes" or "No" (anything else is No).
			public ExitGameCallbackParams(string message)
			{
				result = string.Equals(message, "Yes", StringComparison.OrdinalIgnoreCase) ? Result.Yes : Result.No;
			}
		}
	}
}
