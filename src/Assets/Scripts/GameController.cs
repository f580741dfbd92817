/*
 * Acts as the central game singleton: it loads table data from text resources, restores the
 * player's state from a save file, writes that state back on a timer, on pause and on quit, and
 * runs the reward, sale, ad and purchase flows. Awake fills the weapon, store, localization,
 * boss-quote, objective and hint tables before LoadGame, because loading, downgrading weapons and
 * building sales all read those tables. State lives in two places, the working fields here and the
 * shared SaveFile object, and saveGame copies the fields into the SaveFile before Save. Server
 * variables fetched over HTTP are written straight into the SaveFile, where they tune daily
 * rewards, sales, ad weights and thresholds. Most player-facing actions are alert panels whose
 * button delegates finish the work, while coroutines add delays and make the network calls.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Security.Cryptography;
using System.Net.NetworkInformation;
using System.Text;
using System.IO;
using UnityEngine;

public class GameController : MonoBehaviour {
	
	/// <summary>
	/// Backing field for instance. Awake assigns it before any data loading, because LoadGame
	/// already reads GameController.instance.saveFile, so no other script should use instance
	/// before this object's Awake has run.
	/// </summary>
	static GameController shareInstance;
	public static GameController instance {
		get {
			return shareInstance;
		}
	}
	
	/// <summary>
	/// Currency totals are floats with private setters. They change through IncrementCoins,
	/// IncrementDiamonds, the reset methods and LoadGame, and saveGame copies them into
	/// saveFile.coins and saveFile.diamonds.
	/// </summary>
	public float Coins{get; private set;}
	public float Diamonds{get; private set;}
	
	/// <summary>
	/// The persisted record. LoadGame replaces it with a new SaveFile or with the newest save slot,
	/// and the server-variable and sale code write tuning values directly into its fields.
	/// </summary>
	public SaveFile saveFile;
	
	/// <summary>
	/// Seconds left until the next autosave. Update counts it down and resets it to 180 after each
	/// save, and the pause and quit handlers also reset it to 180.
	/// </summary>
	float autosaveTimer;
	
	/// <summary>
	/// Set to true only at the end of LoadGame, and saveGame returns without writing while it is
	/// false.
	/// </summary>
	public bool isGameLoaded = false;
	public GHTool ghTool;
	
	/// <summary>
	/// serverVarsLoaded becomes true only when a server response is accepted. serverVarsChecked is
	/// set after every attempt, whether the request failed or not, by both the server-variable
	/// request and the player-info request.
	/// </summary>
	public bool serverVarsLoaded;
	public bool serverVarsChecked;
	
	/// <summary>
	/// LoadGame adds one zero entry for every CostumeType value. GetTotalDieCount reads keys 0 to
	/// Count-1, so the enum values are expected to run from 0 with no gaps.
	/// </summary>
	public Dictionary<CostumeType,int> bossDieCount = new Dictionary<CostumeType, int>(); //total kill count per boss
	/// <summary>
	/// Indexed by (int)StoreItem, with one slot per enum name. saveGame hands this same array
	/// reference to saveFile, so from then on both point at one array.
	/// </summary>
	private int[] storePurchaseCount{get;set;}
	private int[] tutorialSave{get;set;}
	/// <summary>
	/// One counter per FreeCoinsTaskType. A value of 7 or more retires a task:
	/// GetFreeCoinsTaskCount and the task search skip it, and several methods set 7 directly to
	/// retire a task at once.
	/// </summary>
	public int[] freeCoinsTasksShownCount;
	
	/// <summary>
	/// Shared depth for the panels built in this class. Each panel lowers it by 0.2, and it wraps
	/// back to -7.2 once it passes -14.
	/// </summary>
	public static float alertPanelZ = -7.2f;
	
	public String GH_UDID {get;set;}
	public float Volume {get;set;}
	public float BossVoice {get;set;}
	public bool MessageOn {get;set;}
	public bool HintOn {get;set;}
	public bool ShowFavBar {get;set;}
	public bool PreviousWeaponButtonOn {get;set;}
	public DeviceType deviceType {get;set;}
	public string bundleVersion {get;set;}
	public DateTime lastPlayedTime;
	
	public int FavInstructionRemain {get;set;}
	public int UpgradeInstructionRemain {get;set;}
	
	public bool isSuperMode{get;private set;}
	public bool isTestMode{get;private set;}
	public bool addTestWeapons{get; private set;}
	
	/// <summary>
	/// Holds only the rows that passed the filter in CreateAllWeaponsInfo. GetWeaponLevel returns
	/// -1 for any type missing here, which is the same value as a weapon the player doesn't own.
	/// </summary>
	private Dictionary <WeaponType, WeaponInfo> weaponInfo = new Dictionary<WeaponType, WeaponInfo> (); //should NOT modify this!
	/// <summary>
	/// One array per WeaponCategory, in the order the rows appear in the file. GetWeaponList
	/// returns these arrays directly.
	/// </summary>
	private WeaponInfo[][] weaponInfoOrder = new WeaponInfo[GHConst.WEAPON_CATEGORY_COUNT][]; //should NOT modify this!
	public Dictionary<WeaponType, WeaponInfo> WeaponInfo {
		get {
			return weaponInfo;
		}
	}
	public WeaponType CurrentWeapon{get;set;}
	public WeaponType PreviousWeapon{get;set;}
	public WeaponCategory CurrentWeaponCategory{get;set;}
	private int weaponsUpgraded; 
	/// <summary>
	/// A new game starts this at 1. CurrentCoinsMultiplier gives the coin bonus while it is below
	/// 8, and IncrementWeaponsBought logs milestone events at 2 and 8.
	/// </summary>
	private int weaponsBought;
	
	public bool isFirstTimePlaying;
	public bool isFirstDayPlaying = true;
	
	//LANGUAGE
	public Language playerLanguage;
	public FontController fontController;
	public Dictionary<string,string[]> allBossText = new Dictionary<string,string[]>(); //not modifiable!
	public Dictionary<int,string[]> allSystemLocalization = new Dictionary<int, string[]>(); //not-modifiable
	
	public HUD hud;
	public GameObject explosionRemainsWall;
	public ForegroundController foregroundController;
	
	public BossController currentBossRef;
	
	/// <summary>
	/// Cached copies of the HUD's recent and favourite weapon lists. They are refreshed only at
	/// save time and returned as they stand when no HUD is set.
	/// </summary>
	string[] mostRecentWeapons;
	bool[] favWeapons;
	
	public SponsorPayScript sponsorPayScript;
	private GameObject russianDoll;
	public bool kiipRewardIsOn;
	public GameObject dailyRewardPanel;
	public bool isRewardPanelShow;
	
	public bool[] NewUnlockedWeapons {get;set;}
	public bool[] NewUnlockedStoreItems {get;set;}
	
	public int ReviveCount {get;set;}
	public StoreCategory CurrentStoreCategory {get;set;}
	/// <summary>
	/// Keyed by column 0 of the StoreInfo row exactly as it was read, which is the StoreItem name.
	/// </summary>
	private Dictionary<string, StoreItemRecord> storeItemRecords = new Dictionary<string, StoreItemRecord>();
	public Dictionary<string, StoreItemRecord> StoreItemRecords {
		get {
			return storeItemRecords;
		}
	}
	
	//Objective info
	public int CurrentObjSet{get;set;}
	/// <summary>
	/// Keyed by objective set index. Each value is a three-slot array indexed by objIndex.
	/// </summary>
	private Dictionary<int,ObjRecord[]> objectives = new Dictionary<int,ObjRecord[]>();
	
	/// <summary>
	/// Lookup tables for the current sale. LoadOnSaleItems rebuilds them, and GetOnSalePercentage
	/// reads them only while isSalesOn is true.
	/// </summary>
	public Dictionary<WeaponType, float> OnSaleWeaponPercentage = new Dictionary<WeaponType, float>();
	public Dictionary<StoreItem, float> OnSaleStoreItemPercentage = new Dictionary<StoreItem, float>();
	public bool isSalesOn;
	
	/// <summary>
	/// Stays empty until GetServerURL runs in Awake. Every server call in this class returns early
	/// while it is empty.
	/// </summary>
	string baseGHServerURL = string.Empty;
	/// <summary>
	/// Spawn throttles. Each spawn raises a counter, and a coroutine lowers it again after the
	/// delta, so at most 4 particle prefabs can start within any 0.05 s window and at most 10
	/// remains within any 0.3 s window.
	/// </summary>
	const int MAX_PS = 4;
	const float minPSDelta = 0.05f;
	const int MAX_REMAIN = 10;
	const float minRemainDelta = 0.3f;
	private int currentPSCount;
	private int currentRemainCount;
	
	/// <summary>
	/// Filled by loadHints. GetHint indexes this array by row position, not by the hintIndex
	/// column.
	/// </summary>
	private HintsRecord[] allHints;
	private int hintCount;
	
	/// <summary>
	/// Position in freeCoinsTasksShownCount where the next task search starts. It also names the
	/// task that AcceptFreeCoinTask acts on.
	/// </summary>
	private int currentTask;
	public bool needToCheckTapjoy;
	private bool alreadyShownTapjoyCom;
	private System.DateTime freeCoinTaskStartTime;
	
	public GameObject playHavenFreeCoinAdsGO;
	public GameObject playHavenDeathAdsGO;
	public GameObject playHavenUpdateGO;
	public GameObject playHavenGeneralAnnouncementGO;
	public GameObject playHavenAnnouncementAdsGO;
	
	public IAP_Android iAP_AndroidManager;
	
	private bool queryingTapPoints;
	private int tapjoyRewardCoins;
	private bool tapjoyInitialized;
	private float checkingGamesRewardAmount;
	private float currentDiamondReward;
	private float currentCoinReward;
	
	private int temp;
	/// <summary>
	/// Holds DateTime.MinValue until the first request, so the first foreground check after loading
	/// always passes the one-hour test and fetches server variables.
	/// </summary>
	private System.DateTime lastServerVarsCheckedTime;
	
	/// <summary>
	/// Starts true and is cleared the first time the "come back tomorrow" alert is shown. Nothing
	/// shown sets it back, so that alert appears at most once per run.
	/// </summary>
	bool showComeBackTomorrow = true;
	
	const int APP_STORE_ID_FREE = 0;
	const int APP_STORE_ID_HD = 0;
	
	#region [Lifecycle]
	/// <summary>
	/// The order of the calls here matters. Device and bundle type come first because later code
	/// reads them, and the tables must exist before LoadGame. LoadGame must come before
	/// LoadOnSaleItems, which reads saveFile and the weapon levels.
	/// </summary>
	void Awake () {
        
		isSuperMode = false;
		isTestMode = false;
		addTestWeapons = false;
			
		// GHUtility.initAllSoundClips is called before instance is assigned, so GHUtility must not
		// reach for instance during it.
		GHUtility.initAllSoundClips();
		SetDeviceAndBundleType();
		
		Application.targetFrameRate = 60;
	
		// Assigned before loading because LoadGame reads the save file through the static
		// instance.
		shareInstance = this;

		loadHints();
		CreateLocalizationDictionary();
		CreateAllWeaponsInfo();
		CreateAllBossText();
		CreateAllObjectivesInfo();
		
		CreateAllStoreItems();
		
		LoadGame ();
		
		// Sets the base server URL. LoadOnSaleItems(null) on the next line makes no network call;
		// it only re-checks the sale window saved in saveFile.
		GetServerURL();
		LoadOnSaleItems(null);
		
		
		// Looked up by tag; the field stays null when no object in the scene has that tag.
		explosionRemainsWall = GameObject.FindGameObjectWithTag("explosionRemainsWall");
	}
	
	/// <summary>
	/// Pays out a free-coin task that was interrupted. AcceptFreeCoinTask saves the flag and the
	/// task index before opening a link, and if the app restarts before PlayDelayCoinSoundBigTask
	/// clears the flag, this retires that task and shows its reward 1.5 s after start.
	/// </summary>
	IEnumerator CheckLastFreeCoinTask()
	{
		yield return new WaitForSeconds(1.5f);
		if(saveFile.needToRewardFreeCoinTaskOnStartUp)
		{
			saveFile.needToRewardFreeCoinTaskOnStartUp = false;
			freeCoinsTasksShownCount[saveFile.lastFreeCoinTask] = 7;
			ShowFreeCoinTaskRewardPanel(GHConst.FREE_COINS_TASK_AMOUNT_BIG);
		}
	}
	
	/// <summary>
	/// Starts the analytics session 3 s after launch and logs the app version. Start runs this only
	/// outside the editor.
	/// </summary>
	private IEnumerator InitAds()
	{
		yield return new WaitForSeconds(3);
		FlurryAndroid.onStartSession(GetFlurryAppKey());
		FlurryAndroid.logEvent("UserStartedAppInVersion:"+GHConst.APP_VERSION, false);
	}
	
	/// <summary>
	/// Finds the HUD by name when none is assigned in the inspector, and the Android build uses the
	/// iPhone HUD object. It then runs the same foreground checks that a resume runs, and schedules
	/// the interrupted-task payout.
	/// </summary>
	void Start(){
		
		if(!Application.isEditor)
		{
			StartCoroutine(InitAds());
		}
		
		if(hud == null)
		{
			if(deviceType == DeviceType.iPad) {
				hud = GameObject.Find("HUD_IPAD").GetComponent<HUD>();
			} else if(deviceType == DeviceType.iPhone) {
				hud = GameObject.Find("HUD_IPHONE").GetComponent<HUD>();
			} else if(deviceType == DeviceType.Android) {
				hud = GameObject.Find("HUD_IPHONE").GetComponent<HUD>();
			}
		}
		
		autosaveTimer = 180f;
		// isGameLoaded is already true here because LoadGame ran in Awake, so the balance and
		// server-variable branches in OnEnterForegroundMethod are live on the first frame.
		OnEnterForegroundMethod();
		
		new MessageRefreshStore();
		
		
		StartCoroutine(CheckLastFreeCoinTask());
	}
	
	void Update () {
		
		// Autosaves every 180 seconds of frame time.
		autosaveTimer -= Time.deltaTime;
		if(autosaveTimer < 0f){
			autosaveTimer = 180f;
			saveGame();
		}
		
		// Escape only destroys the daily reward panel. DailyRewardOkButtonDelegate doesn't run, so
		// neither the reward date nor the streak is stored, and the next daily check offers the
		// same reward again.
		if(Input.GetKey(KeyCode.Escape) && isRewardPanelShow)
		{
			DestroyObject(dailyRewardPanel);
			isRewardPanelShow = false;
		}
		
        // Debug shortcuts. They only run when isTestMode is true, and Awake sets it to false.
        if (instance.isTestMode) {
            if (Input.GetKeyDown("1")) {
                new MessageSpawnBoss(CostumeType.BossVampireJoe, Vector3.zero);
            }
            if (Input.GetKeyDown("2")) {
                new MessageSelectWeapon(WeaponType.GiantPumpkin);
            }
            if (Input.GetKeyDown("3")) {
                new MessageSelectWeapon(WeaponType.Skull);
            }
            if (Input.GetKeyDown("4")) {
				ShowGHAds(GHAds.KTB2);
            }
            if (Input.GetKeyDown("5")) {
                new MessageSelectWeapon(WeaponType.Ghost);
            }
            if (Input.GetKeyDown("6")) {
                new MessageSelectWeapon(WeaponType.VampireStake);
            }
            if (Input.GetKeyDown("7")) {
                new MessageInsertStoreItem(StoreCategory.Office, StoreItem.OfficeDmitry);
                new MessageSpawnBoss(CostumeType.BossDmitry, GHConst.BOSS_SPAWN_POS);
                IncrementStoreItemPurchaseCount(StoreItem.BossDmitry);
                IncrementStoreItemPurchaseCount(StoreItem.OfficeDmitry);
                new MessageRefreshStore();
            }
            else if (Input.GetKeyDown("9")) {
                new MessageInsertStoreItem(StoreCategory.Office, StoreItem.OfficeAmber);
                new MessageInsertStoreItem(StoreCategory.Office, StoreItem.OfficeAmberModern);
                new MessageSpawnBoss(CostumeType.BossAmber, GHConst.BOSS_SPAWN_POS);
                IncrementStoreItemPurchaseCount(StoreItem.BossAmber);
                IncrementStoreItemPurchaseCount(StoreItem.OfficeAmber);
                IncrementStoreItemPurchaseCount(StoreItem.OfficeAmberModern);
                new MessageRefreshStore();
            }
			else if(Input.GetKeyDown("8"))
			{
				DateTime result;
				DateTime.TryParse("03/01/2009 15:42:00 +0:00", out result);
				print ("test time:"+result);
			}
            else if (Input.GetKeyDown("\\")) {
                print("Downgrade ALL weapons to level 1. Must Restart App!");
                DowngradeAllWeapons(true);
            }
			else if(Input.GetKeyDown("["))
			{
				print("show diamond panel");
				ShowDiamondsPanel(true);
			}
			else if(Input.GetKeyDown("]"))
			{
				print("Reset ALl Tutorials!");
				ResetTutorials();
			}
			else if(Input.GetKeyDown("k"))
			{
				PromptToRate();
			}
        }
	}
	
	/// <summary>
	/// Saves on quit and restarts the autosave countdown.
	/// </summary>
	public void OnApplicationQuit(){
		print("GH: application quitting!");
		saveGame();
		autosaveTimer = 180f;
	}
	
	/// <summary>
	/// Saves on both pause and resume. On pause it also adds the foreground time to the saved play
	/// time. On resume it reruns the foreground checks, which also reset lastFocusTime.
	/// </summary>
	void OnApplicationPause(bool pause) {
		saveGame();
		if(pause){
			UpdateTimeElapsed();
			autosaveTimer = 180f;
		}else{
			OnEnterForegroundMethod();
		}
	}
	/// <summary>
	/// Adds the time since lastFocusTime to saveFile.timeElapsed and then moves the marker to now,
	/// so calling it twice in a row doesn't count the same span twice.
	/// </summary>
	public void UpdateTimeElapsed()
	{
		saveFile.timeElapsed += (System.DateTime.Now - lastFocusTime);		
		lastFocusTime = DateTime.Now;
	}
	
	System.DateTime lastFocusTime;
	bool startUpPlacementShown;
	bool dailyRewardGiven;
	/// <summary>
	/// Runs on start and on every resume. The daily check is started by name so that StopCoroutine
	/// can cancel one already waiting, which keeps a single panel from being queued twice. Balance
	/// checks, the start-up placement and the hourly server refresh need reachability, and most of
	/// them also need a loaded game.
	/// </summary>
	void OnEnterForegroundMethod(){
		if(HasInternet())
		{
			
			StopCoroutine("CheckDailyRewardSoon");
			StartCoroutine("CheckDailyRewardSoon");
		}
		lastFocusTime = DateTime.Now;
		
		if(HasInternet())
		{
			if(isGameLoaded && saveFile.enabledAarki)
			{
				StartCoroutine(UpdateAarkiUserBalance());
			}
			
			if(isGameLoaded)
			{
				StartCoroutine(UpdateSponsorPayBalance());
			}
	
			// The start-up placement runs at most once per run, and only after today's daily
			// reward has been claimed. Example: if the reward was last claimed yesterday, aDays is
			// 1, so nothing is shown now; after the player presses OK, lastDailyRewardDate becomes
			// today, and the next foreground sees 0 days and shows it.
			if(!startUpPlacementShown)
			{
				if(!dailyRewardGiven)
				{
					int aDays = (int)(System.DateTime.Now.Date - saveFile.lastDailyRewardDate.Date).TotalDays;
					if(aDays == 0)
					{
						dailyRewardGiven = true;
					}
				}
				
				if(dailyRewardGiven)
				{
					startUpPlacementShown = true;
					StartCoroutine(ShowStartUpPlacementSoon());	
				}
			}
		
			if(isGameLoaded)
			{
				// Re-fetches server variables at most about once an hour while the app keeps
				// running. LoadGHServerVariables stamps lastServerVarsCheckedTime when it sends
				// the request.
				if((DateTime.Now - lastServerVarsCheckedTime).TotalHours > 1)
				{
					LoadGHServerVariables();
				}
			}
		}
	}
	
	void GHAdsOkayHandler(PanelScript iPanelScript)
	{
		// Opens the link stored from the server-variable response, or the default set during the
		// version upgrade in LoadGame.
		Application.OpenURL(saveFile.adsLink);
	}
	
	void GHAdsOfficeJerkOkayHandler(PanelScript iPanelScript)
	{
		string url = "https://play.google.com/store/apps/details?id=com.fluik.OfficeJerkFree";
		Application.OpenURL(url);
	}
	
	/// <summary>
	/// Builds the house-ad panel from its prefab and raises it on iPad. It picks the message and OK
	/// handler by ad kind: OfficeJerk uses a fixed text and link, and any other value uses the
	/// server-provided message and link from saveFile.
	/// </summary>
	void ShowGHAds(GHAds iGHAds)
	{
		GameObject dailyRewardPF = (GameObject)Resources.Load("Prefabs/MISC/AlertPanel/GHAdsPanelPrefab");
		GameObject panel = (GameObject)Instantiate(dailyRewardPF);
			
		if(deviceType == DeviceType.iPad) {
			panel.transform.localPosition += new Vector3(0, 1.09f, 0);
		}
		
		PanelScript script = panel.GetComponent<PanelScript>();
		
		if(iGHAds == GHAds.OfficeJerk)
		{
			string dsc = "Office Jerk is Free and Awesome! Go DOWNLOAD it!";
			script.InitPanel(dsc, "ghAds2", GHAdsOfficeJerkOkayHandler, null);

		}
		else
		{	
			script.InitPanel(saveFile.gHAdsMessage, "ghAds1", GHAdsOkayHandler, null);
		}
		print ("Showing gh ads:"+saveFile.gHAds+"("+saveFile.gHAdsShowCountLeft+" left)");
	}
	
	
	
	/// <summary>
	/// Inside the server's UTC ad window, this shows a house ad while the show count lasts.
	/// OfficeJerk is chosen only when the last ad was KTB2 and the server marks it available,
	/// otherwise KTB2. The first two showings ever are forced to KTB2. Outside the window the count
	/// is refilled for the next window. When no house ad was shown, it falls back to the update,
	/// announcement and announcement-ads placements.
	/// </summary>
	IEnumerator ShowStartUpPlacementSoon()
	{
		yield return new WaitForSeconds(0.1f);
		bool ghAdsShown = false;
		System.DateTime currentTime = DateTime.UtcNow;
	
		if(currentTime >saveFile.gHAdsStartTime && currentTime < saveFile.gHAdsEndTime)
		{
			if(saveFile.gHAdsShowCountLeft>0)
			{
				// Trace with 5 showings left and no earlier showings: the first showing switches
				// to OfficeJerk, is then forced back to KTB2, and leaves 4. The second does the
				// same and leaves 3. From the third on, the two kinds alternate whenever
				// OfficeJerk is available.
				if(saveFile.gHAds == GHAds.KTB2 && saveFile.isOfficeJerkAvailable )
				{
					saveFile.gHAds = GHAds.OfficeJerk;
					print ("GH: Ad is Office Jerk");
				}
				else
				{
					saveFile.gHAds = GHAds.KTB2;
					print("GH: Ad is Kick the Boss 2");
				}
				
				const int TIMES_MUST_SHOW_BOSS2 = 2;
				if(saveFile.shownTimesBoss2Ads < TIMES_MUST_SHOW_BOSS2)
				{
					saveFile.shownTimesBoss2Ads++;
					saveFile.gHAds = GHAds.KTB2;
					print ("GH: Force chagned to KTB2 because need 2 consecutive times");
				}
				
				saveFile.gHAdsShowCountLeft--;
				ghAdsShown = true; 
				ShowGHAds(saveFile.gHAds);	
			}
			else
			{
				print("gh ads show count left = 0");
			}
		}
		else
		{
			saveFile.gHAdsShowCountLeft = saveFile.gHAdsMaxShowCount;
			print("Resetting gh ads show count");
		}
		
		if(!ghAdsShown)
		{
			// Shown only after server variables were accepted, and only when the server's latest
			// version string differs from this build's.
			if(serverVarsLoaded && !GHConst.APP_VERSION.Equals(saveFile.latestVersion))
			{
				ShowPlayHavenAd(PlayHavenPlacementType.newUpdate);
			}
			if(saveFile.timeElapsed.TotalHours > saveFile.hoursToShowAnnouncement)
			{
				ShowPlayHavenAd(PlayHavenPlacementType.announcement);		
			}		 
			if(saveFile.IAP_Count < 0)
			{
				ShowPlayHavenAd(PlayHavenPlacementType.announcementAds);
			}
		}
	}
	#endregion
	
	#region [Coin and Bundle Management]
	/// <summary>
	/// deviceType is assigned Android just before the checks, so only the Android branch runs and
	/// bundleVersion becomes GHConst.BUNDLE_ANDROID.
	/// </summary>
	void SetDeviceAndBundleType(){
		
		
		deviceType = DeviceType.Android;
		if(deviceType == DeviceType.iPhone){
			bundleVersion = GHConst.BUNDLE_FREE;
		}
		else if(deviceType == DeviceType.iPad){
			bundleVersion = GHConst.BUNDLE_HD;
		}else if(deviceType == DeviceType.Android){
			bundleVersion = GHConst.BUNDLE_ANDROID;
		}
	}
	
	/// <summary>
	/// Chooses between the two store IDs by bundle. The Android bundle matches neither branch and
	/// keeps the FREE value, and test mode forces FREE.
	/// </summary>
	public int GetAppID(){
		int appID = APP_STORE_ID_FREE;
		if(bundleVersion == GHConst.BUNDLE_FREE){
			appID = APP_STORE_ID_FREE;
		}
		else if(bundleVersion == GHConst.BUNDLE_HD){
			appID = APP_STORE_ID_HD;
		}
		
		if(isTestMode){
			appID = APP_STORE_ID_FREE;
		}
		return appID;
	}
	
	
	
	#endregion
	
	#region [Daily Reward Check]
	/// <summary>
	/// The coin bonus is 1.3 while fewer than 8 weapons have been bought, and owning DoubleIncome
	/// doubles the result. Example: with 3 weapons bought and DoubleIncome, the result is 2.6; with
	/// 8 bought and no DoubleIncome, it is 1.
	/// </summary>
	public float CurrentCoinsMultiplier()
	{
		float result = 1;
		if(weaponsBought < 8)
		{
			result = 1.3f;
		}
		
		int itemCount = storePurchaseCount[(int)StoreItem.DoubleIncome];
		if (itemCount >= 1) {
			result *= 2;
		}
		
		return result;
	}
	
	/// <summary>
	/// Waits 1 s in super mode and 5 s otherwise before checking, so the panel appears after
	/// start-up has settled.
	/// </summary>
	IEnumerator CheckDailyRewardSoon()
	{
		if(isSuperMode)
		{
			yield return new WaitForSeconds(1);
		}
		else
		{
			yield return new WaitForSeconds(5);
		}
		
		checkDailyReward();
	}
	
	int rewardCoins;
	int rewardHearts;
	int newConsectiveDays;
	/// <summary>
	/// Compares calendar days since the last claimed reward. With 0 days nothing happens. With 1
	/// day the streak continues. Any other gap, including a negative one after the clock moves
	/// back, restarts the streak at 1. The new streak is held in newConsectiveDays and stored only
	/// when the player presses OK.
	/// </summary>
	void checkDailyReward(){
		
		
		int days = (int)(System.DateTime.Now.Date - saveFile.lastDailyRewardDate.Date).TotalDays;
		bool rewardNeed= false;
		if(days == 0){
		}else if(days == 1){
			newConsectiveDays = saveFile.playedConsectiveDays + 1;
			rewardNeed = true;
		}else{
			newConsectiveDays = 1;
			rewardNeed = true;
		}
		
		if(rewardNeed){
		
			// Today's amount uses the streak stored before this visit, and the preview for
			// tomorrow uses that value plus one. Example: base 100, increment 50 and a stored
			// streak of 2 give 100 + 50 × 2 = 200 coins today and 250 tomorrow, and the hearts are
			// the base plus 2, then the base plus 3.
			int thisDaysConsectiveDays = saveFile.playedConsectiveDays;
			
			rewardCoins = (int)saveFile.dailyRewardCoinBase + (int)saveFile.dailyRewardCoinIncrement * calculateRewardMultiplier(thisDaysConsectiveDays);
						
			rewardHearts = GHConst.DAILY_REWARD_HEART_BASE + calculateRewardMultiplier(thisDaysConsectiveDays);
			
			int nextDayBonus = (int)saveFile.dailyRewardCoinBase + (int)saveFile.dailyRewardCoinIncrement * calculateRewardMultiplier(thisDaysConsectiveDays+1);
			int nextDayHeartBonus = GHConst.DAILY_REWARD_HEART_BASE + calculateRewardMultiplier(thisDaysConsectiveDays+1);
			
			string details = string.Empty;

			// The two layouts differ only in the blank line between today's reward and tomorrow's
			// preview, which the Korean layout leaves out.
			if(playerLanguage == Language.Korean)
			{
				details = 
				GetLocalizedString(33) +"\n"+ rewardCoins +GetLocalizedString(34)+ rewardHearts + GetLocalizedString(35)+ ".\n" +
				GetLocalizedString(36) +"\n"+ nextDayBonus+GetLocalizedString(34)+ nextDayHeartBonus + GetLocalizedString(35)+ "!";
			}
			else
			{
				details = 
					GetLocalizedString(33) +"\n"+ rewardCoins +GetLocalizedString(34)+ rewardHearts + GetLocalizedString(35)+ ".\n\n" +
					GetLocalizedString(36) +"\n"+ nextDayBonus+GetLocalizedString(34)+ nextDayHeartBonus + GetLocalizedString(35)+ "!";
			}
				
			// Both OK and Close run the same delegate, so closing the panel also claims the
			// reward.
			dailyRewardPanel = GHUtility.AlertPanel(details,GetLocalizedString(37));
			UIButton okayButton = dailyRewardPanel.transform.FindChild("OkayButton").GetComponent<UIButton>();
			UIButton closeButton = dailyRewardPanel.transform.FindChild("CloseButton").GetComponent<UIButton>();
			okayButton.SetValueChangedDelegate(new EZValueChangedDelegate(DailyRewardOkButtonDelegate));
			closeButton.SetValueChangedDelegate(new EZValueChangedDelegate(DailyRewardOkButtonDelegate));
			
			new MessageBringInReviveButton(true);
			GHUtility.PlaySound(Sound.soundPanel);
			
			isRewardPanelShow = true;
			saveFile.hasShownPurchaseAlertToday = false;
		}
	}
	
	/// <summary>
	/// Maps the streak length to a multiplier between 1 and 5. Values of 1 or less give 1, values 2
	/// to 4 map to themselves, and 5 or more give 5.
	/// </summary>
	int calculateRewardMultiplier(int iConsectiveDays)
	{
		int i = 1;
		if(iConsectiveDays <= 1){
			i = 1;
		}else if(iConsectiveDays == 2){
			i = 2;
		}else if(iConsectiveDays == 3){
			i = 3;
		}else if(iConsectiveDays == 4){
			i = 4;
		}else{
			i = 5;
		}	

		return i;
	}	
	
	/// <summary>
	/// Commits the claim: it stores today's date and the new streak, pays coins and hearts, and
	/// refills the daily ad-view allowances. It then hides the revive button after 2 s, removes the
	/// panel and saves.
	/// </summary>
	void DailyRewardOkButtonDelegate(IUIObject obj){
		GHUtility.PlaySound(Sound.SoundPurchase);
		
		saveFile.lastDailyRewardDate = System.DateTime.Now.Date;
		saveFile.playedConsectiveDays = newConsectiveDays;
		new MessageCreateCoins(rewardCoins);
		saveFile.coinsEarnt_DailyReward += (rewardCoins);
		ReviveCount += rewardHearts;
		UpdateHudReviveCount();
		
		saveFile.canViewAdsCount = saveFile.maxDailyFreeCoinAdsCount;
		saveFile.canViewDeadAdsCount = GHConst.MAX_DEAD_ADS_ACOUNT;
		StartCoroutine(HideHeartSoon());
		
		DestroyObject(obj.transform.parent.gameObject);
		isRewardPanelShow = false;
		saveGame();
	}
	
	IEnumerator HideHeartSoon()
	{
		yield return new WaitForSeconds(2);
		new MessageBringInReviveButton(false);
	}
	
	#endregion
	
	#region [Localization]
	/// <summary>
	/// Reads a CSV resource. Blank lines are skipped, and the first non-blank row is treated as the
	/// header. Column 0 is the numeric ID, and the next GHConst.LANGUAGE_COUNT columns are the
	/// translations, in the order of the Language enum. Dictionary.Add throws on a repeated ID.
	/// </summary>
	void CreateLocalizationDictionary(){
		
		string fileName = "Documents/Localization";
		StringReader reader = null;
		
		TextAsset textFile = (TextAsset)Resources.Load(fileName,typeof(TextAsset));
		reader = new StringReader(textFile.text);
		
		if (reader == null)
			Debug.Log("hints.txt not found or not readable");
		else {
			string row;
			bool firstRow = true;
			while((row = reader.ReadLine()) != null) {
				if(row.Trim() == string.Empty)
				{
					continue;
				}
				string[] columns = ParseRow(row);
				if(firstRow) {
					firstRow = false;
					continue;
				}
				
				
				int numOfLanguages = GHConst.LANGUAGE_COUNT;
				string[] localization = new string[numOfLanguages];
				
				for(int i = 0; i < numOfLanguages; i ++)
				{
					localization[i] = columns[i+1];
				}
				allSystemLocalization.Add(int.Parse (columns[0]), localization);
			}
		}
	}
	
	/// <summary>
	/// Indexes the translations by (int)playerLanguage. An unknown ID throws KeyNotFoundException
	/// instead of returning a fallback.
	/// </summary>
	public string GetLocalizedString(int textID)
	{
		return allSystemLocalization[textID][(int)playerLanguage];
	}
	
	/// <summary>
	/// Groups quotes into blocks: a row whose column 1 is non-empty names a new BossText and first
	/// flushes the collected quotes under the previous name. Columns 3 to 11 hold the quotes for
	/// the nine languages, and empty cells are dropped. The first flush goes under BossText.None,
	/// and the loop at the end flushes the last block.
	/// </summary>
	void CreateAllBossText(){
		string fileName = "Documents/BossText";
		StringReader reader = null;
		
		TextAsset textFile = (TextAsset)Resources.Load(fileName,typeof(TextAsset));
		reader = new StringReader(textFile.text);
		
		if (reader == null)
			Debug.Log("hints.txt not found or not readable");
		else {
			string row;
			bool firstRow = true;
			
			BossText currentBossText = BossText.None;			
			List<string> quotesENG = new List<string>();
			List<string> quotesGER = new List<string>();
			List<string> quotesFRE = new List<string>();
			List<string> quotesSWE = new List<string>();
			List<string> quotesSPA = new List<string>();
			List<string> quotesJPN = new List<string>();
			List<string> quotesTRD = new List<string>();
			List<string> quotesSIM = new List<string>();
			List<string> quotesKOR = new List<string>();
			
			List<string>[] bossDictionary = {quotesENG, quotesGER, quotesFRE,quotesSWE, quotesSPA,quotesJPN, quotesTRD,quotesSIM, quotesKOR};
			
			while((row = reader.ReadLine()) != null) {
				if(row.Trim() == string.Empty)
				{
					continue;
				}
				string[] columns = ParseRow(row);
				if(firstRow) {
					firstRow = false;
					continue;
				}
				
				string nextBossText = columns[1];
				
				if(!nextBossText.Equals(string.Empty))
				{
					for(int i=0;i<9;i++)
					{
						allBossText.Add(GetBossTextKey(currentBossText,(Language)i), bossDictionary[i].ToArray());
						bossDictionary[i].Clear();
					}
					// If the name isn't a BossText value, currentBossText keeps the previous name,
					// so the next flush adds that key a second time and Dictionary.Add throws.
					object result = GHUtility.GetEnum(typeof(BossText), nextBossText);
					if(result == null)
					{
						Debug.LogError("can't find "+nextBossText);
					}
					else
					{
						currentBossText = (BossText)(int)result;
					}
				}
				
				for(int i=0;i<9;i++)
				{
					if(columns[i+3] != string.Empty)
					{
						bossDictionary[i].Add(columns[i+3]);
					}
				}
			}	
			
			for(int i=0;i<9;i++)
			{
				allBossText.Add(GetBossTextKey(currentBossText,(Language)i), bossDictionary[i].ToArray());
			}
		}
	}
	
	/// <summary>
	/// Builds keys in the form EnumName_Language, the same form CreateAllBossText stores under. For
	/// example, a BossText value Foo with Language.German gives Foo_German.
	/// </summary>
	public string GetBossTextKey(BossText iBossText, Language iLanguage)
	{
		return iBossText.ToString()+"_"+(Language)iLanguage;	
	}
	
	/// <summary>
	/// Random.Range with int bounds excludes the upper bound, so every index from 0 to count-1 can
	/// be picked. The method returns null when the block has no quotes in the current language.
	/// </summary>
	public string GetRandomBossText(BossText iBossText)
	{
		string[] allMessages = allBossText[GetBossTextKey(iBossText,playerLanguage)];
		int count = allMessages.Length;
		if(count > 0)
		{
			return allMessages[UnityEngine.Random.Range(0,count)];
		}
		return null;
	}
	
	public string GetBossText(BossText iBossText, int iQuoteID)
	{
		return allBossText[GetBossTextKey(iBossText,playerLanguage)][iQuoteID];
	}
	#endregion
	
	#region [save+load functionality]
	public void resetCoins (){
		this.Coins = 0f;
	}
	public void resetDiamonds (){
		this.Diamonds = 0f;
	}
	
	/// <summary>
	/// Only runs on iPhone and iPad, so the Android build keeps whatever language LoadGame set. It
	/// maps the stored PlayerPrefs language code to a Language value, and unknown or missing codes
	/// give English.
	/// </summary>
	void loadDefaultLanguage()
	{
		if(deviceType == DeviceType.iPhone || deviceType == DeviceType.iPad)
		{
			string thisLanguage = PlayerPrefs.GetString("Language");
			
			Language finalLanguage = Language.English;
			
			if(thisLanguage.Equals("zh-Hant")){
				finalLanguage = Language.Chinese_Trad;
			}
			else if(thisLanguage.Equals("zh-Hans")){
				finalLanguage = Language.Chinese_Simp;
			}
			else if(thisLanguage.Equals("ja")){
				finalLanguage = Language.Japanese;
			}
			else if(thisLanguage.Equals("sv")){
				finalLanguage = Language.Swedish;
			}
			else if(thisLanguage.Equals("fr")){
				finalLanguage = Language.French;
			}			
			else if(thisLanguage.Equals("de")){
				finalLanguage = Language.German;
			}
			else if(thisLanguage.Equals("es")){
				finalLanguage = Language.Spanish;
			}
			else if(thisLanguage.Equals("ko"))
			{
				finalLanguage = Language.Korean;
			}
		
			ChangeLanguage(finalLanguage);
		}
	}
	
	/// <summary>
	/// The three arrays are parallel, one entry per in-app product, in the same order. LoadGame
	/// calls this after an app-version change.
	/// </summary>
	void InitializeSavedIAPNames()
	{
		saveFile.savedIAPName = new string[]
		{
			"Dmitry",
			"2 500 Coins",
			"25 000 Coins",
			"75 000 Coins",
			"200 000 Coins",
			"Double Income",
			"110 Diamonds",
			"660 Diamonds",
			"1375 Diamonds",
			"3100 Diamonds"
		};
		
		saveFile.savedIAPDescription = new string[]
		{
			"Meet Dmitry with new background and weapon",
			"Get 2,500 Coins",
			"Get 25,000 Coins",
			"Get 75,000 Coins",
			"Get 200,000 Coins",
			"Double your income rate",
			"Get 110 Diamonds",
			"Get 660 Diamonds. 20% More Free!",
			"Get 1375 Diamonds. 25% More Free!",
			"Get 3100 Diamonds. (40% More Free. Best Value!)"
		};
		
		saveFile.savedIAPPrice = new string[]
		{
			"0.99",
			"0.99",
			"4.99",
			"9.99",
			"19.99",
			"1.99",
			"0.99",
			"4.99",
			"9.99",
			"19.99"
		};
	}
	
	/// <summary>
	/// Checks the three rotating slots and keeps the one with the highest saveCount. The comparison
	/// is strictly greater, so a slot with count 0 is never picked and ties keep the lower slot.
	/// Example: slots holding counts 6, 7 and 8 give slot 2. When no slot qualifies, it reads the
	/// single-file name.
	/// </summary>
	SaveFile GetLatestSaveFile()
	{
		SaveFile result = null; 
		int maxSaveCount = 0; 
		for(int i = 0; i<3; i++)
		{
			string fileName = "KICK_THE_BOSS_SAVE_"+i+".bin";
			SaveFile aSaveFile = SaveLoad.ReadSaveFile(fileName) as SaveFile;

			if(aSaveFile != null)
			{
				if(aSaveFile.saveCount > maxSaveCount)
				{
					maxSaveCount = aSaveFile.saveCount; 
					result = aSaveFile;
				}
			}
		}
		
		if(result == null)
		{
			result = SaveLoad.ReadSaveFile("KICK_THE_BOSS_SAVE.bin") as SaveFile;
		}
		
		return result;
	}
	
	/// <summary>
	/// Every array is first filled with defaults sized to the current enums and constants. Saved
	/// arrays are then copied over up to the shorter length, so an older save that lacks new
	/// entries leaves them at 0 or false, and extra saved entries are ignored.
	/// </summary>
	private void LoadGame() {	
		
		NewUnlockedWeapons = new bool[GHConst.WEAPON_COUNT];
		  for(int i = 0; i < NewUnlockedWeapons.Length; i++) {
			NewUnlockedWeapons[i] = false;
			}
		
		NewUnlockedStoreItems = new bool[GHConst.STORE_ITEM_COUNT];
		  for(int i = 0; i < NewUnlockedStoreItems.Length; i++) {
			NewUnlockedStoreItems[i] = false;
		}
		
		for(int i = 0; i < Enum.GetNames(typeof(CostumeType)).Length; i++)
		{
			bossDieCount.Add((CostumeType)i, 0);
		}
		
		freeCoinsTasksShownCount = new int[Enum.GetNames(typeof(FreeCoinsTaskType)).Length];
		for(int i=0;i<freeCoinsTasksShownCount.Length;i++)
		{
			freeCoinsTasksShownCount[i] = 0;
		}
		
		storePurchaseCount = new int[Enum.GetNames(typeof(StoreItem)).Length];
		for(int i = 0; i < storePurchaseCount.Length; i++) {
			storePurchaseCount[i] = 0;
		}
		
		tutorialSave = new int[GHConst.TUTORIAL_TYPE_COUNT];
		for(int i = 0; i < GHConst.TUTORIAL_TYPE_COUNT; i++)
		{
			tutorialSave[i] = 0;
		}
		
		SaveFile savedFile = GetLatestSaveFile();
		
		PreviousWeapon = WeaponType.None;
		// When BillngTools.isTrialing() returns true, a new save is built and the loaded slot is
		// not used. Otherwise the newest slot becomes saveFile.
		if(BillngTools.isTrialing())
		{
			saveFile = new SaveFile();
			print ("New Game");
			GH_UDID = string.Empty;
			isFirstTimePlaying = true;
			
			CurrentWeapon = WeaponType.None;
			CurrentWeaponCategory = WeaponCategory.Office;
		  
			weaponsUpgraded = 0;
			weaponsBought = 1;
			
			CurrentStoreCategory = StoreCategory.Boss;
			ReviveCount = 0;
			Volume = 1f;
			BossVoice = 1f;
		  	HintOn = true;
		  	MessageOn = true;
		  	PreviousWeaponButtonOn = true;
			playerLanguage = Language.Chinese_Simp;
			Coins = 500;
			Diamonds = 0;
			ReviveCount = 5;
			ShowFavBar = false;
			
			saveFile.lastDailyRewardDate= DateTime.Now.Date;
			// Trace of the store counts for a new game: BossJoe goes to 1 here.
			// DownGradeAllStrores(true) then sets every item to 1 and adds one more to BossJoe, so
			// BossJoe ends at 2. DowngradeAllWeapons(true) puts every weapon in weaponInfo at
			// level 0.
			IncrementStoreItemPurchaseCount(StoreItem.BossJoe);
			
			saveFile.isInTutorialSequence = true;
			DateTime.TryParse("12/13/2012 00:00:00 +0:00", out saveFile.gHAdsStartTime);
			DateTime.TryParse("12/17/2012 23:59:00 +0:00", out saveFile.gHAdsEndTime);
			saveFile.timeElapsed = TimeSpan.FromSeconds(0);	
			saveFile.installedTime = System.DateTime.Now;
			
			saveFile.totalCoinsEarnt = 0;
			
			
			SetIMEI_ID();
			loadDefaultLanguage();
			DowngradeAllWeapons(true);
			DownGradeAllStrores(true);
			
			
			saveGame();
			
		}else{
			
			saveFile = savedFile;
		
			bool anythingChanged = false;
			print ("last saved version:"+saveFile.appVersion+ ", currnet version:"+GHConst.APP_VERSION);
			// When the saved version differs from this build, a backup is taken and
			// anythingChanged triggers the update steps further down.
			if(!saveFile.appVersion.Equals(GHConst.APP_VERSION))
			{
				anythingChanged = true;
				saveFile.SaveBackUp();
			}
			
			
			// Adds the coins that BillngTools holds in mainmenuCoins on top of the saved total
			// once, then zeroes the holder so a later load can't add them again.
			if(BillngTools.mainmenuCoins > 0)
			{
				Coins = saveFile.coins+BillngTools.mainmenuCoins;
				BillngTools.mainmenuCoins = 0;
			}
			else
			{		
				Coins = saveFile.coins;
			}
			
			UnityEngine.Debug.LogError(saveFile.coins + " " + BillngTools.mainmenuCoins);
			Diamonds = saveFile.diamonds;
			
			lastPlayedTime = saveFile.lastPlayedTime;
			GH_UDID = saveFile.GH_UDID;
			
			// A missing or empty ID is replaced with a new one from CreateOpenUDID.
			if(GH_UDID == null || GH_UDID == string.Empty)
			{
				print("werid ghudid, creating a new one...");
				GH_UDID = CreateOpenUDID();
			}
			
			
			Debug.Log("loading save: Coins:"+Coins+", last time:"+lastPlayedTime+", diamonds:"+Diamonds);
			CurrentWeapon = WeaponType.None;
			CurrentWeaponCategory = saveFile.currentWeaponCategory;
			
			LoadAllWeaponLevels(saveFile.weaponLevels);
			
			
		
			weaponsUpgraded = saveFile.weaponsUpgraded;
			weaponsBought = saveFile.weaponsBought;
			
			// Turns off after the calendar date has moved at least one day past the install date.
			// The field isn't saved and starts true on every launch.
			if(isFirstDayPlaying)
			{
				if((System.DateTime.Now.Date - GameController.instance.saveFile.installedTime.Date).Days >= 1)
				{
					isFirstDayPlaying = false;
				}
			}
			
			
			CurrentStoreCategory = saveFile.currentStoreCategory;
			ReviveCount = saveFile.reviveCount;
			
			//boss die count
			int[] tempDieCount = saveFile.buddyDieCount;
			// The dictionary indexer adds keys it doesn't have, so a saved array longer than
			// CostumeType creates extra keys instead of throwing.
			if(tempDieCount != null){
				for(int i=0;i<tempDieCount.Length;i++) {					
					bossDieCount[(CostumeType)i] = tempDieCount[i];
				}				
			}
			
			int[] tempShownCount = saveFile.freeCoinsTasksShownCount;
			if(tempShownCount != null){
				for(int i = 0; i < tempShownCount.Length; i++) {
					if(i < freeCoinsTasksShownCount.Length)
					{
						freeCoinsTasksShownCount[i] = tempShownCount[i];
					}
				}				
			}
			
			//store count
			int[] tempStoreCount = saveFile.storePurchaseCount;
			if(tempStoreCount != null){
				for(int i = 0; i < tempStoreCount.Length; i++) {
					if(i < storePurchaseCount.Length)
					{
						storePurchaseCount[i] = tempStoreCount[i];
					}					
				}				
			}
			int[] tempTutorialSave = saveFile.tutorialSave;
			if(tempTutorialSave != null){
				for(int i = 0; i < tempTutorialSave.Length; i++) {
					if(i < tutorialSave.Length){
						tutorialSave[i] = tempTutorialSave[i];
					}	
				}				
			}	
			

			if(saveFile.newUnlockedWeapons != null){
				for(int i = 0; i < NewUnlockedWeapons.Length; i++) {
					if(i < saveFile.newUnlockedWeapons.Length) {
						NewUnlockedWeapons[i] = saveFile.newUnlockedWeapons[i];
					}
				}
			}
			
			if(saveFile.newUnlockedStoreItems != null){
				for(int i = 0; i < NewUnlockedStoreItems.Length; i++) {
					if(i < saveFile.newUnlockedStoreItems.Length) {
						NewUnlockedStoreItems[i] = saveFile.newUnlockedStoreItems[i];
					}
				}
			}
			
			// Each upgrade step runs once for saves older than its version. The tiny addition
			// keeps a stored version equal to a threshold from counting as below it after float
			// rounding. A version string that fails to parse, such as one with two dots, becomes 0
			// and runs every step. Example: a save from 2.1 skips the ID reset, sets the coin
			// threshold to 3 and resets the house-ad fields.
			float appVersion = 0;
			float.TryParse(saveFile.appVersion, out appVersion);
			appVersion +=0.000001f;
			if(appVersion < 2)
			{
				SetIMEI_ID();
			}
			
			if(appVersion < 2.2)
			{
				saveFile.currentNotEnoughCoinThreshold = 3;
			}
			
			if(appVersion < 2.4)
			{
				DateTime.TryParse("12/13/2012 00:00:00 +0:00", out saveFile.gHAdsStartTime);
				DateTime.TryParse("12/17/2012 23:59:00 +0:00", out saveFile.gHAdsEndTime);
				saveFile.gHAds = GHAds.KTB2;
				saveFile.gHAdsMaxShowCount = 5;
				saveFile.gHAdsShowCountLeft = saveFile.gHAdsMaxShowCount;
				saveFile.gHAdsMessage = "Kick the Boss 2 is available!";
				saveFile.adsLink = "https://play.google.com/store/apps/details?id=com.evtazocorp.kicktheboss2";
			}
				// After an app update the in-app product names are rewritten, and on non-Android
				// devices task 0 is reopened. The block after both branches then sets task 0 back
				// to 7 on non-Android.
				if(anythingChanged){
					InitializeSavedIAPNames();
					print("player just updated");
					
					if(deviceType != DeviceType.Android)
					{
						freeCoinsTasksShownCount[0] = 0;
					}
				}
				
			Volume = saveFile.volume;
		  	HintOn = saveFile.hintOn;
			BossVoice = saveFile.bossVoice;
		  	MessageOn = saveFile.messageOn;
		  	PreviousWeaponButtonOn = saveFile.previousWeaponButtonOn;
		
			// The saved int is cast back to Language without a range check.
			playerLanguage = (Language)saveFile.playerLanguage;
			
			//fav bar showing is not saved.
			ShowFavBar = false;
		}
		
		// These run after both branches, so the volume values from BillngTools replace both the
		// defaults and the saved values.
		Volume = BillngTools.getVolume();
		BossVoice = BillngTools.getBossVolume();
		if(deviceType != DeviceType.Android)
		{
			freeCoinsTasksShownCount[0] = 7;
		}
		
		// The twitter task is retired on every load. The Revive count is reset to 1 on every load,
		// so GetCurrentHeartPrice starts at its lowest tier each run.
		freeCoinsTasksShownCount[(int)FreeCoinsTaskType.twitter] = 7;
		
		storePurchaseCount[(int)StoreItem.Revive] = 1;
		if(isTestMode)
		{
			Coins = 1000000;
			Diamonds = 10000;
		}
		isGameLoaded = true;
	}
	
	
	/// <summary>
	/// Records the request time before starting it, and that time drives the hourly gate in
	/// OnEnterForegroundMethod. The player-info post is sent together with the variable fetch.
	/// </summary>
	public void LoadGHServerVariables()
	{
		if(baseGHServerURL == string.Empty){
			return;
		}
		
		if(HasInternet())
		{
			lastServerVarsCheckedTime = System.DateTime.Now;
			StartCoroutine(LoadGHServerVariablesEnum());
			UpdatePlayerInfo();
		}
	}
	
	/// <summary>
	/// Returns the value's string form, or an empty string and an error log when the value is null.
	/// </summary>
	string TryGettingResponseData(object iResponseData)
	{
		if(iResponseData == null)
		{
			Debug.LogError("Failed to parse the json object");
		}
		else
		{
			return iResponseData.ToString();
		}
		return string.Empty;
	}
	
	/// <summary>
	/// A missing key gives null from the Hashtable indexer, so the result is an empty string. The
	/// log is optional so that LoadOnSaleItems can probe for numbered keys quietly.
	/// </summary>
	string TryGettingResponseData(Hashtable iResponse, string iKey, bool iNeedToLogError)
	{
		string result = string.Empty;
		if(iResponse == null)
		{
			Debug.LogError("Hashtable is null!");
			return result;
		}
		
		object value = iResponse[iKey];
		if(value == null)
		{
			if(iNeedToLogError)
			{
				Debug.LogError("Failed to parse the json object:"+iKey);
			}
			
		}
		else
		{
			result = value.ToString();
		}
		return result;
	}
	
	string TryGettingResponseData(Hashtable iResponse, string iKey)
	{
		return TryGettingResponseData(iResponse,iKey,true);
	}
	
	/// <summary>
	/// Posts the bundle version to the variables page. The time-stamped query parameter makes every
	/// request URL differ down to the second, so an HTTP cache can't serve an earlier reply.
	/// </summary>
	IEnumerator LoadGHServerVariablesEnum()
	{
		if(baseGHServerURL == string.Empty){
			yield return null;
			yield break;
		}
		
		string url = baseGHServerURL + "ServerVars/ktb_vars.php";
		DateTime timeNow = DateTime.Now;
		url += "?dummyVar="+timeNow.Year+"_"+timeNow.Month+"_"+timeNow.Day+"_"+timeNow.Hour+"_"+timeNow.Minute+"_"+timeNow.Second;
		WWWForm form = new WWWForm();  
		form.AddField("bundleVersion",bundleVersion);

		WWW www = new WWW(url,form);
		yield return www;
		
		if(www.error == null) {
			if(www.text == string.Empty){
				print("No result returned. Don't do anything...");
			}
			else if(MiniJSON.jsonDecode(www.text)==null)
			{
				print("error in parsing the www.text (Probably page missing)"); 
			}
			else
			{
				Hashtable responseData = MiniJSON.jsonDecode(www.text) as Hashtable;
				
	
				if(responseData != null)
				{
					
					
					// Accepts the reply when isTesting is "false", or when it is "true" and the
					// app runs in super mode. A missing isTesting key reads as an empty string, so
					// the whole reply is ignored.
					if(TryGettingResponseData(responseData, "isTesting")=="false" 
					   || ((TryGettingResponseData(responseData, "isTesting")=="true") && isSuperMode))
					{
						serverVarsLoaded = true;
						// On failure, each TryParse below writes its type's default (0, false or
						// DateTime.MinValue) into the out field. A key missing from an accepted
						// reply therefore resets the saved setting instead of keeping the old
						// value.
						saveFile.updateTimeStamp = TryGettingResponseData(responseData, "updateTimeStamp");
						saveFile.latestVersion = TryGettingResponseData(responseData, "latestVersion");
						
						
						DateTime.TryParse(TryGettingResponseData(responseData, "gHAdsStartTime"), out saveFile.gHAdsStartTime);
						DateTime.TryParse(TryGettingResponseData(responseData, "gHAdsEndTime"), out saveFile.gHAdsEndTime);
						int gHAdsInInt = 0;
						int.TryParse(TryGettingResponseData(responseData, "gHAds"), out gHAdsInInt);
						// An absent or non-numeric value gives 0, cast to GHAds.
						saveFile.gHAds = (GHAds)gHAdsInInt;
						
						
						int.TryParse(TryGettingResponseData(responseData, "gHAdsMaxShowCount"), out saveFile.gHAdsMaxShowCount);
						saveFile.adsLink = TryGettingResponseData(responseData, "adsLink");
						
						
						saveFile.gHAdsMessage = TryGettingResponseData(responseData, "gHAdsMessage");
						
						
						float.TryParse(TryGettingResponseData(responseData, "deathAdsPercentage"), out saveFile.deathAdsPercentage);
						bool.TryParse(TryGettingResponseData(responseData, "deathAdsShowOnFirstDay"), out saveFile.deathAdsShowOnFirstDay);
						float.TryParse(TryGettingResponseData(responseData, "deathAdsWait"), out saveFile.deathAdsWait);
						
						
						float.TryParse(TryGettingResponseData(responseData, "deathAdsPercentageChartBoost"), out saveFile.deathAdsPercentageChartBoost);
						float.TryParse(TryGettingResponseData(responseData, "deathAdsPercentagePlayHaven"), out saveFile.deathAdsPercentagePlayHaven);
						
						float.TryParse(TryGettingResponseData(responseData, "deathAdsPercentageEvtaZo"), out saveFile.deathAdsPercentageEvtaZo);				
						
						float.TryParse(TryGettingResponseData(responseData, "freeCoinsAdsFlurry"), out saveFile.freeCoinsAdsFlurry);		
						float.TryParse(TryGettingResponseData(responseData, "freeCoinsAdsFlurryVideo"), out saveFile.freeCoinsAdsFlurryVideo);		
						float.TryParse(TryGettingResponseData(responseData, "freeCoinsAdsChartBoost"), out saveFile.freeCoinsAdsChartBoost);		
						float.TryParse(TryGettingResponseData(responseData, "freeCoinsAdsPlayHaven"), out saveFile.freeCoinsAdsPlayHaven);		
						float.TryParse(TryGettingResponseData(responseData, "freeCoinsAdsAarki"), out saveFile.freeCoinsAdsAarki);
						float.TryParse(TryGettingResponseData(responseData, "freeCoinsAdsSponsorPay"), out saveFile.freeCoinsAdsSponsorPay);
						
						
						float.TryParse(TryGettingResponseData(responseData, "freeDiamondsAdsFlurry"), out saveFile.freeDiamondsAdsFlurry);		
						float.TryParse(TryGettingResponseData(responseData, "freeDiamondsAdsFlurryVideo"), out saveFile.freeDiamondsAdsFlurryVideo);		
						float.TryParse(TryGettingResponseData(responseData, "freeDiamondsAdsChartBoost"), out saveFile.freeDiamondsAdsChartBoost);		
						float.TryParse(TryGettingResponseData(responseData, "freeDiamondsAdsPlayHaven"), out saveFile.freeDiamondsAdsPlayHaven);		
						float.TryParse(TryGettingResponseData(responseData, "freeDiamondsAdsAarki"), out saveFile.freeDiamondsAdsAarki);
						
						
						float.TryParse(TryGettingResponseData(responseData, "flurryVideoRewardCoins"), out saveFile.flurryVideoRewardCoins);
						float.TryParse(TryGettingResponseData(responseData, "dailyRewardCoinBase"), out saveFile.dailyRewardCoinBase);
						float.TryParse(TryGettingResponseData(responseData, "dailyRewardCoinIncrement"), out saveFile.dailyRewardCoinIncrement);
						
						float.TryParse(TryGettingResponseData(responseData, "playHavenClickCoinReward"), out saveFile.playHavenClickCoinReward);
						float.TryParse(TryGettingResponseData(responseData, "chartBoostClickCoinReward"), out saveFile.chartBoostClickCoinReward);
						
						
						float.TryParse(TryGettingResponseData(responseData, "flurryVideoRewardDiamonds"), out saveFile.flurryVideoRewardDiamonds);
						
						
						bool.TryParse(TryGettingResponseData(responseData, "enabledAarki"), out saveFile.enabledAarki);
						
						bool.TryParse(TryGettingResponseData(responseData, "enabledFlurry"), out saveFile.enabledFlurry);
						
						bool.TryParse(TryGettingResponseData(responseData, "enabledChartboost"), out saveFile.enabledChartboost);
						
					
						int.TryParse(TryGettingResponseData(responseData, "deathAdsEvtaZoStoreItem"), out saveFile.deathAdsEvtaZoStoreItem);
						
						
						float.TryParse(TryGettingResponseData(responseData, "hoursToShowAnnouncement"), out saveFile.hoursToShowAnnouncement);
							
						int.TryParse(TryGettingResponseData(responseData, "dieCountToShowDiamond"), out saveFile.dieCountToShowDiamond);
						int.TryParse(TryGettingResponseData(responseData, "firstDiamondReward"), out saveFile.firstDiamondReward);
						
						
						bool.TryParse(TryGettingResponseData(responseData, "showDiamondIAP4"), out saveFile.showDiamondIAP4);

						DateTime.TryParse(TryGettingResponseData(responseData, "currentTime"), out saveFile.lastServerCheckedTime);
						
						int.TryParse(TryGettingResponseData(responseData, "maxTapJoyComShowCount"), out saveFile.maxTapJoyComShowCount);
						
						bool.TryParse(TryGettingResponseData(responseData, "doUnrealisticOuch"), out saveFile.doUnrealisticOuch);
						bool.TryParse(TryGettingResponseData(responseData, "doUnrealisticOuchFemale"), out saveFile.doUnrealisticOuchFemale);
						
						int.TryParse(TryGettingResponseData(responseData, "maxDailyFreeCoinAdsCount"), out saveFile.maxDailyFreeCoinAdsCount);
						float.TryParse(TryGettingResponseData(responseData, "playHavenFreeCoinWaitTime"), out saveFile.playHavenFreeCoinWaitTime);
						
						bool.TryParse(TryGettingResponseData(responseData, "isOfficeJerkAvailable"), out saveFile.isOfficeJerkAvailable);
						
						// Passes the same reply on so that the sale plan can be rebuilt when the
						// server's sale start time has changed.
						LoadOnSaleItems(responseData);
						
						
						print("done loading server vars");
					}
				}
				else
				{
					print ("GH var page not reacting.");
				}
			}
		}
		// Set even when the request failed, so callers can tell the attempt finished.
		serverVarsChecked = true;
	}
	
	/// <summary>
	/// Sums the per-boss counts by reading keys 0 to Count-1. This depends on the dictionary
	/// holding exactly the consecutive CostumeType values that LoadGame added.
	/// </summary>
	public int GetTotalDieCount()
	{
		int totalDie = 0;
		for(int i=0; i< bossDieCount.Count ; i++) {					
			totalDie +=bossDieCount[(CostumeType)i];
		}
		return totalDie;
	}
	
	/// <summary>
	/// Updates both the per-boss table and the running total in saveFile. The two are stored
	/// separately, and CheckCanShowDiamonds reads only the total.
	/// </summary>
	public void IncrementDieCount(CostumeType iCostumeType)
	{
		bossDieCount[iCostumeType] ++;
		saveFile.totalDieCount ++;
	}
	
	/// <summary>
	/// Unlocks diamonds once the total deaths exceed the server threshold. When the total is more
	/// than 5 past it, the panel is shown as a repeat without its first line. Example: with a
	/// threshold of 20, a total of 21 gives the first-time panel; if the threshold later drops to
	/// 10 while the total is 30, the gap of 20 gives the repeat version.
	/// </summary>
	void CheckCanShowDiamonds()
	{
		if(!saveFile.canShowDiamonds && saveFile.totalDieCount > saveFile.dieCountToShowDiamond)
		{
			if(saveFile.totalDieCount - saveFile.dieCountToShowDiamond > 5)
			{
				ShowDiamondsPanel(false);	
			}
			else
			{
				ShowDiamondsPanel(true);
			}
			saveFile.canShowDiamonds = true;
		}
		print ("die count:"+saveFile.totalDieCount+", can show diamond:"+saveFile.canShowDiamonds);
		new MessageRefreshStore();
	}
	
	public bool CanShowDiamonds()
	{
		return saveFile.canShowDiamonds;
	}
	
	/// <summary>
	/// Builds the diamond unlock panel. Outside English, text1 and text3 are blanked and text2 gets
	/// its alternate sprite, and a repeat showing also blanks text1. Both buttons pay the
	/// first-diamond reward.
	/// </summary>
	void ShowDiamondsPanel(bool isFirstTimeSeeingPanel)
	{
		GameObject dailyRewardPF = (GameObject)Resources.Load("Prefabs/MISC/AlertPanel/DiamondUnlockPanel");
		GameObject panel = (GameObject)Instantiate(dailyRewardPF);
		
		
		if(panel==null) {
			Debug.LogError("Alert Panel prefab not found!");
			return;
		}
		
		if(deviceType == DeviceType.iPad) {
			panel.transform.localPosition += new Vector3(0, 1.09f, 0);
		} 
		
		
		Transform tempTrans = panel.transform;
		if(playerLanguage != Language.English)
		{
			tk2dSprite text1 = tempTrans.FindChild("text1").GetComponent<tk2dSprite>();
			tk2dSprite text2 = tempTrans.FindChild("text2").GetComponent<tk2dSprite>();
			tk2dSprite text3 = tempTrans.FindChild("text3").GetComponent<tk2dSprite>();
			
			text1.spriteId = text1.GetSpriteIdByName("transparentSquare");
			text2.spriteId = text2.GetSpriteIdByName("diamondRewardPanelText2_2");
			text3.spriteId = text3.GetSpriteIdByName("transparentSquare");
			
			
		}
		
		if(!isFirstTimeSeeingPanel)
		{
			tk2dSprite text1 = tempTrans.FindChild("text1").GetComponent<tk2dSprite>();
			
			text1.spriteId = text1.GetSpriteIdByName("transparentSquare");
		}
		UIButton okayButton2 = tempTrans.FindChild("OkayButton").GetComponent<UIButton>();	
		okayButton2.SetValueChangedDelegate(new EZValueChangedDelegate(DiamondPanelOkayButtonDelegate));
		
		UIButton closeButton2 = tempTrans.FindChild("CloseButton").GetComponent<UIButton>();	
		closeButton2.SetValueChangedDelegate(new EZValueChangedDelegate(DiamondPanelOkayButtonDelegate));
		
		
		
		UIButton fakeButton2 = tempTrans.FindChild("FakeButton").GetComponent<UIButton>();	
		fakeButton2.width = 10;
		fakeButton2.height = 7;
		
		// Each panel is placed 0.2 lower in z than the last. The check comes after placement, so
		// the panel that crosses -14 keeps that depth and only the next one starts again at -7.4.
		alertPanelZ-=0.2f;
		tempTrans.localPosition = new Vector3(tempTrans.localPosition.x,
			tempTrans.localPosition.y,alertPanelZ);
		if(alertPanelZ < -14)
		{
			alertPanelZ = -7.2f;
		}
		
	}
	
	/// <summary>
	/// Animates 10 diamonds and sends the rest of the server's first-diamond reward as a direct
	/// add. Example: a reward of 25 gives 10 animated and 15 added, and a reward below 10 makes the
	/// added part negative.
	/// </summary>
	void DiamondPanelOkayButtonDelegate(IUIObject obj){
		
		int rewardAmount = 10;
		new MessageCreateDiamonds(rewardAmount);
		new MessageAddDiamond(saveFile.firstDiamondReward - rewardAmount);
		
		DestroyObject(obj.transform.parent.gameObject);
		 		
	}
	

	/// <summary>
	/// Maps a save count to one of three rotating slots. Example: counts 6, 7 and 8 map to slots 0,
	/// 1 and 2.
	/// </summary>
	public string GetSaveFileName(int iSaveCount)
	{
		return "KICK_THE_BOSS_SAVE_"+(iSaveCount%3)+".bin";
	}
	
	/// <summary>
	/// Copies every working field into saveFile and then calls Save. The arrays are handed over by
	/// reference, not copied. The HUD lists are refreshed from the HUD when one exists, and every
	/// save also logs an analytics event.
	/// </summary>
	public void saveGame() {
		if(!isGameLoaded)
		{
			return;
		}
		
		UpdateTimeElapsed();
		saveFile.appVersion = GHConst.APP_VERSION;
		print ("saving app version:"+GHConst.APP_VERSION);
		
		saveFile.coins = Coins;
		saveFile.diamonds = Diamonds;
		
		saveFile.lastPlayedTime = DateTime.Now;
		
		if(currentBossRef != null) {
			saveFile.lastUsedCostume = currentBossRef.costumeType;
		}
		
		saveFile.storePurchaseCount = storePurchaseCount;
		saveFile.tutorialSave = tutorialSave;
		
		saveFile.weaponsUpgraded = weaponsUpgraded;
		saveFile.weaponsBought = weaponsBought;
		
		saveFile.weaponLevels = GetAllWeaponLevels();
		saveFile.currentWeapon = CurrentWeapon;
		saveFile.currentWeaponCategory = CurrentWeaponCategory;
		saveFile.showFavBar = ShowFavBar;
		saveFile.mostRecentWeapons = GetMostRecentWeaponsFromHUD();
		saveFile.favWeapons = GetFavWeaponsFromHUD();
		saveFile.currentStoreCategory = CurrentStoreCategory;
		
		saveFile.buddyDieCount = GetBossDieCount();
		saveFile.freeCoinsTasksShownCount  = freeCoinsTasksShownCount;
		saveFile.reviveCount = ReviveCount;
		
		saveFile.GH_UDID = GH_UDID;
		saveFile.volume = Volume;
		saveFile.bossVoice = BossVoice;
		saveFile.hintOn = HintOn;
		saveFile.messageOn = MessageOn;
		saveFile.playerLanguage = (int)playerLanguage;
		saveFile.previousWeaponButtonOn = PreviousWeaponButtonOn;

		saveFile.newUnlockedWeapons = NewUnlockedWeapons;
		saveFile.newUnlockedStoreItems = NewUnlockedStoreItems;
		
		saveFile.Save();
		
		LogFlurryEvent("FLURRY_EVENT_GENERAL_SAVE");
	}
	#endregion
	
	#region [On Sale Crowns]
		/// <summary>
		/// Checks only Unity's reachability flag. A reachable network doesn't prove that a request
		/// will succeed.
		/// </summary>
		public bool HasInternet()
		{
			if(Application.internetReachability == NetworkReachability.NotReachable)
			{
				return false;
			}
			else
			{
				return true;
			}
		}
		
		/// <summary>
		/// Rebuilds the sale plan only when a server reply carries a different sale start time, or
		/// always in super mode. After that, and even with no reply, it checks whether the saved
		/// window contains the current time and fills the lookup tables from the saved plan.
		/// </summary>
		void LoadOnSaleItems(Hashtable responseData)
		{
			
			bool salesChanged = false;
			if(responseData!=null)
			{
				DateTime result;
				DateTime.TryParse(TryGettingResponseData(responseData, "salesBeginTime"), out result);
				
				bool isTesting = true; //force sales test
				if(result != saveFile.salesBeginTime || (isTesting && isSuperMode))
				{
				salesChanged = true;
				
				DateTime.TryParse(TryGettingResponseData(responseData, "salesBeginTime"), out saveFile.salesBeginTime);
				DateTime.TryParse(TryGettingResponseData(responseData, "salesEndTime"), out saveFile.salesEndTime);
				
				if(isSuperMode){
					// time = CURRENT TIME + 5sec
					saveFile.salesEndTime = DateTime.Now + TimeSpan.FromSeconds(5);
				}
				
				// Counts the forced entries: numbered triples of index, type and percentage
				// starting at 0. Counting stops at the first number missing any of the three keys,
				// so a gap hides every later entry.
				int forcedCount = 0;
				while(true)
				{
					if(TryGettingResponseData(responseData, "onSaleItemIndex"+forcedCount, false)==string.Empty)
					{
						break;
					}
					if(TryGettingResponseData(responseData, "onSaleItemType"+forcedCount, false)==string.Empty)
					{
						break;
					}
					if(TryGettingResponseData(responseData, "onSaleItemPercentage"+forcedCount, false)==string.Empty)
					{
						break;
					}
					forcedCount++;
				}
				
				int[] onSaleItemIndex;			
				int[] onSaleItemType;
				float[] onSaleItemPercentage;
				
				// The pool for random picks holds unowned weapons. Before diamonds are unlocked,
				// it only holds those whose real-money cost is at most 1.
				List<WeaponType> weaponNotBoughtList = new List<WeaponType>();
				
				foreach(WeaponType type in WeaponInfo.Keys)
				{
					if(GetWeaponLevel(type) < 0)
					{
						if(CanShowDiamonds() || (!CanShowDiamonds() && weaponInfo[type].CostRealMoney <= 1))
						weaponNotBoughtList.Add(type);
					}
				}
				
				int.TryParse(TryGettingResponseData(responseData, "minWeaponOnSaleCount"), out saveFile.minWeaponOnSaleCount);
				// The plan has the larger of the forced count and the server minimum, capped by
				// the size of the pool. Example: 2 forced, a minimum of 3 and 5 unowned weapons
				// give 3 slots.
				int totalCount = Mathf.Max(forcedCount, saveFile.minWeaponOnSaleCount);
				totalCount = Mathf.Min(totalCount, weaponNotBoughtList.Count);
				
				int randomWeaponCountToAdd = saveFile.minWeaponOnSaleCount;
				
				onSaleItemIndex = new int[totalCount];			
				onSaleItemType = new int[totalCount];
				onSaleItemPercentage = new float[totalCount];
				for(int i=0; i<totalCount;i++)
				{
					// Forced slots are taken from the reply, and a forced weapon is removed from
					// the pool. A forced unowned weapon that isn't in the pool uses up one of the
					// random additions. The remaining slots are filled with random pool weapons at
					// the master sale percentage.
					if(i<forcedCount){
						int.TryParse(TryGettingResponseData(responseData, "onSaleItemIndex"+i), out onSaleItemIndex[i]);
						int.TryParse(TryGettingResponseData(responseData, "onSaleItemType"+i), out onSaleItemType[i]);
						float.TryParse(TryGettingResponseData(responseData, "onSaleItemPercentage"+i), out onSaleItemPercentage[i]);
						
						if(onSaleItemType[i]==((int)SaleItemType.Weapon))
						{
							WeaponType typeToRemove = (WeaponType)onSaleItemIndex[i];
							if(weaponNotBoughtList.Contains(typeToRemove))
							{
								weaponNotBoughtList.Remove(typeToRemove);
							}
							else
							{
								if(GetWeaponLevel(typeToRemove) < 0)
								{
									randomWeaponCountToAdd --;
								}
							}
							print((WeaponType)onSaleItemIndex[i]+" is on sale (forced)");
						}
						else if(onSaleItemType[i]==((int)SaleItemType.Store))
						{
							print((StoreItem)onSaleItemIndex[i]+" is on sale (forced)");
						}
					}
					else
					{
						int randomEl = UnityEngine.Random.Range(0,weaponNotBoughtList.Count);
						onSaleItemType[i] = (int)SaleItemType.Weapon;
						onSaleItemIndex[i] = (int)weaponNotBoughtList[randomEl];
						onSaleItemPercentage[i] = saveFile.masterOnSalePercentage;
						weaponNotBoughtList.RemoveAt(randomEl);
						
					}
				}
				
				// Second pass over the forced slots: a forced weapon the player already owns, or a
				// None entry, is swapped for a random pool weapon while random additions and pool
				// entries remain. Example: with forced entries [store item, owned weapon] and a
				// minimum of 3, slot 1 is replaced, so the plan ends as the store item plus two
				// random weapons.
				for(int i = 0; i < forcedCount; i ++)
				{
					if(randomWeaponCountToAdd > 0 && weaponNotBoughtList.Count > 0)
					{
						print ("randomWeaponCountToAdd:"+randomWeaponCountToAdd+", list count:"+weaponNotBoughtList.Count);
						bool replace = false;
						if(onSaleItemType[i] == (int)SaleItemType.Weapon)
						{
							WeaponType weaponType = (WeaponType)onSaleItemIndex[i];
							if(GetWeaponLevel(weaponType) >= 0)
							{
								replace = true;
							}
						}
						else if(onSaleItemType[i] == (int)SaleItemType.None)
						{
							replace = true;
						}
						
						if(replace)
						{
							int randomEl = UnityEngine.Random.Range(0,weaponNotBoughtList.Count);
							onSaleItemType[i] = (int)SaleItemType.Weapon;
							onSaleItemIndex[i] = (int)weaponNotBoughtList[randomEl];
							onSaleItemPercentage[i] = saveFile.masterOnSalePercentage;
							weaponNotBoughtList.RemoveAt(randomEl);
							randomWeaponCountToAdd--;
						}
						
					}
					else
					{
						break;
					}
				}
				
				saveFile.onSaleItemIndex = onSaleItemIndex;
				saveFile.onSaleItemType = onSaleItemType;
				saveFile.onSaleItemPercentage = onSaleItemPercentage;	
				}
			}
			// A changed plan empties both tables, so the block below fills them again from the
			// saved arrays.
			if(salesChanged)
			{
				OnSaleWeaponPercentage.Clear();
				OnSaleStoreItemPercentage.Clear();
			}
			
			
			DateTime currentTime = DateTime.Now;
			if(currentTime > saveFile.salesBeginTime && currentTime < saveFile.salesEndTime)
			{
				//when sales on, need to check whether there are actually weapons that could be applied to Sales before indicating ON
				int appliedEntries = OnSaleWeaponPercentage.Count + OnSaleStoreItemPercentage.Count;
				// The tables are refilled when either is empty. Weapons the player already owns
				// are skipped, and an index repeated in the plan makes Dictionary.Add throw. Sales
				// count as on only when at least one entry applies.
				if(OnSaleWeaponPercentage.Count == 0 || OnSaleStoreItemPercentage.Count == 0)
				{
					appliedEntries = 0;
					OnSaleWeaponPercentage = new Dictionary<WeaponType, float>  ();
					OnSaleStoreItemPercentage = new Dictionary<StoreItem, float>  ();
					for(int i = 0; i<saveFile.onSaleItemIndex.Length; i++)
					{
						if(saveFile.onSaleItemType[i] == 1) 
						{
							if(GetWeaponLevel((WeaponType)saveFile.onSaleItemIndex[i]) < 0) 
							{ //weapon not owned
								OnSaleWeaponPercentage.Add((WeaponType)saveFile.onSaleItemIndex[i],saveFile.onSaleItemPercentage[i]);
								appliedEntries++;
							}
						} else
						if(saveFile.onSaleItemType[i] == 2) 
						{ //store item, special sale type
							OnSaleStoreItemPercentage.Add((StoreItem)saveFile.onSaleItemIndex[i],saveFile.onSaleItemPercentage[i]);
							appliedEntries++;
						}
					}
				}
				
				print ("Sales is ON!");
				if(appliedEntries > 0)
				{
					print ("Sales is ON!");
					isSalesOn = true;
				} 
				else
				{
					print ("isSalesOn is turned back to off because all sales weapons are bought");
					isSalesOn = false;
				}
				
				// Schedules the end of the sale. Every call starts another timer, and
				// EndSalesIEnum only ends the sale when the saved end time is less than 3 s away,
				// so a timer left over from before a later end time was set does nothing.
				TimeSpan dur = saveFile.salesEndTime - System.DateTime.Now;
				StartCoroutine(EndSalesIEnum((float)dur.TotalSeconds));
			}
			else
			{
				isSalesOn = false;
			}
			
			bool printNeeded = false; //debug sales
			if(printNeeded)
			{
				print ("sales begin time: "+saveFile.salesBeginTime);
				print ("sales end time: "+saveFile.salesEndTime);
				print ("current time: "+currentTime);	
				print ("==== on sale percentage ==="+OnSaleWeaponPercentage.Count);
				string result = string.Empty;
				foreach(WeaponType weaponType in OnSaleWeaponPercentage.Keys)
				{
					result+="("+weaponType.ToString()+":"+OnSaleWeaponPercentage[weaponType].ToString()+")\n";
				}
				Debug.Log(result);
			}
		}
		
		
		//coroutine
		IEnumerator EndSalesIEnum(float iSalesTimeLeft)
		{
			yield return new WaitForSeconds(iSalesTimeLeft);
			
			if((saveFile.salesEndTime - DateTime.Now).TotalSeconds < 3)
			{
				isSalesOn = false;
				saveFile.salesBeginTime = DateTime.MinValue;
				saveFile.salesEndTime = DateTime.MinValue;
				new MessageRefreshStore();
			}
		}
		
		
	/// <summary>
	/// Returns 0 for items not on sale and whenever sales are off, so callers can apply the result
	/// as a discount without another check.
	/// </summary>
	public float GetOnSalePercentage(StoreItem iStoreItem)
	{
		if(isSalesOn && OnSaleStoreItemPercentage != null && OnSaleStoreItemPercentage.ContainsKey(iStoreItem))
		{
			return OnSaleStoreItemPercentage[iStoreItem];
		}
		else
		{
			return 0;
		}
	}
		public float GetOnSalePercentage(WeaponType iWeaponType)
		{
			if(isSalesOn && OnSaleWeaponPercentage != null && OnSaleWeaponPercentage.ContainsKey(iWeaponType))
			{
				return OnSaleWeaponPercentage[iWeaponType];
			}
			else
			{
				return 0;
			}
		}
		
		/// <summary>
		/// Negative once the sale window has passed, and very large after EndSalesIEnum sets the
		/// end time to DateTime.MinValue.
		/// </summary>
		public TimeSpan GetSalesTimeLeft()
		{
			return saveFile.salesEndTime - DateTime.Now;
		}
	
	#endregion
	
	#region [Tapjoy Stuff]
	
	/// <summary>
	/// Routes the plugin's callbacks to the object named GameController, which is how
	/// TapPointsLoaded and the other handlers below get called.
	/// </summary>
	void InitTapjoy()
	{
		JavaVM.AttachCurrentThread();
		TapjoyPlugin.EnableLogging(true);
		TapjoyPlugin.SetCallbackHandler("GameController");
		
		TapjoyPlugin.RequestTapjoyConnect(GetTapjoyAppID(),GetTapjoyAppSecretKey());
		TapjoyPlugin.InitVideoAd();
		TapjoyPlugin.SetUserDefinedColorWithIntValue(21913);
		
		tapjoyInitialized = false;
	}
	
	/// <summary>
	/// Each ID lookup below returns the value for the current bundle, and null (or an empty string
	/// for the earn link) when the bundle matches none of them.
	/// </summary>
	public string GetTapjoyAppID()
	{
		string result = null;
		if(bundleVersion.Equals(GHConst.BUNDLE_FREE)){
			result = "YOUR_TAPJOY_APP_ID_FREE";			
		}
		else if(bundleVersion == GHConst.BUNDLE_HD){
			result = "YOUR_TAPJOY_APP_ID_HD";
		}
		else if(bundleVersion.Equals(GHConst.BUNDLE_ANDROID)){
			result = "YOUR_TAPJOY_APP_ID_ANDROID";
		}
		return result;
	}
	
	public string GetTapjoyActionKillBossID()
	{
		string result = null;
		if(bundleVersion.Equals(GHConst.BUNDLE_FREE))
		{
			result = "YOUR_TAPJOY_ACTION_ID_FREE";			
		}
		else if(bundleVersion == GHConst.BUNDLE_HD){
			result = "YOUR_TAPJOY_ACTION_ID_HD";
		}
		else if(bundleVersion.Equals(GHConst.BUNDLE_ANDROID)){
			result = "YOUR_TAPJOY_ACTION_ID_ANDROID";
		}
		return result;
	}
	
	public string GetTapjoyAppSecretKey()
	{
		string result = null;
		if(bundleVersion.Equals(GHConst.BUNDLE_FREE)){
			result = "YOUR_TAPJOY_SECRET_KEY_FREE";			
		}
		else if(bundleVersion == GHConst.BUNDLE_HD){
			result = "YOUR_TAPJOY_SECRET_KEY_HD";
		}
		else if(bundleVersion.Equals(GHConst.BUNDLE_ANDROID)){
			result = "YOUR_TAPJOY_SECRET_KEY_ANDROID";
		}
		return result;
	}
	
	public string GetTapjoyEarnLink()
	{
		string result = string.Empty;
		if(bundleVersion.Equals(GHConst.BUNDLE_FREE)){
			result = "https://www.tapjoy.com/earn/YOUR_TAPJOY_EARN_TOKEN_FREE";			
		}
		else if(bundleVersion == GHConst.BUNDLE_HD){
			result = "https://www.tapjoy.com/earn/YOUR_TAPJOY_EARN_TOKEN_HD";
		}
		else if(bundleVersion == GHConst.BUNDLE_ANDROID)
		{
			result = "https://www.tapjoy.com/earn/YOUR_TAPJOY_EARN_TOKEN_ANDROID";
		}
		return result;
	}
	
	/// <summary>
	/// queryingTapPoints stops overlapping queries and is cleared in TapPointsLoaded. The query
	/// runs only when tapjoyInitialized is true.
	/// </summary>
	public IEnumerator UpdateTapjoyUserBalance()
	{
		if(tapjoyInitialized && !queryingTapPoints && HasInternet())
		{
			queryingTapPoints = true;
			TapjoyPlugin.GetTapPoints();
			yield return null;
		}
	}
	
	/// <summary>
	/// The request is skipped while the offer-wall script is still querying or when there is no
	/// network.
	/// </summary>
	public IEnumerator UpdateSponsorPayBalance()
	{
		if(!sponsorPayScript.isQuerying && HasInternet())
		{
			sponsorPayScript.requestNewCoins();
			yield return null;
		}
	}
	
	/// <summary>
	/// The whole queried point balance is offered as a diamond reward. ShowDiamondRewardPanel
	/// spends those points as soon as the panel opens.
	/// </summary>
	public void TapPointsLoaded(string message)
	{
		queryingTapPoints = false;
		tapjoyRewardCoins = TapjoyPlugin.QueryTapPoints();
		
		if(tapjoyRewardCoins > 0)
		{
			print("Showing tapjoy diamond reward panel:"+tapjoyRewardCoins);
            ShowDiamondRewardPanel(tapjoyRewardCoins);
		}		
	}
	
	public void TapPointsLoadedError(string message)
	{
		print("TapPointsLoadedError: "+message);
	}
	
	public void TapPointsAwarded(string message)
	{
		print ("TapPointsAwarded: "+message);
	}
	
	//For checkings games rewards
	void CheckingGamesOkayButtonDelegate(IUIObject obj){
		GHUtility.PlaySound(Sound.SoundPurchase);
		new MessageAddCash(checkingGamesRewardAmount);
		new MessageCreateCoins(15);
		DestroyObject(obj.transform.parent.gameObject);
		saveFile.coinsEarnt_Tapjoy += (int)checkingGamesRewardAmount;		
	}
	
	public void ShowCheckingGamesRewardPanel(float iCoins)
	{
		GameObject dailyRewardPanel = null;
		checkingGamesRewardAmount = iCoins;
		dailyRewardPanel = GHUtility.AlertPanel(GetLocalizedString(17)+" "+GetLocalizedString(3)+" "+iCoins + " "+GetLocalizedString(4) +"!", GetLocalizedString(16));
		
		UIButton okayButton = dailyRewardPanel.transform.FindChild("OkayButton").GetComponent<UIButton>();
		okayButton.SetValueChangedDelegate(new EZValueChangedDelegate(CheckingGamesOkayButtonDelegate));
		
		UIButton closeButton = dailyRewardPanel.transform.FindChild("CloseButton").GetComponent<UIButton>();
		closeButton.SetValueChangedDelegate(new EZValueChangedDelegate(CheckingGamesOkayButtonDelegate));
	}
	
	/// <summary>
	/// Unlike the diamond panel, this one spends the points only when the player presses OK, in
	/// TapjoyOkayButtonDelegate.
	/// </summary>
	public void ShowRewardPanel(float iCoins)
	{
		GameObject dailyRewardPanel = null;
		tapjoyRewardCoins = (int)iCoins;
		dailyRewardPanel = GHUtility.AlertPanel(GetLocalizedString(18)+" "+GetLocalizedString(3)+" "+iCoins + " "+GetLocalizedString(4) +"!", GetLocalizedString(16));
		
		UIButton okayButton = dailyRewardPanel.transform.FindChild("OkayButton").GetComponent<UIButton>();
		okayButton.SetValueChangedDelegate(new EZValueChangedDelegate(TapjoyOkayButtonDelegate));
		
		UIButton closeButton = dailyRewardPanel.transform.FindChild("CloseButton").GetComponent<UIButton>();
		closeButton.SetValueChangedDelegate(new EZValueChangedDelegate(TapjoyOkayButtonDelegate));
	}
	
	void TapjoyOkayButtonDelegate(IUIObject obj){
		TapjoyPlugin.SpendTapPoints(tapjoyRewardCoins);
		saveFile.coinsEarnt_Tapjoy  += tapjoyRewardCoins;
		GHUtility.PlaySound(Sound.SoundPurchase);
		new MessageAddCash(tapjoyRewardCoins);
		new MessageCreateCoins(15);
		DestroyObject(obj.transform.parent.gameObject);
	}
	
	/// <summary>
	/// currentDiamondReward is shared with the ad-network withdrawal panel, so whichever panel set
	/// it last decides what any open diamond panel pays on OK.
	/// </summary>
	public void ShowDiamondRewardPanel(float iDiamonds)
	{
		GameObject dailyRewardPanel = null;
		currentDiamondReward = iDiamonds;
		
		TapjoyPlugin.SpendTapPoints((int)currentDiamondReward);
		
		dailyRewardPanel = GHUtility.AlertPanel(GetLocalizedString(18)+" "+GetLocalizedString(3)+" "+(int)iDiamonds + " "+GetDiamondLocalization((int)iDiamonds) +"!", GetLocalizedString(16));
		
	
		UIButton okayButton = dailyRewardPanel.transform.FindChild("OkayButton").GetComponent<UIButton>();
		okayButton.SetValueChangedDelegate(new EZValueChangedDelegate(DiamondRewardPanelOkayButtonDelegate));
		
		UIButton closeButton = dailyRewardPanel.transform.FindChild("CloseButton").GetComponent<UIButton>();
		closeButton.SetValueChangedDelegate(new EZValueChangedDelegate(DiamondRewardPanelOkayButtonDelegate));
	}
	
	/// <summary>
	/// Animates at most 5 diamonds and adds the rest directly. Example: a reward of 12 gives 5
	/// animated and 7 added, and a reward of 3 gives 3 animated.
	/// </summary>
	void DiamondRewardPanelOkayButtonDelegate(IUIObject obj){
		GHUtility.PlaySound(Sound.SoundPurchase);
		
		int diamondMessageAmount = 5; //message amount for diamond reward to player
		if(currentDiamondReward < diamondMessageAmount)
		{
			new MessageCreateDiamonds(currentDiamondReward);
		}
		else
		{
			new MessageCreateDiamonds(diamondMessageAmount);
			new MessageAddDiamond(currentDiamondReward-diamondMessageAmount);
		}
		DestroyObject(obj.transform.parent.gameObject);
	}
	
	/// <summary>
	/// Rewards below 1 coin show no panel.
	/// </summary>
	public void ShowCoinRewardPanel(float iCoins)
	{
		if(iCoins<1)
		{
			return;
		}
		GameObject dailyRewardPanel = null;
		currentCoinReward = iCoins;
		dailyRewardPanel = GHUtility.AlertPanel(GetLocalizedString(18)+" "+GetLocalizedString(3)+" "+(int)iCoins + " "+GetLocalizedString(4) +"!", GetLocalizedString(16));
		
	
		UIButton okayButton = dailyRewardPanel.transform.FindChild("OkayButton").GetComponent<UIButton>();
		okayButton.SetValueChangedDelegate(new EZValueChangedDelegate(CoinRewardPanelOkayButtonDelegate));
		
		UIButton closeButton = dailyRewardPanel.transform.FindChild("CloseButton").GetComponent<UIButton>();
		closeButton.SetValueChangedDelegate(new EZValueChangedDelegate(CoinRewardPanelOkayButtonDelegate));
	}
	
	/// <summary>
	/// Animates at most 15 coins and adds the rest directly. Example: 40 gives 15 animated and 25
	/// added.
	/// </summary>
	void CoinRewardPanelOkayButtonDelegate(IUIObject obj){
		GHUtility.PlaySound(Sound.SoundPurchase);
		
		int coinMessageAmount = 15;
		if(currentCoinReward < coinMessageAmount)
		{
			new MessageCreateCoins(currentCoinReward);
		}
		else
		{
			new MessageCreateCoins(coinMessageAmount);
			new MessageAddCash(currentCoinReward-coinMessageAmount);
		}
		DestroyObject(obj.transform.parent.gameObject);
	}
	
	#endregion
	
	#region [GH Player tracking]
	
	void GetServerURL()
	{
		if(isTestMode || isSuperMode) //tester mode
		{
			baseGHServerURL = "http://www.server.example/KTB/Android/";
		}
		else
		{
			baseGHServerURL = "http://www.server.example/KTB/Android/";
		}
	}
	
	/// <summary>
	/// Like the other server calls, this does nothing until the base URL has been set.
	/// </summary>
	void UpdatePlayerInfo()
	{
		if(baseGHServerURL == string.Empty){
			return;
		}
		StartCoroutine(UpdatePlayerInfoEnum());
	}
	
	/// <summary>
	/// Posts the ID, device and play statistics. The reply's GHID replaces GH_UDID, which becomes
	/// an empty string when the key is missing. The reply can mark this player as a test user and
	/// can put a crown reward on the current boss.
	/// </summary>
	IEnumerator UpdatePlayerInfoEnum()
	{
		print ("GH: updating player info");
		string url = baseGHServerURL + "PlayerLogin.php";
		
		WWWForm form = new WWWForm();  
		
		form.AddField("GHID", GH_UDID);
		form.AddField("IMEI_ID", saveFile.IMEI_ID);
		form.AddField("deviceType", deviceType.ToString());
		
		form.AddField("STATS_CurrentVersion", GHConst.APP_VERSION);
		form.AddField("STATS_CoinCount", Coins.ToString());
		form.AddField("STATS_DiamondCount", Diamonds.ToString());
		form.AddField("STATS_KillCount", saveFile.totalDieCount.ToString());
		form.AddField("STATS_IAPCount", saveFile.IAP_Count.ToString());
		form.AddField("STATS_IAPAmount", saveFile.IAP_Amount.ToString());
		form.AddField("STATS_WeaponsBought", saveFile.weaponsBought.ToString()	);
		form.AddField("STATS_WeaponsUpgraded", saveFile.weaponsUpgraded.ToString());
		form.AddField("STATS_FirstIAPPurchaseTime", saveFile.firstIAPPurchaseTime.ToString());
		form.AddField("STATS_FirstIAPItem", saveFile.firstIAPItem.ToString());
		form.AddField("STATS_TimePlayed", saveFile.timeElapsed.ToString());

		// The editor always reports "1", while devices send isTestMode as the text "True" or
		// "False".
		if(Application.isEditor)
		{
			form.AddField("isTestUser","1");
		}
		else
		{
			form.AddField("isTestUser",isTestMode.ToString());	
		}
				
		WWW www = new WWW(url,form);
		yield return www;
		
		if(www.error == null) {
			if(www.text == string.Empty){
				print("No result returned. Don't do anything...(UpdatePlayerInfoEnum)");
			}
			else if(MiniJSON.jsonDecode(www.text)==null)
			{
				print("error in parsing the www.text (Probably page missing)"); 
			}
			else
			{
				Hashtable responseData = MiniJSON.jsonDecode(www.text) as Hashtable;
				
				if(responseData != null)
				{
					float pushDiamondReward = 0f;
					float pushCoinReward = 0f;
					float.TryParse(TryGettingResponseData(responseData, "DiamondRewardAmount"),out pushDiamondReward);
					float.TryParse(TryGettingResponseData(responseData, "CoinRewardAmount"),out pushCoinReward);
					
					GH_UDID = TryGettingResponseData(responseData, "GHID");
					bool.TryParse(TryGettingResponseData(responseData, "IsTestUser"),out saveFile.isTestUser);
					
					if(saveFile.isTestUser)
					{
						SetTestUserPrivileges();
					}
					
					// A crown is given for at least 1 diamond or for more than 1 coin, so a
					// coin-only reward of exactly 1 gives no crown. It needs a boss to be present.
					if(pushDiamondReward >= 1f || pushCoinReward >1f) {
						if(currentBossRef != null){
							currentBossRef.SetHasCrown(true,pushDiamondReward,pushCoinReward);
						}
					}
					print ("GH: Done updating player info");
				}
				else
				{
					print ("GH: var page not reacting.");
				}
			}
		}
		serverVarsChecked = true;
	}

	/// <summary>
	/// Sends the request without waiting for or reading the reply.
	/// </summary>
	public void UpdatePlayerLastRatedVersion()
	{
		if(baseGHServerURL == string.Empty){
			return;
		}
		string url = baseGHServerURL + "UpdateLastRatedVersion.php";
		WWWForm form = new WWWForm();  
		form.AddField("GHID", GH_UDID);
		form.AddField("appVersion", GHConst.APP_VERSION);
		
		
		new WWW(url,form);

	}

	/// <summary>
	/// Shows at most the first 8 characters of the ID and separately reports the ID to the server
	/// without waiting for a reply.
	/// </summary>
	public void PromptGHID()
	{
		if(baseGHServerURL == string.Empty){
			return;
		}
		
		int displayLetters = 8;
		if(displayLetters> GH_UDID.Length) 
		{
			displayLetters = GH_UDID.Length;
		}
			
		GHUtility.AlertPanel("\n\n"+GH_UDID.Substring(0,displayLetters), "EvtaZo ID");

			
		string url = baseGHServerURL + "LogCustomerService.php";

		WWWForm form = new WWWForm();  
		form.AddField("GHID", GH_UDID);

		new WWW(url,form);
	}
	
	/// <summary>
	/// Tops up only below the limits, and then adds the full amount instead of the difference.
	/// Example: 50,000 coins become 150,000. It also sets the diamond threshold to 0.
	/// </summary>
	public void SetTestUserPrivileges()
	{
		GHUtility.AlertPanel("You are running tester mode. If this is not expected, please contact admin@studio.example immediately. Thank you.");
		saveFile.dieCountToShowDiamond = 0;
		if(Coins < 100000){
			new MessageAddCash(100000);
		}
		
		if(Diamonds < 10000){
			new MessageAddDiamond(10000);
		}
	}
	
	bool isQueryingForCrownBoss = false;
	/// <summary>
	/// The flag keeps two checks from running at once. The coroutine clears it as soon as the reply
	/// arrives, before parsing.
	/// </summary>
	public void CheckForCrownBoss(bool iNeedToClearReward)
	{ 
		if(!isQueryingForCrownBoss)
			StartCoroutine(CheckForCrownBossIEnum(iNeedToClearReward));
	}
	
	IEnumerator CheckForCrownBossIEnum(bool iNeedToClearReward)
	{
		// NeedToClearReward is sent as the text "True" or "False".
		isQueryingForCrownBoss = true;
		string url = baseGHServerURL + "CheckForCrownBoss.php";
		WWWForm form = new WWWForm();  
		form.AddField("GHID", GH_UDID);
		form.AddField("NeedToClearReward", iNeedToClearReward.ToString());
		
		WWW www = new WWW(url,form);
		yield return www;
		
		isQueryingForCrownBoss = false;
		if(www.error == null) {
			if(www.text == string.Empty){
				print("No result returned. Don't do anything...(CheckForCrownBossIEnum)");
			}
			else if(MiniJSON.jsonDecode(www.text)==null)
			{
				print("error in parsing the www.text (Probably page missing)"); 
			}
			else
			{
				Hashtable responseData = MiniJSON.jsonDecode(www.text) as Hashtable;
				
				
				if(responseData != null)
				{
					float pushDiamondReward = 0f;
					float pushCoinReward = 0f;
					
					float.TryParse(TryGettingResponseData(responseData, "DiamondRewardAmount"),out pushDiamondReward);
					float.TryParse(TryGettingResponseData(responseData, "CoinRewardAmount"),out pushCoinReward);
					
					if(pushDiamondReward >= 1f|| pushCoinReward >1f) {
						if(currentBossRef != null){
							currentBossRef.SetHasCrown(true,pushDiamondReward,pushCoinReward);
						}
					}
					print ("GH: Done checking crowned boss");
				}
				else
				{
					print ("GH: var page not reacting.");
				}
			}
		}
	}
	
	bool CheckIfNeedDiamondCrown()
	{
		return true;
	}
	
	#endregion
	
	/// <summary>
	/// The first line of the file is skipped unread, and later header or blank rows are skipped
	/// too. The columns hold the type, the English name, the category, the starting and maximum
	/// level, three coin costs, the real-money cost, and the names in eight more languages in
	/// columns 11 to 18. Rows whose type or category isn't an enum value are logged and dropped.
	/// </summary>
	void CreateAllWeaponsInfo()
	{
  		string fileName = "Documents/WeaponInfo";
		StringReader reader = null;
		
		TextAsset textFile = (TextAsset)Resources.Load(fileName,typeof(TextAsset));
		reader = new StringReader(textFile.text);
		
		if (reader == null)
			Debug.Log("WeaponInfo.txt not found or not readable");
		else {
			
			List<WeaponInfo>[] tempList = new List<WeaponInfo>[GHConst.WEAPON_CATEGORY_COUNT];
			for(int i = 0; i < tempList.Length; i++) {
				tempList[i] = new List<WeaponInfo>();
			}
			
			string row;
			row = reader.ReadLine();
			while((row = reader.ReadLine()) != null) {
				if(row.Trim() == string.Empty){
					continue;
				}
				string[] columns = ParseRow(row);
				if(columns[0].Trim() == "WeaponType" || columns[0].Trim() == string.Empty) {
					continue;
				}
				
				
				string thisWeaponType = columns[0].Trim();
				
				object result1 = GHUtility.GetEnum(typeof(WeaponType), thisWeaponType);
				if(result1 == null)
				{
					Debug.LogError(thisWeaponType+" is not found in GHConst.WeaponType!");
					continue;
				}
								
				string thisWeaponCategory = columns[2].Trim();
				object result2 = GHUtility.GetEnum(typeof(WeaponCategory), thisWeaponCategory);
				if(result2 == null)
				{
					Debug.LogError(thisWeaponCategory+" is not found in GHConst.WeaponCategory!");
					continue;
				}
				
				WeaponInfo temp = new WeaponInfo();
				temp.WeaponType = (WeaponType)(int)result1;
				temp.WeaponName[0] = columns[1].Trim();
				temp.WeaponCategory = (WeaponCategory)(int)result2;
				
				temp.CurrentLevel = Convert.ToInt32(columns[3]);
				temp.MaxLevel = Convert.ToInt32(columns[4]);
				float cost1 = (float)Convert.ToDouble(columns[5]);
				float cost2 = (float)Convert.ToDouble(columns[6]);
				float cost3 = (float)Convert.ToDouble(columns[7]);
				float[] cost4 = { 	cost1,
									cost2,
									cost3
								}; 
				temp.CostCoin = cost4;
				temp.CostRealMoney = (float)Convert.ToDouble(columns[8]);
				
				temp.WeaponName[1]= columns[11].Trim();
				temp.WeaponName[2]= columns[12].Trim();
				temp.WeaponName[3]= columns[13].Trim();
				temp.WeaponName[4]= columns[14].Trim();
				temp.WeaponName[5]= columns[15].Trim();
				temp.WeaponName[6]= columns[16].Trim();
				temp.WeaponName[7]= columns[17].Trim();
				temp.WeaponName[8]= columns[18].Trim();
				
				int categoryIndex = (int)temp.WeaponCategory;
		
				
				bool canAdd = false;
				if(addTestWeapons)
				{
					canAdd = true;
				}
				else
				{
					// Without test weapons, a row is left out when its first coin cost is at most
					// 1, its level is -1 and its real-money cost is below 1. Example: costs 0 and
					// 0 at level -1 are dropped, while the same row with a real-money cost of 1.99
					// is kept.
					if(cost1 <= 1 && temp.CurrentLevel==-1 && temp.CostRealMoney < 1)
					{
						//not add
					}
					else
					{
						canAdd  = true;
					}
				}
				
				if(canAdd)
				{
					// A repeated weapon type replaces the map entry, but both rows stay in the
					// category list.
					weaponInfo[temp.WeaponType] = temp;
					tempList[categoryIndex].Add(temp);
				}
			}
			for(int i = 0; i < GHConst.WEAPON_CATEGORY_COUNT; i++) {
				List<WeaponInfo> curList = tempList[i];
				weaponInfoOrder[i] = curList.ToArray();
			}
		}
	}
	
	public WeaponInfo[] GetWeaponList(WeaponCategory category) {
		return weaponInfoOrder[(int)category];
	}
	
	public int GetWeaponLevel(WeaponType weaponType) {
		if(weaponInfo.ContainsKey(weaponType))
		{
			return weaponInfo[weaponType].CurrentLevel;	
		}	
		return -1;
	}
	
	/// <summary>
	/// The array always has GHConst.WEAPON_COUNT slots. Types missing from weaponInfo are saved as
	/// 0, and a type at or beyond that count is logged and not saved.
	/// </summary>
	public int[] GetAllWeaponLevels()
	{
		int[] result = new int[GHConst.WEAPON_COUNT];
		
		foreach(WeaponType iweaponType in WeaponInfo.Keys)
		{
			int index = (int)iweaponType;
			if(index >= result.Length)
			{
				Debug.LogError(weaponInfo[iweaponType].WeaponName+" is not found in saveFile. It is NEW!!");
			} 
			else 
			{
				result[index] = weaponInfo[iweaponType].CurrentLevel;
			}
		}
		
		return result;
	}
	
	/// <summary>
	/// Weapons beyond the end of the saved array keep the starting level from the weapon file. In
	/// test mode every weapon is set to level 2 instead.
	/// </summary>
	private void LoadAllWeaponLevels(int[] levelsFromSaveFile)
	{
		
		foreach(WeaponType iweaponType in WeaponInfo.Keys)
		{
			int index = (int)iweaponType;
			
			if(weaponInfo[iweaponType] == null) {
				print("weapon not found");
				continue;
			}
			
			if(index < levelsFromSaveFile.Length)
			{
				weaponInfo[iweaponType].CurrentLevel = levelsFromSaveFile[index];
				if(isTestMode) {
					print("Maxing all weapon levels in test mode");
					weaponInfo[iweaponType].CurrentLevel = 2;
				}
			}
		}
	}
	
	public string[] GetMostRecentWeapons()
	{
		return mostRecentWeapons;
	}
	
	public bool[] GetFavWeapons()
	{
		return favWeapons;
	}
	
	public bool IsMenuOpen()
	{
		bool result = false;
		if(hud!=null && hud.isMenuOpened)
		{
			result = true;
		}
		return result;
	}
	
	/// <summary>
	/// Expects hud to be set, because there is no null check here.
	/// </summary>
	private void UpdateHudReviveCount()
	{
		hud.UpdateReviveCount();
	}
	/// <summary>
	/// Without a HUD this returns the last cached list, which is null if no HUD was ever read.
	/// </summary>
	private string[] GetMostRecentWeaponsFromHUD()
	{
		if(hud != null)	
		{
			mostRecentWeapons = hud.GetMostRecentWeapons();
		}
		return mostRecentWeapons;
	}
	
	private bool[] GetFavWeaponsFromHUD()
	{
		if(hud != null)	
		{
			favWeapons =	hud.GetFavWeaponsInMostRecentList();
		}
		return favWeapons;
	}
	
	/// <summary>
	/// Writes the counts into an array indexed by CostumeType. Keys at or beyond the enum count are
	/// left out.
	/// </summary>
	private int[] GetBossDieCount()
	{
		int[] result = new int[Enum.GetNames(typeof(CostumeType)).Length];
		foreach(CostumeType name in bossDieCount.Keys) {
			if((int)name < result.Length){
				result[(int)name] = bossDieCount[name];
			}
		}
		
		return result;
	}

	/// <summary>
	/// The milestone events are checked before the increment, so they fire on the purchases made
	/// when the counter reads 2 and 8.
	/// </summary>
	public void IncrementWeaponsBought()
	{
		if(weaponsBought == 8)
		{
			LogFlurryEvent("FLURRY_EVENT_FAST_COIN_ENDED");
		}
		
		if(weaponsBought == 2)
		{
			LogFlurryEvent("FLURRY_EVENT_FIRST_WEAPON_PURCHASE");
		}
		
		LogFlurryEvent("FLURRY_EVENT_WEAPON_PURCHASE");
		
		weaponsBought ++;
	}
	
	public void IncrementWeaponsUpgrade()
	{
		weaponsUpgraded ++;
	}

	public int GetWeaponsUpgraded()
	{
		return weaponsUpgraded;
	}
	/// <summary>
	/// true sets every store item's count to 1 and false sets it to 0. BossJoe then gets one more
	/// in both cases.
	/// </summary>
	public void DownGradeAllStrores(bool status)
	{
		for(int i=0;i<storePurchaseCount.Length;i++) {
			if(status){
				storePurchaseCount[i] = 1;
			}else{
				storePurchaseCount[i] = 0;
			}
		}
		
		IncrementStoreItemPurchaseCount(StoreItem.BossJoe);
	}
	
	/// <summary>
	/// true sets every listed weapon to level 0, so all of them are owned. false sets every weapon
	/// to -1 except Thumbtack, which stays at 0. Types missing from weaponInfo are skipped.
	/// </summary>
	public void DowngradeAllWeapons(bool status)
	{
		UnityEngine.Debug.LogError("weapons");
		for(int i=0; i<GHConst.WEAPON_COUNT; i++) {
			if(!weaponInfo.ContainsKey((WeaponType)i))
			{
				continue;
			}
			
			WeaponInfo curWeapon = weaponInfo[(WeaponType)i];
			if(status) {
				curWeapon.CurrentLevel = 0;
			} else {
				curWeapon.CurrentLevel = -1;
				
				//thumbtack always stays unlocked
				if(curWeapon.WeaponType == WeaponType.Thumbtack){
					curWeapon.CurrentLevel = 0;
				}
			}
		}
	}
	
	public void ChangeLanguage(Language iLanguage)
	{
		playerLanguage = iLanguage;
		print ("Language Selected:"+iLanguage);
	}
	
	/// <summary>
	/// English gives an empty suffix and every other language a short code, and any value not
	/// listed also gives an empty string.
	/// </summary>
	public string ConvertLanguageToShort(Language iLanguage)
	{
		string convertedLang = string.Empty;
		if(iLanguage == Language.English)
		{
			convertedLang = string.Empty;
			
		}
		else if(iLanguage == Language.Chinese_Trad)
		{
			convertedLang = "chTrad";
		}
		else if(iLanguage == Language.Chinese_Simp)
		{
			convertedLang = "chSimp";
		} 
		else if(iLanguage == Language.German)
		{
			convertedLang = "de";
		}
		else if(iLanguage == Language.French)
		{
			convertedLang = "fr";
		}
		else if(iLanguage == Language.Swedish)
		{
			convertedLang = "sw";
		}
		else if(iLanguage == Language.Spanish)
		{
			convertedLang = "es";
		}
		else if(iLanguage == Language.Japanese)
		{
			convertedLang = "ja";
		}
		else if(iLanguage == Language.Korean)
		{
			convertedLang = "ko";
		}
		
		return convertedLang;
		
	}
	
	public int GetTutorialCount(TutorialType iTutorial)
	{
		return tutorialSave[(int)iTutorial];
	}
	
	/// <summary>
	/// The tutorial sequence is treated as finished once tutorial index 3 has been counted at least
	/// once.
	/// </summary>
	bool checkIfThereAreMoreSequenceTutorial()
	{
		if(tutorialSave[3] > 0)
		{
			return false;
		}
		return true;
	}
	/// <summary>
	/// When the count reaches that point, the saved sequence flag is cleared, and
	/// IsInTutorialSequence reads that flag.
	/// </summary>
	public void IncrementTutorialCount(TutorialType iTutorial)
	{
		tutorialSave[(int)iTutorial] ++;
		
		if(saveFile.isInTutorialSequence && !checkIfThereAreMoreSequenceTutorial())
		{
			saveFile.isInTutorialSequence = false;
		}
	}
	
	public bool IsInTutorialSequence()
	{
		return saveFile.isInTutorialSequence;
	}
	
	private void ResetTutorials(){
		for(int i = 0; i < GHConst.TUTORIAL_TYPE_COUNT; i++){
			tutorialSave[i] = 0;
		}
	}
	
	private void CompleteTutorials(){
		for(int i = 0; i < GHConst.TUTORIAL_TYPE_COUNT; i++){
			tutorialSave[i] = 10;
		}
	}
	
	/// <summary>
	/// The price rises one step for every 6 Revive purchases. Example: a count of 13 falls in the
	/// 12 to 17 band and gives 350. LoadGame resets the count to 1 on every load.
	/// </summary>
	public int GetCurrentHeartPrice()
	{
		int consumption = GetStoreItemPurchaseCount(StoreItem.Revive);
		int ret = 0;
		if(consumption < 6) {
			ret = 100;
		} else if(consumption < 12) {
			ret = 200;
		}else if(consumption < 18) {
			ret = 350;
		}else if(consumption < 24) {
			ret = 500;
		}else if(consumption < 30) {
			ret = 700;
		} else {
			ret = 900;
		}
		return ret;
	}
	
	/// <summary>
	/// Returns false only for the three listed costumes, and true for every other value, including
	/// new ones.
	/// </summary>
	public bool IsBossMale(CostumeType iCostumeType)
	{
		if((iCostumeType == CostumeType.BossAmber) ||
			(iCostumeType == CostumeType.BossHeather) ||
			(iCostumeType == CostumeType.BossJin))
		{
			return false;
		}
		return true;
	}
	#region [Store Item]
	
	public void IncrementStoreItemPurchaseCount(StoreItem iStoreItem){
		storePurchaseCount[(int)iStoreItem] ++;
	}
	
	public int GetStoreItemPurchaseCount(StoreItem iStoreItem){
		int num = storePurchaseCount[(int)iStoreItem];
		return num;
	}
	
	/// <summary>
	/// The first line is skipped unread. Rows whose column 0 isn't a StoreItem name are dropped
	/// without a log, and an unknown category falls back to Coin. Column 4 goes through
	/// Convert.ToBoolean, which accepts only true or false text. The columns after 7 hold the name
	/// and description in eight more languages.
	/// </summary>
	private void CreateAllStoreItems()
	{
		string fileName = "Documents/StoreInfo";
		StringReader reader = null;
		
		TextAsset textFile = (TextAsset)Resources.Load(fileName,typeof(TextAsset));
		reader = new StringReader(textFile.text);
		
		if (reader == null)
			Debug.Log("StoreInfo.txt not found or not readable");
		else {
			
			string row;
			row = reader.ReadLine();
			while((row = reader.ReadLine()) != null) {
				if(row.Trim() == string.Empty){
					continue;
				}
				string[] columns = ParseRow(row);
				if(columns[0].Trim() == "Key" ) {
					continue;
				}
				
				string iStoreItemName = columns[0];
				
				object result1 = GHUtility.GetEnum(typeof(StoreItem), iStoreItemName);
				
				if(result1 == null)
				{
					continue;
				}
				
				
				
				object result2 = GHUtility.GetEnum(typeof(StoreCategory), columns[2].Trim());
				if(result2 == null)
				{
					UnityEngine.MonoBehaviour.print("StoreCategory: "+columns[2]+" not found for storeItem:"+iStoreItemName+". Putting it into Coin Category by default.");
					result2 = StoreCategory.Coin;
				}
				
				StoreItemRecord temp = new StoreItemRecord();
				temp.storeItem = (StoreItem)(int)result1;
				temp.displayName [0]= columns[1].Trim();
				
				temp.storeCategory = (StoreCategory)(int)result2;
				temp.description [0] = columns[3].Trim();
				
				temp.isConsumable = Convert.ToBoolean(columns[4]);
				
				temp.costCoins = (float)Convert.ToDouble(columns[5]);
				temp.costRealMoney = (float)Convert.ToDouble(columns[6]);
				temp.descriptionUsage = columns[7].Trim();
				
				temp.displayName [1]= columns[8].Trim();
				temp.description  [1]= columns[9].Trim();

				temp.displayName [2]= columns[10].Trim();
				temp.description  [2]= columns[11].Trim();

				temp.displayName [3]= columns[12].Trim();
				temp.description  [3]= columns[13].Trim();

				temp.displayName [4]= columns[14].Trim();
				temp.description  [4]= columns[15].Trim();
				
				temp.displayName [5]= columns[16].Trim();
				temp.description  [5]= columns[17].Trim();
				
				temp.displayName [6]= columns[18].Trim();
				temp.description  [6]= columns[19].Trim();
				
				temp.displayName [7]= columns[20].Trim();
				temp.description  [7]= columns[21].Trim();
				
				temp.displayName [8]= columns[22].Trim();
				temp.description  [8]= columns[23].Trim();
				
				storeItemRecords[iStoreItemName] = temp;
			}
		}
	}
	
	IEnumerator DecrementPSCount()
	{
		yield return new WaitForSeconds(minPSDelta);
		currentPSCount --;
	}
	
	/// <summary>
	/// Returns null for a null prefab and whenever 4 spawns already fall inside the current 0.05 s
	/// window, so callers must handle null. Example: five requests in one frame create four objects
	/// and return null for the fifth.
	/// </summary>
	public GameObject InstantiatePS(GameObject iPrefab, Vector3 iPosition, Quaternion iRotation)
	{
		GameObject result = null;
		
		if(iPrefab == null)
		{
			return null;
		}
		
		if(currentPSCount < MAX_PS)
		{
			currentPSCount ++;
			StartCoroutine(DecrementPSCount());
			result =  (GameObject)Instantiate(iPrefab,iPosition,iRotation);
		}
		
		return result;
	}
		
	
	IEnumerator DecrementRemainCount()
	{
		yield return new WaitForSeconds(minRemainDelta);
		currentRemainCount --;
	}
	
	/// <summary>
	/// Applies the throttle, then gives the remains a uniform random scale between iRandomScale and
	/// 1 and a random z rotation of up to ±180 degrees. It sets the parent last; Unity keeps the
	/// world transform on parenting, so the scale and rotation just set are what the object shows.
	/// </summary>
	public GameObject CreateFruitRemains(GameObject iPrefab,Transform iObjectToAttach, Vector3 iPosition, float iRandomScale)
	{
		if(currentRemainCount < MAX_REMAIN)
		{
			currentRemainCount ++;
			StartCoroutine(DecrementRemainCount());
			GameObject fruitRemains = (GameObject)Instantiate(iPrefab, iPosition, Quaternion.identity);
		
			float randomScaleFloat = UnityEngine.Random.Range(iRandomScale,1f);
			Vector3 randomScaleVector = new Vector3(randomScaleFloat,randomScaleFloat,randomScaleFloat);
			fruitRemains.transform.localScale = randomScaleVector;
			
			float randomRotation = 180;
			Vector3 randomRotationVector = Vector3.zero;
			
			randomRotationVector.z = UnityEngine.Random.Range(-randomRotation,randomRotation);
			fruitRemains.transform.eulerAngles = randomRotationVector;
			
			fruitRemains.transform.parent = iObjectToAttach;
			return fruitRemains;
		}
		else
		{
			return null;
		}
	}
	
	/// <summary>
	/// Same as the overload above, but tints the sprite when it has a tk2dSprite.
	/// </summary>
	public GameObject CreateFruitRemains(GameObject iPrefab,Transform iObjectToAttach, Vector3 iPosition, float iRandomScale, Color iColor)
	{
		if(currentRemainCount < MAX_REMAIN)
		{
			currentRemainCount ++;
			StartCoroutine(DecrementRemainCount());
			GameObject fruitRemains = (GameObject)Instantiate(iPrefab, iPosition, Quaternion.identity);
			
			tk2dSprite tk2dSpriteComponent = fruitRemains.GetComponent<tk2dSprite>();
			if(tk2dSpriteComponent != null)
			{
				tk2dSpriteComponent.color = iColor;
			}
			
			float randomScaleFloat = UnityEngine.Random.Range(iRandomScale,1f);
			Vector3 randomScaleVector = new Vector3(randomScaleFloat,randomScaleFloat,randomScaleFloat);
			fruitRemains.transform.localScale = randomScaleVector;
			
			float randomRotation = 180;
			Vector3 randomRotationVector = Vector3.zero;
			
			randomRotationVector.z = UnityEngine.Random.Range(-randomRotation,randomRotation);
			fruitRemains.transform.eulerAngles = randomRotationVector;
			
			fruitRemains.transform.parent = iObjectToAttach;
			return fruitRemains;
		}
		else
		{
			return null;
		}
	}
	
	#region [Objectives]
	/// <summary>
	/// Splits on plain commas with no quote handling and no header skip, so descriptions can't
	/// contain commas and every non-blank line must start with a number. Each row fills one of
	/// three slots in its set, and an objIndex of 3 or more throws.
	/// </summary>
	private void CreateAllObjectivesInfo()
	{
		string fileName = "Documents/objectives";
		StringReader reader = null;
		
		TextAsset textFile = (TextAsset)Resources.Load(fileName,typeof(TextAsset));
		reader = new StringReader(textFile.text);
		
		if (reader == null)
			Debug.Log("objectives.txt not found or not readable");
		else {
			
			string row;
			while( (row = reader.ReadLine()) != null) {
				if(row.Trim() == string.Empty){
					continue;
				}
				string[] columns = row.Split(',');
				int setIndex = Convert.ToInt32(columns[0]);
				
				
				ObjRecord record;
				record = new ObjRecord();
				
				record.setIndex = Convert.ToInt32(columns[0]);
				record.objIndex = Convert.ToInt32(columns[1]);
				record.description = columns[2].Trim();
				record.isCompleted = Convert.ToBoolean(columns[3]);
				
				if(!objectives.ContainsKey(setIndex)){
					ObjRecord[] objSet = new ObjRecord[3];
					objSet[record.objIndex] = record;
					objectives.Add(setIndex, objSet);
				}else{
					ObjRecord[] objSet = objectives[setIndex];
					objSet[record.objIndex] = record;
				}
			}
		}
	}
	
	public ObjRecord[] getObjRecords(int objSet)
	{
		ObjRecord[] resultSet;
		objectives.TryGetValue(objSet, out resultSet);
		
		if(resultSet == null || resultSet.Length == 0){
			print("Does NOT contain objective set");
			return null;
		}
		
		return objectives[objSet];	
	}
	
	/// <summary>
	/// Each of the three slots must have been filled by a row, because an empty slot stays null.
	/// Sets that aren't loaded count as not complete.
	/// </summary>
	public bool isObjSetCompleted(int objSet)
	{
		ObjRecord[] resultSet;
		objectives.TryGetValue(objSet, out resultSet);
		if(resultSet == null || resultSet.Length == 0){
			print("Does NOT contain objective set");
			return false;
		}
		
		foreach(ObjRecord record in resultSet){
			print("recs complete: " + record.isCompleted);
			if(!record.isCompleted){
				return false;
			}
		}		
		return true;
	}
	
	public bool isObjCompleted(int objSet, int objIndex)
	{
		ObjRecord[] resultSet;
		objectives.TryGetValue(objSet, out resultSet);
		if(resultSet == null || resultSet.Length == 0 || (objIndex >= resultSet.Length)) {
			print("Does NOT contain objective set");
			return false;
		}
		return resultSet[objIndex].isCompleted;
	}
	
	public string ObjDescription(int objSet, int objIndex)
	{
		ObjRecord[] resultSet;
		objectives.TryGetValue(objSet, out resultSet);
		if(resultSet == null || resultSet.Length == 0 || (objIndex >= resultSet.Length)) {
			print("Does NOT contain objective set");
			return string.Empty;
		}
		return resultSet[objIndex].description;
	}
	
	/// <summary>
	/// Changes only the current set. It returns false for any other set and throws when the current
	/// set isn't loaded.
	/// </summary>
	public bool UnlockObjective(int objSet, int objIndex)
	{				
		if(objSet == CurrentObjSet)
		{ 
			ObjRecord[] resultSet = objectives[objSet];
			resultSet[objIndex].isCompleted = true;	
			return true;
		}
		return false;
	}
	#endregion
	
	/// <summary>
	/// Splits a CSV line on commas, then joins pieces back together between an opening and a
	/// closing quote. Example: a,"b,c",d gives a, b,c and d. Empty pieces inside quotes are
	/// dropped, so two adjacent commas inside a quoted field collapse to one. The result always has
	/// 100 entries, and unused ones are null.
	/// </summary>
	private string[] ParseRow(string input) {
		string[] cols = new string[100];
		string[] temp = input.Split(',');
		bool inString = false;
		string cur = string.Empty;
		int colNum = 0;
		
		for(int i = 0; i < temp.Length; i++) {
			if(!inString) {
				if(temp[i].Equals(string.Empty)){
					cur = string.Empty;
				}else if(temp[i].Substring(0,1).Equals("\"")) {
					if(temp[i].Substring(temp[i].Length-1,1) == "\"") {
						cur = temp[i].Substring(1,temp[i].Length - 2);
					} else {
						inString = true;
						cur = temp[i].Substring(1);
					}
				} else {
					cur = temp[i];
				}
			} else {
				if(temp[i].Equals(string.Empty)){
					continue;
				}else if(temp[i].Substring(temp[i].Length-1,1) == "\"") {
					inString = false;
					cur = cur + "," + temp[i].Substring(0,temp[i].Length - 1);
				} else {
					cur = cur + "," + temp[i];
				}
			}
			if(!inString) {
				cols[colNum] = cur;
				colNum ++;
			}
		}
		return cols;
	}
	
	public string GetHint(int iIndex)
	{
		string result = allHints[iIndex].hintDescription[(int)playerLanguage];
		
		
		return result;
	}
	
	/// <summary>
	/// Random.Range with int bounds excludes 26, so the hint picked comes from array positions 14
	/// to 25.
	/// </summary>
	public string getNextHint()
	{
		//Index range from 14-25
		int randomIndex = UnityEngine.Random.Range(14,26);
		
		
		return GetHint(randomIndex);
	}
	
	/// <summary>
	/// The first line is skipped even when it is blank, before the blank check. Columns 1 to 9 hold
	/// the hint text in each language, in the order of the Language enum.
	/// </summary>
	private void loadHints()
	{

		string fileName = "Documents/hints";
		StringReader reader = null;
		
		TextAsset textFile = (TextAsset)Resources.Load(fileName,typeof(TextAsset));
		reader = new StringReader(textFile.text);
		
		if (reader == null)
			Debug.Log("hints.txt not found or not readable");
		else {
			string row;
			List<HintsRecord> tempList = new List<HintsRecord>();
			bool firstRow = true;
			while((row = reader.ReadLine()) != null) {
				if(firstRow == true) {
					firstRow = false;
					continue;
				}
				
				if(row.Trim() == string.Empty){
					continue;
				}
				
				string[] columns = ParseRow(row);
				
				HintsRecord temp = new HintsRecord();
				temp.hintDescription = new string[GHConst.TUTORIAL_TYPE_COUNT];
				
				temp.hintIndex = Convert.ToInt32(columns[0]);
				temp.hintDescription[0] = columns[1];
				temp.hintDescription[1] = columns[2];
				temp.hintDescription[2] = columns[3];
				temp.hintDescription[3] = columns[4];
				temp.hintDescription[4] = columns[5];
				temp.hintDescription[5] = columns[6];
				temp.hintDescription[6] = columns[7];
				temp.hintDescription[7] = columns[8];
				temp.hintDescription[8] = columns[9];
				tempList.Add(temp);
			}
			allHints = tempList.ToArray();
		}
	}
	#endregion
	
	#region [Explosion Remains ]	
	public void ShowBrightLight(float iIntensity, float iFadeInDur, float iFadeStayDur, float iFadeOutDur)
	{
		foregroundController.ShowBrightLight(iIntensity,iFadeInDur,iFadeStayDur,iFadeOutDur);
	}
	
	public void FadeBlackCircle(float iIntensity,float iFadeInDur)
	{
		foregroundController.FadeBlackCircle(iIntensity,iFadeInDur);
	}
	#endregion
	
	#region [FREE COINS]
	/// <summary>
	/// Integer division rounds odd sizes down. Example: a width of 1281 gives 640.
	/// </summary>
	public Vector2 GetCenterPointOfScreen()
	{
		return new Vector2(Screen.width/2, Screen.height/2);
	}
	
	/// <summary>
	/// Counts the tasks still open (below 7), never counting index 5.
	/// </summary>
	public int GetFreeCoinsTaskCount()
	{
		int result = 0;
		for(int i = 0; i < freeCoinsTasksShownCount.Length; i++) {
			if(freeCoinsTasksShownCount[i] < 7 && i!=5)
			{
				result++;
			}		
		}
		return result;
	}
	
	/// <summary>
	/// With tasks open, a task is shown on a 70% roll, when showOnlyTask is set, or before diamonds
	/// are unlocked. The search starts at currentTask and wraps around, and types without text
	/// (appReview, or any unlisted one) are passed over. When no task is shown, the ad path below
	/// runs.
	/// </summary>
	public void ShowFreeCoinsTasks(bool showOnlyTask)
	{
		bool show = false;
		bool noTasks = true;
		if(GetFreeCoinsTaskCount() > 0) {
			//70% going to show tasks. Otherwise show Ads
			if(UnityEngine.Random.value < 0.7f) 
			{
				show = true;	
			}
			
			if(showOnlyTask){
				show = true;					
			}
			if(!CanShowDiamonds()) //not seen diamonds
			{
				show = true;
			}
		}
		
		if(show) {
			//searching from currentTask, for sequential task showing
			for(int i = 0, length = freeCoinsTasksShownCount.Length; i < length; i++) {
				int currentSearching = (i+currentTask)%length;
				if(freeCoinsTasksShownCount[currentSearching] < 7) {
					FreeCoinsTaskType taskType = (FreeCoinsTaskType)currentSearching;
					string taskString = string.Empty;
					if(taskType ==FreeCoinsTaskType.facebook ) {
						taskString = GetLocalizedString(6)+"\n"+GHConst.FREE_COINS_TASK_AMOUNT_BIG+" "+GetLocalizedString(4)+"!";
					} else if(taskType==FreeCoinsTaskType.appReview) {
					} else if(taskType==FreeCoinsTaskType.ghWebsite) {
						taskString = GetLocalizedString(8)+"\n"+GHConst.FREE_COINS_TASK_AMOUNT_BIG+" "+GetLocalizedString(4)+"!";
					} else if(taskType==FreeCoinsTaskType.giftThisApp) {
						taskString = GetLocalizedString(9)+"\n"+GHConst.FREE_COINS_TASK_AMOUNT_BIG+" "+GetLocalizedString(4)+"!";
					} else if(taskType==FreeCoinsTaskType.twitter) {
						taskString = GetLocalizedString(10)+"\n"+GHConst.FREE_COINS_TASK_AMOUNT_BIG+" "+GetLocalizedString(4)+"!";
					}
					if(!taskString.Equals(string.Empty)) {
						currentTask = currentSearching;
						ShowFreeCoinsTask(taskString, taskType);
						noTasks = false;
						break;
					}
				}
			}
		}
		
		// When the daily ad views are used up, the alert appears once and the method returns.
		// Later calls continue to the ads anyway.
		if(noTasks){
			if(saveFile.canViewAdsCount > 0){ //daily maximum ads view count
			}else if(showComeBackTomorrow){
				{
					showComeBackTomorrow = false;
					GHUtility.AlertPanel(GetLocalizedString(15),GetLocalizedString(13));
					return;
				}
				
			}
			
			// Picks one network by comparing one roll against running sums of the server weights.
			// Example: Aarki 0.2, Flurry 0.1, Tapjoy 0.2, Chartboost 0.1, PlayHaven 0.3 and
			// SponsorPay 0.1 give Aarki below 0.2, Tapjoy below 0.5, Chartboost below 0.6,
			// PlayHaven below 0.9 and SponsorPay below 1.0. A roll above the total opens no
			// network but the screen is still dimmed.
			float f = UnityEngine.Random.value; //different value for different ads to show!!
			if(f < saveFile.freeCoinsAdsAarki)
			{
				StopCoroutine("ShowAarkiOfferWall");
				StartCoroutine("ShowAarkiOfferWall");
			}
			else if(f < (saveFile.freeCoinsAdsAarki+
				saveFile.freeCoinsAdsFlurry+
				saveFile.freeCoinsAdsFlurryVideo+
				saveFile.freeCoinsAdsTapjoy))
			{
				needToCheckTapjoy = true;
				TapjoyPlugin.ShowOffers();
			}
			else if(f < (saveFile.freeCoinsAdsAarki+
				saveFile.freeCoinsAdsFlurry+
				saveFile.freeCoinsAdsFlurryVideo+saveFile.freeCoinsAdsTapjoy+
				saveFile.freeCoinsAdsChartBoost))
			{
				print ("showing chartboost");
			}
			else if(f < (saveFile.freeCoinsAdsAarki+
				saveFile.freeCoinsAdsFlurry+
				saveFile.freeCoinsAdsFlurryVideo+saveFile.freeCoinsAdsTapjoy+
				saveFile.freeCoinsAdsChartBoost+
				saveFile.freeCoinsAdsPlayHaven))
			{
				ShowPlayHavenAd(PlayHavenPlacementType.freeCoinAds);
			}
			else if(f < (saveFile.freeCoinsAdsAarki+
				saveFile.freeCoinsAdsFlurry+
				saveFile.freeCoinsAdsFlurryVideo+saveFile.freeCoinsAdsTapjoy+
				saveFile.freeCoinsAdsChartBoost+
				saveFile.freeCoinsAdsPlayHaven+
				saveFile.freeCoinsAdsSponsorPay))
			{
				print ("doing sponsorpay");
				sponsorPayScript.launchOfferWall();
			}
			
			new MessageAddDimScreen();
		}
	}
	
	/// <summary>
	/// The Tapjoy panel gets the first call of each run while the saved show count is under the
	/// server maximum, and that path doesn't dim the screen. Otherwise the same running-sum choice
	/// as for coins is made, using the diamond weights, and the screen is dimmed even when no
	/// branch matches.
	/// </summary>
	public void ShowFreeDiamondsTasks()
	{
		bool show = true;
		
		float f = UnityEngine.Random.value; //different value for different ads to show!!
		if(!alreadyShownTapjoyCom && saveFile.tapJoyComShownCount < saveFile.maxTapJoyComShowCount)
		{
			show = false;
			alreadyShownTapjoyCom = true;
			saveFile.tapJoyComShownCount ++;
			ShowTapjoyComPanel();
		}
		else if(f < saveFile.freeDiamondsAdsAarki)
		{
			StopCoroutine("ShowAarkiOfferWall");
			StartCoroutine("ShowAarkiOfferWall");
		}
		else if(f < (saveFile.freeDiamondsAdsAarki+
			saveFile.freeDiamondsAdsFlurry+
			saveFile.freeDiamondsAdsFlurryVideo+
			saveFile.freeDiamondsAdsTapjoy))
		{
			needToCheckTapjoy = true;
			TapjoyPlugin.ShowOffers();
		}
		else if(f < (saveFile.freeDiamondsAdsAarki+
			saveFile.freeDiamondsAdsFlurry+
			saveFile.freeDiamondsAdsFlurryVideo+saveFile.freeDiamondsAdsTapjoy+
			saveFile.freeDiamondsAdsChartBoost))
		{
		}
		else if(f < (saveFile.freeDiamondsAdsAarki+
			saveFile.freeDiamondsAdsFlurry+
			saveFile.freeDiamondsAdsFlurryVideo+saveFile.freeDiamondsAdsTapjoy+
			saveFile.freeDiamondsAdsChartBoost+saveFile.freeDiamondsAdsPlayHaven))
		{
			ShowPlayHavenAd(PlayHavenPlacementType.freeCoinAds);
		}
		if(show)
		{
			new MessageAddDimScreen();
		}
	}
	
	/// <summary>
	/// Builds the panel with the alert fonts from fontController, links OK to the earn page and
	/// Close to dismissal, and uses the same stepping depth as the other panels.
	/// </summary>
	void ShowTapjoyComPanel()
	{
		FontController fc = fontController;
		GameObject alertPanelPF = (GameObject)Resources.Load("Prefabs/MISC/AlertPanel/TapjoyComPanelPrefab");
		GameObject alertPanel = (GameObject)Instantiate(alertPanelPF);
		
		if(alertPanel==null) {
			Debug.LogError("Alert Panel prefab not found!");
			return;
		} 
		if(deviceType == DeviceType.iPad) {
			alertPanel.transform.localPosition += new Vector3(0, 1.09f, 0);
		} 
		Transform tempTrans = alertPanel.transform;
		SpriteText descText = tempTrans.FindChild("Description").GetComponent<SpriteText>();
		descText.SetFont(fc.GetAlertPanelDescriptionFont(), fc.GetAlertPanelDescriptionMaterial());
		descText.SetCharacterSize(fc.GetAlertPanelDescriptionFontSize());
		descText.Text = GetLocalizedString(54);
		
		UIButton okayButton = tempTrans.FindChild("OkayButton").GetComponent<UIButton>();	
		okayButton.SetValueChangedDelegate(new EZValueChangedDelegate(TapjoyComOkayButtonDelegate));
		
		UIButton cancelButton = tempTrans.FindChild("CloseButton").GetComponent<UIButton>();	
		cancelButton.SetValueChangedDelegate(new EZValueChangedDelegate(TapjoyComCancelButtonDelegate));
		
		
		UIButton fakeButton = tempTrans.FindChild("FakeButton").GetComponent<UIButton>();	
		fakeButton.width = 10;
		fakeButton.height = 7;
		
		alertPanelZ-=0.2f;
		tempTrans.localPosition = new Vector3(tempTrans.localPosition.x,
			tempTrans.localPosition.y,alertPanelZ);
		if(alertPanelZ < -14)
		{
			alertPanelZ = -7.2f;
		}
	}
	
	void TapjoyComOkayButtonDelegate(IUIObject obj)
	{
		Application.OpenURL(GetTapjoyEarnLink());
		DestroyObject(obj.transform.parent.gameObject);
	}
	
	void TapjoyComCancelButtonDelegate(IUIObject obj)
	{
		DestroyObject(obj.transform.parent.gameObject);
	}
	
	/// <summary>
	/// Picks text 53 for amounts below 2 and text 52 otherwise.
	/// </summary>
	public string GetDiamondLocalization(int iAmount)
	{
		if(iAmount < 2)
		{
			return GetLocalizedString(53);
		}
		else
		{
			return GetLocalizedString(52);	
		}
	}
	
	/// <summary>
	/// Counts one more showing for the task, so after seven showings it drops out of
	/// GetFreeCoinsTaskCount and the search.
	/// </summary>
	public void ShowFreeCoinsTask(string iTaskString, FreeCoinsTaskType iFreeCoinsTaskType) {
		print ("task count:"+freeCoinsTasksShownCount[currentTask]);
		if(freeCoinsTasksShownCount[currentTask]>7) {
			return;
		}
		   
		currentTask = (int)iFreeCoinsTaskType;
		freeCoinsTasksShownCount[currentTask]++;
		CreateTaskPanel(iTaskString,GetLocalizedString(12));
	}	
	
	void RateGameOkDelegate(IUIObject obj)
	{
		RateGameWithDiamondReward(true);
		DestroyObject(obj.transform.parent.gameObject);
	}
	
	void RateGameCloseDelegate(IUIObject obj)
	{
		DestroyObject(obj.transform.parent.gameObject);
	}
	
	/// <summary>
	/// Retires task 0 as soon as the prompt is shown, whether or not the player goes on to rate.
	/// </summary>
	public void PromptToRate()
	{
		freeCoinsTasksShownCount[0] = 7;
		GameObject dailyRewardPanel = GHUtility.AlertPanel(GetLocalizedString(56),GetLocalizedString(55));
		UIButton okayButton = dailyRewardPanel.transform.FindChild("OkayButton").GetComponent<UIButton>();
		okayButton.SetValueChangedDelegate(new EZValueChangedDelegate(RateGameOkDelegate));
		
		UIButton closeButton = dailyRewardPanel.transform.FindChild("CloseButton").GetComponent<UIButton>();
		closeButton.SetValueChangedDelegate(new EZValueChangedDelegate(RateGameCloseDelegate));
	}
	
	/// <summary>
	/// While task 0 is still open, after more than 10 deaths, each call has a 10% chance to prompt
	/// for a rating and then records that a death task was shown.
	/// </summary>
	public void ShowBossDeadTask(int deadCount)
	{
		bool shownTask = false;
		if(freeCoinsTasksShownCount[0] < 7 && deadCount > 10 && UnityEngine.Random.value < 0.1f){
			PromptToRate();
			shownTask = true;
		}
		
		if(shownTask) {
			instance.saveFile.alreadyShowedOneBossDeadTask = true;
		}
	}
	
	/// <summary>
	/// Started just before the link opens. The 0.5 s wait doesn't finish while the app is in the
	/// background, so the wall-clock gap measures how long the player was away. The reward is paid
	/// only when that gap is over 5 s. The start-up flag is cleared either way, so
	/// CheckLastFreeCoinTask won't pay the task a second time.
	/// </summary>
	IEnumerator PlayDelayCoinSoundBigTask()
	{
		freeCoinTaskStartTime = System.DateTime.Now;
		yield return new WaitForSeconds(0.5f);
		
		saveFile.needToRewardFreeCoinTaskOnStartUp = false;
		double timeTaken = (System.DateTime.Now - freeCoinTaskStartTime).TotalSeconds;
		print ("timeTaken:"+timeTaken);
		if(timeTaken > 5)
		{
			print ("current task:"+currentTask);
			freeCoinsTasksShownCount[currentTask] = 7;
			ShowFreeCoinTaskRewardPanel(GHConst.FREE_COINS_TASK_AMOUNT_BIG);
		}
		currentTask++;
	}
	
	
	/// <summary>
	/// The amount is added to the free-coin statistics when the panel is shown, before the player
	/// presses OK.
	/// </summary>
	private void ShowFreeCoinTaskRewardPanel(float iRewardCoins)
	{
		saveFile.coinsEarnt_FreeCoinsTask += iRewardCoins;
		GameObject dailyRewardPanel = GHUtility.AlertPanel(GetLocalizedString(18)+" "+GetLocalizedString(3)+" "+iRewardCoins + " "+GetLocalizedString(4) +"!", GetLocalizedString(16));

		UIButton okayButton = dailyRewardPanel.transform.FindChild("OkayButton").GetComponent<UIButton>();
		okayButton.SetValueChangedDelegate(new EZValueChangedDelegate(FreeCoinTaskOkayButtonDelegate));
		
		UIButton closeButton = dailyRewardPanel.transform.FindChild("CloseButton").GetComponent<UIButton>();
		closeButton.SetValueChangedDelegate(new EZValueChangedDelegate(FreeCoinTaskOkayButtonDelegate));
		
	}

	/// <summary>
	/// Sends the whole task reward through MessageCreateCoins.
	/// </summary>
	void FreeCoinTaskOkayButtonDelegate(IUIObject obj){
		GHUtility.PlaySound(Sound.SoundPurchase);
		
		float diamondMessageAmount = GHConst.FREE_COINS_TASK_AMOUNT_BIG; 
			new MessageCreateCoins(diamondMessageAmount);
		DestroyObject(obj.transform.parent.gameObject);
	}
	
	/// <summary>
	/// On accept, it picks the link for the current task, starts the timer, and saves the
	/// pending-reward flag and task index before leaving the app, so a restart can still pay the
	/// task. Declining moves currentTask on by one so the next search starts at the following task.
	/// </summary>
	public void AcceptFreeCoinTask(bool iAccepted)
	{
		if(iAccepted){
			
			string targetURL = "http://www.facebook.com/kicktheboss";
			int APP_ID = GetAppID();
			
			FreeCoinsTaskType taskType = (FreeCoinsTaskType)currentTask;
			if(taskType == FreeCoinsTaskType.facebook) {
				targetURL = "http://www.facebook.com/kicktheboss";
			} else if(taskType == FreeCoinsTaskType.appReview) {
						if(deviceType == DeviceType.Android)
						{
							targetURL = "market://details?id=com.evtazocorp.kicktheboss.android";
						}
						else
						{
							targetURL = "http://itunes.apple.com/WebObjects/MZStore.woa/wa/viewContentsUserReviews?id="+APP_ID+"&pageNumber=0&sortOrdering=1&type=Purple+Software&mt=8";
						}
			} else if(taskType==FreeCoinsTaskType.ghWebsite) {
				targetURL = "http://www.studio.example";
			} else if(taskType==FreeCoinsTaskType.giftThisApp) {
				targetURL = "https://buy.itunes.apple.com/WebObjects/MZFinance.woa/wa/giftSongsWizard?gift=1&salableAdamId="+APP_ID+"&productType=C&pricingParameter=STDQ";
			} else if(taskType == FreeCoinsTaskType.twitter) {
				targetURL = "http://twitter.com/evtazo";
			}
			
			StartCoroutine(PlayDelayCoinSoundBigTask());
			saveFile.needToRewardFreeCoinTaskOnStartUp = true;
			saveFile.lastFreeCoinTask = currentTask;
			saveGame();
			Application.OpenURL(targetURL);
		}else {
			currentTask ++;
		}
	}
	
	/// <summary>
	/// Retires task 0. Only a rewarded rating reports this version to the server, and the editor
	/// logs the link instead of opening it.
	/// </summary>
	public void RateGameWithDiamondReward(bool iNeedToReward)
	{
		freeCoinsTasksShownCount[0] = 7;
		if(iNeedToReward)
		{
			UpdatePlayerLastRatedVersion();
		}
		
		string targetURL = "market://details?id=com.evtazocorp.kicktheboss.android";
		saveGame();
		if(Application.isEditor)
		{
			print ("GH: Editor can't open:"+targetURL);
		}else{
			Application.OpenURL(targetURL);
		}
	}
	
	/// <summary>
	/// Builds the task panel with three buttons: Go accepts the task, More declines it and shows
	/// the next one, and Close declines it. It is raised less on iPad than the other panels, and it
	/// returns null when the prefab can't be created.
	/// </summary>
	private UnityEngine.GameObject CreateTaskPanel(string iMsg, string iTitle = "")
	{
		GameObject alertPanelPF = (GameObject)Resources.Load("Prefabs/MISC/AlertPanel/AlertPanelFreeCoinPrefab");
		GameObject alertPanel = (GameObject)Instantiate(alertPanelPF);
		
		if(alertPanel==null) {
			Debug.LogError("Alert Panel prefab not found!");
			return null;
		} 
		if(instance.deviceType == DeviceType.iPad) {
			alertPanel.transform.localPosition += new Vector3(0, 0.75f, 0);
		} 
		SpriteText titleText = alertPanel.transform.FindChild("Title").GetComponent<SpriteText>();
		titleText.SetFont(fontController.GetAlertPanelTitleFont(), fontController.GetAlertPanelTitleMaterial());
		titleText.SetCharacterSize(fontController.GetAlertPanelTitleFontSize());
		titleText.Text = iTitle;
		
		SpriteText descText = alertPanel.transform.FindChild("Description").GetComponent<SpriteText>();
		descText.SetFont(fontController.GetAlertPanelDescriptionFont(), fontController.GetAlertPanelDescriptionMaterial());
		descText.SetCharacterSize(fontController.GetAlertPanelDescriptionFontSize());
		descText.Text = iMsg;
		
		UIButton goButton = alertPanel.transform.FindChild("GoButton").GetComponent<UIButton>();	
		goButton.SetValueChangedDelegate(new EZValueChangedDelegate(GoButtonDelegate));
		
		UIButton moreButton = alertPanel.transform.FindChild("MoreButton").GetComponent<UIButton>();	
		moreButton.SetValueChangedDelegate(new EZValueChangedDelegate(MoreButtonDelegate));
		
		UIButton closeButton = alertPanel.transform.FindChild("CloseButton").GetComponent<UIButton>();	
		closeButton.SetValueChangedDelegate(new EZValueChangedDelegate(CloseButtonDelegate));
		
		
		
		UIButton fakeButton = alertPanel.transform.FindChild("FakeButton").GetComponent<UIButton>();	
		fakeButton.width = 10;
		fakeButton.height = 7;
		
		return alertPanel;
	}
	
	void GoButtonDelegate(IUIObject obj)
	{
		print ("perform task");
		AcceptFreeCoinTask(true);
		DestroyObject(obj.transform.parent.gameObject);
	}
	
	void MoreButtonDelegate(IUIObject obj)
	{
		print ("Next Task");
		AcceptFreeCoinTask(false);
		DestroyObject(obj.transform.parent.gameObject);
	
		ShowFreeCoinsTasks(true);
	}
	
	void CloseButtonDelegate(IUIObject obj)
	{
		AcceptFreeCoinTask(false);
		DestroyObject(obj.transform.parent.gameObject);
	}
	#endregion	
	
	#region [Play Haven Methods]
	public IEnumerator ShowPlayHavenAdEnum(PlayHavenPlacementType iType)
	{
		yield return new WaitForSeconds(0.1f);
		print ("itype:"+iType);
    }
    
    public void ShowPlayHavenAd(PlayHavenPlacementType iType)
    {
    	StartCoroutine(ShowPlayHavenAdEnum(iType));
    }
    
    /// <summary>
    /// Death and free-coin placements pay only while the daily ad views last and use up one view.
    /// Every other placement always pays. OK and Close both go through the coin reward delegate
    /// with the placement's click reward.
    /// </summary>
    IEnumerator RewardPlayHavenIEnum(string iPlacementName)
	{
		yield return new WaitForSeconds(1);
		float awardCoins = 0;
		GameObject rewardPanel = null;
		awardCoins = saveFile.playHavenClickCoinReward;
		saveFile.coinsEarnt_Ads += awardCoins;
		
		bool needToReward = false;
		if(iPlacementName=="ph_deathAds" || iPlacementName=="PlayHavenFreeCoinsAds")
		{
			if(saveFile.canViewAdsCount > 0){ //daily maximum ads view count
				needToReward = true;
				saveFile.canViewAdsCount --;
				rewardPanel = GHUtility.AlertPanel(GetLocalizedString(17)+" "+GetLocalizedString(3)+" "+awardCoins + " "+GetLocalizedString(4) +"!", GetLocalizedString(16));
			}
		}else{
			needToReward = true;
			rewardPanel = GHUtility.AlertPanel(GetLocalizedString(18)+" "+GetLocalizedString(3)+" "+awardCoins + " "+GetLocalizedString(4) +"!", GetLocalizedString(16));
		}
		
		if(needToReward)
		{
			currentCoinReward = awardCoins;
			UIButton okayButton = rewardPanel.transform.FindChild("OkayButton").GetComponent<UIButton>();
			okayButton.SetValueChangedDelegate(new EZValueChangedDelegate(CoinRewardPanelOkayButtonDelegate));
			
			UIButton closeButton = rewardPanel.transform.FindChild("CloseButton").GetComponent<UIButton>();
			closeButton.SetValueChangedDelegate(new EZValueChangedDelegate(CoinRewardPanelOkayButtonDelegate));
		}
	}
	
    public void RewardPlayHaven(string iPlacementName)
    {
    	StartCoroutine(RewardPlayHavenIEnum(iPlacementName));
    }
	#endregion
	
    #region [Flurry]
    void FlurryVideoDidFinishEvent(Hashtable ht)
	{
		print ("GC: furry vid completed");
		new MessageCreateDiamonds(saveFile.flurryVideoRewardDiamonds);
	}
	
	/// <summary>
	/// Updates the play time first so the logged elapsed time is current. The days count is whole
	/// days since install.
	/// </summary>
	public void LogFlurryEvent(string iEvent)
	{
		UpdateTimeElapsed();
		string timePlayed = (System.DateTime.Now - saveFile.installedTime).Days.ToString();
		
		Dictionary <string,string> parameters = new Dictionary<string, string>();
		parameters.Add("FLURRY_KEY_WEAPON_BOUGHT",weaponsBought.ToString());
		parameters.Add("FLURRY_KEY_TIME_ELAPSED",saveFile.timeElapsed.ToString());
		parameters.Add("FLURRY_KEY_DAYS_COUNT",timePlayed);
		parameters.Add("FLURRY_KEY_TOTAL_DIE_COUNT",saveFile.totalDieCount.ToString());
		FlurryAndroid.logEvent(iEvent,parameters,false);
	}
	
    public string GetFlurryAppKey()
    {
		string result = null;
		if(bundleVersion.Equals(GHConst.BUNDLE_FREE)){
			result = "YOUR_FLURRY_APP_KEY_FREE";	
		}
		else if(bundleVersion == GHConst.BUNDLE_HD){
			result = "YOUR_FLURRY_APP_KEY_HD";
		}
		else if(bundleVersion == GHConst.BUNDLE_ANDROID){
			result = "YOUR_FLURRY_APP_KEY_ANDROID";
		}
		return result;
    } 
    
    public string GetFlurryAPIAccessKey()
    {
    	return "YOUR_FLURRY_API_ACCESS_KEY";
    }
	#endregion
	
	#region [Chartboost]
    public string GetChartboostAppKey()
    {
		string result = null;
		if(bundleVersion.Equals(GHConst.BUNDLE_FREE)){
			result = "YOUR_CHARTBOOST_APP_ID_FREE";
		}
		else if(bundleVersion == GHConst.BUNDLE_HD){
			result = "YOUR_CHARTBOOST_APP_ID_HD";
		}
		else if(bundleVersion == GHConst.BUNDLE_ANDROID){
			result = "YOUR_CHARTBOOST_APP_ID_ANDROID";
		}
		return result;
    } 
    
    public string GetChartboostAppSignature()
    {
		string result = null;
		if(bundleVersion.Equals(GHConst.BUNDLE_FREE)){
			result = "YOUR_CHARTBOOST_APP_SIGNATURE_FREE";
		}
		else if(bundleVersion == GHConst.BUNDLE_HD){
			result = "YOUR_CHARTBOOST_APP_SIGNATURE_HD";
		}
		else if(bundleVersion == GHConst.BUNDLE_ANDROID){
			result = "YOUR_CHARTBOOST_APP_SIGNATURE_ANDROID";
		}
		return result;
    }    
	#endregion
	
	#region [In-App Product Management]    
	/// <summary>
	/// Matches the store's product ID. Coin and diamond products use fixed IDs, and the others use
	/// the IDs built by GetIAPName. Diamond amounts come from GetNumCoinsReward, which covers
	/// diamonds too. The bookkeeping after the chain runs for every call, matched or not: the
	/// purchase count rises, the first purchase is recorded, and the game saves.
	/// </summary>
	public void IAPPurchaseApproved(string _ProductID){
		
		StoreItem storeItemType = StoreItem.Coin1;
		if(_ProductID.Equals("com.evtazocorp.kicktheboss.android.coins1")) {
			storeItemType = StoreItem.Coin1;
			AwardIAPCoins(GetLocalizedString(1) +" "+ GetLocalizedString(3)+":"+GetNumCoinsReward(StoreItem.Coin1)+" "+GetLocalizedString(4), GetNumCoinsReward(StoreItem.Coin1));
		} else if(_ProductID.Equals("com.evtazocorp.kicktheboss.android.coins2")) {
			storeItemType = StoreItem.Coin2;
			AwardIAPCoins(GetLocalizedString(1) +" "+ GetLocalizedString(3)+":"+GetNumCoinsReward(StoreItem.Coin2)+" "+GetLocalizedString(4), GetNumCoinsReward(StoreItem.Coin2));
		} else if(_ProductID.Equals("com.evtazocorp.kicktheboss.android.coins3")) {
			storeItemType = StoreItem.Coin3;
			AwardIAPCoins(GetLocalizedString(1) +" "+ GetLocalizedString(3)+":"+GetNumCoinsReward(StoreItem.Coin3)+" "+GetLocalizedString(4), GetNumCoinsReward(StoreItem.Coin3));
		} else if(_ProductID.Equals("com.evtazocorp.kicktheboss.android.coins4")) {
			storeItemType = StoreItem.Coin4;
			AwardIAPCoins(GetLocalizedString(1) +" "+ GetLocalizedString(3)+":"+GetNumCoinsReward(StoreItem.Coin4)+" "+GetLocalizedString(4), GetNumCoinsReward(StoreItem.Coin4));
		} 
		else if(_ProductID.Equals("com.evtazocorp.kicktheboss.android.diamonds1")) {
			storeItemType = StoreItem.Diamond1;
			AwardIAPDiamonds(GetLocalizedString(1) +" "+ GetLocalizedString(3)+":"+GetNumCoinsReward(storeItemType)+" "+GetLocalizedString(52), GetNumCoinsReward(storeItemType));
		} else if(_ProductID.Equals("com.evtazocorp.kicktheboss.android.diamonds2")) {
			storeItemType = StoreItem.Diamond2;
			AwardIAPDiamonds(GetLocalizedString(1) +" "+ GetLocalizedString(3)+":"+GetNumCoinsReward(storeItemType)+" "+GetLocalizedString(52), GetNumCoinsReward(storeItemType));
		} else if(_ProductID.Equals("com.evtazocorp.kicktheboss.android.diamonds3")) {
			storeItemType = StoreItem.Diamond3;
			AwardIAPDiamonds(GetLocalizedString(1) +" "+ GetLocalizedString(3)+":"+GetNumCoinsReward(storeItemType)+" "+GetLocalizedString(52), GetNumCoinsReward(storeItemType));
		} else if(_ProductID.Equals("com.evtazocorp.kicktheboss.android.diamonds4")) {
			storeItemType = StoreItem.Diamond4;
			AwardIAPDiamonds(GetLocalizedString(1) +" "+ GetLocalizedString(3)+":"+GetNumCoinsReward(storeItemType)+" "+GetLocalizedString(52), GetNumCoinsReward(storeItemType));
		} 
		else if(_ProductID.Equals(GetIAPName(StoreItem.DoubleIncome))) {
			storeItemType = StoreItem.DoubleIncome;
			// Owning this item doubles the result of CurrentCoinsMultiplier.
			IncrementStoreItemPurchaseCount(StoreItem.DoubleIncome);
			ShowMessage(GetLocalizedString(1) +" "+ GetLocalizedString(5));
		} 
		else if(_ProductID.Equals(GetIAPName(StoreItem.BossDmitry))) {
			storeItemType = StoreItem.BossDmitry;
			new MessageInsertStoreItem(StoreCategory.Office, StoreItem.OfficeDmitry);
			new MessageChangeOffice(StoreItem.OfficeDmitry);
			new MessageSpawnBoss(CostumeType.BossDmitry, GHConst.BOSS_SPAWN_POS);
			
			IncrementStoreItemPurchaseCount(StoreItem.BossDmitry);
			IncrementStoreItemPurchaseCount(StoreItem.OfficeDmitry);
            NewUnlockedStoreItems[12] = true;
            new MessageRefreshStore();
			ShowMessage(GetLocalizedString(1) +" "+ GetLocalizedString(2));
		}
		
		else if(_ProductID.Equals(GetIAPName(StoreItem.BossAmber))) {
			storeItemType = StoreItem.BossAmber;
			new MessageInsertStoreItem(StoreCategory.Office, StoreItem.OfficeAmber);
			new MessageInsertStoreItem(StoreCategory.Office, StoreItem.OfficeAmberModern);
			new MessageChangeOffice(StoreItem.OfficeAmber);
			new MessageSpawnBoss(CostumeType.BossAmber, GHConst.BOSS_SPAWN_POS);
			
			IncrementStoreItemPurchaseCount(StoreItem.BossAmber);
			IncrementStoreItemPurchaseCount(StoreItem.OfficeAmber);
			ShowMessage(GetLocalizedString(1) +" "+ GetLocalizedString(51));
            NewUnlockedStoreItems[16] = true;
            NewUnlockedStoreItems[15] = true;
            NewUnlockedStoreItems[17] = true;
			new MessageRefreshStore();
		}
		
		else {
			print("product id:" + _ProductID + "isn't matched to any iap types. Sample iap type:"+GetIAPName(StoreItem.Coin1));
		}
		
		saveFile.IAP_Count ++;
		UpdateTimeElapsed();
		if(saveFile.IAP_Count ==1)
		{
			saveFile.firstIAPPurchaseTime = saveFile.timeElapsed;
			saveFile.firstIAPItem = storeItemType;
		}
		
		GHUtility.PlaySound(Sound.SoundPurchase);
		
		new MessageRefreshStore();
		saveGame();
		LogFlurryEvent("FLURRY_EVENT_IAP_PURCHASE");
		if(saveFile.IAP_Count ==1)
		{
			LogFlurryEvent("FLURRY_EVENT_FIRST_IAP_PURCHASE");
		}
	}
	
	public bool ShouldShowAds()
	{
		if(saveFile.IAP_Count > 0)
		{
			return false;
		}
		return false;
	}
	
	/// <summary>
	/// In super mode the purchase is approved locally without the store. Otherwise both device
	/// branches pass it to the same purchase manager.
	/// </summary>
	public void PurchaseIAP(StoreItem storeButtonType) {
		print ("purchasing store item:"+storeButtonType);
		new MessageAddDimScreen();
		if(isSuperMode == true) {
			print("purchasing in super mode!");
			IAPPurchaseApproved(GetIAPName(storeButtonType));
		} else {
			print("purchasing "+storeButtonType+"...");
			if(deviceType == DeviceType.iPhone || deviceType == DeviceType.iPad)
			{
				iAP_AndroidManager.PurchaseIAP(storeButtonType);
			}
			else
			{
				iAP_AndroidManager.PurchaseIAP(storeButtonType);
			}
		}
	}
	
	/// <summary>
	/// Used for both coin and diamond products. Any other item logs a warning and returns 0.
	/// </summary>
	public int GetNumCoinsReward(StoreItem storeButtonType)
	{
		int numCoins = 0;
		if(storeButtonType.Equals(StoreItem.Coin1)) {
			numCoins = 2500;
		} else if(storeButtonType.Equals(StoreItem.Coin2)) {
			numCoins = 25000;
		} else if(storeButtonType.Equals(StoreItem.Coin3)) {
			numCoins = 75000;
		} else if(storeButtonType.Equals(StoreItem.Coin4)) {
			numCoins = 200000;
		} else if(storeButtonType.Equals(StoreItem.Diamond1)) {
			numCoins = 110;
		} else if(storeButtonType.Equals(StoreItem.Diamond2)) {
			numCoins = 660;
		} else if(storeButtonType.Equals(StoreItem.Diamond3)) {
			numCoins = 1375;
		} else if(storeButtonType.Equals(StoreItem.Diamond4)) {
			numCoins = 3100;
		} else {
			Debug.LogWarning("wrong iap type for GetNumCoinsReward");
		}
		return numCoins;
	}
	
	/// <summary>
	/// Builds the product ID from the bundle version, a dot and the item's suffix. Example: Coin2
	/// gives bundleVersion + ".Coins2". Items without a case keep the suffix "Coin1".
	/// </summary>
	public string GetIAPName(StoreItem storeButtonType) {
		
		string result = "Coin1";
		
		string productID = "Coin1";
		if(storeButtonType.Equals(StoreItem.Coin1)) {
			productID = "Coins1";
		} else if(storeButtonType.Equals(StoreItem.Coin2)) {
			productID = "Coins2";
		} else if(storeButtonType.Equals(StoreItem.Coin3)) {
			productID = "Coins3";
		} else if(storeButtonType.Equals(StoreItem.Coin4)) {
			productID = "Coins4";
		} 
		else if(storeButtonType.Equals(StoreItem.DoubleIncome)) {
			productID = "DoubleIncome";
		} 
		
		else if(storeButtonType.Equals(StoreItem.BossDmitry)) {
			productID = "BuddyDmitry";
		} 
		else if(storeButtonType.Equals(StoreItem.BossAmber)) {
			productID = "BossAmber";
		} 
		
		
		else if(storeButtonType.Equals(StoreItem.Diamond1)) {
			productID = "Diamonds1";
		} else if(storeButtonType.Equals(StoreItem.Diamond2)) {
			productID = "Diamonds2";
		} else if(storeButtonType.Equals(StoreItem.Diamond3)) {
			productID = "Diamonds3";
		} else if(storeButtonType.Equals(StoreItem.Diamond4)) {
			productID = "Diamonds4";
		}
		
		result = bundleVersion+"."+productID;
		return result;
	}
	
	
	
	public void PaymentEvent_Failed(string _ProductID, string _Description) {
		Debug.LogError("Failed payment: " + _Description);
	}	

	public void PaymentEvent_RestoreFailed(string _Description) {
		Debug.LogError("Restore failed: " + _Description);
		
	}	
	
	public void PaymentEvent_RestoreFinished(){
		Debug.Log("Restore finished");
	}
	
	public void PaymentEvent_Restored(string _ProductID, byte[] _Receipt) {
		Debug.Log("Success restore payment: " + _ProductID);
	}
	#endregion
	
	#region [Give Coins & Diamonds]
	
	public void ShowMessage(string iMessage) {
        GHUtility.AlertPanel(iMessage, "In-App Purchase");
	}
	
	/// <summary>
	/// Negative amounts, such as spending, lower Coins without touching the lifetime earnings
	/// total.
	/// </summary>
	public void IncrementCoins(float iAmount)
	{
		Coins+=iAmount;
		Debug.Log("===iAmount  : " + iAmount);
		if(iAmount > 0)
		{
			saveFile.totalCoinsEarnt += iAmount;
		}
	}
	public void IncrementDiamonds(float iAmount)
	{
		Diamonds+=iAmount;
	}
	
	/// <summary>
	/// Pays the full pack through MessageAddCash and sends 15 more through MessageCreateCoins. The
	/// statistics count both.
	/// </summary>
	public void AwardIAPCoins(string iMessage, int iCoins) {
		new MessageAddCash(iCoins);
		float awardCoins = 15;
		new MessageCreateCoins(awardCoins);
		
		saveFile.coinsEarnt_IAP += (iCoins+awardCoins);
		
		ShowMessage(iMessage);
	}
	
	/// <summary>
	/// Animates 10 diamonds and passes the rest both to MessageAddDiamond and to IncrementDiamonds.
	/// Example: a pack of 110 sends 100 through each and 10 as the animation.
	/// </summary>
	public void AwardIAPDiamonds(string iMessage, int iCount)
	{
		int totalDiamondToCreate = 10;
		new MessageAddDiamond(iCount-totalDiamondToCreate);
		IncrementDiamonds(iCount-totalDiamondToCreate);
		new MessageCreateDiamonds(totalDiamondToCreate);
		
		ShowMessage(iMessage);
	}
	
	/// <summary>
	/// Hashes each physical interface address that isn't empty or "unknown" with SHA1Sum and puts
	/// the first three in the click URL with a UTC timestamp, the OS name and the game name. Spaces
	/// are removed from the whole URL because the timestamp and OS text contain them.
	/// </summary>
	public IEnumerator Storm8Click(string iGameName, int iClick)
	{
		string[] mac = new string[50];
		mac[0] = string.Empty;
		mac[1] = string.Empty;
		mac[2] = string.Empty;
		
		int i = 0;
		
		foreach (NetworkInterface temp in NetworkInterface.GetAllNetworkInterfaces())
		{
			string macAddress = temp.GetPhysicalAddress().ToString();
			if(macAddress!=null && macAddress.Trim()!= string.Empty && macAddress.Trim().ToLower()!="unknown")
			{
				mac[i] = SHA1Sum(macAddress.Trim());
				print("MAC:  "+macAddress);
				print("MAC SHA1:"+mac[i]);
				i++;
			}
		}
		
		System.DateTime timeNow  = System.DateTime.UtcNow;
		string timeStamp =  timeNow.ToString();
		string deviceIOS = SystemInfo.operatingSystem.ToString();
		string ipAddress = "127.0.0.1";
		string url = "http://partners.addmired.com/index.php?controller=advertise&action=click"+
		"&partner=evtazo&timestamp="+timeStamp+"&udid1="+mac[0]+"&udid2="+mac[1]+"&udid3="+mac[2]+"&ip="+ipAddress+"&device_os="+deviceIOS+"&game="+iGameName+"&click="+iClick; 
		url = url.Replace(" ", string.Empty);
		
		print ("url:"+url);
		
		WWW www = new WWW(url);
		yield return www;
		if(www.error == null) {
			Hashtable responseData = MiniJSON.jsonDecode(www.text) as Hashtable;
			if(responseData != null) {
				print("response: "+ responseData);
			}
		} else {
			print ("error: "+ www.error);
			print("errored url: "+url);
		}
	}
	
	string playerMacAddress = string.Empty;
	/// <summary>
	/// Caches the address of the interface named en0 and stays empty when there is none.
	/// </summary>
	public string GetMacAddress()
	{
		if(playerMacAddress == null || playerMacAddress == string.Empty)
		{
			foreach (NetworkInterface macHolder in NetworkInterface.GetAllNetworkInterfaces())
			{
				if(macHolder.Name.ToLower()=="en0")
				{
					playerMacAddress = macHolder.GetPhysicalAddress().ToString();
					break;
				}
			}
		}
		return playerMacAddress;
	}
	
	public IEnumerator PocketGemsClick(string iGameName)
	{
		string url = "http://survivor.pocketgems.com/ad/click?adv=evtazo&tags="+GetMacAddress();
		url = url.Replace(" ", string.Empty);
				
		WWW www = new WWW(url);
		yield return www;
		
		if(www.error == null)
		{
			Hashtable responseData = MiniJSON.jsonDecode(www.text) as Hashtable;
			if(responseData != null)
			{
				print("response: "+ responseData);
			}
		}
		else
		{
			print ("error: "+ www.error);
			print("errored url: "+url);
		}
	}
	
	#endregion
	#region [Aarki]
	/// <summary>
	/// Started by name elsewhere, so a pending call can be stopped with StopCoroutine before a new
	/// one starts.
	/// </summary>
	public IEnumerator ShowAarkiOfferWall()
	{
		yield return new WaitForSeconds(0.05f);
		Dictionary<string,string> offerWallDict = new Dictionary<string, string>();
		offerWallDict.Add("user_id", GH_UDID);
		AarkiAndroid.showOfferWall(instance.GetAarkiPlacementID(), offerWallDict);
		
		yield return null;
	}
	
	/// <summary>
	/// Restarts the balance check by name so that only one check runs at a time.
	/// </summary>
	public IEnumerator UpdateAarkiUserBalance()
	{
		StopCoroutine("AarkiCheckBalance");
		StartCoroutine("AarkiCheckBalance");
		yield return new WaitForSeconds(0.001f);
	}
	
	public string GetAarkiPlacementID()
	{
		if(bundleVersion == GHConst.BUNDLE_FREE)
		{
			return "YOUR_AARKI_PLACEMENT_ID_FREE";
		}
		else if(bundleVersion == GHConst.BUNDLE_HD)
		{
			return "YOUR_AARKI_PLACEMENT_ID_HD";
		}
		else
		{
			return "YOUR_AARKI_PLACEMENT_ID_FREE";
		}
	}
	
	public string GetAarkiSecretKey()
	{
		if(bundleVersion == GHConst.BUNDLE_FREE)
		{
			return "YOUR_AARKI_SECRET_KEY_FREE";
		}
		else if(bundleVersion == GHConst.BUNDLE_HD)
		{
			return "YOUR_AARKI_SECRET_KEY_HD";
		}
		else
		{
			return "YOUR_AARKI_SECRET_KEY_FREE";
		}
	}
	
	/// <summary>
	/// A positive balance starts a withdrawal of that amount. A negative balance is logged and
	/// passed to AarkiAddFund with its sign.
	/// </summary>
	IEnumerator AarkiCheckBalance()
	{
		string url = "https://hs.aarki.net/user/balance/check.json";
		string userID = GH_UDID;
		string placementID = instance.GetAarkiPlacementID();
		WWWForm form = new WWWForm();
		form.AddField("src", placementID);
		form.AddField("user_id",userID);
		
		WWW www = new WWW(url,form);
		yield return www;
		
		if(www.error == null)
		{
			Hashtable responseData = MiniJSON.jsonDecode(www.text) as Hashtable;
			if(responseData != null)
			{
				print ("status:"+responseData["status"]+"Checkbalance:"+responseData["balance"]);
				float balance ;
				bool success = float.TryParse(responseData["balance"].ToString(),out balance);
				if(success){
					if(balance > 0)
					{
						StopCoroutine("AarkiWithdrawFund");
						StartCoroutine("AarkiWithdrawFund",balance.ToString());
					}
					else if(balance < 0)
					{
						Debug.LogError("Aarki fund became negative.");
						StopCoroutine("AarkiAddFund");
						StartCoroutine("AarkiAddFund",balance.ToString());
					}
				}
			}
		}
		else
		{
			print ("Aarki Error");
		}
	}
	
	/// <summary>
	/// After any reply that parses, it shows the amount it asked to withdraw, not the balance in
	/// the reply, as a diamond reward paid through DiamondRewardPanelOkayButtonDelegate.
	/// </summary>
	IEnumerator AarkiWithdrawFund(string amount)
	{
		string url = "https://hs.aarki.net/user/balance/withdraw.json";
		string userID = GH_UDID;
		string placementID = instance.GetAarkiPlacementID();
		WWWForm form = new WWWForm();
		form.AddField("src", placementID);
		form.AddField("user_id",userID);
		form.AddField("amount", amount);
		
		WWW www = new WWW(url,form);
		yield return www;
		
		if(www.error == null)
		{
			Hashtable responseData = MiniJSON.jsonDecode(www.text) as Hashtable;
			if(responseData != null)
			{
				print ("status:"+responseData["status"]+"Withdraw balance:"+responseData["balance"]);
				float balance ;
				bool success = float.TryParse(amount,out balance);
				print ("successs:"+success+"balance:"+balance);
				if(success){
					print ("creating aarki diamonds:"+balance);
					currentDiamondReward = balance;
					GameObject aarkiPanel = GHUtility.AlertPanel(GetLocalizedString(18)+" "+GetLocalizedString(3)+" "+(int)balance + " "+GetDiamondLocalization((int)balance) +"!", GetLocalizedString(16));
					UIButton okayButton = aarkiPanel.transform.FindChild("OkayButton").GetComponent<UIButton>();
					okayButton.SetValueChangedDelegate(new EZValueChangedDelegate(DiamondRewardPanelOkayButtonDelegate));
					UIButton closeButton = aarkiPanel.transform.FindChild("CloseButton").GetComponent<UIButton>();
					closeButton.SetValueChangedDelegate(new EZValueChangedDelegate(DiamondRewardPanelOkayButtonDelegate));
				}
			}
		}
		else
		{
			print ("Aarki error: "+www.text);
		}
	}
	
	/// <summary>
	/// Signs the request with the SHA-1 hex of the placement ID, user ID, amount and secret key
	/// joined in that order.
	/// </summary>
	public IEnumerator AarkiAddFund(string amount)
	{
		string url = "https://hs.aarki.net/user/balance/add.json";
		string clientSecurityKey = instance.GetAarkiSecretKey();
		string userID = GH_UDID;
		string placementID = instance.GetAarkiPlacementID();
		string sha1_signature = SHA1Sum(placementID+userID+amount+clientSecurityKey);
		WWWForm form = new WWWForm();
		form.AddField("src", placementID);
		form.AddField("user_id",userID);
		form.AddField("amount", amount);
		form.AddField("sha1_signature", sha1_signature);
		
		WWW www = new WWW(url,form);
		yield return www;
		
		if(www.error == null && www.text != null && www.text != string.Empty)
		{
			Hashtable responseData = MiniJSON.jsonDecode(www.text) as Hashtable;
			if(responseData != null)
			{
				print ("status:"+responseData["status"]+"AddFund balance:"+responseData["balance"]);
			}
		}
		else
		{
			print ("Aarki Error");
		}
	}
	
	#endregion
	#region [General Helpers]
	
	/// <summary>
	/// Hashes the UTF-8 bytes and writes each byte as two lowercase hex digits. SHA-1 always gives
	/// 20 bytes, so the result is 40 characters and PadLeft(32) never adds anything.
	/// </summary>
	public string SHA1Sum(string strToEncrypt)
	{
		System.Text.UTF8Encoding ue = new System.Text.UTF8Encoding();
		byte[] bytes = ue.GetBytes(strToEncrypt);
	
		SHA1CryptoServiceProvider sha1 = new SHA1CryptoServiceProvider();
		byte[] hashBytes = sha1.ComputeHash(bytes);
	
		string result = string.Empty;
		
		for(int i=0;i<hashBytes.Length;i++)
		{
			result += System.Convert.ToString(hashBytes[i],16).PadLeft(2,'0');	
		}
		
		return result.PadLeft(32, '0');
	}
	private void SetIMEI_ID()
	{
		saveFile.IMEI_ID = SystemInfo.deviceUniqueIdentifier;
	}
	
	/// <summary>
	/// On iOS devices the first physical interface address is used. On Android it is the device's
	/// unique identifier. When both give an empty string, it builds 40 random characters. Other
	/// device types go straight to that fallback.
	/// </summary>
	public string CreateOpenUDID()
	{
		
		string result = string.Empty;
		UnityEngine.MonoBehaviour.print("gh: getting openudid");
		string[] mac = new string[50];
		mac[0] = string.Empty;
		mac[1] = string.Empty;
		mac[2] = string.Empty;
		int i = 0;
		UnityEngine.MonoBehaviour.print("gh: getting openUDID_A");
		if(deviceType == DeviceType.iPad || deviceType == DeviceType.iPhone)
		{
			foreach (NetworkInterface temp in NetworkInterface.GetAllNetworkInterfaces())
			{
				UnityEngine.MonoBehaviour.print("gh: getting openUDID_B");
				string macAddress = temp.GetPhysicalAddress().ToString();
				if(macAddress!=null && macAddress.Trim()!= string.Empty && macAddress.Trim().ToLower()!="unknown")
				{
					UnityEngine.MonoBehaviour.print("gh: getting openUDID_C");
					mac[i] = macAddress.Trim();
					
					//the mac address is the open udid.
					
					print("gh MAC:  "+macAddress);	
					i++;
				}
			}
			result = mac[0];
		}
		else if(deviceType == DeviceType.Android)
		{
			result = SystemInfo.deviceUniqueIdentifier;
			print("gh: model:"+SystemInfo.deviceModel);
			print("gh: device name:"+SystemInfo.deviceName);
			print("gh: device type:"+SystemInfo.deviceType);
			print ("gh: device OS:"+SystemInfo.operatingSystem);
		}
		
		print ("gh: result udid:"+result);
		
		if(result == string.Empty)
		{
			
			int stringLength = 40;
			int curCount = 0;
			string RNGString = "";
			int RNGChar;
			while (curCount < stringLength){
				// The int bounds give codes 48 to 122, and the skipped ranges leave only digits,
				// upper-case letters and lower-case letters. Example: 60 falls between 57 and 65
				// and is drawn again.
				RNGChar = UnityEngine.Random.Range(48, 123);
				//keep only digits and letters
				if((RNGChar>57 && RNGChar< 65) || (RNGChar>90 && RNGChar<97)) {
					continue;
				}
				RNGString += ((char)RNGChar).ToString();
				curCount++;
			}
			
			result = RNGString;
		}
		
		print ("result UDID:"+result);
		
		return result;
	}
	#endregion
	
	#region [Kiip]
	public void SetIsKiipOn(bool iIsOn)
	{
		kiipRewardIsOn = iIsOn;
	}

	/// <summary>
	/// Passes the total and 10 to MessageAddDiamond.
	/// </summary>
	public void CreateDiamonds(float iTotalAmount)
	{
		print ("GH: Kiip sent msg to GameController");
		new MessageAddDiamond(iTotalAmount,10);
	}
	
	public void UnlockKippAchievement(string iKiipAchievementID)
	{
		if(bundleVersion == GHConst.BUNDLE_FREE || bundleVersion == GHConst.BUNDLE_HD || bundleVersion == GHConst.BUNDLE_ANDROID) {
			if(HasInternet()){
			}
		}
	}

	public void SubmitKiipScore(float iScore, string iLeaderboardName)
	{
		if(bundleVersion == GHConst.BUNDLE_FREE || bundleVersion == GHConst.BUNDLE_HD || bundleVersion == GHConst.BUNDLE_ANDROID) {
			if(HasInternet()){
			}
		}
	}
	#endregion
}
