using UnityEngine;

// Wrapper of the SponsorPay offer wall SDK. The SDK is not in this build: it logs what it is
// asked and never has offers or coins to give.
public class SponsorPayScript : MonoBehaviour
{
	public bool isQuerying;
	
	public void requestNewCoins()
	{
		isQuerying = true;
		print("SponsorPay: no new coins");
		isQuerying = false;
	}
	
	public void launchOfferWall()
	{
		print("SponsorPay: offer wall not available");
	}
}
