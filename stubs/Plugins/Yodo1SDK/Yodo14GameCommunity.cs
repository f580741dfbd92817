// Stand-in for the Yodo1 SDK's Yodo14GameCommunity (SDK not available here).
using UnityEngine;

namespace Yodo1SDK
{
	public class Yodo14GameCommunity
	{
		public static void ShowMoreGamesPage()
		{
			Debug.Log("Yodo1: ShowMoreGamesPage");
		}
	}
}
