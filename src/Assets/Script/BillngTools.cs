/*
 * Static helpers that forward purchases, paid checks and the purchase callback to the SMS payment
 * SDK, and keep settings and accumulated play time in PlayerPrefs. Play time is cached in a static
 * field on first read and written back as a string on every add, and isTrialing compares it
 * against TimeForPayGate.
 */
using UnityEngine;
using Yodo1SDK;
using System.Text;

public class BillngTools {
	public static string PRODUCT_Id_PAY_GATE="product_pay_gate";
	public static string PRODUCT_Id_DOUBLE_COINS="product_double_coins";
	public static string PRODUCT_Id_COINS_1="product_coins_1";
	public static string PRODUCT_Id_COINS_2="product_coins_2";
	public static string PRODUCT_Id_HDSUIT="product_hdsuit";
	public static string PRODUCT_Id_DZSUIT="product_dzsuit";
	public static string PRODUCT_Id_BDSUIT="product_bdsuit";
	public static string PRODUCT_Id_SRHSUIT="product_srhsuit";
	public static string PRODUCT_Id_SDSUIT="product_sdsuit";
	public static string PRODUCT_Id_SSSUIT="product_sssuit";
	
	public static string RESULT_SUCCESS="success";
	public static string RESULT_ERROR="cancel";
	public static string RESULT_FAIL="fail";
	
	public static float Coins1=5000.0f;
	public static float Coins2=20000.0f;
	
	public static string TOTAL_PLAY_TIME="TotalPlayTime";
	public static string Volume="Volume";
	public static string BossVolume="BossVolume";
	public static string IsNewGame = "IsNewGame";
	public static string MainmenuComponnet="UI";
	
	public static long TimeForPayGate=600000;//10min
	/// <summary>
	/// -1 means not read from PlayerPrefs yet; getTotalPlayTime loads it on first use.
	/// </summary>
	private static long TotalPlayTime=-1;
	
	public static float mainmenuCoins=0;//sync coins to mainmenu
	
	// check pay status,if true,user can use function
	public static bool checkPay(string payCode) {
		return Yodo14GameSmsPay.IsPaid(payCode);
	}
	
	public static void SetPayCallback(MonoBehaviour obj, Yodo1Callback.Callback callbackMethod) {
		Yodo14GameSmsPay.SetPayCallback(obj, callbackMethod);
	}
	
	public static void PayUseSdk(string product_Id) {
		Yodo14GameSmsPay.Pay(product_Id);
	}
	
	public static void setIsNewGame(int n){
		PlayerPrefs.SetInt (BillngTools.IsNewGame, n);
	}
	public static int getIsNewGame(){
		// Returns 0 when the key was never written.
		return PlayerPrefs.GetInt (BillngTools.IsNewGame, 0);
	}
	
	public static void setVolume(int sign){
		PlayerPrefs.SetInt(BillngTools.Volume, sign);
	}
	
	public static int getVolume(){
		Debug.Log("---------getVolume-------"+PlayerPrefs.GetInt(Volume, 0));
		return PlayerPrefs.GetInt(BillngTools.Volume, 0);
	}
	
	public static void setBossVolume(int sign){
		PlayerPrefs.SetInt(BillngTools.BossVolume, sign);
	}
	
	public static int getBossVolume(){
		return PlayerPrefs.GetInt(BillngTools.BossVolume, 0);
	}
	
	//check if time is more than 10min
	public static bool isTrialing(){
		// The limit itself still counts as trial: at exactly 600000 this returns true, at 600001
		// false.
		if(getTotalPlayTime()>TimeForPayGate){
			return false;
		}else{
			return true;
		}
	}
	
	/// <summary>
	/// Adds onto the lazily loaded total and persists it; e.g. stored "1000" plus 500 caches 1500
	/// and saves "1500".
	/// </summary>
	public static void addTotalPlayTime(long addtime){
		TotalPlayTime=getTotalPlayTime()+addtime;
		saveTotalPlayTime();
	}
	
	public static long getTotalPlayTime() {
		if (TotalPlayTime == -1) {
			TotalPlayTime=loadTotalPlayTime();
		}
		return TotalPlayTime;
	}
	
	private static long loadTotalPlayTime() {
		// Kept as a string because PlayerPrefs has no long setter; defaults to "0" when absent.
		string playTimeStr=PlayerPrefs.GetString(TOTAL_PLAY_TIME,"0");
		Debug.Log("playTimeStr================"+playTimeStr);
		return long.Parse(playTimeStr);
	}
	
	public static void saveTotalPlayTime() {
		// Writes the cached total, loading it first if nothing has been cached yet.
		PlayerPrefs.SetString(TOTAL_PLAY_TIME,string.Empty+getTotalPlayTime());
	}
	
	public static bool isMusicEnable(){
		return CmBillingAndroid.Instance.IsMusicEnabled();
	}
}
