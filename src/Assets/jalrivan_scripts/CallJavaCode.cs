/*
 * Logs string callbacks about points, ads, video and virtual goods to the console, each prefixed
 * with its method name. Each public method takes a single string, which is the form Unity's
 * call-by-name messages use.
 */
using UnityEngine;

public class CallJavaCode : MonoBehaviour
{
	private string tapPointsLabel = string.Empty;
	/// <summary>
	/// Text about currency just earned: CurrencyEarned fills it, and the spend, award and
	/// featured-app callbacks reset it to empty.
	/// </summary>
	private string earnedLabel = string.Empty;

	private int bannerY = -9999;
	private bool hideBanner = false;

	private string showOffers = "show offers";
	private string featuredApp = "show full screen ad";
	private string displayAd = "banner ad";
	private string getPoints = "get tap points";
	private string spendPoints = "spend points";
	private string awardPoints = "award points";
	private string bannerHide = "hide banner";
	private string vg = "virtual goods";
	private string vgPurchasedItems = "get purchased vg items";
	
	private void Start()
	{
		// Attaches the current thread to the Java VM when the component starts.
		JavaVM.AttachCurrentThread();
	}	
	
	public void TapPointsLoaded(string message)
	{
		print("TapPointsLoaded: " + message);
	}
	
	public void TapPointsLoadedError(string message)
	{
		print("TapPointsLoadedError: " + message);
	}
	
	public void TapPointsSpent(string message)
	{
		print("TapPointsSpent: " + message);
		earnedLabel = string.Empty;
	}
	
	public void TapPointsSpendError(string message)
	{
		print("TapPointsSpendError: " + message);
		earnedLabel = string.Empty;
	}
	
	public void TapPointsAwarded(string message)
	{
		print("TapPointsAwarded: " + message);
		earnedLabel = string.Empty;
	}
	
	public void TapPointsAwardError(string message)
	{
		print("TapPointsAwardError: " + message);
		earnedLabel = string.Empty;
		
	}
	
	public void CurrencyEarned(string message)
	{
		print("CurrencyEarned: " + message);
		earnedLabel = "Just earned currency: " + message;
	}
	
	public void FeaturedAppLoaded(string message)
	{
		print("FeaturedAppLoaded: " + message);
		earnedLabel = string.Empty;
	}
	
	public void FeaturedAppError(string message)
	{
		print("FeaturedAppError: " + message);
		earnedLabel = string.Empty;
	}
	
	public void DisplayAdLoaded(string message)
	{
		print("DisplayAdLoaded: " + message);
	}
	
	public void DisplayAdError(string message)
	{
		print("DisplayAdError: " + message);
	}
	
	/// <summary>
	/// Video, display-ad and points-loaded callbacks only log and leave the label as it is.
	/// </summary>
	public void VideoReady(string message)
	{
		print("VideoReady: " + message);
	}
	
	public void VideoError(string message)
	{
		print("VideoError: " + message);
	}
	
	public void VideoComplete(string message)
	{
		print("VideoComplete: " + message);
	}
	
	public void VirtualGoodsDownloadListener(string message)
	{
		print("VirtualGoodsDownloadListener: " + message);
	}
	
	private void OnGUI()
	{
	}
}
