// Stand-in for the Tapjoy offer-wall plug-in (SDK not available here: it logs what it is told, no offers, no points).
using UnityEngine;

public static class TapjoyPlugin
{
	public static void EnableLogging(bool enable)
	{
		Debug.Log("Tapjoy: EnableLogging " + enable);
	}

	public static void SetCallbackHandler(string handlerName)
	{
		Debug.Log("Tapjoy: SetCallbackHandler " + handlerName);
	}

	public static void RequestTapjoyConnect(string appId, string secretKey)
	{
		Debug.Log("Tapjoy: RequestTapjoyConnect");
	}

	public static void InitVideoAd()
	{
		Debug.Log("Tapjoy: InitVideoAd");
	}

	public static void SetUserDefinedColorWithIntValue(int color)
	{
		Debug.Log("Tapjoy: SetUserDefinedColorWithIntValue " + color);
	}

	public static void GetTapPoints()
	{
		Debug.Log("Tapjoy: GetTapPoints");
	}

	public static int QueryTapPoints()
	{
		Debug.Log("Tapjoy: QueryTapPoints -> 0");
		return 0;
	}

	public static void SpendTapPoints(int points)
	{
		Debug.Log("Tapjoy: SpendTapPoints " + points);
	}

	public static void ShowOffers()
	{
		Debug.Log("Tapjoy: ShowOffers (no offers)");
	}
}
