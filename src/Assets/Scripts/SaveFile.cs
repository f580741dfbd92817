/*
 * Holds the player's progress, options, timings, stats, purchases and server-sent settings as
 * public fields, which SaveLoad turns into JSON by field name. Save raises saveCount and then
 * writes under a name ending in saveCount modulo SAVE_FILE_COUNT, so consecutive saves go to
 * different files in turn. SaveBackUp writes under the current count's name plus ".bak" and leaves
 * the count as it is.
 */
using UnityEngine;
using System;

// The player's progress (GameController.saveGame / LoadGame). Save() writes it to the next of the
// three rotating files KICK_THE_BOSS_SAVE_<saveCount % 3>.bin; GameController.GetLatestSaveFile
// reads back the one with the highest saveCount. Format: see SaveLoad.
[Serializable]
public class SaveFile
{
	/// <summary>
	/// The count is raised before each write, so the file keeps the count whose remainder chose its
	/// name. A new object's first Save writes count 1.
	/// </summary>
	public int saveCount;
	public string appVersion = GHConst.APP_VERSION;
	public string GH_UDID;
	public string IMEI_ID;
	public bool isTestUser;
	
	//Player
	public float coins;
	public float diamonds;
	public int reviveCount;
	public int revivesUsed;
	public int weaponsBought;
	public int weaponsUpgraded;
	/// <summary>
	/// This array starts empty rather than null on a new object, as do the savedIAP and onSale
	/// arrays. Arrays without an initializer start null.
	/// </summary>
	public int[] weaponLevels = new int[0];
	public int[] storePurchaseCount;
	public int[] tutorialSave;
	public int[] buddyDieCount;
	public bool isInTutorialSequence;
	public bool[] newUnlockedWeapons;
	public bool[] newUnlockedStoreItems;
	/// <summary>
	/// Enum fields are stored by member name. A renamed or removed member makes the whole file fail
	/// to read, and ReadSaveFile then returns null.
	/// </summary>
	public WeaponType currentWeapon = WeaponType.None;
	public WeaponCategory currentWeaponCategory;
	public StoreCategory currentStoreCategory;
	public CostumeType lastUsedCostume;
	public Office lastUsedOffice;
	public string[] mostRecentWeapons;
	public bool[] favWeapons;
	public bool showFavBar;
	public int currentNotEnoughCoinThreshold = 3;
	public bool canShowDiamonds;
	public int totalBossOwned;
	public int totalRoomOwned;
	
	//Options
	public float volume = 1f;
	public float bossVoice = 1f;
	public bool hintOn = true;
	public bool messageOn = true;
	public bool previousWeaponButtonOn = true;
	public int playerLanguage;
	
	//Times
	public DateTime installedTime;
	public DateTime lastPlayedTime;
	public DateTime lastDailyRewardDate;
	public DateTime lastServerCheckedTime;
	public TimeSpan timeElapsed;
	public int playedConsectiveDays;
	
	//Stats
	public float totalDieCount;
	public float totalCoinsEarnt;
	public float coinsEarnt_IAP;
	public float coinsEarnt_Ads;
	public float coinsEarnt_FreeCoinsTask;
	public int coinsEarnt_DailyReward;
	public int coinsEarnt_Tapjoy;
	public int freeCoinPressCount;
	public int freeDiamondPressCount;
	
	//In-app purchases
	public int IAP_Count;
	public float IAP_Amount;
	/// <summary>
	/// This defaults to BossJoe, the first StoreItem, because the enum has no empty member.
	/// </summary>
	public StoreItem firstIAPItem;
	public TimeSpan firstIAPPurchaseTime;
	public bool hasShownPurchaseAlertToday;
	public string[] savedIAPName = new string[0];
	public string[] savedIAPDescription = new string[0];
	public string[] savedIAPPrice = new string[0];
	
	//Free coin tasks and ads
	public int[] freeCoinsTasksShownCount;
	public int lastFreeCoinTask;
	public bool needToRewardFreeCoinTaskOnStartUp;
	public bool alreadyShowedOneBossDeadTask;
	public int canViewAdsCount;
	public int canViewDeadAdsCount;
	public int tapJoyComShownCount;
	public int shownTimesBoss2Ads;
	
