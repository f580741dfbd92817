// Stand-in for the Aarki offer-wall Android plug-in (SDK not available here: it logs what it is told, no offers).
using System.Collections.Generic;
using UnityEngine;

public static class AarkiAndroid
{
	public static void showOfferWall(string placementId, Dictionary<string, string> options)
	{
		Debug.Log("Aarki: showOfferWall " + placementId + " (no offers)");
	}
}