	//Cross promotion
	public GHAds gHAds = GHAds.KTB2;
	public DateTime gHAdsStartTime;
	public DateTime gHAdsEndTime;
	public int gHAdsMaxShowCount = 5;
	public int gHAdsShowCountLeft = 5;
	public string gHAdsMessage = "Kick the Boss 2 is available!";
	public string adsLink = "https://play.google.com/store/apps/details?id=com.evtazocorp.kicktheboss2";
	
	//Sales
	public DateTime salesBeginTime;
	public DateTime salesEndTime;
	public int[] onSaleItemIndex = new int[0];
	public int[] onSaleItemType = new int[0];
	public float[] onSaleItemPercentage = new float[0];
	public float masterOnSalePercentage;
	public int minWeaponOnSaleCount;
	
	//Server variables (ServerVars/ktb_vars.php)
	public string updateTimeStamp;
	public string latestVersion;
	public float deathAdsPercentage;
	public bool deathAdsShowOnFirstDay;
	public float deathAdsWait;
	public float deathAdsPercentageChartBoost;
	public float deathAdsPercentagePlayHaven;
	public float deathAdsPercentageEvtaZo;
	public int deathAdsEvtaZoStoreItem;
	public float freeCoinsAdsFlurry;
	public float freeCoinsAdsFlurryVideo;
	public float freeCoinsAdsChartBoost;
	public float freeCoinsAdsPlayHaven;
	public float freeCoinsAdsAarki;
	public float freeCoinsAdsSponsorPay;
	public float freeCoinsAdsTapjoy;
	public float freeDiamondsAdsFlurry;
	public float freeDiamondsAdsFlurryVideo;
	public float freeDiamondsAdsChartBoost;
	public float freeDiamondsAdsPlayHaven;
	public float freeDiamondsAdsAarki;
	public float freeDiamondsAdsTapjoy;
	public float flurryVideoRewardCoins;
	public float flurryVideoRewardDiamonds;
	public float dailyRewardCoinBase;
	public float dailyRewardCoinIncrement;
	public float playHavenClickCoinReward;
	public float chartBoostClickCoinReward;
	public bool enabledAarki;
	public bool enabledFlurry;
	public bool enabledChartboost;
	public float hoursToShowAnnouncement;
	public int dieCountToShowDiamond;
	public int firstDiamondReward;
	public bool showDiamondIAP4;
	public int maxTapJoyComShowCount;
	public bool doUnrealisticOuch;
	public bool doUnrealisticOuchFemale;
	public int maxDailyFreeCoinAdsCount;
	public float playHavenFreeCoinWaitTime;
	public bool isOfficeJerkAvailable;
	
	/// <summary>
	/// JsonSerializer.Deserialize builds the object through this constructor. Every field
	/// initializer therefore runs first, and a field missing from an older file keeps that default
	/// rather than zero.
	/// </summary>
	public SaveFile()
	{
	}
	
	public void Save()
	{
		// If SAVE_FILE_COUNT is 3, saveCount 5 becomes 6 and is written under the name ending in
		// 0. That overwrites the file last written at count 3.
		saveCount++;
		SaveLoad.WriteSaveFile(GHConst.SAVE_FILE_NAME + (saveCount % GHConst.SAVE_FILE_COUNT) + GHConst.SAVE_FILE_NAME_EXTENSION, this);
	}
	
	// A copy of the file as it was before an update of the game changes it.
	public void SaveBackUp()
	{
		// saveCount is not raised here, so the backup sits beside the file the last Save wrote.
		// For example, count 6 with 3 files gives the 0 name plus ".bak", and a second call
		// overwrites it.
		SaveLoad.WriteSaveFile(GHConst.SAVE_FILE_NAME + (saveCount % GHConst.SAVE_FILE_COUNT) + GHConst.SAVE_FILE_NAME_EXTENSION + ".bak", this);
	}
}
