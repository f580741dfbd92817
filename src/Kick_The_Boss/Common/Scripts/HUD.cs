/*
 * Runs the in-game HUD: the slide-in menu with weapon, store and options tabs, the favourites bar,
 * the objectives panel, the coin, diamond and revive counters, and a timed trial gate paid through
 * the Yodo1SDK billing calls. Awake finds scene objects under an iPhone or iPad root and loads
 * prefabs. Start registers for MessageController messages, applies per-device positions and builds
 * the weapon, store, objective and favourites GUI in a fixed order. Weapon taps go through
 * WeaponDelegate, whose action depends on the current HUDMode. Per-weapon state lives in a
 * Hashtable on each weapon's fake button; persistent state lives in GameController.instance and is
 * saved through it.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System;

public class HUD : MonoBehaviour
{
    /// <summary>
    /// Keys of the Hashtable that PopulateWeaponGUI puts in each weapon fake button's data. The
    /// fav-bar copies are given the same Hashtable object, so a change made through either button
    /// is seen through both.
    /// </summary>
    public const string HUD_WEAPON_NAME = "weaponName";
    public const string HUD_IS_WEAPON_MOST_RECENT = "isWeaponInMostRecent";
    public const string HUD_INDEX_IN_MOST_RECENT_LIST = "indexInMostRecentList";
    public const string HUD_IS_WEAPON_FAV = "isWeaponInFav";
    public const string HUD_WEAPON_COLOR = "weaponColor";
    /// <summary>
    /// Name prefixes. Each child in a weapon's list container is named prefix + weapon type name,
    /// and that is how ShowWeaponCost, HideWeaponCost, BuyWeapon and refreshAllWeapons find the
    /// children again with FindChild. HUD_WEAPON_ICON is also prepended to the menu icon itself,
    /// which leaves the plain type name to the fake button.
    /// </summary>
    public const string HUD_WEAPON_TEXT_NAME = "name";
    public const string HUD_WEAPON_TEXT_COST = "cost";
    public const string HUD_WEAPON_COIN_ICON = "coin";
    public const string HUD_WEAPON_ICON = "icon";
    public const string HUD_WEAPON_DIAMOND_ICON = "diamondIcon";
    public const string HUD_WEAPON_UPGRADE_ICON = "upgradeIcon";
    public const string HUD_WEAPON_LOCK_ICON = "LockIcon";
    /// <summary>
    /// Prefix of yellow star objects, followed by the weapon name and the star index: star 1 of
    /// Arrow is YellowStarArrow1. Black stars keep the prefab name and are never looked up by name.
    /// </summary>
    public const string HUD_YELLOWSTAR_ICON = "YellowStar";
    /// <summary>
    /// Child names of the new and sale badges placed on weapon buttons, store items and tab
    /// buttons; DoesChildExist checks these names so each badge is added only once per parent.
    /// </summary>
    private const string NEW_ICON_NAME = "NewIcon";
    private const string SALE_ICON_NAME = "SaleIcon";
    /// <summary>
    /// State indices passed to SetState on the tab and category toggle buttons: 1 draws the
    /// selected look, 0 the unselected one.
    /// </summary>
    private const int CATEGORY_SELECTED = 1;
    private const int CATEGORY_UNSELECTED = 0;

    #region ======================AlertPanel========================
    /// <summary>
    /// Holds the panel made by initPayGate or OpenBackMainMenuPanel; the Escape handler in Update
    /// destroys whichever one is stored here.
    /// </summary>
    GameObject alertPanel;
    
    public GameObject helpPanel;
    public UIButton gotoUpgrade;
	
	/// <summary>
	/// Milliseconds since the Unix epoch when the trial notice was shown. It is set only when the
	/// gate product is unpaid; Update and backMainMenu subtract it from the current time to get
	/// this session's play time.
	/// </summary>
	private long timeCount;
    /// <summary>
    /// Static, so it is shared by every instance. setBossActionStatus clears it while a menu or
    /// modal panel is up and sets it again when play resumes.
    /// </summary>
    public static bool bossAction = true;

    private bool isDealBackKey;
	
	/// <summary>
	/// Together with isMenuOpened, these flags decide what the Escape key closes first in Update.
	/// </summary>
	private bool isHelpPanelOpen;
	
	private bool isExitPanelOpen;

	private bool isPayGateWariningOpen;
	#endregion
    #region  =======================
    bool shouldRemoveAmber = false;
    Camera HUDCamera;

    public Transform HUDWallTransform;
    public Transform MainMenuTransform;
  
    UIButton mainMenuButton;
    UIButton closeMenuButton;
    UIButton fakeButton;
    UIButton fakeButton2;

    UIPanel mainMenuPanel;
    UIPanel weaponsMenuPanel;
    UIPanel storeMenuPanel;
    UIPanel optionsMenuPanel;
    GameObject languagePanel;

    UIStateToggleBtn weaponsMenuButton;
    UIStateToggleBtn storeMenuButton;
    UIStateToggleBtn optionsMenuButton;

    UIPanel bubblePanel;
    SpriteText bubbleText;

    SpriteText reviveAmount;
    UIButton previousWeaponButton;

    GameObject coinIcon;
    SpriteText coinText;
    SpriteText diamondText;

    Dictionary<WeaponCategory, UIScrollList> weaponList;
    UIStateToggleBtn categoryOfficeButton;
    UIStateToggleBtn categoryGunButton;
    UIStateToggleBtn categoryKnifeButton;
    UIStateToggleBtn categoryFoodButton;
    UIStateToggleBtn categoryMiscButton;

    UIScrollList favWeaponList;
    GameObject favWeaponGroup;

    float favWeaponTimer = 0;
    UIButton favWeaponHeld;
    bool isHolding = false;
    bool isFavOpened;

    UIScrollList objectiveTextPanelList;
    UIPanel objectivePanel;
    SpriteText[] objDescriptions;
    UIStateToggleBtn[] objCheckBoxes;

    UIScrollList optionList;
    UIStateToggleBtn optionSoundOnOffButton;
    UIStateToggleBtn optionBossVoiceOnOffButton;
    UIStateToggleBtn optionMsgOnOffButton;
    UIStateToggleBtn optionPreviousWeaponOnOffButton;
    UIButton optionLanguageButton;
    UIButton optionLogoButton;
    /// <summary>
    /// Long-press state for the logo button. Update advances the timer while logoButtonIsHolding is
    /// set, LogoButtonDelegate acts once it passes LOGO_BUTTON_HOLD_TIME seconds, and
    /// logoButtonIsShowGHID stops the following release from also opening the link.
    /// </summary>
    float logoButtonHoldTimer = 0.0f;
    bool logoButtonIsHolding = false;
    bool logoButtonIsShowGHID = false;
    const float LOGO_BUTTON_HOLD_TIME = 3f;
     
    Dictionary<StoreCategory, UIScrollList> storeList;
    UIStateToggleBtn categoryStoreBossButton;
    UIStateToggleBtn categoryStoreCoinButton;
    UIStateToggleBtn categoryStoreOfficeButton;
    GameObject storeItemRevive;

    /// <summary>
    /// Countdown banner slid between SALE_COUNTER_OPENED and SALE_COUNTER_CLOSED;
    /// UpdateSalesCountDown writes the remaining sale time into saleCountDown.
    /// </summary>
    GameObject saleCounterGO;
    SpriteText saleCountDown;
    UIButton[] languageButtons;
    /// <summary>
    /// Background sprite of the open language panel; TouchEnded closes the panel when this object
    /// is touched.
    /// </summary>
    tk2dSprite languageFakeButton;
    /// <summary>
    /// Stays true until Update has opened the pay-gate purchase once, so the SDK prompt opens at
    /// most once per HUD instance.
    /// </summary>
    bool isNotShowPayGate = true;
    #region ================insert store icon in or function call
    /// <summary>
    /// Last item passed to ShowWeaponPack.
    /// </summary>
    StoreItem currentSelectedWeaponPack = StoreItem.Coin1;
    GameObject prefabHeartIcon;
    GameObject prefabUpgradeIcon;
    GameObject prefabYellowStar;
    GameObject prefabBlackStar;
    GameObject prefabObjDescription;
    GameObject prefabObjCheckBox;
    GameObject prefabWeaponFakeButton;
    GameObject prefabWeaponTextCost;
    GameObject prefabWeaponTextName;
    GameObject prefabCoinIcon;
    GameObject prefabDiamondIcon;
    GameObject prefabLockIcon;
    GameObject prefabFavBlankButtonBg;
    GameObject prefabLanguagePanel;
    GameObject prefabDimScreen;
    GameObject prefabNewIcon;
    GameObject prefabSaleIcon;
    GameObject prefabExclamationIcon;
    GameObject blackStrip;

    /// <summary>
    /// Lets OnApplicationPause ignore the first callback it receives.
    /// </summary>
    bool isFirstStart = true;

    // Fav bar
    Vector3 FAV_BAR_LEFT = new Vector3(-3.5f, 0, 0);
    /// <summary>
    /// Fav bar positions in its parent's space: left while the menu is open, and on closing either
    /// right or off-screen depending on isFavOpened.
    /// </summary>
    Vector3 FAV_BAR_RIGHT = new Vector3(3.7f, 0, 0);
    Vector3 FAV_BAR_OFF_SCREEN = new Vector3(5, 0, 0);

    /// <summary>
    /// Default positions for the counters, sale banner, close button and previous-weapon button,
    /// each in an opened and a closed variant. Start replaces most of them with iPad or Android
    /// values, which is why they are ordinary fields and not readonly.
    /// </summary>
    Vector3 COIN_AMOUNT_MENU_OPENED = new Vector3(-0.3f, 2.3f, 1f);
    Vector3 COIN_AMOUNT_MENU_CLOSED = new Vector3(3f, 2.3f, 1f);
    Vector3 DIAMOND_AMOUNT_MENU_OPENED = new Vector3(-0.3f, 1.67f, 1f);
    Vector3 DIAMOND_AMOUNT_MENU_CLOSED = new Vector3(8f, 1.67f, 1f);
    /// <summary>
    /// Diamond counter spot used while the menu is closed but diamonds were just earned;
    /// BringInDiamondTextForDiamondEarn slides the text here for a short time.
    /// </summary>
    Vector3 DIAMOND_AMOUNT_MENU_CLOSED_SHOW = new Vector3(3f, 1.67f, 1f);
    Vector3 HEART_AMOUNT_MENU_OPENED = new Vector3(-2.749386f, 2.2f, -1f);
    Vector3 HEART_AMOUNT_MENU_CLOSED = new Vector3(-6f, 2.2f, -1f);
    Vector3 SALE_COUNTER_OPENED = new Vector3(-0.03f, -2.427f, -1.9f);
    Vector3 SALE_COUNTER_CLOSED = new Vector3(-0.03f, -4f, -1.9f);
    Vector3 PREVIOUS_WEAPON_BUTTON_ON = new Vector3(-3.51f, 2.277f, -1f);
    Vector3 PREVIOUS_WEAPON_BUTTON_ON_MENU_OPENED = new Vector3(-3.51f, 1.65f, -1f);
    Vector3 ZERO_VECTOR = new Vector3(0, 0, 0);
    /// <summary>
    /// A point far outside the view. Panels, lists, icons and buttons are hidden by moving them
    /// here rather than by disabling them, so their components keep running.
    /// </summary>
    Vector3 OFF_SCREEN_VECTOR = new Vector3(500, 0, 0);

    Vector3 CLOSE_MENU_BUTTON_POSITION = new Vector3(-1.7f, 0.023f, 0f);

    /// <summary>
    /// Local position of the one visible weapon or store list. Start reads it from the Office
    /// weapon list before any list is moved away, and every category list, weapon or store, is
    /// shown by moving it here.
    /// </summary>
    Vector3 WEAPON_LIST_POSITION;

    /// <summary>
    /// Arrays indexed by (int)WeaponType. weapons holds each weapon's fake button, which carries
    /// the Hashtable data and the plain type name; weaponIcons the menu icon; weaponNames the name
    /// label. Slots stay null for types with no info or no prefab.
    /// </summary>
    GameObject[] weapons;
    GameObject[] weaponIcons;
    SpriteText[] weaponNames;
    /// <summary>
    /// Store item roots and their labels, indexed by (int)StoreItem and filled by CreateStoreList.
    /// </summary>
    GameObject[] storeItems;
    SpriteText[] storeItemDisplayNames;
    SpriteText[] storeItemDescriptions;

    /// <summary>
    /// Tint for locked weapons. The original tint is kept in the data under HUD_WEAPON_COLOR so it
    /// can be restored after purchase.
    /// </summary>
    Color COLOR_DIM = new Color(0.1f, 0.1f, 0.1f, 0.8f);

    /// <summary>
    /// Decides what a weapon tap does in WeaponDelegate; only TurnOnFavMode and TurnOnUpgradeMode
    /// change it.
    /// </summary>
    HUDMode mode = HUDMode.Select;

    /// <summary>
    /// isHUDSalesGUIOn records whether sale badges and prices are currently drawn;
    /// isHUDDiamondItemsOn makes UpdateDiamondItems do its insertions only once.
    /// </summary>
    bool isHUDSalesGUIOn;
    bool isHUDDiamondItemsOn;

    /// <summary>
    /// Failed purchases counted by CheckIfNeedToBringUpCoinCategory; ResetNotEnoughCoinCount clears
    /// it 10 seconds after the first failure of a burst.
    /// </summary>
    int notEnoughCoinCount = 0;

    bool isOfficeJerkAdded = false;

    /// <summary>
    /// One entry per suit, index 0 to 5 for HDSuit, DZSuit, BDSuit, SRHSuit, SDSuit and SSSuit as
    /// assigned in createSuitWeapons and createSuitBoss. Each collects the weapon buttons and the
    /// boss record that suitBuy grants.
    /// </summary>
    SuitMessage[] suitMessage = new SuitMessage[6];
    #endregion
    #endregion

	/// <summary>
	/// True between OpenMenu and CloseMenu. Counters, the sale GUI, the diamond text and the revive
	/// button all read it to decide where to move.
	/// </summary>
	public bool isMenuOpened { get; private set; }

    void Awake()
    {
        // Tries the iPhone camera first and falls back to the iPad one; one of the two must exist,
        // or GetComponent is called on a null reference.
        GameObject cameraGO = GameObject.Find("HUD Camera_IPHONE");
        if (cameraGO == null)
        {
            cameraGO = GameObject.Find("HUD Camera_IPAD");
        }
        HUDCamera = cameraGO.GetComponent<Camera>();

        // Every path-based Find below is prefixed with the HUD root that exists in the scene, so
        // the same code serves both layouts.
        string path;
        if (GameObject.Find("HUD_IPHONE") != null)
        {
            path = "HUD_IPHONE/";
        }
        else
        {
            path = "HUD_IPAD/";
        }

        // These objects, the four menu panels and the weapon lists are found by bare name, so
        // their names must be unique in the loaded scene.
        favWeaponGroup = GameObject.Find("FavWeapon Group");
        favWeaponList = GameObject.Find("FavWeapon Scroll List").GetComponent<UIScrollList>();

        GameObject.Find(path + "Close Menu Button").GetComponent<UIButton>();
        closeMenuButton = GameObject.Find(path + "Close Menu Button").GetComponent<UIButton>();


        mainMenuPanel = GameObject.Find("0 Main Menu").GetComponent<UIPanel>();
        weaponsMenuPanel = GameObject.Find("1 Weapons Menu").GetComponent<UIPanel>();
        storeMenuPanel = GameObject.Find("2 Store Menu").GetComponent<UIPanel>();
        optionsMenuPanel = GameObject.Find("3 Options Menu").GetComponent<UIPanel>();

        fakeButton = GameObject.Find(path + "Menu System/0 Main Menu/Background/Fake Button").GetComponent<UIButton>();
        fakeButton2 = GameObject.Find(path + "Menu System/0 Main Menu/Background/Fake Button2").GetComponent<UIButton>();
        bubblePanel = GameObject.Find(path + "Menu System/Panel Text Bubble").GetComponent<UIPanel>();
        bubbleText = GameObject.Find(path + "Menu System/Panel Text Bubble/BubbleText").GetComponent<SpriteText>();

        objectivePanel = GameObject.Find(path + "Menu System/0 Main Menu/1 Weapons Menu/ObjectivePanel").GetComponent<UIPanel>();
        objectiveTextPanelList = GameObject.Find(path + "Menu System/0 Main Menu/1 Weapons Menu/ObjectivePanel/TextPanel ScrollList").GetComponent<UIScrollList>();

        mainMenuButton = GameObject.Find(path + "Menu System/0 Main Menu/Main Menu").GetComponent<UIButton>();
        weaponsMenuButton = GameObject.Find(path + "Menu System/0 Main Menu/Weapon").GetComponent<UIStateToggleBtn>();
        storeMenuButton = GameObject.Find(path + "Menu System/0 Main Menu/Store").GetComponent<UIStateToggleBtn>();
        gotoUpgrade = GameObject.Find(path + "Menu System/0 Main Menu/1 Weapons Menu/GotoUpgradeMode").GetComponent<UIButton>();

        // The coin counter is found by tag rather than path; its CoinIcon child is shown only
        // while the menu is open.
        coinText = GameObject.FindGameObjectWithTag("Cash Amount").GetComponent<SpriteText>();
        coinIcon = coinText.transform.FindChild("CoinIcon").gameObject;
        diamondText = GameObject.Find(path + "Diamond Amount").GetComponent<SpriteText>();

        optionsMenuButton = GameObject.Find(path + "Menu System/0 Main Menu/Options").GetComponent<UIStateToggleBtn>();
        optionList = GameObject.Find(path + "Menu System/0 Main Menu/3 Options Menu/Option List").GetComponent<UIScrollList>();
        optionSoundOnOffButton = GameObject.Find(path + "Menu System/0 Main Menu/3 Options Menu/ListContainer1/sound ON OFF").GetComponent<UIStateToggleBtn>();
        optionBossVoiceOnOffButton = GameObject.Find(path + "Menu System/0 Main Menu/3 Options Menu/ListContainer1/boss voice ON OFF").GetComponent<UIStateToggleBtn>();
        optionMsgOnOffButton = GameObject.Find(path + "Menu System/0 Main Menu/3 Options Menu/ListContainer2/msg ON OFF").GetComponent<UIStateToggleBtn>();
        optionPreviousWeaponOnOffButton = GameObject.Find(path + "Menu System/0 Main Menu/3 Options Menu/ListContainer2/PrevWeapon ON OFF").GetComponent<UIStateToggleBtn>();
        optionLogoButton = GameObject.Find(path + "Menu System/0 Main Menu/3 Options Menu/Logo Button").GetComponent<UIButton>();
        // A raw input delegate rather than a value-changed one, so press, release and in-between
        // events all reach LogoButtonDelegate for the long-press logic.
        optionLogoButton.SetInputDelegate(LogoButtonDelegate);

        categoryOfficeButton = GameObject.Find(path + "Menu System/0 Main Menu/1 Weapons Menu/CategoryOffice").GetComponent<UIStateToggleBtn>();
        categoryGunButton = GameObject.Find(path + "Menu System/0 Main Menu/1 Weapons Menu/CategoryGun").GetComponent<UIStateToggleBtn>();
        categoryKnifeButton = GameObject.Find(path + "Menu System/0 Main Menu/1 Weapons Menu/CategoryKnife").GetComponent<UIStateToggleBtn>();
        categoryFoodButton = GameObject.Find(path + "Menu System/0 Main Menu/1 Weapons Menu/CategoryFood").GetComponent<UIStateToggleBtn>();
        categoryMiscButton = GameObject.Find(path + "Menu System/0 Main Menu/1 Weapons Menu/CategoryMisc").GetComponent<UIStateToggleBtn>();

        // One scroll list per WeaponCategory. Start and ShowWeaponCategory index this dictionary
        // with every enum value, so each value needs an entry here.
        weaponList = new Dictionary<WeaponCategory, UIScrollList>(GHConst.WEAPON_CATEGORY_COUNT);
        weaponList.Add(WeaponCategory.Office, GameObject.Find("WeaponListOffice").GetComponent<UIScrollList>());
        weaponList.Add(WeaponCategory.Knife, GameObject.Find("WeaponListKnife").GetComponent<UIScrollList>());
        weaponList.Add(WeaponCategory.Gun, GameObject.Find("WeaponListGun").GetComponent<UIScrollList>());
        weaponList.Add(WeaponCategory.Food, GameObject.Find("WeaponListFood").GetComponent<UIScrollList>());
        weaponList.Add(WeaponCategory.Misc, GameObject.Find("WeaponListMisc").GetComponent<UIScrollList>());

        categoryStoreBossButton = GameObject.Find(path + "Menu System/0 Main Menu/2 Store Menu/CategoryBoss").GetComponent<UIStateToggleBtn>();
        categoryStoreCoinButton = GameObject.Find(path + "Menu System/0 Main Menu/2 Store Menu/CategoryCoin").GetComponent<UIStateToggleBtn>();
        categoryStoreOfficeButton = GameObject.Find(path + "Menu System/0 Main Menu/2 Store Menu/CategoryOffice").GetComponent<UIStateToggleBtn>();
        UIScrollList storeListBoss = GameObject.Find(path + "Menu System/0 Main Menu/2 Store Menu/StoreListBoss").GetComponent<UIScrollList>();
        UIScrollList storeListCoin = GameObject.Find(path + "Menu System/0 Main Menu/2 Store Menu/StoreListCoin").GetComponent<UIScrollList>();
        UIScrollList storeListOffice = GameObject.Find(path + "Menu System/0 Main Menu/2 Store Menu/StoreListOffice").GetComponent<UIScrollList>();
        // Same scheme for the store: one list per StoreCategory, shown by ShowStoreCategory and
        // moved to WEAPON_LIST_POSITION.
        storeList = new Dictionary<StoreCategory, UIScrollList>(GHConst.STORE_CATEGORY_COUNT);
        storeList.Add(StoreCategory.Boss, storeListBoss);
        storeList.Add(StoreCategory.Coin, storeListCoin);
        storeList.Add(StoreCategory.Office, storeListOffice);

        reviveAmount = GameObject.Find(path + "ReviveAmount").GetComponent<SpriteText>();
        previousWeaponButton = GameObject.Find(path + "PreviousWeapon Button").GetComponent<UIButton>();

        saleCounterGO = GameObject.Find(path + "Menu System/0 Main Menu/Background/SaleCounter");
        saleCountDown = GameObject.Find(path + "Menu System/0 Main Menu/Background/SaleCounter/SaleCountDown").GetComponent<SpriteText>();

        // Resources.Load with "as GameObject" yields null when a prefab is missing;
        // AddNewWeaponIcon and AddNewStoreIcon check prefabNewIcon for that, the other users of
        // these fields do not.
        prefabHeartIcon = Resources.Load("Prefabs/HUD/HeartIcon") as GameObject;
        prefabUpgradeIcon = Resources.Load("Prefabs/HUD/UpgradeIcon") as GameObject;
        prefabYellowStar = Resources.Load("Prefabs/HUD/YellowStar") as GameObject;
        prefabBlackStar = Resources.Load("Prefabs/HUD/BlackStar") as GameObject;
        prefabObjDescription = Resources.Load("Prefabs/HUD/ObjDescription") as GameObject;
        prefabObjCheckBox = Resources.Load("Prefabs/HUD/ObjCheckBox") as GameObject;
        prefabWeaponFakeButton = Resources.Load("Prefabs/HUD/WeaponFakeButton") as GameObject;
        prefabWeaponTextCost = Resources.Load("Prefabs/HUD/WeaponTextCost") as GameObject;
        prefabWeaponTextName = Resources.Load("Prefabs/HUD/WeaponTextName") as GameObject;
        prefabCoinIcon = Resources.Load("Prefabs/HUD/CoinIcon") as GameObject;
        prefabDiamondIcon = Resources.Load("Prefabs/HUD/DiamondIcon") as GameObject;
        prefabLockIcon = Resources.Load("Prefabs/HUD/LockIcon") as GameObject;
        prefabFavBlankButtonBg = Resources.Load("Prefabs/HUD/FavBlankButtonBg") as GameObject;
        prefabNewIcon = Resources.Load("Prefabs/HUD/NewIcon") as GameObject;
        prefabSaleIcon = Resources.Load("Prefabs/HUD/SaleIcon") as GameObject;
        prefabExclamationIcon = Resources.Load("Prefabs/HUD/ExclamationIcon") as GameObject;
        prefabLanguagePanel = Resources.Load("Prefabs/MISC/LanguagePanelPrefab") as GameObject;
        prefabDimScreen = Resources.Load("Prefabs/MISC/DimScreenPrefab") as GameObject;

    }

    void Start()
    {
        GameController gc = GameController.instance;

        // Registers this component with MessageController under these message names; the
        // underscore-prefixed methods near the end of the class take the matching message objects.
        MessageController.instance.Listen("MSG_ADD_CASH", this);
        MessageController.instance.Listen("MSG_ADD_HEART", this);
        MessageController.instance.Listen("MSG_ADD_DIAMOND", this);
        MessageController.instance.Listen("MSG_UNLOCK_OBJ", this);
        MessageController.instance.Listen("MSG_INSERT_STORE_ITEM", this);
        MessageController.instance.Listen("MSG_REFRESH_STORE", this);
        MessageController.instance.Listen("MSG_BRING_IN_REVIVE_BUTTON", this);
        MessageController.instance.Listen("MSG_HUD_TOUCH", this);
        MessageController.instance.Listen("MSG_ADD_DIM_SCREEN", this);
        MessageController.instance.Listen("MSG_UNLOCK_WEAPON", this);
        MessageController.instance.Listen("MSG_SHOW_WEAPON_PACK", this);

        // Per-device layout: iPad and Android overwrite the default positions before anything is
        // moved to them, while other devices keep the field initializers.
        if (gc.deviceType == DeviceType.iPad)
        {
            HEART_AMOUNT_MENU_OPENED = new Vector3(-3f, 2.5f, -1f);
            HEART_AMOUNT_MENU_CLOSED = new Vector3(-6f, 2.5f, -1f);
            COIN_AMOUNT_MENU_OPENED = new Vector3(-0.6f, 2.63f, 1f);
            COIN_AMOUNT_MENU_CLOSED = new Vector3(3f, 2.63f, 1f);
            DIAMOND_AMOUNT_MENU_OPENED = new Vector3(-0.6f, 2.0f, 1f);
            DIAMOND_AMOUNT_MENU_CLOSED = new Vector3(6f, 2.0f, 1f);
            DIAMOND_AMOUNT_MENU_CLOSED_SHOW = new Vector3(3f, 2.0f, 1f);
            CLOSE_MENU_BUTTON_POSITION = new Vector3(-3.8f, 0.023f, 0f);
            SALE_COUNTER_OPENED = new Vector3(-0.038f, -2.728f, -1.9f);
            SALE_COUNTER_CLOSED = new Vector3(-0.038f, -4f, -1.9f);
        }
        else if (gc.deviceType == DeviceType.Android)
        {
            HEART_AMOUNT_MENU_OPENED = new Vector3(-2.749386f, 2.2f, -1f);
            HEART_AMOUNT_MENU_CLOSED = new Vector3(-6f, 2.2f, -1f);
            COIN_AMOUNT_MENU_OPENED = new Vector3(0.3702922f, 2.3f, 1f);
            COIN_AMOUNT_MENU_CLOSED = new Vector3(3.596378f, 2.3f, 1f);
            DIAMOND_AMOUNT_MENU_OPENED = new Vector3(0.3702922f, 1.678236f, 1f);
            DIAMOND_AMOUNT_MENU_CLOSED = new Vector3(17f, 1.678236f, 1f);
            DIAMOND_AMOUNT_MENU_CLOSED_SHOW = new Vector3(3.596378f, 1.678236f, 1f);
            CLOSE_MENU_BUTTON_POSITION = new Vector3(-2.504406f, 0.023f, 0f);
            SALE_COUNTER_OPENED = new Vector3(-0.038f, -2.423f, -1.9f);
            SALE_COUNTER_CLOSED = new Vector3(-0.038f, -4f, -1.9f);
            PREVIOUS_WEAPON_BUTTON_ON = new Vector3(-3.062668f, 2.308048f, -1f);
        }

        // Read before the loop below moves every list away; it becomes the shared on-screen spot
        // for all weapon and store lists.
        WEAPON_LIST_POSITION = weaponList[WeaponCategory.Office].transform.localPosition;

        // Hides every category list by world position, then puts Office back in local space so it
        // is the single visible weapon list.
        foreach (WeaponCategory weaponCategory in Enum.GetValues(typeof(WeaponCategory)))
        {
            weaponList[weaponCategory].transform.position = OFF_SCREEN_VECTOR;
        }
        weaponList[WeaponCategory.Office].transform.localPosition = WEAPON_LIST_POSITION;

        categoryOfficeButton.SetState(CATEGORY_SELECTED);
        categoryGunButton.SetState(CATEGORY_UNSELECTED);
        categoryKnifeButton.SetState(CATEGORY_UNSELECTED);
        categoryFoodButton.SetState(CATEGORY_UNSELECTED);
        categoryMiscButton.SetState(CATEGORY_UNSELECTED);


        // Store lists are hidden the same way and the Coin list is placed at the visible spot,
        // though neither the coin nor the boss tab is marked selected here.
        foreach (StoreCategory storeCategory in Enum.GetValues(typeof(StoreCategory)))
        {
            storeList[storeCategory].transform.position = OFF_SCREEN_VECTOR;
        }
        storeList[StoreCategory.Coin].transform.localPosition = WEAPON_LIST_POSITION;
        categoryStoreCoinButton.SetState(CATEGORY_UNSELECTED);
        categoryStoreBossButton.SetState(CATEGORY_UNSELECTED);
        mode = HUDMode.Select;
        isMenuOpened = false;
        // Shows the weapons tab and reopens the category saved in GameController, which can
        // replace the Office list chosen above.
        BringInWeaponsMenu();
        fakeButton.transform.localScale = new Vector3(4.5f, 10.0f, 1f);
        fakeButton2.transform.localScale = new Vector3(3.3f, 1.0f, 1f);
        closeMenuButton.transform.localScale = new Vector3(15f, 10.5f, 1f);
        // The close button is a large invisible hit area that sits on screen only while a menu or
        // the help panel is open.
        closeMenuButton.transform.localPosition = OFF_SCREEN_VECTOR;

        reviveAmount.Text = GameController.instance.ReviveCount.ToString();
        // A zero amount only refreshes the labels: in WaitAndAddCash the step becomes 5, the loop
        // starts at i = 4 and never runs because 4 < 0 is false, so the text is set straight to
        // the current balance. AddDiamond(0) also schedules the diamond text to slide out, and the
        // MoveTo below parks it off-screen immediately.
        AddCash(0);
        AddDiamond(0);
        coinIcon.renderer.enabled = false;
        GHUtility.MoveTo(diamondText.gameObject, DIAMOND_AMOUNT_MENU_CLOSED, 0);

        // Order matters here. initSuitMessage must run before CreateWeaponList, which fills the
        // suit lists through PopulateWeaponGUI; weapons must exist before LoadFavBar looks them up
        // by name; objective rows must exist before LoadObjectiveSet writes into them.
        initSuitMessage();
        CreateWeaponList();
        CreateStoreList();
        createSuitBoss();
        int objSet = gc.CurrentObjSet;
        CreateObjectivePrefabs();
        LoadObjectiveSet(objSet);

        LoadOptions();
        LoadFavBar();
        isFavOpened = false;
        // When diamonds are already allowed, CreateStoreList has already added the diamond items,
        // so setting the flag stops UpdateDiamondItems from inserting them a second time.
        if (gc.CanShowDiamonds())
        {
            isHUDDiamondItemsOn = true;
        }


        UpdatePreviousWeaponButtonLocation();

        // Labels are already in the player's language after CreateWeaponList and CreateStoreList;
        // other languages also need their fonts and tab sprites, which ChangeLanguage applies.
        if (gc.playerLanguage != Language.English)
        {
            ChangeLanguage(gc.playerLanguage);
        }
		// Runs last, so the trial notice opens over a fully built HUD and its timer starts after
		// setup.
		initPayGate();

    }

    void Update()
    {
        // Keyboard shortcuts only in test mode: t selects the previous weapon, y takes 10000
        // coins, - resets both currencies and then adds 500 to each, = adds 10000 coins, and l
        // prints every weapon flagged in NewUnlockedWeapons.
        if (GameController.instance.isTestMode)
        {
            if (Input.GetKeyDown("t"))
            {
                PreviousWeaponDelegate();
            }
            else if (Input.GetKeyDown("y"))
            {
                print("testing y: remove cash by 10000");

                AddCash(-10000f);
            }
            else if (Input.GetKeyDown("-"))
            {
                print("testing -: add cash by 500");
                GameController.instance.resetCoins();
                GameController.instance.resetDiamonds();
                AddCash(500f);
                AddDiamond(500f);
            }
            else if (Input.GetKeyDown("="))
            {
                print("testing y: remove cash by 10000");
                AddCash(10000);
            }
            else if (Input.GetKeyDown("l"))
            {
                bool[] weaponUnlockedLists = GameController.instance.NewUnlockedWeapons;

                for (int i = 0; i < weaponUnlockedLists.Length; i++)
                {
                    if (weaponUnlockedLists[i])
                    {
                        print("@@@ weapon:" + (WeaponType)i);
                    }
                }
            }
        }

        
         // Copies only the x of the main menu transform to the HUD wall every frame, so the wall
         // follows the menu horizontally while keeping its own y and z.
         Vector3 pos = HUDWallTransform.position;
		
		pos.x = MainMenuTransform.position.x;
		
		HUDWallTransform.position = pos;

        // Advances the logo long-press timer while the button is held; it stops growing once it
        // reaches LOGO_BUTTON_HOLD_TIME.
        if (logoButtonIsHolding && logoButtonHoldTimer < LOGO_BUTTON_HOLD_TIME)
        {
            logoButtonHoldTimer += Time.deltaTime;
        }

        // Trial gate: this session's time (now minus timeCount) plus the saved total is compared
        // with BillngTools.TimeForPayGate. When the limit is reached and the product is unpaid,
        // the session time is banked into the total, payForGateCallBack is registered, and the SDK
        // purchase opens; isNotShowPayGate then blocks any repeat.
        long currentTime = getTimeMillise();
		
		long time = currentTime - timeCount;
		
		if( (time + BillngTools.getTotalPlayTime()>= BillngTools.TimeForPayGate) &&  isNotShowPayGate)
		{
			
			bool isPaid = Yodo1SDK.Yodo14GameSmsPay.IsPaid(BillngTools.PRODUCT_Id_PAY_GATE);
			if(!isPaid)
			{
				Debug.Log("----------------------+isPaid");
				BillngTools.addTotalPlayTime(time);
				BillngTools.SetPayCallback(this, new Yodo1SDK.Yodo1Callback.Callback(payForGateCallBack));
				
				BillngTools.PayUseSdk(BillngTools.PRODUCT_Id_PAY_GATE);
				
				isNotShowPayGate = false;

			}
		}
		
		// Once the gate product is paid, the upgrade button hidden by initPayGate is switched back
		// on.
		if(BillngTools.checkPay(BillngTools.PRODUCT_Id_PAY_GATE) && !gotoUpgrade.gameObject.active)
		{
			gotoUpgrade.gameObject.SetActiveRecursively(true);
		}
		
		// Escape closes the topmost thing in this order: help panel, daily reward panel, exit
		// confirmation (which reopens the menu), pay-gate warning (which lets the boss act again),
		// then the menu itself; with nothing open it opens the menu.
		if (Input.GetKeyDown(KeyCode.Escape))
		{
			if (isHelpPanelOpen)
			{
		        closeHelpPanel();
			}
			else if(GameController.instance.isRewardPanelShow)
			{
				Destroy(GameController.instance.dailyRewardPanel);
				GameController.instance.isRewardPanelShow = false;
			}
			else if (isExitPanelOpen)
			{
				DestroyObject(alertPanel);

				OpenMenu();
				
				isExitPanelOpen = false;
			}
			else if(isPayGateWariningOpen)
			{
				DestroyObject(alertPanel);
				isPayGateWariningOpen = false;
				setBossActionStatus(true);
			}
			else if (isMenuOpened)
			{
		    	CloseMenu();
			}
			else
			{
				OpenMenu();
            }

           
         }


    }

    /// <summary>
    /// Unlike the Escape handler, the menu is checked before the help panel, and nothing is opened
    /// when both are already closed.
    /// </summary>
    public void closeTopPanel()
    {
	   if(isMenuOpened)
	   {
		   CloseMenu();
	   }
	   else if(isHelpPanelOpen)
	   {
		   closeHelpPanel();
		   
	   }
    }
	
	/// <summary>
	/// Undoes OpenHelpPanel: hides the panel and the close button, lets the boss act, shows the
	/// menu button, then reopens the menu. OpenMenu clears the boss flag again, so after this
	/// returns the boss is blocked behind the open menu.
	/// </summary>
	private void closeHelpPanel()
	{
	    helpPanel.SetActiveRecursively(false);
	
	    closeMenuButton.transform.localPosition = OFF_SCREEN_VECTOR;

        setBossActionStatus(true);
		
		mainMenuButton.Hide(false);

		OpenMenu();

		isHelpPanelOpen = false;
	}
	
    /// <summary>
    /// On resume the menu is reopened, which also blocks the boss; the first callback this
    /// component receives is ignored whatever its value.
    /// </summary>
    void OnApplicationPause(bool pause)
    {
		if (!pause && !isFirstStart)
		{
            OpenMenu();
		}
		isFirstStart = false;
    }

    void FixedUpdate()
    {
        
    }

    /// <summary>
    /// Starts the counting coroutine for a coin change, stopping any running one first so only one
    /// animation writes coinText. The string form of StartCoroutine is what lets StopCoroutine find
    /// it by name.
    /// </summary>
    void AddCash(float amount)
    {
        StopCoroutine("WaitAndAddCash");
        StartCoroutine("WaitAndAddCash", amount);
    }

    /// <summary>
    /// Commits the whole change to GameController at once, then animates the label in about 50
    /// steps over about 0.2 s. For +100 the step is 2 and the delay 0.2 / 50 = 0.004 s; i runs 1,
    /// 3, ..., 99, giving 50 steps of +2. For amounts up to 5 the step is 5: +3 runs no step, +5
    /// runs one, and the final line writes the exact balance either way.
    /// </summary>
    IEnumerator WaitAndAddCash(float amount)
    {
        bool isPositive = true;
        if (amount < 0)
        {
            isPositive = false;
        }
        float currentCoinAmount = GameController.instance.Coins;
        GameController.instance.IncrementCoins(amount);

        amount = Math.Abs(amount);
        float incrementAmount = 0.02f * amount;
        if (amount <= 5f)
        {
            incrementAmount = 5f;
        }

        float competionTime = 0.2f;
        float secondPerIncrementAmount = competionTime / (amount / incrementAmount);

        // Final integer balance, read after the increment. If a newer AddCash stops this coroutine
        // mid-count, the newer one starts from the balance already committed here, so the label
        // still ends on the right value.
        int gcCoinInt = (int)GameController.instance.Coins;
        for (float i = incrementAmount - 1; i < amount; i += incrementAmount)
        {
            if (isPositive)
            {
                currentCoinAmount += incrementAmount;
            }
            else
            {
                currentCoinAmount -= incrementAmount;
            }
                

            int newInt = (int)currentCoinAmount;

            // Positive changes display only values below the target and negative ones only values
            // above it, so float rounding in the steps never shows a number past the final
            // balance.
            if ((newInt < gcCoinInt && isPositive) || newInt > gcCoinInt && !isPositive)
            {
                coinText.Text = newInt.ToString();
            }
            yield return new WaitForSeconds(secondPerIncrementAmount);
        }
        
        coinText.Text = gcCoinInt.ToString();
    }

    void AddDiamond(float amount)
    {
        StopCoroutine("WaitAndAddDiamond");
        StartCoroutine("WaitAndAddDiamond", amount);
    }

    /// <summary>
    /// Same counting scheme as WaitAndAddCash, applied to GameController's diamonds and
    /// diamondText.
    /// </summary>
    IEnumerator WaitAndAddDiamond(float amount)
    {
        bool isPositive = true;
        if (amount < 0)
        {
            isPositive = false;
        }
        float currentDiamondAmount = GameController.instance.Diamonds;
        GameController.instance.IncrementDiamonds(amount);

        amount = Math.Abs(amount);
        float incrementAmount = 0.02f * amount;
        if (amount <= 5f)
        {
            incrementAmount = 5f;
        }

        float competionTime = 0.2f;
        float secondPerIncrementAmount = competionTime / (amount / incrementAmount);

        int gcDiamondInt = (int)GameController.instance.Diamonds;
        for (float i = incrementAmount - 1; i < amount; i += incrementAmount)
        {
            if (isPositive)
            {
                currentDiamondAmount += incrementAmount;
            }
            else
            {
                currentDiamondAmount -= incrementAmount;
            }

            int newInt = (int)currentDiamondAmount;

            if ((newInt < gcDiamondInt && isPositive) || newInt > gcDiamondInt && !isPositive)
            {
                diamondText.Text = newInt.ToString();
            }
            yield return new WaitForSeconds(secondPerIncrementAmount);
        }

        diamondText.Text = gcDiamondInt.ToString();

        // Check if Menu is opened and then show diamonds on top bar
        if (!isMenuOpened)
        {
            // With the menu closed, a timer then slides the diamond text away 2 s later;
            // restarting it keeps only one pending slide-out.
            StopCoroutine("BringOutDiamondTextForDiamondEarn");
            StartCoroutine("BringOutDiamondTextForDiamondEarn");
        }
    }

    /// <summary>
    /// Adds to the revive count with no bound check and refreshes the label; StoreButtonSelected
    /// passes 3 for each revive purchase.
    /// </summary>
    void AddHeart(int amount)
    {
        GameController.instance.ReviveCount += amount;
        reviveAmount.Text = GameController.instance.ReviveCount.ToString();
    }

    public void TouchBegan(int touchIndex, Vector3 touchPosition, GameObject touchedObject)
    {
        
    }
    public void TouchStationary(int touchIndex, Vector3 touchPosition, GameObject touchedObject)
    {

    }
    public void TouchMoved(int touchIndex, Vector3 touchPosition, GameObject touchedObject)
    {
        
    }
	

    /// <summary>
    /// Only the end of a touch is handled: touching the language panel's background sprite closes
    /// that panel.
    /// </summary>
    public void TouchEnded(int touchIndex, Vector3 touchPosition, GameObject touchedObject)
    {
        if (languageFakeButton != null && touchedObject == languageFakeButton.gameObject)
        {
            CloseLanguagePanel(null);
        }
    }

    #region Weapon Related
    #region Weapon List Scroll List

    /// <summary>
    /// Builds the weapon GUI in two passes. First an icon is made for each WeaponType index that
    /// has info, stored by (int)WeaponType. Then each category's weapons are packed two per
    /// container, the even entry at x -0.85 and the next at +0.85: five weapons give
    /// ListContainer0, ListContainer2 and ListContainer4, the last holding one weapon. A missing
    /// prefab leaves its slot empty, but the container is still added.
    /// </summary>
    void CreateWeaponList()
    {
        Dictionary<WeaponType, WeaponInfo> weaponInfo = GameController.instance.WeaponInfo;
        weaponIcons = new GameObject[GHConst.WEAPON_COUNT];
        weapons = new GameObject[GHConst.WEAPON_COUNT];
        weaponNames = new SpriteText[GHConst.WEAPON_COUNT];

        for (int i = 0; i < GHConst.WEAPON_COUNT; i++)
        {
            if (!weaponInfo.ContainsKey((WeaponType)i)) continue;
            weaponIcons[i] = CreateWeapon(weaponInfo[(WeaponType)i].WeaponType.ToString());
        }

        
        foreach (WeaponCategory category in Enum.GetValues(typeof(WeaponCategory)))
        {
            WeaponInfo[] categoryWeaponInfo = GameController.instance.GetWeaponList(category);

            for (int i = 0; i < categoryWeaponInfo.Length; i += 2)
            {
                GameObject containerGO = new GameObject().AddComponent<UIListItemContainer>().gameObject;
                containerGO.name = "ListContainer" + i;
                // Layer 8 is given to every HUD object this class builds: containers, icons,
                // fav-bar copies and store items.
                containerGO.layer = 8;

                int index = (int)categoryWeaponInfo[i].WeaponType;
                GameObject tempWeaponIconGO = weaponIcons[index];
                if (tempWeaponIconGO != null)
                {
                    // The icon is parented first because PopulateWeaponGUI takes the container
                    // from the icon's parent.
                    tempWeaponIconGO.transform.parent = containerGO.transform;
                    GameObject InstantiatedWeaponGO = PopulateWeaponGUI(tempWeaponIconGO, categoryWeaponInfo[i], new Vector3(-0.85f, 0f, 0));
                    weapons[index] = InstantiatedWeaponGO;
                }

                if (i + 1 < categoryWeaponInfo.Length)
                {
                    index = (int)categoryWeaponInfo[i + 1].WeaponType;
                    tempWeaponIconGO = weaponIcons[index];
                    if (tempWeaponIconGO != null)
                    {
                        tempWeaponIconGO.transform.parent = containerGO.transform;
                        GameObject InstantiatedWeaponGO = PopulateWeaponGUI(tempWeaponIconGO, categoryWeaponInfo[i + 1], new Vector3(0.85f, 0f, 0));
                        weapons[index] = InstantiatedWeaponGO;
                    }
                }

                // The container is added to its category list even when both of its slots stayed
                // empty.
                weaponList[category].AddItem(containerGO);
            }

        }
    }

    /// <summary>
    /// Loads Prefabs/HUD/Weapons/Menu&lt;name&gt;Prefab and names the instance after the weapon
    /// type. Returns null when the prefab is missing, logging an error except for the three names
    /// listed.
    /// </summary>
    GameObject CreateWeapon(string iWeaponName)
    {
        string prefabPath = "Prefabs/HUD/Weapons/Menu" + iWeaponName + "Prefab";
        GameObject prefab = Resources.Load(prefabPath) as GameObject;
        if (prefab != null)
        {
            GameObject weaponGameObject = Instantiate(prefab) as GameObject;
            weaponGameObject.name = iWeaponName;
            weaponGameObject.layer = 8;

            return weaponGameObject;
        }
        else
        {
            if (iWeaponName != "Scissors" && iWeaponName != "HairDryer" && iWeaponName != "SalonChair")
            {
                Debug.LogError("Prefab is null: " + prefabPath);
            }
        }
        return null;
    }

    /// <summary>
    /// Adds everything a weapon needs around its icon in the container: a fake button carrying the
    /// tap delegate and data, cost text, coin, upgrade and possibly diamond or lock icons, the name
    /// label and stars. Returns the fake button, which becomes weapons[type]; its name is the
    /// WeaponType string, so GetWeaponInfo(fake.name) and FindChild(prefix + fake.name) both work
    /// from it.
    /// </summary>
    GameObject PopulateWeaponGUI(GameObject weapon, WeaponInfo info, Vector3 pos)
    {
        UIListItemContainer weaponGroup = weapon.transform.parent.gameObject.GetComponent<UIListItemContainer>();
        string iWeaponName = weapon.name;
        UIButton weaponButton = weapon.GetComponent<UIButton>();

        // The icon is renamed to "icon" + type so that only the fake button carries the plain type
        // name.
        weapon.name = HUD_WEAPON_ICON + iWeaponName;
        weapon.transform.localPosition = pos;

        // Create fake button
        UIButton fakeButton = (GameObject.Instantiate(prefabWeaponFakeButton) as GameObject).GetComponent<UIButton>();
        fakeButton.name = info.WeaponType.ToString();
        fakeButton.SetValueChangedDelegate(WeaponDelegate);
        fakeButton.transform.localScale = new Vector3(16f, 18f, 15f);
        // Placed 0.17 below the icon and scaled up so the hit area covers the icon and its labels.
        fakeButton.transform.localPosition = new Vector3(pos.x, pos.y - 0.17f, fakeButton.transform.position.z);
        weaponGroup.MakeChild(fakeButton.gameObject);

        // Stuff in user data of weapon
        Hashtable data = new Hashtable();
        data.Add(HUD_WEAPON_NAME, iWeaponName);
        data.Add(HUD_IS_WEAPON_MOST_RECENT, false);
        // Starts null. AddWeaponToMostRecent later stores true here, while FavouriteWeapon stores
        // the fav-bar container it created.
        data.Add(HUD_INDEX_IN_MOST_RECENT_LIST, null);
        data.Add(HUD_IS_WEAPON_FAV, false);
        // Keeps the icon's own tint so dimming for locked weapons and cyan for favourites can be
        // undone.
        data.Add(HUD_WEAPON_COLOR, weaponButton.Color);
        fakeButton.data = data;

        // Add Text Cost
        SpriteText weaponCostText = (GameObject.Instantiate(prefabWeaponTextCost) as GameObject).GetComponent<SpriteText>();
        weaponCostText.name = HUD_WEAPON_TEXT_COST + iWeaponName;
        weaponCostText.transform.localPosition = new Vector3(pos.x, pos.y - 0.3f, pos.z - 0.1f);
        weaponGroup.MakeChild(weaponCostText.gameObject);

        // Add Coin Icon
        UIButton weaponCoinIcon = (GameObject.Instantiate(prefabCoinIcon) as GameObject).GetComponent<UIButton>();
        weaponCoinIcon.name = HUD_WEAPON_COIN_ICON + iWeaponName;
        // The coin icon waits off-screen until a coin price is written next to the cost text.
        weaponCoinIcon.transform.localPosition = OFF_SCREEN_VECTOR;
        weaponGroup.MakeChild(weaponCoinIcon.gameObject);
        
        // Add Upgrade Icon
        GameObject weaponUpgradeIcon = (GameObject.Instantiate(prefabUpgradeIcon) as GameObject);
        weaponUpgradeIcon.name = HUD_WEAPON_UPGRADE_ICON + iWeaponName;
        weaponGroup.MakeChild(weaponUpgradeIcon.gameObject);
        // The upgrade badge is scaled to 0.3, offset down and left of the icon, and kept hidden
        // until upgrade or fav mode shows it.
        float upgradeIconScale = 0.3f;
        weaponUpgradeIcon.transform.localScale = new Vector3(upgradeIconScale, upgradeIconScale, upgradeIconScale);
        Vector3 iconPosition = weaponButton.transform.position;
        weaponUpgradeIcon.transform.Translate(iconPosition.x - .45f, iconPosition.y - .75f, iconPosition.z - 0.05f);
        weaponUpgradeIcon.renderer.enabled = false;
        // Add TEXT NAME
        SpriteText weaponNameText = (GameObject.Instantiate(prefabWeaponTextName) as GameObject).GetComponent<SpriteText>();
        // Non-English languages take the weapon-name font and size from FontController; the text
        // itself is picked from WeaponName using the Language value as the index.
        if (GameController.instance.playerLanguage != Language.English)
        {
            // do conversion
            FontController fontController = GameController.instance.fontController;
            weaponNameText.SetFont(fontController.GetWeaponNameFont(), fontController.GetWeaponNameMaterial());
            weaponNameText.SetCharacterSize(fontController.GetWeaponNameFontSize());
        }
        int languageIndex = (int)GameController.instance.playerLanguage;
        weaponNameText.Text = info.WeaponName[languageIndex];
        weaponNameText.name = HUD_WEAPON_TEXT_NAME + iWeaponName;
        weaponNameText.transform.localPosition = new Vector3(pos.x, pos.y - 0.55f, pos.z - 0.2f);
        weaponGroup.MakeChild(weaponNameText.gameObject);

        weaponNames[(int)info.WeaponType] = weaponNameText;
        
        // Add BLACK STAR
        for (int i = 0; i < info.MaxLevel; i++)
        {
            // One black star per level slot, with yellow stars for owned levels drawn over them.
            // MaxLevel 3 and CurrentLevel 1 give three black stars and yellow ones at indices 0
            // and 1.
            CreateStar(prefabBlackStar, i, fakeButton.gameObject);
        }

        // check its level
        if (info.CurrentLevel <= -1)
        {
            // Locked weapon: dimmed, with a price that depends on its type: diamonds, none yet
            // (CostCoin[0] of -1), or coins.
            weaponButton.Color = COLOR_DIM;
            if (info.CostRealMoney > -1)
            {
                UIButton weaponDiamonIcon = (GameObject.Instantiate(prefabDiamondIcon) as GameObject).GetComponent<UIButton>();
                weaponDiamonIcon.name = HUD_WEAPON_DIAMOND_ICON + iWeaponName;
                weaponDiamonIcon.transform.localPosition = OFF_SCREEN_VECTOR;
                weaponGroup.MakeChild(weaponDiamonIcon.gameObject);

                FontController fontController = GameController.instance.fontController;
                weaponCostText.SetFont(fontController.GetDiamondCostFont(), fontController.GetDiamondCostMaterial());

                // While diamonds are not allowed the price is hidden and a lock icon is placed
                // over the fake button; UnlockDiamondWeapon removes it once they are.
                if (!GameController.instance.CanShowDiamonds())
                {
                    HideWeaponCost(weapon);

                    GameObject lockedIcon = (GameObject.Instantiate(prefabLockIcon) as GameObject);
                    lockedIcon.name = HUD_WEAPON_LOCK_ICON + iWeaponName;
                    lockedIcon.transform.parent = fakeButton.transform.parent;
                    lockedIcon.transform.localPosition = fakeButton.transform.localPosition;

                }
                else
                {
                    weaponCostText.Text = info.CostRealMoney.ToString();
                    float costWidth = weaponCostText.GetWidth(weaponCostText.Text);
                    weaponDiamonIcon.renderer.enabled = true;
                    // The icon goes left of the centred price text by half the text width plus
                    // 0.15; for a width of 0.6 it sits 0.45 left of the text centre and 0.02
                    // higher.
                    weaponDiamonIcon.transform.position = weaponCostText.transform.position + new Vector3(-costWidth / 2 - .15f, .02f, 0);
                }
            }
            else if (info.CostCoin[0] == -1)
            {
                // Weapons shown as coming soon get no price; BuyWeapon and UpgradeWeapon return
                // early for them.
                weaponCostText.Text = "Coming\nSoon";
            }
            else
            {
                FontController fontController = GameController.instance.fontController;
                weaponCostText.SetFont(fontController.GetCoinCostFont(), fontController.GetCoinCostMaterial());
                weaponCostText.Text = info.CostCoin[0].ToString();
                float costWidth = weaponCostText.GetWidth(weaponCostText.Text);
                weaponCoinIcon.transform.position = weaponCostText.transform.position + new Vector3(-costWidth / 2 - .15f, .02f, 0);
            }
        }
        else
        {
            for (int i = 0; i < info.MaxLevel; i++)
            {
                if (i >= 0 && i <= info.CurrentLevel)
                {
                    CreateStar(prefabYellowStar, i, fakeButton.gameObject);
                }
            }
        }
        // Registers the fake button with the suit its WeaponType belongs to, if any; suitMessage
        // must already be built.
        createSuitWeapons(fakeButton, info);
        return fakeButton.gameObject;
    }

    /// <summary>
    /// Adds a star to the container of the given button, offset from the button position by x -0.2
    /// + 0.2 * index and y -0.58, so indices 0, 1 and 2 land at -0.2, 0 and +0.2. AddChild
    /// registers the star with the container as well as parenting it.
    /// </summary>
    GameObject CreateStar(GameObject prefabStar, int starIndex, GameObject weapon)
    {
        UIListItemContainer containerGO = weapon.transform.parent.GetComponent<UIListItemContainer>();
        GameObject starGO = (GameObject.Instantiate(prefabStar) as GameObject);

        // If its prefab yellow star, we need to rename it accordingly
        if (prefabStar == prefabYellowStar)
        {
            starGO.name = HUD_YELLOWSTAR_ICON + weapon.name + starIndex;
        }

        // insert into container
        starGO.transform.parent = containerGO.transform;
        containerGO.AddChild(starGO);

        // move star to position
        Vector3 buttonPos = weapon.transform.position;
        float xOffset = starIndex * 0.2f;
        starGO.transform.Translate(buttonPos.x - 0.2f + xOffset, buttonPos.y - 0.58f, buttonPos.z);

        return starGO;
    }

    /// <summary>
    /// Toggles favourite-picking mode. On: the fav bar moves left, favourites turn cyan and other
    /// unlocked weapons show the badge. Off: back to Select, heart icons removed and every tint
    /// restored, dim for locked weapons. Both loops use i from 0 to WeaponInfo.Count - 1 as a
    /// WeaponType key, so the info keys must be exactly those indices.
    /// </summary>
    void TurnOnFavMode(bool turnON)
    {
        GameController gc = GameController.instance;
        Dictionary<WeaponType, WeaponInfo> weaponInfo = gc.WeaponInfo;

        if (!turnON)
        {
            // Turning off shifts the group by -500 on x from wherever it stands, rather than
            // setting a fixed position.
            favWeaponGroup.transform.localPosition -= OFF_SCREEN_VECTOR;

            mode = HUDMode.Select;

            for (int i = 0; i < weaponInfo.Count; i++)
            {

                if (weapons[i] == null)
                    continue;

                RemoveIconFromWeapon(weapons[i], prefabHeartIcon);
                UIButton weaponButton = (weapons[i].GetComponent<UIButton>());
                Hashtable data = (Hashtable)weaponButton.Data;
                if (weaponInfo[(WeaponType)i].CurrentLevel <= -1)
                {
                    weaponButton.Color = COLOR_DIM;
                }
                else
                {
                    weaponButton.Color = (Color)data[HUD_WEAPON_COLOR];
                }
            }
        }
        else
        {
            favWeaponGroup.transform.localPosition = FAV_BAR_LEFT;

            mode = HUDMode.Favourite;

            for (int i = 0; i < weaponInfo.Count; i++)
            {
                if (weapons[i] == null)
                    continue;

                RemoveIconFromWeapon(weapons[i], prefabUpgradeIcon);

                UIButton weaponButton = weapons[i].GetComponent<UIButton>();
                Hashtable data = (Hashtable)weaponButton.Data;
                bool isFav = Convert.ToBoolean(data[HUD_IS_WEAPON_FAV]);

                if (isFav)
                {
                    weaponButton.Color = Color.cyan;
                }
                else if (weaponInfo[(WeaponType)i].CurrentLevel > -1)
                {
                    AddIconToWeapon(weapons[i]);
                }
            }
        }
    }

    /// <summary>
    /// Switches upgrade mode on or off and then updates every list camera. Off: back to Select, all
    /// badges hidden, and cost text cleared for owned weapons only, so locked ones keep their
    /// purchase price. On: badges and next-level coin prices are shown where an upgrade or purchase
    /// is possible.
    /// </summary>
    void TurnOnUpgradeMode(bool isTurnOn)
    {
        GameController gc = GameController.instance;
        Dictionary<WeaponType, WeaponInfo> weaponInfo = gc.WeaponInfo;

        GHUtility.PlaySound(Sound.soundButtonClick1);
        if (!isTurnOn)
        {
            favWeaponGroup.transform.localPosition = OFF_SCREEN_VECTOR;

            mode = HUDMode.Select;

            foreach (GameObject weapon in weapons)
            {
                if (weapon == null)
                    continue;
                RemoveIconFromWeapon(weapon);
            }

            for (int i = 0; i < weapons.Length; i++)
            {
                if (weapons[i] == null)
                    continue;
                if (weaponInfo[(WeaponType)i].CurrentLevel > -1)
                {
                    HideWeaponCost(weapons[i]);
                }
            }
        }
        else
        {
            favWeaponGroup.transform.localPosition = OFF_SCREEN_VECTOR;
            mode = HUDMode.Upgrade;

            for (int i = 0; i < weapons.Length; i++)
            {
                if (weapons[i] == null)
                {
                    continue;
                }
                WeaponType weaponType = (WeaponType)i;
                // if diamond trigger point reached
                if (weaponInfo[weaponType].CostRealMoney > -1 &&
                    !GameController.instance.CanShowDiamonds())
                {
                    continue;
                }
                else if (weaponInfo[weaponType].CostRealMoney > -1 &&
                    GameController.instance.CanShowDiamonds()&&
                    weaponInfo[weaponType].CurrentLevel < 0)
                {
                    AddIconToWeapon(weapons[i]);
                }
                else if (weaponInfo[weaponType].CurrentLevel < weaponInfo[weaponType].MaxLevel - 1
                    && weaponInfo[weaponType].CostCoin[0] != -1)
                {
                    AddIconToWeapon(weapons[i]);
                    // The next level's price is CostCoin[CurrentLevel + 1], so a locked weapon at
                    // level -1 shows CostCoin[0]. Only that first purchase is discounted: 1000 at
                    // 30 percent gives (int)(1000 - 0.3 * 1000) = 700.
                    float costUpgrade = weaponInfo[weaponType].CostCoin[weaponInfo[weaponType].CurrentLevel + 1];

                    if (weaponInfo[weaponType].CurrentLevel < 0 &&
                        gc.GetOnSalePercentage(weaponType) >= 1)
                    {
                        costUpgrade = (int)(costUpgrade - (gc.GetOnSalePercentage(weaponType) * 0.01f) * costUpgrade);
                    }

                    ShowWeaponCost(weapons[i], costUpgrade);
                }
            }
            // A three-line tip appears while fewer than two weapons have ever been upgraded to
            // level 1.
            if (gc.GetWeaponsUpgraded() < 2)
            {
                string msg = gc.GetLocalizedString(38) + "\n" + gc.GetLocalizedString(39) + "\n" + gc.GetLocalizedString(40);
                BringInBubblePanel(msg, 3f, true);
            }
        }

        // Each list's camera is updated so the badge and price changes render; the loop casts 0 to
        // WEAPON_CATEGORY_COUNT - 1 to WeaponCategory.
        for (int i = 0; i < GHConst.WEAPON_CATEGORY_COUNT; i++)
        {
            weaponList[((WeaponCategory)i)].UpdateCamera();
        }
    }

    /// <summary>
    /// Shows the upgrade badge stored in the weapon's container; a missing badge is ignored.
    /// RemoveIconFromWeapon below hides it the same way.
    /// </summary>
    void AddIconToWeapon(GameObject weapon)
    {
        Transform iconGO = weapon.transform.parent.FindChild(HUD_WEAPON_UPGRADE_ICON + weapon.name);
        if (iconGO != null)
        {
            iconGO.gameObject.renderer.enabled = true;
        }
    }

    void RemoveIconFromWeapon(GameObject weapon)
    {
        Transform iconGO = weapon.transform.parent.FindChild(HUD_WEAPON_UPGRADE_ICON + weapon.name);
        if (iconGO != null)
        {
            iconGO.gameObject.renderer.enabled = false;
        }
    }

    /// <summary>
    /// Destroys the child named after the prefab plus the weapon name, removing it from the
    /// container first so the list stops tracking it.
    /// </summary>
    void RemoveIconFromWeapon(GameObject weapon, GameObject prefabIcon)
    {
        Transform iconGO = weapon.transform.parent.FindChild(prefabIcon.name + weapon.name);
        if (iconGO != null)
        {
            UIListItemContainer container = iconGO.gameObject.transform.parent.gameObject.GetComponent<UIListItemContainer>();
            container.RemoveChild(iconGO.gameObject);
            Destroy(iconGO.gameObject);
        }
    }



    /// <summary>
    /// Handler for every weapon fake button. In Select mode an owned weapon (level 0 or more) is
    /// equipped and may get a boss remark, while a locked one starts a purchase; the other modes
    /// hand the button to FavouriteWeapon or UpgradeWeapon. GetWeaponInfo must find the button
    /// name, since its result is used unchecked.
    /// </summary>
    void WeaponDelegate(IUIObject obj)
    {
        if (mode == HUDMode.Favourite)
        {
            FavouriteWeapon(obj.gameObject);
        }
        else if (mode == HUDMode.Upgrade)
        {
            UpgradeWeapon(obj.gameObject);
        }
        else if (mode == HUDMode.Select)
        {
            WeaponInfo info = GetWeaponInfo(obj.name);
            if (info.CurrentLevel >= 0)
            {
                SelectWeapon(obj.gameObject);

                MakeBossTalkWhenSelectingWeapon(info.WeaponType);
            }
            else
            {
                BuyWeapon(obj.gameObject);
            }
        }
    }

    /// <summary>
    /// Gives the boss a 25 percent chance to react. Arrow only ever gets the ArrowSelected line.
    /// Otherwise Random.Range(1, 5) yields 1 to 4: 1 gives Swear, 2 OhNo, 3 or 4 MadComment, so
    /// about 6, 6 and 12.5 percent of selections. Constructing the message object is the whole
    /// call; no reference is kept.
    /// </summary>
    void MakeBossTalkWhenSelectingWeapon(WeaponType iWeapon)
    {
        float triggerVal = 0.25f;
        bool shouldContinue = true;
        if (iWeapon == WeaponType.Arrow)
        {
            if (shouldContinue && UnityEngine.Random.value < triggerVal)
            {
                new MessageMakeBossTalk(BossText.ArrowSelected, BossSound.None, BossExpression.Mad);
            }

            shouldContinue = false;
        }

        if (shouldContinue && UnityEngine.Random.value < triggerVal)
        {
            int randomBossTalk = UnityEngine.Random.Range(1, 5);

            if (randomBossTalk == 1)
            {
                new MessageMakeBossTalk(BossText.Swear, BossSound.None, BossExpression.Sad);
            }
            else if (randomBossTalk <= 2)
            {
                new MessageMakeBossTalk(BossText.OhNo, BossSound.None, BossExpression.Sad);
            }
            else if (randomBossTalk <= 5)
            {
                new MessageMakeBossTalk(BossText.MadComment, BossSound.None, BossExpression.Mad);
            }
        }
    }

    /// <summary>
    /// Buys a locked weapon, at sale price when its discount is at least 1 percent. A diamond price
    /// (CostRealMoney above -1) takes precedence over coins and needs both the balance and
    /// CanShowDiamonds; a coin price of -1 means not for sale and returns with no feedback.
    /// Balances are reduced by calling AddDiamond or AddCash with a negative amount.
    /// </summary>
    void BuyWeapon(GameObject weapon)
    {
        GameController gc = GameController.instance;

        WeaponInfo weaponInfo = GetWeaponInfo(weapon.name);
        UIButton weaponButton = weapon.GetComponent<UIButton>();
        Transform icon = (weapon.transform.parent.FindChild(HUD_WEAPON_ICON + weapon.name));
        UIButton iconButton = icon.gameObject.GetComponent<UIButton>();
        WeaponType weaponType = weaponInfo.WeaponType;
        float coins = GameController.instance.Coins;
        float diamonds = GameController.instance.Diamonds;

        bool isBought = false;

        float costUpgrade = weaponInfo.CostCoin[0];
        if (gc.GetOnSalePercentage(weaponType) >= 1)
        {
            // Sale prices are truncated: 250 coins at 20 percent gives (int)(250 - 0.2 * 250) =
            // 200.
            costUpgrade = (int)(costUpgrade - (gc.GetOnSalePercentage(weaponType) * 0.01f) * costUpgrade);
        }

        float costUpgradeDiamond = weaponInfo.CostRealMoney;
        if (costUpgradeDiamond > -1 && gc.GetOnSalePercentage(weaponType) >= 1)
        {
            costUpgradeDiamond = (int)(costUpgradeDiamond - (gc.GetOnSalePercentage(weaponType) * 0.01f) * costUpgradeDiamond);
        }

        if (costUpgradeDiamond > -1)
        {
            if (diamonds >= costUpgradeDiamond && 
                gc.CanShowDiamonds())
            {
                isBought = true;
                AddDiamond(-costUpgradeDiamond);

                // After a diamond purchase the cost text is switched back to the coin font and the
                // diamond icon hidden, since the prices shown afterwards are coin upgrade prices.
                Transform weaponCostText = weapon.transform.parent.FindChild(HUD_WEAPON_TEXT_COST + weapon.name);
                if (weaponCostText != null)
                {
                    SpriteText weaponCostTextSpriteText = (weaponCostText).GetComponent<SpriteText>();
                    FontController fontController = GameController.instance.fontController;
                    weaponCostTextSpriteText.SetFont(fontController.GetCoinCostFont(), fontController.GetCoinCostMaterial());
                }

                Transform weaponDiamondIcon = weapon.transform.parent.FindChild(HUD_WEAPON_DIAMOND_ICON + weapon.name);
                if (weaponDiamondIcon != null)
                {
                    weaponDiamondIcon.renderer.enabled = false;
                }
            }
            else
            {
                print("=====NOT AVAILBABE FOR PURCHASE or NEED MORE DIAMONDS=====");
                if (GameController.instance.CanShowDiamonds())
                {
                    new MessageMakeBossTalk(BossText.NeedMoreCash, BossSound.None, BossExpression.Taunt);
                    // Repeated failures within 10 seconds eventually open the coin store; see
                    // CheckIfNeedToBringUpCoinCategory.
                    CheckIfNeedToBringUpCoinCategory();
                }
                GHUtility.PlaySound(Sound.soundFail);
            }

        }
        else
        {
            if (weaponInfo.CostCoin[0] == -1)
            {
                return;
            }
            if (coins >= costUpgrade)
            {
                isBought = true;
                AddCash(-costUpgrade);
            }
            else
            {
                new MessageMakeBossTalk(BossText.NeedMoreCash, BossSound.None, BossExpression.Taunt);
                CheckIfNeedToBringUpCoinCategory();

                GHUtility.PlaySound(Sound.soundFail);
            }
        }


        // A successful purchase sets level 0, adds the first yellow star, clears the price,
        // restores the icon tint from the data, counts the purchase, equips the weapon and saves.
        // During a sale with more than 0.5 percent off, the badge is removed and the weapon
        // flagged again in NewUnlockedWeapons before RefreshStore redraws.
        if (isBought)
        {
            gc.LogFlurryEvent("FLURRY_EVENT_WEAPON_PURCHASED_" + weapon.name);
            weaponInfo.CurrentLevel = 0;
            CreateStar(prefabYellowStar, weaponInfo.CurrentLevel, weapon);
            HideWeaponCost(weapon);
            Hashtable data = (Hashtable)weaponButton.Data;
            Debug.Log("weapon" + weaponButton.name + "  weapondata: " + data);
            iconButton.Color = (Color)data[HUD_WEAPON_COLOR];
            gc.IncrementWeaponsBought();
            GHUtility.PlaySound(Sound.SoundPurchase);

            // Equip it
            new MessageSelectWeapon(weaponInfo.WeaponType);
            print("gc on sale:" + gc.isSalesOn + " percent: " + gc.GetOnSalePercentage(weaponInfo.WeaponType));
            if (gc.isSalesOn && gc.GetOnSalePercentage(weaponInfo.WeaponType) > .5f)
            {
                print("bought:" + weaponInfo.WeaponName);
                RemoveNewIconForWeapon(weaponInfo);

                gc.NewUnlockedWeapons[(int)weaponInfo.WeaponType] = true;
                RefreshStore();
            }
            gc.saveGame();
        }
    }

    /// <summary>
    /// Grants a weapon from a message with the same GUI changes as a purchase, but without price,
    /// sound, equipping or saving. weapons[type] must exist, since it is used unchecked.
    /// </summary>
    void UnlockWeapon(WeaponType iWeaponType)
    {
        GameController gc = GameController.instance;

        WeaponInfo weaponInfo = GetWeaponInfo(iWeaponType.ToString());
        GameObject weapon = weapons[(int)iWeaponType];
        UIButton weaponButton = weapon.GetComponent<UIButton>();

        weaponInfo.CurrentLevel = 0;
        CreateStar(prefabYellowStar, weaponInfo.CurrentLevel, weapon);
        HideWeaponCost(weapon);
        gc.IncrementWeaponsBought();
        Transform icon = (weapon.transform.parent.FindChild(HUD_WEAPON_ICON + weapon.name));
        UIButton iconButton = icon.gameObject.GetComponent<UIButton>();
        Hashtable data = (Hashtable)weaponButton.Data;
        iconButton.Color = (Color)data[HUD_WEAPON_COLOR];
    }

    /// <summary>
    /// Run for each diamond-priced weapon once diamonds become allowed: the lock icon is moved away
    /// and hidden, the diamond price written, and the diamond icon placed left of the price in
    /// local coordinates. A weapon with no fake button only logs an error.
    /// </summary>
    void UnlockDiamondWeapon(WeaponType iWeaponType)
    {
        WeaponInfo weaponInfo = GetWeaponInfo(iWeaponType.ToString());
        GameObject weaponGO = weapons[(int)iWeaponType];
        if (weaponGO == null)
        {
            Debug.LogError("Weaopon: " + iWeaponType + "   not found in UnlockDiamondWeapon");
            return;
        }

        Transform lockedIcon = weaponGO.transform.parent.FindChild(
            HUD_WEAPON_LOCK_ICON + weaponGO.name);
        if (lockedIcon != null)
        {
            lockedIcon.localPosition = OFF_SCREEN_VECTOR;
            lockedIcon.renderer.enabled = false;
        }

        Transform costTextTransform = weaponGO.transform.parent.FindChild(
            HUD_WEAPON_TEXT_COST + weaponGO.name);
        if (costTextTransform != null)
        {
            SpriteText costSpriteText = (costTextTransform).GetComponent<SpriteText>();
            costSpriteText.Text = weaponInfo.CostRealMoney.ToString();
            float costWidth = costSpriteText.GetWidth(costSpriteText.Text);

            Transform diamondIcon = weaponGO.transform.parent.FindChild(
            HUD_WEAPON_DIAMOND_ICON + weaponGO.name);
            if (diamondIcon != null)
            {
                UIButton weaponDiamonIcon = (diamondIcon).GetComponent<UIButton>();
                weaponDiamonIcon.transform.localPosition = costSpriteText.transform.localPosition + new Vector3(-costWidth / 2 - .15f, .02f, 0);
            }
        }
    }

    /// <summary>
    /// Shows an advert panel for a store item unless it was already bought. The picture is the
    /// sprite named after the item plus "Image", and both buttons simply destroy the panel.
    /// </summary>
    void ShowWeaponPack(StoreItem iStoreItem)
    {
        if (GameController.instance.GetStoreItemPurchaseCount(iStoreItem) > 0)
        {
            print(iStoreItem + " is already purchased. Don't show ads");

            return;
        }

        print("Showing ads for:" + iStoreItem);
        currentSelectedWeaponPack = iStoreItem;

        FontController fontController = GameController.instance.fontController;

        GameObject prefab = Resources.Load("Prefabs/MISC/AlertPanel/WeaponPackPanelPrefab") as GameObject;
        GameObject temp = Instantiate(prefab) as GameObject;
        if (temp == null)
        {
            Debug.LogError("Alert Panel prefab not found!");
            return;
        }

        // device position offset
        if (GameController.instance.deviceType == DeviceType.iPad)
        {
            // iPad layouts move the panel 1.09 up; other devices keep the prefab position.
            temp.transform.localPosition += new Vector3(0, 1.09f, 0f);
        }

        Transform child = temp.transform;
        SpriteText description = (child.FindChild("Description")).GetComponent<SpriteText>();
        description.SetFont(fontController.GetAlertPanelDescriptionFont(),
                                fontController.GetAlertPanelDescriptionMaterial());
        description.SetCharacterSize(fontController.GetAlertPanelDescriptionFontSize());

        // Load Image
        tk2dSprite descImage = (child.FindChild("Image")).GetComponent<tk2dSprite>();
        descImage.spriteId = descImage.GetSpriteIdByName(iStoreItem.ToString() + "Image");

        UIButton okayButton = (child.FindChild("OkayButton")).GetComponent<UIButton>();
        okayButton.SetValueChangedDelegate(WeaponPackOkayButtonDelegate);

        UIButton xButton = (child.FindChild("CloseButton")).GetComponent<UIButton>();
        xButton.SetValueChangedDelegate(WeaponPackCloseButtonDelegate);

        UIButton fakeButton = (child.FindChild("FakeButton")).GetComponent<UIButton>();
        fakeButton.width = 10f;
        fakeButton.height = 7f;

        // Inset depth
        GameController.alertPanelZ -= 0.2f;
        // Each panel is placed 0.2 nearer than the previous one so newer panels draw in front.
        // Starting from -7.2, the 35th panel gets -14.2, which triggers the reset below, so the
        // next panel starts again at -7.4.
        child.localPosition = new Vector3(child.localPosition.x, child.localPosition.y, GameController.alertPanelZ);

        // Reset if too big
        if (GameController.alertPanelZ < -14)
        {
            GameController.alertPanelZ = -7.2f;
        }

    }

    /// <summary>
    /// Both buttons sit directly under the panel root, so destroying the button's parent removes
    /// the whole panel.
    /// </summary>
    void WeaponPackOkayButtonDelegate(IUIObject obj)
    {
        GHUtility.PlaySound(Sound.soundButtonClick1);
        DestroyObject(obj.transform.parent.gameObject);
    }

    void WeaponPackCloseButtonDelegate(IUIObject obj)
    {
        GHUtility.PlaySound(Sound.soundButtonClick1);
        DestroyObject(obj.transform.parent.gameObject);
    }

    /// <summary>
    /// Upgrade-mode tap. Weapons already at MaxLevel - 1 or without coin prices are ignored. A
    /// locked diamond weapon needs CanShowDiamonds and enough diamonds, then goes through
    /// BuyWeapon; every other case needs enough coins for CostCoin[CurrentLevel + 1]. A locked coin
    /// weapon is bought; an owned one is charged and raised one level.
    /// </summary>
    void UpgradeWeapon(GameObject weapon)
    {
        WeaponInfo weaponInfo = GetWeaponInfo(weapon.name);
        Debug.Log("Upgrading weapon: " + weaponInfo.WeaponName);
        if (weaponInfo.CurrentLevel == weaponInfo.MaxLevel - 1 || weaponInfo.CostCoin[0] == -1)
        {
            return;
        }

        // With MaxLevel 3 and CostCoin {100, 300, 600}: at level 0 the upgrade costs 300 and
        // leaves 600 shown; at level 1 paying 600 reaches level 2, which is MaxLevel - 1, so the
        // price and badge are removed.
        float costUpgrade = weaponInfo.CostCoin[weaponInfo.CurrentLevel + 1];
        float costUpgradeDiamond = weaponInfo.CostRealMoney;

        if (costUpgradeDiamond > -1 &&
            weaponInfo.CurrentLevel <= -1)
        {
            if (GameController.instance.CanShowDiamonds())
            {
                if (GameController.instance.Diamonds < costUpgradeDiamond)
                {
                    new MessageMakeBossTalk(BossText.NeedMoreCash, BossSound.None, BossExpression.Taunt);
                    GHUtility.PlaySound(Sound.soundFail);
                }
                else
                {

                    BuyWeapon(weapon);
                    // When the purchase went through, BuyWeapon has set level 0, so this shows the
                    // price of level 1.
                    ShowWeaponCost(weapon, weaponInfo.CostCoin[weaponInfo.CurrentLevel + 1]);
                }
            }
            else
            {
                print("=====NOT AVAILBABE FOR PURCHASE=====");
                GHUtility.PlaySound(Sound.soundButtonClick1);
            }
        }
        else if (GameController.instance.Coins < costUpgrade)
        {
            new MessageMakeBossTalk(BossText.NeedMoreCash, BossSound.None, BossExpression.Taunt);
            GHUtility.PlaySound(Sound.soundFail);
        }
        else
        {
            if (weaponInfo.CurrentLevel <= -1)
            {
                BuyWeapon(weapon);
                ShowWeaponCost(weapon, weaponInfo.CostCoin[weaponInfo.CurrentLevel + 1]);
            }
            else if (weaponInfo.CurrentLevel >= 0 &&
                weaponInfo.CurrentLevel < weaponInfo.MaxLevel)
            {
                AddCash(-costUpgrade);
                GHUtility.PlaySound(Sound.SoundPurchase);
                weaponInfo.CurrentLevel++;
                CreateStar(prefabYellowStar, weaponInfo.CurrentLevel, weapon);
                if (weaponInfo.CurrentLevel >= weaponInfo.MaxLevel - 1)
                {
                    HideWeaponCost(weapon);
                    RemoveIconFromWeapon(weapon);
                }
                else
                {
                    ShowWeaponCost(weapon, weaponInfo.CostCoin[weaponInfo.CurrentLevel + 1]);
                }

                // Counts a weapon as upgraded the first time it reaches level 1; the tip in
                // TurnOnUpgradeMode reads this count.
                if (weaponInfo.CurrentLevel == 1)
                {
                    GameController.instance.IncrementWeaponsUpgrade();
                }

                if (weaponInfo.CurrentLevel >= 0)
                {
                    new MessageSelectWeapon(weaponInfo.WeaponType);
                }

                // After a paid upgrade the HUD leaves upgrade mode, saves, and has the scene's
                // WeaponController destroy all spawned weapons.
                TurnOnUpgradeMode(false);
                GameController.instance.saveGame();
                WeaponController wc = (GameObject.Find("PlaySceneController")).GetComponent<WeaponController>();
                wc.destroyAllWeapons();
            }
        }

        for (int i = 0; i < GHConst.WEAPON_CATEGORY_COUNT; i++)
        {
            weaponList[((WeaponCategory)i)].UpdateCamera();
        }
    }

    /// <summary>
    /// Equips a weapon, clears its new badge, closes the menu and re-evaluates the previous-weapon
    /// button; PreviousWeaponDelegate also ends up here.
    /// </summary>
    void SelectWeapon(GameObject weapon)
    {
        GameController.instance.LogFlurryEvent("FLURRY_EVENT_WEAPON_SELECTED_" + weapon.name);
        WeaponInfo weaponInfo = GetWeaponInfo(weapon.name);

        new MessageSelectWeapon(weaponInfo.WeaponType);
        GHUtility.PlaySound(Sound.soundButtonClick1);

        RemoveNewIconForWeapon(weaponInfo);

        CloseMenu();

        UpdatePreviousWeaponButtonLocation();
    }

    #endregion

    /// <summary>
    /// Linear search of the fake buttons by name. Their names are WeaponType strings, so this finds
    /// a weapon by type name and returns null for anything else.
    /// </summary>
    GameObject GetWeapon(string iWeaponName)
    {
        foreach (GameObject weapon in weapons)
        {
            if ((weapon) == null)
                continue;
            if ((weapon).name == iWeaponName)
            {
                return weapon;
            }
        }
        return null;
    }

    /// <summary>
    /// Maps a button name to its WeaponInfo by parsing it as a WeaponType; returns null when the
    /// name is not an enum value or has no info entry.
    /// </summary>
    WeaponInfo GetWeaponInfo(string name)
    {
        
        Dictionary<WeaponType, WeaponInfo> weaponInfo = GameController.instance.WeaponInfo;
        object enumObject = GHUtility.GetEnum(typeof(WeaponType), name);
        if (enumObject != null)
        {
            WeaponType weaponType = (WeaponType)((int)enumObject);
            if (weaponInfo.ContainsKey(weaponType))
            {
                return weaponInfo[weaponType];
            }
        }
        return null;
    }

    /// <summary>
    /// Writes a price into the weapon's cost text and puts the coin icon left of it by half the
    /// text width plus 0.15. The coin icon child must exist, as only the cost text is checked.
    /// </summary>
    void ShowWeaponCost(GameObject weapon, float cost)
    {
        GameController gc = GameController.instance;

        Transform weaponCostText = weapon.transform.parent.FindChild(HUD_WEAPON_TEXT_COST + weapon.name);
        if (weaponCostText != null)
        {
            SpriteText costTextSprite = weaponCostText.GetComponent<SpriteText>();
            costTextSprite.Text = cost.ToString();
            float costWidth = costTextSprite.GetWidth(costTextSprite.Text);

            UIButton weaponCoinIcon = (weapon.transform.parent.FindChild(HUD_WEAPON_COIN_ICON + weapon.name)).GetComponent<UIButton>();
            weaponCoinIcon.transform.position = costTextSprite.transform.position + new Vector3(-costWidth / 2 - .15f, .02f, 0);
        }
    }

    /// <summary>
    /// Clears the price and parks the coin icon off-screen; diamond and lock icons are not touched.
    /// </summary>
    void HideWeaponCost(GameObject weapon)
    {
        Transform weaponCostText = weapon.transform.parent.FindChild(HUD_WEAPON_TEXT_COST + weapon.name);
        if (weaponCostText != null)
        {
            SpriteText weaponCostTextSpriteText = (weaponCostText).GetComponent<SpriteText>();
            weaponCostTextSpriteText.Text = string.Empty;
        }

        Transform weaponUpgradedIcon = weapon.transform.parent.FindChild(HUD_WEAPON_COIN_ICON + weapon.name);
        if (weaponUpgradedIcon != null)
        {
            UIButton weaponCoinIcon = (weaponUpgradedIcon).GetComponent<UIButton>();
            weaponCoinIcon.transform.localPosition = OFF_SCREEN_VECTOR;
        }
    }

    /// <summary>
    /// Logo button: a short tap, or a release off the button, opens an external page, while holding
    /// past LOGO_BUTTON_HOLD_TIME calls PromptGHID instead. The press rewrites its event to
    /// NO_CHANGE, and the hold is detected on a later NO_CHANGE event once Update's timer has
    /// passed the limit; that branch fires once and clears the hold.
    /// </summary>
    void LogoButtonDelegate(ref POINTER_INFO ptr)
    {
        GameObject obj = ptr.targetObj.gameObject;

        if (ptr.evt == POINTER_INFO.INPUT_EVENT.PRESS)
        {
            logoButtonHoldTimer = 0;
            logoButtonIsHolding = true;
            logoButtonIsShowGHID = false;
            ptr.evt = POINTER_INFO.INPUT_EVENT.NO_CHANGE;
        }
        else if (ptr.evt == POINTER_INFO.INPUT_EVENT.TAP ||
            ptr.evt == POINTER_INFO.INPUT_EVENT.RELEASE_OFF)
        {
            // After the long press has fired, the release does nothing.
            if (!logoButtonIsShowGHID)
            {
                GotoFacebook();
                logoButtonIsHolding = false;
            }
        }
        else if (ptr.evt == POINTER_INFO.INPUT_EVENT.NO_CHANGE &&
            logoButtonIsHolding &&
            logoButtonHoldTimer > LOGO_BUTTON_HOLD_TIME)
        {
            logoButtonIsHolding = false;
            logoButtonIsShowGHID = true;
            GameController.instance.PromptGHID();
        }
    }
    #region Fav Bar
    /// <summary>
    /// Returns the weapon names on the fav bar in display order, at most five, for saving; unused
    /// slots stay null. Each container is named ListContainer + weapon name, so removing that
    /// prefix gives the name of the button inside.
    /// </summary>
    public string[] GetMostRecentWeapons()
    {
        string[] mostRecentList = new string[5];
        for (int i = 0; i < favWeaponList.Count && i < mostRecentList.Length; i++)
        {
            UIListItemContainer container = (UIListItemContainer)favWeaponList.GetItem(i);
            UIButton button = container.transform.FindChild(container.name.Replace("ListContainer", "")).GetComponent<UIButton>();
            Hashtable data = button.Data as Hashtable;
            string iWeaponName = data[HUD_WEAPON_NAME] as string;

            mostRecentList[i] = iWeaponName;
        }
        return mostRecentList;
    }

    /// <summary>
    /// Parallel to GetMostRecentWeapons: each slot's favourite flag from the shared data, false for
    /// empty slots.
    /// </summary>
    public bool[] GetFavWeaponsInMostRecentList()
    {
        bool[] favWeaponList1 = new bool[5];
        for (int i = 0; i < favWeaponList.Count && i < favWeaponList1.Length; i++)
        {
            UIListItemContainer container = (UIListItemContainer)favWeaponList.GetItem(i);
            UIButton button = container.transform.FindChild(container.name.Replace("ListContainer", "")).GetComponent<UIButton>();
            Hashtable data = button.Data as Hashtable;
            bool isWeaponInFav = Convert.ToBoolean(data[HUD_IS_WEAPON_FAV]);

            favWeaponList1[i] = isWeaponInFav;
        }
        return favWeaponList1;
    }

    /// <summary>
    /// Rebuilds the fav bar from the save. It walks the saved names backwards because
    /// AddWeaponToMostRecent inserts at index 0: saved A, B, C are inserted as C, then B, then A,
    /// giving A, B, C again. The favourite flag at the same index is copied into each weapon's
    /// data.
    /// </summary>
    void LoadFavBar()
    {
        string[] mostRecentWeapons = GameController.instance.GetMostRecentWeapons();
        bool[] favWeapons = GameController.instance.GetFavWeapons();

        // if nothing is saved, don't do anything
        if (favWeapons == null || mostRecentWeapons == null) return;

        for (int i = mostRecentWeapons.Length - 1; i >= 0; i--)
        {
            string weaponName = mostRecentWeapons[i];
            GameObject weapon = GetWeapon(weaponName);
            if (weapon != null)
            {
                UIButton weaponButton = weapon.GetComponent<UIButton>();
                Hashtable data = weaponButton.Data as Hashtable;

                // Taking care of isMostRecent
                AddWeaponToMostRecent(weapon);

                // Taking care of is fav
                data[HUD_IS_WEAPON_FAV] = favWeapons[i];
            }
        }
    }

    /// <summary>
    /// Input on a fav-bar copy. A press starts a hold, remembers the button and shakes its
    /// container with no end (repeats -1); a tap or release equips the weapon, and closes nothing
    /// else, then stops the shake. The third branch flips the favourite flag in the shared data and
    /// stops the shake.
    /// </summary>
    void FavWeaponBarDelegate(ref POINTER_INFO ptr)
    {
        GameObject obj = ptr.targetObj.gameObject;

        if (ptr.evt == POINTER_INFO.INPUT_EVENT.PRESS)
        {
            isHolding = true;
            favWeaponTimer = 0;
            favWeaponHeld = obj.GetComponent<UIButton>();
            ptr.evt = POINTER_INFO.INPUT_EVENT.NO_CHANGE;

            // shaking the object
            GameObject parentObj = obj.transform.parent.gameObject;
            Vector3 amt = new Vector3(0, 0, 10);
            float time = 3;
            float repeats = -1;
            float delay = 0;
            GHUtility.Shake(parentObj, amt, time, repeats, delay);
        }
        else if (ptr.evt == POINTER_INFO.INPUT_EVENT.TAP ||
            ptr.evt == POINTER_INFO.INPUT_EVENT.RELEASE_OFF)
        {
            if (isHolding)
            {

                // feed data to equip this weapon
                WeaponInfo weaponInfo = GetWeaponInfo(favWeaponHeld.name);
                new MessageSelectWeapon(weaponInfo.WeaponType);
                GHUtility.PlaySound(Sound.soundButtonClick1);

                // slide fav back menu.
                if (!isMenuOpened)
                {
                    SlideOutFavBar();
                }
            }
            isHolding = false;

            // hide the shake
            GameObject parentObj = obj.transform.parent.gameObject;
            GHUtility.StopAnimation(parentObj, true);
        }
        else if (ptr.evt == POINTER_INFO.INPUT_EVENT.NO_CHANGE && isHolding &&
            favWeaponTimer > 1 &&
            favWeaponHeld != null)
        {
            isHolding = false;
            GameObject parentObj = obj.transform.parent.gameObject;
            GHUtility.StopAnimation(parentObj, true);
            if (IsWeaponFavourite(favWeaponHeld.gameObject))
            {
                RemoveWeaponFromFavourite(favWeaponHeld.gameObject);
            }
            else
            {
                AddWeaponToFavourite(favWeaponHeld.gameObject);
            }
        }
    }

    /// <summary>
    /// Puts a small copy of a weapon at the front of the fav bar, at most once per weapon thanks to
    /// the data flag. The copy is the button scaled to 0.4 over a background, with its own input
    /// delegate, a collider and the same data Hashtable as the original. With five items already
    /// there one is removed first, keeping the bar at five to match the arrays used for saving.
    /// </summary>
    void AddWeaponToMostRecent(GameObject weapon)
    {
        UIButton weaponButton = weapon.GetComponent<UIButton>();
        Hashtable data = weaponButton.Data as Hashtable;

        // if already in most recent list, skip
        if (Convert.ToBoolean(data[HUD_INDEX_IN_MOST_RECENT_LIST])) return;

        data[HUD_INDEX_IN_MOST_RECENT_LIST] = true;

        UIButton tempBGButton = (GameObject.Instantiate(prefabFavBlankButtonBg) as GameObject).GetComponent<UIButton>();
        tempBGButton.name = weapon.name + "BG";
        tempBGButton.gameObject.layer = 8;
        tempBGButton.transform.localPosition = new Vector3(0, 0, 0);

        UIButton tempCopyButton = GameObject.Instantiate(weaponButton) as UIButton;
        tempCopyButton.name = weapon.name;
        tempCopyButton.gameObject.transform.localScale = new Vector3(0.4f, 0.4f, 0.4f);
        tempCopyButton.transform.localPosition = new Vector3(0, 0, -.1f);
        tempCopyButton.SetInputDelegate(FavWeaponBarDelegate);
        tempCopyButton.gameObject.layer = 8;
        tempCopyButton.gameObject.AddComponent<SphereCollider>();
        // do not copy delegates, just copy reference to same data
        tempCopyButton.Data = weaponButton.Data;

        UIListItemContainer containerGO = new GameObject("ListContainer" + weapon.name)
            .AddComponent<UIListItemContainer>();
        containerGO.MakeChild(tempBGButton.gameObject);
        containerGO.MakeChild(tempCopyButton.gameObject);

        // The removed entry's data is marked as no longer in the most-recent list before the item
        // goes.
        if (favWeaponList.Count >= 5)
        {
            // check which weapon is oldest
            int oldestWeaponIndex = GetWeaponIndexToBeRemoved();
            UIListItemContainer tempContainer = (UIListItemContainer)favWeaponList.GetItem(oldestWeaponIndex);
            UIButton tempButton = tempContainer.GetComponentInChildren<UIButton>();
            Hashtable tempData = (Hashtable)tempButton.Data;
            tempData[HUD_IS_WEAPON_MOST_RECENT] = false;
            favWeaponList.RemoveItem(oldestWeaponIndex, true, false);
            Debug.Log("item: " + oldestWeaponIndex);
        }

        int insertIndex = 0;
        // Newest entries always go to the front of the bar.
        favWeaponList.InsertItem(containerGO, insertIndex, true);
    }

    bool IsWeaponFavourite(GameObject weapon)
    {
        UIButton weaponButton = weapon.GetComponent<UIButton>();
        Hashtable data = weaponButton.Data as Hashtable;
        return Convert.ToBoolean(data[HUD_IS_WEAPON_FAV]);
    }

    void AddWeaponToFavourite(GameObject weapon)
    {
        Debug.Log("add to fav: " + weapon.name);
        UIButton weaponButton = weapon.GetComponent<UIButton>();
        Hashtable data = weaponButton.Data as Hashtable;
        data[HUD_IS_WEAPON_FAV] = true;
        GHUtility.PlaySound(Sound.soundButtonClick1);
    }

    void RemoveWeaponFromFavourite(GameObject weapon)
    {
        Debug.Log("remove from fav: " + weapon.name);
        UIButton weaponButton = weapon.GetComponent<UIButton>();
        Hashtable data = weaponButton.Data as Hashtable;
        data[HUD_IS_WEAPON_FAV] = false;
        GHUtility.PlaySound(Sound.soundButtonClick1);
    }

    int GetWeaponIndexToBeRemoved()
    {
        int index = 0;
        return index;
    }

    /// <summary>
    /// Fav-mode tap. Locked weapons are refused with a bubble. Otherwise a non-favourite gets a
    /// fav-bar copy at the front, its data marked and its button tinted cyan, with the container
    /// kept under HUD_INDEX_IN_MOST_RECENT_LIST; a favourite is unmarked and that stored container
    /// removed from the bar.
    /// </summary>
    void FavouriteWeapon(GameObject weapon)
    {
        WeaponInfo info = GetWeaponInfo(weapon.name);
        if (info.CurrentLevel < 0)
        {
            BringInBubblePanel(weapon.name + " is locked. Cannot add to favourite", 3f, true);
            return;
        }
        
        UIButton weaponButton = weapon.GetComponent<UIButton>();
        Hashtable data = (Hashtable)weaponButton.Data;

        bool isFav = Convert.ToBoolean(data[HUD_IS_WEAPON_FAV]);
        if (!isFav)
        {
            RemoveIconFromWeapon(weaponButton.gameObject, prefabHeartIcon);

            UIButton tempBGButton = (GameObject.Instantiate(prefabFavBlankButtonBg) as GameObject).GetComponent<UIButton>();
            tempBGButton.name = weaponButton.name + "BG";
            tempBGButton.gameObject.layer = 8;
            tempBGButton.transform.localPosition = new Vector3(0, 0, 0);

            // The copy is made before the cyan tint below, so it keeps the original colour;
            // removal reads the colour back from the copy.
            UIButton tempCopyButton = GameObject.Instantiate(weaponButton) as UIButton;
            tempCopyButton.name = weaponButton.name;
            tempCopyButton.width *= 0.4f;
            tempCopyButton.height *= 0.4f;
            tempCopyButton.transform.localPosition = new Vector3(0, 0, -.1f);
            tempCopyButton.gameObject.layer = 8;
            tempCopyButton.SetInputDelegate(FavWeaponBarDelegate);
            tempCopyButton.Data = data;

            UIListItemContainer containerGO = new GameObject("ListContainer" + weapon.name)
                .AddComponent<UIListItemContainer>();
            containerGO.MakeChild(tempBGButton.gameObject);
            containerGO.MakeChild(tempCopyButton.gameObject);
            favWeaponList.InsertItem(containerGO, 0, true);

            data[HUD_IS_WEAPON_FAV] = true;
            data[HUD_INDEX_IN_MOST_RECENT_LIST] = containerGO;
            weaponButton.Color = Color.cyan;
        }
        else if (isFav)
        {
            UIListItemContainer containerFav = (UIListItemContainer)data[HUD_INDEX_IN_MOST_RECENT_LIST];
            UIButton copyButton = (containerFav.transform.FindChild(weaponButton.name)).GetComponent<UIButton>();
            data[HUD_IS_WEAPON_FAV] = false;
            weaponButton.Color = copyButton.Color;

            favWeaponList.RemoveItem(containerFav, true, true);
        }
    }
    #endregion
    #region Insert store icon in or call function for custom function
    /// <summary>
    /// Store button handler. The button's parent is the store item root, named after its StoreItem,
    /// which is parsed back into the enum; the store is refreshed after every attempt, successful
    /// or not.
    /// </summary>
    void UnlockStoreItemDelegate(IUIObject obj)
    {
        string itemName = obj.transform.parent.name;
        object storeItemObject = GHUtility.GetEnum(typeof(StoreItem), itemName);
        if (storeItemObject != null)
        {
            StoreItem storeItem = (StoreItem)((int)storeItemObject);
            StoreButtonSelected(storeItem);
            RefreshStore();
        }
    }

    /// <summary>
    /// Instantiates one prefab per store record, fills its labels in the player's language, sets
    /// price, check mark and currency icon, and adds it to its category list unless it must stay
    /// hidden. The arrays are sized by the record count but indexed by (int)StoreItem, so every
    /// StoreItem in the records must be below that count.
    /// </summary>
    void CreateStoreList()
    {
        GameController gc = GameController.instance;
        Dictionary<string, StoreItemRecord> storeItemRecords = gc.StoreItemRecords;
        storeItems = new GameObject[storeItemRecords.Count];
        storeItemDisplayNames = new SpriteText[storeItemRecords.Count];
        storeItemDescriptions = new SpriteText[storeItemRecords.Count];

        foreach (string key in storeItemRecords.Keys)
        {
            StoreItemRecord record = storeItemRecords[key];

            string prefabPath = "Prefabs/HUD/StoreItems/Store" + record.storeItem.ToString() + "Prefab";

            GameObject prefab = Resources.Load(prefabPath) as GameObject;
            if (prefab != null)
            {
                GameObject tempGameObject = GameObject.Instantiate(prefab) as GameObject;

                storeItems[(int)record.storeItem] = tempGameObject;

                tempGameObject.name = record.storeItem.ToString();
                tempGameObject.layer = 8;


                SpriteText priceText = (tempGameObject.transform.FindChild("price")).GetComponent<SpriteText>();
                SpriteText nameText = (tempGameObject.transform.FindChild("displayName")).GetComponent<SpriteText>();
                SpriteText descText = (tempGameObject.transform.FindChild("description")).GetComponent<SpriteText>();
                // Record labels are arrays indexed by the Language value, like weapon names.
                nameText.Text = record.displayName[(int) gc.playerLanguage];
                descText.Text = record.description[(int)gc.playerLanguage];

                storeItemDisplayNames[(int)record.storeItem] = nameText;
                storeItemDescriptions[(int)record.storeItem] = descText;
                

                // Add delegate
                UIButton button = (tempGameObject.transform.FindChild("storeItemButton")).GetComponent<UIButton>();
                button.AddValueChangedDelegate(UnlockStoreItemDelegate);

                // The check mark is made from the objective check-box prefab, placed by the price
                // and hidden; RefreshStore and refreshAllStores find it again by the name
                // checkMark.
                GameObject checkMark = (GameObject.Instantiate(prefabObjCheckBox) as GameObject);
                checkMark.name = "checkMark";
                checkMark.transform.position = priceText.transform.position;
                checkMark.transform.position += new Vector3(-.18f, -.08f, 0);
                checkMark.transform.parent = tempGameObject.transform;
                checkMark.renderer.enabled = false;
                priceText.Text = string.Empty;

                // Check if we have this upgrade, if yes, insert into category
                int storeItemPurchaseCount = gc.GetStoreItemPurchaseCount(record.storeItem);

                // Owned non-consumables and items with neither price show the check mark and no
                // price.
                if (!record.isConsumable && storeItemPurchaseCount > 0 ||
                    (record.costCoins == -1 && record.costRealMoney == -1)) // if it's NOT PURCHASABLE (revive and free coins)
                {
                    checkMark.renderer.enabled = true;
                }
                else if (record.costCoins > 0)
                {
                    // Add Coin Icon
                    priceText.Text = record.costCoins.ToString();
                    // The coin icon sits left of the right-aligned price, the text width plus 0.12
                    // from the price x and 0.08 lower, with its renderer off. The name coinIcon
                    // lets RefreshStore delete it after a purchase.
                    GameObject coinIcon = (GameObject.Instantiate(prefabCoinIcon) as GameObject);
                    coinIcon.name = "coinIcon";
                    float width = priceText.GetWidth(priceText.Text);
                    float xPos = priceText.transform.position.x - width - .12f;
                    float yPos = priceText.transform.position.y - .08f;
                    coinIcon.transform.position = new Vector3(xPos, yPos, 0);
                    coinIcon.transform.parent = tempGameObject.transform;
                    coinIcon.renderer.enabled = false;

                }
                else
                {
                    // Items sold through the SDK show their price after a currency sign with no
                    // icon; any other real-money price is a diamond price with a diamondIcon
                    // child.
                    if (record.costRealMoney > 0 &&
                    (record.storeItem == StoreItem.DoubleIncome ||
                    record.storeItem == StoreItem.Coin1 ||
                    record.storeItem == StoreItem.Coin2 ||
                    record.storeItem == StoreItem.Coin3 ||
                    record.storeItem == StoreItem.Coin4 ||
                    record.storeItem == StoreItem.Diamond1 ||
                    record.storeItem == StoreItem.Diamond2 ||
                    record.storeItem == StoreItem.Diamond3 ||
                    record.storeItem == StoreItem.Diamond4))
                    {
                        priceText.Text = "￥" + record.costRealMoney.ToString();
					}
					else if (record.costRealMoney > 0)
                    {

                        // Add Diamond Icon
                        priceText.Text = record.costRealMoney.ToString();
                        GameObject coinIcon = (GameObject.Instantiate(prefabDiamondIcon) as GameObject);
                        coinIcon.name = HUD_WEAPON_DIAMOND_ICON;
                        float width = priceText.GetWidth(priceText.Text);
                        float xPos = priceText.transform.position.x - width - .15f;
                        float yPos = priceText.transform.position.y - .08f;
                        coinIcon.transform.position = new Vector3(xPos, yPos, 0);
                        coinIcon.transform.parent = tempGameObject.transform;
                    }
                }
                bool isCanAdd = true;
                // The revive item is kept so UpdateHeartPrice can rewrite its price later.
                if (record.storeItem == StoreItem.Revive)
                {
                    storeItemRevive = tempGameObject;
                    UpdateHeartPrice();
                }
                // Free-currency items are pushed to x 1000 and left out of the lists until
                // diamonds are allowed.
                if (record.storeItem == StoreItem.FreeDiamonds
                    || record.storeItem == StoreItem.FreeCoins)
                {
                    if (!gc.CanShowDiamonds())
                    {
                        isCanAdd = false;
                        tempGameObject.transform.localPosition = new Vector3(1000, tempGameObject.transform.localPosition.y, tempGameObject.transform.localPosition.z);
                    }
                }
				
				// With the gate paid, the Dmitry and Amber offices stay out of the office list
				// until their boss is owned; SelectBoss inserts them when the boss is bought.
				if(BillngTools.checkPay(BillngTools.PRODUCT_Id_PAY_GATE))
				{
					if(record.storeItem == StoreItem.OfficeDmitry)
					{
						int bossNumber = gc.GetStoreItemPurchaseCount(StoreItem.BossDmitry);
						if(bossNumber <= 0)
						{
							isCanAdd = false;
							tempGameObject.transform.localPosition = 
							new Vector3(1000, tempGameObject.transform.localPosition.y, tempGameObject.transform.localPosition.z);
						}
					}
					if(record.storeItem == StoreItem.OfficeAmber ||
						record.storeItem == StoreItem.OfficeAmberModern)
					{
						int bossNumber = gc.GetStoreItemPurchaseCount(StoreItem.BossAmber);
						if(bossNumber <= 0)
						{
							isCanAdd = false;
							tempGameObject.transform.localPosition = 
							new Vector3(1000, tempGameObject.transform.localPosition.y, tempGameObject.transform.localPosition.z);
						}
					}
				}
                if (isCanAdd)
                {
                    storeList[record.storeCategory].AddItem(tempGameObject);
                    // Items added to a list are set to x -0.08 inside it; InsertStoreItem does the
                    // same.
                    tempGameObject.transform.localPosition = new Vector3(-.08f,tempGameObject.transform.localPosition.y,tempGameObject.transform.localPosition.z);
                }
            }
        }
    }

    /// <summary>
    /// Both converters rely on StoreItem and CostumeType sharing enum names; an unknown name falls
    /// back to the Joe boss value.
    /// </summary>
    StoreItem GetStoreItemByCostumeType(CostumeType iCostumeType)
    {
        object storeItemEnum = GHUtility.GetEnum(typeof(StoreItem), iCostumeType.ToString());
        if (storeItemEnum != null)
        {
            return (StoreItem)((int) storeItemEnum);
        }

        return StoreItem.BossJoe;
    }

    CostumeType GetCostumeTypeByStoreItem(StoreItem iStoreItem)
    {
        object costumeTypeEnum = GHUtility.GetEnum(typeof(CostumeType), iStoreItem.ToString());
        if (costumeTypeEnum != null)
        {
            return (CostumeType)((int)costumeTypeEnum);
        }
        return CostumeType.BossJoe;
    }

    /// <summary>
    /// Switches to an owned boss or buys it. An owned boss is spawned unless it is already current.
    /// For an unowned one the diamond price wins over coins, with sale prices truncated as in
    /// BuyWeapon; no balance is checked here, since StoreButtonSelected returns before calling this
    /// when the player cannot pay. With neither price nothing is bought.
    /// </summary>
    void SelectBoss(StoreItem iStoreItem)
    {
        GameController gc = GameController.instance;

        bool isBought = false;
        
        if(gc.GetStoreItemPurchaseCount(iStoreItem) > 0)
        {
            Debug.LogError(gc.GetStoreItemPurchaseCount(iStoreItem));
            // A missing current boss counts as a different boss, so the selection spawns it.
            if (gc.currentBossRef == null || GetStoreItemByCostumeType(gc.currentBossRef.costumeType) != iStoreItem)
            {
                gc.LogFlurryEvent("FLURRY_EVENT_BOSS_SELECTED_" + iStoreItem);
                new MessageSpawnBoss(GetCostumeTypeByStoreItem(iStoreItem), Vector3.zero);
                 CloseMenu();
            }
        }
        else
        {
            Dictionary<string, StoreItemRecord> storeItemRecords = gc.StoreItemRecords;
            float costRealMoney = storeItemRecords[iStoreItem.ToString()].costRealMoney;
            float costCoins = storeItemRecords[iStoreItem.ToString()].costCoins;
            if (costRealMoney > -1)
            {
                if (gc.GetOnSalePercentage(iStoreItem) >= 1)
                {
                    costRealMoney = (int)(costRealMoney - (gc.GetOnSalePercentage(iStoreItem) * 0.01f) * costRealMoney);
                }
                AddDiamond(-costRealMoney);
                isBought = true;
                
            }
            else if (costCoins > -1)
            {
                if (gc.GetOnSalePercentage(iStoreItem) >= 1)
                {
                    costCoins = (int)(costCoins - (gc.GetOnSalePercentage(iStoreItem) * 0.01f) * costCoins);
                }
                AddCash(-costCoins);
                isBought = true;
            }
            else
            {
                print("asking gc to make purchase...");

            }

            if (isBought)
            {
                gc.LogFlurryEvent("FLURRY_EVENT_BOSS_PURCHASED_" + iStoreItem);
                // Buying BossAmber also grants both Amber offices, and BossDmitry its office: they
                // are inserted into the office list, applied, counted as purchased and flagged
                // new, and the boss is spawned at the spawn point.
                if (iStoreItem == StoreItem.BossAmber)
                {
                    InsertStoreItem(StoreCategory.Office, StoreItem.OfficeAmber);
                    InsertStoreItem(StoreCategory.Office, StoreItem.OfficeAmberModern);
                    
                    new MessageChangeOffice(StoreItem.OfficeAmber);
                    new MessageSpawnBoss(CostumeType.BossAmber, GHConst.BOSS_SPAWN_POS);

                    gc.IncrementStoreItemPurchaseCount(StoreItem.BossAmber);
                    gc.IncrementStoreItemPurchaseCount(StoreItem.OfficeAmber);
                    gc.IncrementStoreItemPurchaseCount(StoreItem.OfficeAmberModern);
                    RemoveNewIconForStoreItem(storeItemRecords[iStoreItem.ToString()]);

                    gc.NewUnlockedStoreItems[(int)StoreItem.OfficeAmber] = true;
                    gc.NewUnlockedStoreItems[(int)StoreItem.OfficeAmberModern] = true;
                }
                else if(iStoreItem == StoreItem.BossDmitry)
                {
                    InsertStoreItem(StoreCategory.Office, StoreItem.OfficeDmitry);
                    new MessageChangeOffice(StoreItem.OfficeDmitry);
                    new MessageSpawnBoss(CostumeType.BossDmitry, GHConst.BOSS_SPAWN_POS);

                    gc.IncrementStoreItemPurchaseCount(StoreItem.BossDmitry);
                    gc.IncrementStoreItemPurchaseCount(StoreItem.OfficeDmitry);
                    RemoveNewIconForStoreItem(storeItemRecords[iStoreItem.ToString()]);

                    gc.NewUnlockedStoreItems[(int)StoreItem.OfficeDmitry] = true;
                }
                else
                {
                    gc.IncrementStoreItemPurchaseCount(iStoreItem);
                    RemoveNewIconForStoreItem(storeItemRecords[iStoreItem.ToString()]);

                    gc.NewUnlockedStoreItems[(int)iStoreItem] = true;
                }
                GHUtility.PlaySound(Sound.SoundPurchase);

                UpdateNewUnlockedStoreItems();
                gc.saveGame();

                // totalBossOwned is read after saving; a value of exactly 2 sends the
                // first-purchase analytics event.
                if (gc.saveFile.totalBossOwned == 2)
                {
                    gc.LogFlurryEvent("FLURRY_EVENT_FIRST_BOSS_PURCHASE");
                }
                gc.LogFlurryEvent("FLURRY_EVENT_BOSS_PURCHASE");
            }
        }
    }

    /// <summary>
    /// Same buy-or-use flow as SelectBoss for offices: an owned office is applied through
    /// MessageChangeOffice and the menu closes, while an unowned one is charged, counted, flagged
    /// new, saved and logged.
    /// </summary>
    void SelectOffice(StoreItem iStoreItem)
    {
        print("store item:" + iStoreItem);
        GameController gc = GameController.instance;

        bool isBought = false;
        
        if (gc.GetStoreItemPurchaseCount(iStoreItem) > 0)
        {
            if (GetStoreItemByCostumeType(gc.currentBossRef.costumeType) != iStoreItem)
            {
                new MessageChangeOffice(iStoreItem);
                CloseMenu();
                gc.LogFlurryEvent("FLURRY_EVENT_OFFICE_SELECTED_" + iStoreItem);
            }
        }
        else
        {
            Dictionary<string, StoreItemRecord> storeItemRecords = GameController.instance.StoreItemRecords;
            float costRealMoney = storeItemRecords[iStoreItem.ToString()].costRealMoney;
            float costCoins = storeItemRecords[iStoreItem.ToString()].costCoins;
            if (costRealMoney > -1)
            {
                if(gc.GetOnSalePercentage(iStoreItem) >= 1)
                {
                    costRealMoney = (int)(costRealMoney - (gc.GetOnSalePercentage(iStoreItem) * 0.01f) * costRealMoney);
                }
                AddDiamond(-costRealMoney);
                isBought = true;
                
            }
            else if (costCoins > -1)
            {
                if (gc.GetOnSalePercentage(iStoreItem) >= 1)
                {
                    costCoins = (int)(costCoins - (gc.GetOnSalePercentage(iStoreItem) * 0.01f) * costCoins);
                }
                AddCash(-costCoins);
                isBought = true;
            }
            else
            {
                print("asking gc to make purchase...");

            }

            if (isBought)
            {
                gc.LogFlurryEvent("FLURRY_EVENT_OFFICE_PURCHASED_" + iStoreItem);
                gc.IncrementStoreItemPurchaseCount(iStoreItem);
                GHUtility.PlaySound(Sound.SoundPurchase);

                RemoveNewIconForStoreItem(storeItemRecords[iStoreItem.ToString()]);
                gc.NewUnlockedStoreItems[(int)iStoreItem] = true;
                UpdateNewUnlockedStoreItems();
                gc.saveGame();

                gc.LogFlurryEvent("FLURRY_EVENT_ROOM_PURCHASE");

                if (gc.saveFile.totalRoomOwned == 2)
                {
                    gc.LogFlurryEvent("FLURRY_EVENT_FIRST_ROOM_PURCHASE");
                }
            }
        }
    }

    /// <summary>
    /// Opens the store tab on the coin category: the saved category is set first, then the tab is
    /// selected and the coin category opener runs.
    /// </summary>
    void JumpToStore()
    {
        GameController.instance.CurrentStoreCategory = StoreCategory.Coin;
        UnselectMenuCategory();
        storeMenuButton.SetState(CATEGORY_SELECTED);
        storeMenuPanel.transform.localPosition = ZERO_VECTOR;
        BringInStoreCategoryCoin();
    }

    /// <summary>
    /// Counts failed purchases and opens the coin store once enough pile up. The first failure
    /// starts a 10 s timer that clears the count. With threshold 3: first failure, count 1; second,
    /// 1 &lt; 2 so count 2; third, 2 &gt;= 2 so the store opens, the count resets and the saved
    /// threshold rises to 4. Even threshold 1 needs two failures, since the first only starts the
    /// timer.
    /// </summary>
    void CheckIfNeedToBringUpCoinCategory()
    {
        bool iNeedsToShowCoinItems = false;
        if (notEnoughCoinCount == 0)
        {
            // start counter
            StartCoroutine("ResetNotEnoughCoinCount");
        }
        else if (notEnoughCoinCount >= GameController.instance.saveFile.currentNotEnoughCoinThreshold - 1)
        {
            iNeedsToShowCoinItems = true;

            JumpToStore();
        }

        if (iNeedsToShowCoinItems)
        {
            StopCoroutine("ResetNotEnoughCoinCount");
            notEnoughCoinCount = 0;
            GameController.instance.saveFile.currentNotEnoughCoinThreshold++;
        }
        else
        {
            notEnoughCoinCount++;
        }
    }

    IEnumerator ResetNotEnoughCoinCount()
    {
        yield return new WaitForSeconds(10f);
        
        notEnoughCoinCount = 0;
    }

    /// <summary>
    /// Shows GameController's current revive price on the revive item; StoreButtonSelected calls it
    /// again after each revive purchase.
    /// </summary>
    void UpdateHeartPrice()
    {
        Transform storeItemCostText = storeItemRevive.transform.FindChild("price");
        if (storeItemCostText != null)
        {
            SpriteText storeItemCostTextSprite = (storeItemCostText).gameObject.GetComponent<SpriteText>();

            int price = GameController.instance.GetCurrentHeartPrice();

            storeItemCostTextSprite.Text = price.ToString();
        }
    }

    /// <summary>
    /// Central store handler. It applies sale discounts, rejects unaffordable unowned items other
    /// than SDK-paid ones, then dispatches by item: bosses, offices, free coin and diamond tasks,
    /// revive hearts, and SDK purchases answered by payForSuitCallBack. Last it clears the new
    /// badge of owned non-consumables.
    /// </summary>
    void StoreButtonSelected(StoreItem iStoreItem)
    {
        print("A: store item selected:" + iStoreItem);
        GameController gc = GameController.instance;
        Dictionary<string, StoreItemRecord> storeItemRecords = GameController.instance.StoreItemRecords;

        int purchaseCount = gc.GetStoreItemPurchaseCount(iStoreItem);

        float costRealMoney = storeItemRecords[iStoreItem.ToString()].costRealMoney;
        float costCoins = storeItemRecords[iStoreItem.ToString()].costCoins;

        if (costRealMoney > -1 && 
            gc.GetOnSalePercentage(iStoreItem) >= 1)
        {
            costRealMoney = (int)(costRealMoney - (gc.GetOnSalePercentage(iStoreItem) * 0.01f) * costRealMoney);
        }
        // The coin cost is discounted even when it is -1: at 30 percent, -1 + 0.3 = -0.7, which
        // truncates to 0.
        if (gc.GetOnSalePercentage(iStoreItem) >= 1)
        {
            costCoins = (int)(costCoins - (gc.GetOnSalePercentage(iStoreItem) * 0.01f) * costCoins);
        }

        if (iStoreItem == StoreItem.DoubleIncome ||
            iStoreItem == StoreItem.Coin1 ||
            iStoreItem == StoreItem.Coin2 ||
            iStoreItem == StoreItem.Coin3 ||
            iStoreItem == StoreItem.Coin4 ||
            iStoreItem == StoreItem.Diamond1 ||
            iStoreItem == StoreItem.Diamond2 ||
            iStoreItem == StoreItem.Diamond3 ||
            iStoreItem == StoreItem.Diamond4)
        {
            // these are paid through the billing SDK, no balance check here
        }
        else
        {
            // Only unowned items are checked, so owned bosses and offices pass through to be
            // selected.
            if (purchaseCount <= 0 &&
                costRealMoney > -1 &&
                                    costRealMoney > gc.Diamonds)
            {
                new MessageMakeBossTalk(BossText.NeedMoreCash, BossSound.None, BossExpression.Laugh);
                GHUtility.PlaySound(Sound.soundFail);

                return;
            }
            else if (purchaseCount <= 0 &&
                    costRealMoney <= -1 &&
                    costCoins > gc.Coins)
            {
                new MessageMakeBossTalk(BossText.NeedMoreCash, BossSound.None, BossExpression.Laugh);
                GHUtility.PlaySound(Sound.soundFail);

                return;
            }
        }

        if (iStoreItem == StoreItem.BossJoe ||
            iStoreItem == StoreItem.BossDavid ||
            iStoreItem == StoreItem.BossDmitry ||
            iStoreItem == StoreItem.BossRosenberg ||
            iStoreItem == StoreItem.BossAmber ||
            iStoreItem == StoreItem.BossHeather ||
            iStoreItem == StoreItem.BossJin ||
            iStoreItem == StoreItem.BossVampireJoe ||
            iStoreItem == StoreItem.BossSantaJoe ||
            iStoreItem == StoreItem.BossOfficeJerk ||
            iStoreItem == StoreItem.BossAnBei
            )
        {
            SelectBoss(iStoreItem);
        }
        else if (iStoreItem == StoreItem.FreeCoins)
        {
            if (!GameController.instance.HasInternet())
            {
                GHUtility.AlertPanel("\n" + GameController.instance.GetLocalizedString(42),
                                     GameController.instance.GetLocalizedString(41));
                GHUtility.PlaySound(Sound.soundFail);
            }
            else
            {
                // ShowFreeCoinsTasks gets true once the free-coin task count reaches
                // FREE_COIN_TASK_COUNT - 3.
                if (gc.GetFreeCoinsTaskCount() >= GHConst.FREE_COIN_TASK_COUNT - 3)
                {
                    gc.ShowFreeCoinsTasks(true);
                }
                else
                {
                    gc.ShowFreeCoinsTasks(false);
                }

                
                // For flurrry event
                gc.saveFile.freeCoinPressCount++;
                if (gc.saveFile.freeCoinPressCount == 1)
                {
                    gc.LogFlurryEvent("FLURRY_EVENT_FIRST_FREE_COIN_CLICK");
                }

                gc.LogFlurryEvent("FLURRY_EVENT_FREE_COINS_CLICKED");
            }
        }
        else if (iStoreItem == StoreItem.FreeDiamonds)
        {
            if (!GameController.instance.HasInternet())
            {
                GHUtility.AlertPanel("\n" + GameController.instance.GetLocalizedString(42),
                                     GameController.instance.GetLocalizedString(41));
                GHUtility.PlaySound(Sound.soundFail);
            }
            else
            {
                gc.ShowFreeDiamondsTasks();

                // For flurrry event
                gc.saveFile.freeDiamondPressCount++;
                if (gc.saveFile.freeDiamondPressCount == 1)
                {
                    gc.LogFlurryEvent("FLURRY_EVENT_FIRST_FREE_DIAMOND_CLICK");
                }

                gc.LogFlurryEvent("FLURRY_EVENT_FREE_DIAMOND_CLICKED");
            }
        }
        else if (iStoreItem == StoreItem.DoubleIncome)
        {
			// Double income is a one-time product: if already paid, the notice panel opens;
			// otherwise the SDK purchase starts with payForSuitCallBack handling the result.
			if ( BillngTools.checkPay(BillngTools.PRODUCT_Id_DOUBLE_COINS))
			{
				alreadyHaveAlertPanel();		
			}
			else
			{

				 BillngTools.SetPayCallback(this, new Yodo1SDK.Yodo1Callback.Callback(payForSuitCallBack));
				 BillngTools.PayUseSdk(BillngTools.PRODUCT_Id_DOUBLE_COINS);
			}
        }
        else if (iStoreItem == StoreItem.Revive)
        {
            // Revive pack: the current heart price is paid in coins through a MessageAddCash with
            // a negative amount, and three revives are added.
            float costCoin = gc.GetCurrentHeartPrice();
            if (gc.Coins >= costCoin)
            {
                GHUtility.PlaySound(Sound.soundButtonClick1);
                new MessageAddCash(-1* costCoin);
                AddHeart(3);
                GameController.instance.IncrementStoreItemPurchaseCount(iStoreItem);
                GHUtility.PlaySound(Sound.SoundPurchase);
                UpdateHeartPrice();
            }
            else
            {
                new MessageMakeBossTalk(BossText.NeedMoreCash, BossSound.None, BossExpression.Laugh);
                GHUtility.PlaySound(Sound.soundFail);
            }
        }
        else if (iStoreItem == StoreItem.OfficeJoe ||
            iStoreItem == StoreItem.OfficeDmitry ||
            iStoreItem == StoreItem.OfficeDavid ||
            iStoreItem == StoreItem.OfficeRosenberg ||
            iStoreItem == StoreItem.OfficeAmber ||
            iStoreItem == StoreItem.OfficeAmberModern)
        {
            SelectOffice(iStoreItem);
        }
        else if (iStoreItem == StoreItem.Coin1 ||
            iStoreItem == StoreItem.Coin2 ||
            iStoreItem == StoreItem.Coin3 ||
            iStoreItem == StoreItem.Coin4 ||
            iStoreItem == StoreItem.Diamond1 ||
            iStoreItem == StoreItem.Diamond2 ||
            iStoreItem == StoreItem.Diamond3 ||
            iStoreItem == StoreItem.Diamond4)
        {
			// Coin1 and Coin2 are repeatable coin packs. Coin3, Coin4 and Diamond1 to Diamond4
			// sell the HD, DZ, BD, SRH, SD and SS suit products and check IsPaid first; a suit
			// already paid only shows the notice.
			print("Item to Purchase" + iStoreItem);
			
			if(iStoreItem.ToString().Equals("Coin1"))
			{
				BillngTools.SetPayCallback(this, new Yodo1SDK.Yodo1Callback.Callback(payForSuitCallBack));
				BillngTools.PayUseSdk(BillngTools.PRODUCT_Id_COINS_1);
			}
			else if(iStoreItem.ToString().Equals("Coin2"))
			{
				BillngTools.SetPayCallback(this, new Yodo1SDK.Yodo1Callback.Callback(payForSuitCallBack));
				BillngTools.PayUseSdk(BillngTools.PRODUCT_Id_COINS_2);
			}
			else if(iStoreItem.ToString().Equals("Coin3"))
			{
				bool isPaid = Yodo1SDK.Yodo14GameSmsPay.IsPaid(BillngTools.PRODUCT_Id_HDSUIT);
				if(isPaid)
				{
					alreadyHaveAlertPanel();
				}
				else
				{
					BillngTools.SetPayCallback(this, new Yodo1SDK.Yodo1Callback.Callback(payForSuitCallBack));
					BillngTools.PayUseSdk(BillngTools.PRODUCT_Id_HDSUIT);
				}
			}
			else if(iStoreItem.ToString().Equals("Coin4"))
			{
				bool isPaid = Yodo1SDK.Yodo14GameSmsPay.IsPaid(BillngTools.PRODUCT_Id_DZSUIT);
				if(isPaid)
				{
					alreadyHaveAlertPanel();
				}
				else
				{
					BillngTools.SetPayCallback(this, new Yodo1SDK.Yodo1Callback.Callback(payForSuitCallBack));
					BillngTools.PayUseSdk(BillngTools.PRODUCT_Id_DZSUIT);
				}
			
			}
			else if(iStoreItem.ToString().Equals("Diamond1"))
			{
				 bool isPaid = Yodo1SDK.Yodo14GameSmsPay.IsPaid(BillngTools.PRODUCT_Id_BDSUIT);
				 if(isPaid)
				 {
					alreadyHaveAlertPanel();
				 }
				 else
				 {
				     BillngTools.SetPayCallback(this, new Yodo1SDK.Yodo1Callback.Callback(payForSuitCallBack));
					 BillngTools.PayUseSdk(BillngTools.PRODUCT_Id_BDSUIT);
				 }
			}
			else if(iStoreItem.ToString().Equals("Diamond2"))
			{
				 bool isPaid = Yodo1SDK.Yodo14GameSmsPay.IsPaid(BillngTools.PRODUCT_Id_SRHSUIT);
				 if(isPaid)
				 {
					alreadyHaveAlertPanel();
				 }
				 else
				 {
					BillngTools.SetPayCallback(this, new Yodo1SDK.Yodo1Callback.Callback(payForSuitCallBack));
					BillngTools.PayUseSdk(BillngTools.PRODUCT_Id_SRHSUIT);
				 }
			
			}
			else if(iStoreItem.ToString().Equals("Diamond3"))
			{
				
				 bool isPaid = Yodo1SDK.Yodo14GameSmsPay.IsPaid(BillngTools.PRODUCT_Id_SDSUIT);
				 if(isPaid)
				 {
					alreadyHaveAlertPanel();
				 }
				 else
				 {
					BillngTools.SetPayCallback(this, new Yodo1SDK.Yodo1Callback.Callback(payForSuitCallBack));
					BillngTools.PayUseSdk(BillngTools.PRODUCT_Id_SDSUIT);
				 }
				
			}
			else if(iStoreItem.ToString().Equals("Diamond4"))
			{
				
				 bool isPaid = Yodo1SDK.Yodo14GameSmsPay.IsPaid(BillngTools.PRODUCT_Id_SSSUIT);
				 if(isPaid)
				 {
					alreadyHaveAlertPanel();
				 }
				 else
				 {
				 	BillngTools.SetPayCallback(this, new Yodo1SDK.Yodo1Callback.Callback(payForSuitCallBack));
					BillngTools.PayUseSdk(BillngTools.PRODUCT_Id_SSSUIT);
				 }
			}
			else
			{
				 print("Purchase Item not Selected");
			}
        }

        // Badge bookkeeping uses the purchase count read before this purchase. Only an owned
        // non-consumable outside the two sale cases above does work: its new flag is set so
        // RemoveNewIconForStoreItem removes the badge, then cleared. The other branches only log.
        bool isConsumable = gc.StoreItemRecords[iStoreItem.ToString()].isConsumable;

        // if its consumable, do not reset it
        if (gc.isSalesOn && purchaseCount <= 0 && !isConsumable)
        {
            print("A: purchaseCount:" + purchaseCount + "   isCousn:" + isConsumable);
            
           
        }
        else if (gc.isSalesOn && isConsumable)
        {
            print("B: purchaseCount:" + purchaseCount + "   isCousn:" + isConsumable);
        }
        else if (purchaseCount >= 1 && !isConsumable)
        {
            print("C: purchaseCount:" + purchaseCount + "   isCousn:" + isConsumable);
            gc.NewUnlockedStoreItems[(int)iStoreItem] = true;
            RemoveNewIconForStoreItem(storeItemRecords[iStoreItem.ToString()]);
            gc.NewUnlockedStoreItems[(int)iStoreItem] = false;
        }
        else if (purchaseCount >= 1 )
        {
            print("D: purchaseCount:" + purchaseCount + "   isCousn:" + isConsumable);
        }
    }

    /// <summary>
    /// Inserts the prepared store item at a given list position; the overload below appends
    /// instead. Either does nothing when the item had no prefab.
    /// </summary>
    void InsertStoreItem(StoreCategory iCategory, StoreItem iStoreItem, int iPos)
    {
        
        GameObject tempGameObject = storeItems[(int)iStoreItem];
        if (tempGameObject != null)
        {
            IUIListObject tempItem = (IUIListObject)tempGameObject.GetComponent(typeof(IUIListObject));
            storeList[iCategory].InsertItem(tempItem, iPos);
            tempGameObject.transform.localPosition = new Vector3(-.08f, tempGameObject.transform.localPosition.y, tempGameObject.transform.localPosition.z);
            print("inserted:" + iStoreItem);
        }
    }

    void InsertStoreItem(StoreCategory iCategory, StoreItem iStoreItem)
    {
        GameObject tempGameObject = storeItems[(int)iStoreItem];
        if (tempGameObject != null)
        {
            storeList[iCategory].AddItem(tempGameObject);
            tempGameObject.transform.localPosition = new Vector3(-.08f, tempGameObject.transform.localPosition.y, tempGameObject.transform.localPosition.z);
            print("inserted:" + iStoreItem);
        }
    }

    void UpdateIAPPrices()
    {
        SaveFile saveFile = GameController.instance.saveFile;

        for(int i = 0 ; i < saveFile.savedIAPPrice.Length ; i++)
        {
        }
        
    }

    /// <summary>
    /// Redraws the store: restores new badges, adds diamond items if now allowed, updates the sale
    /// GUI, then marks owned non-consumables with a check mark and strips their price and currency
    /// icons. Finally it checks whether any sale still matters, meaning a discounted weapon still
    /// locked or a discounted item still unbought, and slides the banner away if none does; with
    /// both sale dictionaries null the banner is always removed.
    /// </summary>
    void RefreshStore()
    {

        UpdateIAPPrices();
        
        // Add
        UpdateNewUnlockedWeapons();

        // Add Alert to store items (if necesary)
        UpdateNewUnlockedStoreItems();

        // Add diamond purchases (if necessary)
        UpdateDiamondItems();
        
        // Refrech sale icons
        UpdateOnSaleGUI();

        GameController gc = GameController.instance;

        Dictionary<WeaponType, WeaponInfo> weaponInfo = gc.WeaponInfo;

        Dictionary<string, StoreItemRecord> storeItemRecords = gc.StoreItemRecords;

        foreach (string key in storeItemRecords.Keys)
        {
            StoreItemRecord record = storeItemRecords[key];

            GameObject tempGameObject = storeItems[(int)record.storeItem];

            if (tempGameObject == null)
                continue;

            // Check if we have this upgrade
            int storeItemPurchaseCount = gc.GetStoreItemPurchaseCount(record.storeItem);

            if (!record.isConsumable && storeItemPurchaseCount > 0)
            {

                SpriteText priceText = (tempGameObject.transform.FindChild("price")).GetComponent<SpriteText>();
                priceText.Text = string.Empty;

                GameObject checkMark = (tempGameObject.transform.FindChild("checkMark")).gameObject;
                checkMark.renderer.enabled = true;

                Transform coinIcon = tempGameObject.transform.FindChild("coinIcon");
                if (coinIcon != null)
                {
                    DestroyObject((coinIcon).gameObject);
                }

                Transform diamondIcon = tempGameObject.transform.FindChild(HUD_WEAPON_DIAMOND_ICON);
                if (diamondIcon != null)
                {
                    DestroyObject((diamondIcon).gameObject);
                }
            }
        }

        bool isNoMoreSales = true;
        if (gc.OnSaleWeaponPercentage != null)
        {
            foreach (WeaponType key in gc.OnSaleWeaponPercentage.Keys)
            {
                if (weaponInfo[key].CurrentLevel < 0)
                {
                    isNoMoreSales = false;
                    break;
                }
            }
        }
        if (gc.OnSaleStoreItemPercentage != null)
        {
            foreach (StoreItem key1 in gc.OnSaleStoreItemPercentage.Keys)
            {
                if (gc.GetStoreItemPurchaseCount(key1) <= 0)
                {
                    isNoMoreSales = false;
                    break;
                }
            }
        }

        if (isNoMoreSales)
        {
            // Sales is over
            GHUtility.MoveTo(saleCounterGO, SALE_COUNTER_CLOSED, 0.5f);
        }
    }

    /// <summary>
    /// Applies the sale state only while the menu is open. During a sale, badges and prices are
    /// inserted once and the banner slides in, and each call restarts the countdown; once the sale
    /// is off, the badges and prices are reverted and the banner slides out.
    /// </summary>
    void UpdateOnSaleGUI()
    {
        GameController gc = GameController.instance;
        if (isMenuOpened)
        {
            if (gc.isSalesOn)
            {
                // if not on
                if (!isHUDSalesGUIOn)
                {
                    InsertSaleIcons();


                    GHUtility.MoveTo(saleCounterGO, SALE_COUNTER_OPENED, 0.5f);
                }

                StopCoroutine("UpdateSalesCountDown");
                StartCoroutine("UpdateSalesCountDown");
            }
            else if (isHUDSalesGUIOn)
            {

                RemoveSaleIcons();

                GHUtility.MoveTo(saleCounterGO, SALE_COUNTER_CLOSED, 0.5f);
            }
        }
    }

    /// <summary>
    /// Adds sale badges and discounted prices for each weapon discounted by at least 1 percent and
    /// for each store item that is consumable or not yet bought; store keys without a record are
    /// skipped.
    /// </summary>
    void InsertSaleIcons()
    {
        GameController gc = GameController.instance;
        isHUDSalesGUIOn = true;
        
        if (gc.OnSaleWeaponPercentage == null ||
            gc.OnSaleStoreItemPercentage == null)
        {
            Debug.LogError("gc.OnSaleWeaponPercentage or gc.OnSaleStoreItemPercentage is null");
            return;
        }
        // ADD WEAPON NEW ICONS 
        foreach (WeaponType key in gc.OnSaleWeaponPercentage.Keys)
        {
            if (gc.GetOnSalePercentage(key) >= 1)
            {
                AddNewWeaponIcon(key, false);

                UpdateToSalePrice(key);
            }
        }

        // ADD STORE NEW ICONS
        foreach (StoreItem key in gc.OnSaleStoreItemPercentage.Keys)
        {
            // skip if not in the dictionary
            StoreItemRecord record;
            
            if (gc.StoreItemRecords.ContainsKey(key.ToString()))
            {
                 record = gc.StoreItemRecords[key.ToString()];
            }
            else
            {
                continue;
            }

            if ((gc.GetStoreItemPurchaseCount(key) <= 0 
               && !record.isConsumable
               && gc.GetOnSalePercentage(key) >= 1))
            {
                print(key + " is ON SALE! ");
                AddNewStoreIcon(key, false);

                UpdateToSalePrice(key);
            }
            else if (record.isConsumable && gc.GetOnSalePercentage(key) >= 1)
            {
                print(key + " is ON SALE! ");
                AddNewStoreIcon(key, false);

                UpdateToSalePrice(key);
            }
        }
    }

    /// <summary>
    /// Reverts every sale price and removes badges. RemoveNewIconForWeapon and
    /// RemoveNewIconForStoreItem act only on flagged entries, so each flag is set just before the
    /// call and cleared after it, which also clears any real new flag.
    /// </summary>
    void RemoveSaleIcons()
    {
        GameController gc = GameController.instance;
        isHUDSalesGUIOn = false;

        if (gc.OnSaleWeaponPercentage == null ||
            gc.OnSaleStoreItemPercentage == null)
        {
            Debug.LogError("gc.OnSaleWeaponPercentage or gc.OnSaleStoreItemPercentage is null");
            return;
        }

        // REMOVE WEAPON ICONS
        foreach (WeaponType key in gc.OnSaleWeaponPercentage.Keys)
        {
            if (!gc.WeaponInfo.ContainsKey(key)) continue;
            RemoveSalePrice(key);

			gc.NewUnlockedWeapons[(int)key] = true;

			RemoveNewIconForWeapon(gc.WeaponInfo[key]);

			gc.NewUnlockedWeapons[(int)key] = false;
        }

        // REMOVE  STORE ICONS
        foreach (StoreItem key in gc.OnSaleStoreItemPercentage.Keys)
        {
            if (!gc.StoreItemRecords.ContainsKey(key.ToString())) continue;
            RemoveSalePrice(key);

            gc.NewUnlockedStoreItems[(int)key] = true;

            RemoveNewIconForStoreItem(gc.StoreItemRecords[key.ToString()]);

            gc.NewUnlockedStoreItems[(int)key] = false;
        }
    }

    /// <summary>
    /// Updates the banner once a second. For 1 day, 3 h, 5 min and 9 s the text is "1 day
    /// 03:05:09"; two or more days use "days"; under a day only hours, minutes and seconds show.
    /// When the time runs out the sale GUI is re-evaluated and the loop ends; it also ends after a
    /// tick with the menu closed, and OpenMenu starts it again.
    /// </summary>
    IEnumerator UpdateSalesCountDown()
    {
        while (true)
        {
            TimeSpan salesTimesLeft = GameController.instance.GetSalesTimeLeft();
            if (salesTimesLeft < TimeSpan.Zero)
            {
                UpdateOnSaleGUI();
                break;
            }

            string day = string.Empty;
            if (salesTimesLeft.Days == 1)
            {
                day = "1 day ";
            }
            else if (salesTimesLeft.Days > 1)
            {
                day = salesTimesLeft.Days + " days ";
            }
            string hour = string.Format("{0:00}", salesTimesLeft.Hours);
            string minute = string.Format("{0:00}", salesTimesLeft.Minutes);
            string second = string.Format("{0:00}", salesTimesLeft.Seconds);

            saleCountDown.Text = day + hour + ":" + minute + ":" + second;

            yield return new WaitForSeconds(1f);

            if (!isMenuOpened)
            {
                break;
            }
        }
    }

    /// <summary>
    /// Re-adds new badges for each weapon still flagged in NewUnlockedWeapons; index i is the
    /// WeaponType value. UpdateNewUnlockedStoreItems does the same for store items.
    /// </summary>
    void UpdateNewUnlockedWeapons()
    {
        GameController gc = GameController.instance;
        bool[] newUnlockedWeapons = gc.NewUnlockedWeapons;
        for (int i = 0; i < newUnlockedWeapons.Length; i++)
        {
            // reenable new and sale icons if in newUnlockedWeapons list (since we reset list)
            if (newUnlockedWeapons[i])
            {
                AddNewWeaponIcon((WeaponType)i, true);
            }
        }
    }

    void UpdateNewUnlockedStoreItems()
    {
        GameController gc = GameController.instance;
        bool[] newUnlockedStoreItems = gc.NewUnlockedStoreItems;
        for (int i = 0; i < newUnlockedStoreItems.Length; i++)
        {
            // reenable new and sale icons if in newUnlockedStoreItems list (since we reset list)
            if (newUnlockedStoreItems[i])
            {
                AddNewStoreIcon((StoreItem)i, true);
            }
        }
    }

    /// <summary>
    /// Runs once, the first time diamonds are allowed after startup. In the coin list FreeDiamonds
    /// goes to index 0 and DoubleIncome to index 2, with Diamond1 to Diamond4 appended; in the boss
    /// list BossVampireJoe goes to index 2, with Dmitry and Amber appended. Each diamond-priced
    /// weapon then gets its price shown.
    /// </summary>
    void UpdateDiamondItems()
    {
        if (GameController.instance.CanShowDiamonds() &&
            !isHUDDiamondItemsOn)
        {
            isHUDDiamondItemsOn = true;

            // ADD DIAMOND STORE ITEMS
            InsertStoreItem(StoreCategory.Coin, StoreItem.FreeDiamonds, 0);
            InsertStoreItem(StoreCategory.Coin, StoreItem.DoubleIncome, 2);
            InsertStoreItem(StoreCategory.Coin, StoreItem.Diamond1);
            InsertStoreItem(StoreCategory.Coin, StoreItem.Diamond2);
            InsertStoreItem(StoreCategory.Coin, StoreItem.Diamond3);
            InsertStoreItem(StoreCategory.Coin, StoreItem.Diamond4);

            InsertStoreItem(StoreCategory.Boss, StoreItem.BossVampireJoe, 2);
            InsertStoreItem(StoreCategory.Boss, StoreItem.BossDmitry);
            InsertStoreItem(StoreCategory.Boss, StoreItem.BossAmber);

            foreach (WeaponType key in GameController.instance.WeaponInfo.Keys)
            {
                WeaponInfo info = GameController.instance.WeaponInfo[key];
                if (info.CostRealMoney > -1)
                {
                    // to add locked icons and changes to diamond icons for all weapons
                    UnlockDiamondWeapon(key);
                }
            }
        }
    }

    /// <summary>
    /// Writes the discounted price of a weapon, truncated to int. The base is the diamond price
    /// when there is one, else CostCoin[CurrentLevel] for levels above 0, else CostCoin[0]; a
    /// 20-diamond weapon at 25 percent shows 15.
    /// </summary>
    void UpdateToSalePrice(WeaponType iWeaponType)
    {
        GameController gc = GameController.instance;
        
        GameObject weapon = weapons[(int)iWeaponType];
        if (weapon != null)
        {
            Transform weaponCostText = weapon.transform.parent.FindChild(HUD_WEAPON_TEXT_COST + weapon.name);
            if (weaponCostText != null)
            {
                SpriteText textSprite = (weaponCostText).GetComponent<SpriteText>();

                WeaponInfo weaponInfo = gc.WeaponInfo[iWeaponType];

                float costUpgrade = weaponInfo.CostCoin[0];
                if (weaponInfo.CostRealMoney > -1)
                {
                    costUpgrade = weaponInfo.CostRealMoney;
                }
                else if (weaponInfo.CurrentLevel > 0 && weaponInfo.CurrentLevel < weaponInfo.CostCoin.Length)
                {
                    costUpgrade = weaponInfo.CostCoin[weaponInfo.CurrentLevel];
                }

                int percentage = (int)(costUpgrade - (gc.GetOnSalePercentage(iWeaponType) * 0.01f) * costUpgrade);
                textSprite.Text = percentage.ToString();
            }
        }
    }

    /// <summary>
    /// Discounted store price kept as a float, not truncated: 99 at 15 percent shows about 84.15.
    /// It reads OnSaleStoreItemPercentage directly, so iStoreItem must be a key there;
    /// InsertSaleIcons passes only its keys.
    /// </summary>
    void UpdateToSalePrice(StoreItem iStoreItem)
    {
        GameController gc = GameController.instance;

        GameObject storeItem = storeItems[(int)iStoreItem];
        if (storeItem != null)
        {
            Transform storeItemCostText = storeItem.transform.FindChild("price");
            if (storeItemCostText != null)
            {
                SpriteText textSprite = (storeItemCostText).gameObject.GetComponent<SpriteText>();

                StoreItemRecord record = gc.StoreItemRecords[iStoreItem.ToString()];

                float currentStoreItemPrice = record.costCoins;
                if (record.costRealMoney > -1)
                {
                    currentStoreItemPrice = record.costRealMoney;
                }

                float percentage = (currentStoreItemPrice - (gc.OnSaleStoreItemPercentage[iStoreItem] * 0.01f)
                    * currentStoreItemPrice);

                textSprite.Text = percentage.ToString();
            }
        }
    }

    /// <summary>
    /// Restores a locked weapon's full price using the same base rule as UpdateToSalePrice; owned
    /// weapons keep whatever text they have.
    /// </summary>
    void RemoveSalePrice(WeaponType iWeaponType)
    {
        GameController gc = GameController.instance;

        GameObject weapon = weapons[(int)iWeaponType];

        if (gc.WeaponInfo.ContainsKey(iWeaponType) &&
            gc.WeaponInfo[iWeaponType].CurrentLevel >= 0)
        {
            return;
        }

        if (weapon != null)
        {
            Transform weaponCostText = weapon.transform.parent.FindChild(HUD_WEAPON_TEXT_COST + weapon.name);
            if (weaponCostText != null)
            {

                WeaponInfo weaponInfo = gc.WeaponInfo[iWeaponType];

                float costUpgrade = weaponInfo.CostCoin[0];
                if (weaponInfo.CostRealMoney > -1)
                {
                    costUpgrade = weaponInfo.CostRealMoney;
                }
                else if (weaponInfo.CurrentLevel > 0 && weaponInfo.CurrentLevel < weaponInfo.CostCoin.Length)
                {
                    costUpgrade = weaponInfo.CostCoin[weaponInfo.CurrentLevel];
                }

                SpriteText weaponCostTextSpriteText = (weaponCostText).GetComponent<SpriteText>();
                weaponCostTextSpriteText.Text = costUpgrade.ToString();
            }
        }
    }

    /// <summary>
    /// Restores a store item's full price, skipping owned non-consumables whose price text was
    /// cleared.
    /// </summary>
    void RemoveSalePrice(StoreItem iStoreItem)
    {
        GameController gc = GameController.instance;

        GameObject storeItem = storeItems[(int)iStoreItem];

        if (gc.StoreItemRecords.ContainsKey(iStoreItem.ToString()) &&
            !gc.StoreItemRecords[iStoreItem.ToString()].isConsumable &&
            gc.GetStoreItemPurchaseCount(iStoreItem) > 0)
        {
            return;
        }

        if (storeItem != null)
        {
            Transform storeItemCostText = storeItem.transform.FindChild("price");
            if (storeItemCostText != null)
            {
                StoreItemRecord record = gc.StoreItemRecords[iStoreItem.ToString()];

                float currentPrice = record.costCoins;
                if (record.costRealMoney > -1)
                {
                    currentPrice = record.costRealMoney;
                }

                SpriteText textSprite = (storeItemCostText).gameObject.GetComponent<SpriteText>();
                textSprite.Text = currentPrice.ToString();
            }
        }
    }


    /// <summary>
    /// Adds a new or sale badge to the weapon's fake button at (0.02, 0.03), once per badge name; a
    /// sale badge sits at z 0.015 and a new badge at 0.01.
    /// </summary>
    void AddNewWeaponIcon(WeaponType iWeaponType, bool iIsNewIcon)
    {
        AddNewWeaponIcon(iWeaponType, iIsNewIcon, true, true);
    }

    void AddNewWeaponIcon(WeaponType iWeaponType, bool iIsNewIcon, bool iNewForCategory, bool iNewForTab)
    {
        if (prefabNewIcon == null)
        {
            Debug.LogWarning("prefabNewIcon is null. NewIcon not found");
            return;
        }
        GameController gc = GameController.instance;

        WeaponInfo weaponInfo = gc.WeaponInfo[iWeaponType];

        int indexNum = (int)iWeaponType;

        GameObject iconPrefab;
        string iconName;

        float zValue = .015f;
        if (!iIsNewIcon)
        {
            iconPrefab = this.prefabSaleIcon;
            iconName = SALE_ICON_NAME;
        }
        else
        {
            iconPrefab = this.prefabNewIcon;
            iconName = NEW_ICON_NAME;
            zValue = 0.01f;
        }
        // create weapon icon
        if (!DoesChildExist(weapons[indexNum], iconName))
        {

            GameObject iconGameObject = GameObject.Instantiate(iconPrefab) as GameObject;
            iconGameObject.name = iconName;
            iconGameObject.transform.parent = weapons[indexNum].transform;
            iconGameObject.transform.localPosition = new Vector3(.02f, .03f, zValue);
        }

        // add for category button
        if (iNewForCategory)
        {
            WeaponCategory weaponCategory = weaponInfo.WeaponCategory;
            GameObject categoryButtonGO = null;

            if (categoryButtonGO != null)
            {
                categoryButtonGO.name = iconName;
                categoryButtonGO.transform.localPosition = new Vector3(0.195f, 0.123f, -0.01f);
            }
        }

        // add for menu button
        if (iNewForTab)
        {
            if (!DoesChildExist(weaponsMenuButton.gameObject, iconName))
            {
               
            }
        }
    }

    /// <summary>
    /// Store counterpart of AddNewWeaponIcon: badge at (1.28, -0.16), z -0.009 for sale and -0.01
    /// for new. storeItems[item] must have been built, because the badge is parented to it.
    /// </summary>
    void AddNewStoreIcon(StoreItem iStoreItem, bool iIsNewIcon)
    {
        AddNewStoreIcon(iStoreItem, iIsNewIcon, true, true);
    }

    void AddNewStoreIcon(StoreItem iStoreItem, bool iIsNewIcon, bool iNewForCategory, bool iNewForTab)
    {
        if (prefabNewIcon == null)
        {
            Debug.LogWarning("prefabNewIcon is null. NewIcon not found");
            return;
        }

        GameObject iconPrefab;
        string iconName;

        float zValue = -.009f;
        if (!iIsNewIcon)
        {
            iconPrefab = this.prefabSaleIcon;
            iconName = SALE_ICON_NAME;
        }
        else
        {
            iconPrefab = this.prefabNewIcon;
            iconName = NEW_ICON_NAME;
            zValue = -0.01f;
        }

        GameController gc = GameController.instance;
        StoreItemRecord record = gc.StoreItemRecords[iStoreItem.ToString()];

        int indexNum = (int)iStoreItem;

        // create store item icon
        if (!DoesChildExist(storeItems[indexNum], iconName))
        {
            print("ADDED NEWICON: " + iStoreItem);
            GameObject iconGameObject = GameObject.Instantiate(iconPrefab) as GameObject;
            iconGameObject.name = iconName;
            iconGameObject.transform.parent = storeItems[indexNum].transform;
            iconGameObject.transform.localPosition = new Vector3(1.28f, -.16f, zValue);
        }

        // add for category button
        if (iNewForCategory)
        {
            StoreCategory storeCategory = record.storeCategory;
            GameObject categoryButtonGO = null;

            if (categoryButtonGO != null)
            {
                categoryButtonGO.name = iconName;
                categoryButtonGO.transform.localPosition = new Vector3(0.195f, 0.123f, -0.01f);
            }
        }

        // add for menu button
        if (iNewForTab)
        {
            if (!DoesChildExist(storeMenuButton.gameObject, iconName))
            {
                
            }
        }
    }

    /// <summary>
    /// Clears a weapon's new and sale badges if it is flagged, then removes the badges from its
    /// category button when that category has no flagged weapon left, and from the weapons tab when
    /// no weapon at all is flagged. Null info is ignored, and an index beyond the flag array only
    /// logs a warning.
    /// </summary>
    void RemoveNewIconForWeapon(WeaponInfo iInfo)
    {
        if (iInfo == null)
        {
            return;
        }

        int indexNum = (int)iInfo.WeaponType;

        bool[] newUnlockedWeapons = GameController.instance.NewUnlockedWeapons;
        if (indexNum >= newUnlockedWeapons.Length)
        {
            Debug.LogWarning("NewUnlockedWeapons: " + newUnlockedWeapons.Length + 
                " is incorrect");
            return;
        }
        if (newUnlockedWeapons[indexNum])
        {
            Transform newIconTransform = weapons[indexNum].transform.FindChild(NEW_ICON_NAME);
            if (newIconTransform != null)
            {
                DestroyObject((newIconTransform).gameObject);
                GameController.instance.NewUnlockedWeapons[indexNum] = false;
            }

            Transform saleIconTransform = weapons[indexNum].transform.FindChild(SALE_ICON_NAME);
            if (saleIconTransform != null)
            {
                DestroyObject((saleIconTransform).gameObject);
                newUnlockedWeapons[indexNum] = false;
            }
        }

        WeaponCategory weaponCategory = iInfo.WeaponCategory;

        // Office is the default; the switch picks the button of the weapon's own category.
        GameObject categoryButtonGO = categoryOfficeButton.gameObject;
        switch (weaponCategory)
        {
            case WeaponCategory.Office:
                categoryButtonGO = categoryOfficeButton.gameObject;
                break;
            case WeaponCategory.Knife:
                categoryButtonGO = categoryKnifeButton.gameObject;
                break;
            case WeaponCategory.Gun:
                categoryButtonGO = categoryGunButton.gameObject;
                break;
            case WeaponCategory.Food:
                categoryButtonGO = categoryFoodButton.gameObject;
                break;
            case WeaponCategory.Misc:
                categoryButtonGO = categoryMiscButton.gameObject;
                break;
        }
        
        RemoveCategoryIconForWeapon(newUnlockedWeapons, weaponCategory, categoryButtonGO);

        // check if all weapons are unlocked and then remove the Tab button
        bool isAllUnlocked = true;
        // The tab badge goes only once every entry in NewUnlockedWeapons is false.
        for (int i = 0; i < newUnlockedWeapons.Length; i++)
        {
            if (newUnlockedWeapons[i])
            {
                isAllUnlocked = false;
                break;
            }

        }

        if (isAllUnlocked)
        {
            Transform newIconTransform = weaponsMenuButton.transform.FindChild(NEW_ICON_NAME);
            if (newIconTransform != null)
            {
                DestroyObject((newIconTransform).gameObject);
            }
            Transform saleIconTransform = weaponsMenuButton.transform.FindChild(SALE_ICON_NAME);
            if (saleIconTransform != null)
            {
                DestroyObject((saleIconTransform).gameObject);
            }

        }
    }

    /// <summary>
    /// Returns true, after removing the category button's badges, when no flagged weapon with info
    /// belongs to the category.
    /// </summary>
    bool RemoveCategoryIconForWeapon(bool[] iNewUnlockedWeapons, WeaponCategory iCategory,
        GameObject iCategoryButtonGO)
    {

        // Check if they are any new items in cateogry
        bool isEmptyCategory = true;
        Dictionary<WeaponType, WeaponInfo> weaponInfo = GameController.instance.WeaponInfo;
        for (int i = 0; i < iNewUnlockedWeapons.Length; i++)
        {
            if (weaponInfo.ContainsKey((WeaponType)i))
            {
                WeaponCategory currCategory = weaponInfo[(WeaponType)i].WeaponCategory;
                if (iNewUnlockedWeapons[i] &&
                    currCategory == iCategory)
                {
                    isEmptyCategory = false;
                    break;
                }
            }
        }
        if (isEmptyCategory)
        {
            Transform newIconTransform = iCategoryButtonGO.transform.FindChild(NEW_ICON_NAME);
            if (newIconTransform != null)
            {
                DestroyObject((newIconTransform).gameObject);
            }
            Transform saleIconTransform = iCategoryButtonGO.transform.FindChild(SALE_ICON_NAME);
            if (saleIconTransform != null)
            {
                DestroyObject((saleIconTransform).gameObject);
            }
        }
        return isEmptyCategory;
    }

    /// <summary>
    /// Store counterpart of RemoveNewIconForWeapon, checking store category buttons and then the
    /// store tab.
    /// </summary>
    void RemoveNewIconForStoreItem(StoreItemRecord iRecord)
    {
        if (iRecord == null)
        {
            return;
        }

        int indexNum = (int)iRecord.storeItem;

        bool[] newUnlockedStoreItems = GameController.instance.NewUnlockedStoreItems;
        if (indexNum >= newUnlockedStoreItems.Length)
        {
            Debug.LogWarning("NewUnlockedStoreItems: " + newUnlockedStoreItems.Length +
                " is incorrect");
            return;
        }
        if (newUnlockedStoreItems[indexNum])
        {
            print("REMOVED: " + newUnlockedStoreItems[indexNum]);
            Transform newIconTransform = storeItems[indexNum].transform.FindChild(NEW_ICON_NAME);
            if (newIconTransform != null)
            {
                DestroyObject((newIconTransform).gameObject);
                newUnlockedStoreItems[indexNum] = false;
            }

            Transform saleIconTransform = storeItems[indexNum].transform.FindChild(SALE_ICON_NAME);
            if (saleIconTransform != null)
            {
                DestroyObject((saleIconTransform).gameObject);
                newUnlockedStoreItems[indexNum] = false;
            }
        }

        StoreCategory storeCategory = iRecord.storeCategory;

        GameObject categoryButtonGO = categoryOfficeButton.gameObject;
        switch (storeCategory)
        {
            case StoreCategory.Coin:
                categoryButtonGO = categoryStoreCoinButton.gameObject;
                break;
            case StoreCategory.Boss:
                categoryButtonGO = categoryStoreBossButton.gameObject;
                break;
            case StoreCategory.Office:
                categoryButtonGO = categoryStoreOfficeButton.gameObject;
                break;
        }

        RemoveCategoryIconForStore(newUnlockedStoreItems, storeCategory, categoryButtonGO);

        // check if all store items have been unlocked: then remove the ! icon from main tab
        bool isAllUnlocked = true;
        for (int i = 0; i < newUnlockedStoreItems.Length; i++)
        {
            if (newUnlockedStoreItems[i])
            {
                isAllUnlocked = false;
                break;
            }
        }

        if (isAllUnlocked)
        {
            Transform newIconTransform = storeMenuButton.transform.FindChild(NEW_ICON_NAME);
            if (newIconTransform != null)
            {
                DestroyObject((newIconTransform).gameObject);
            }
            Transform saleIconTransform = storeMenuButton.transform.FindChild(SALE_ICON_NAME);
            if (saleIconTransform != null)
            {
                DestroyObject((saleIconTransform).gameObject);
            }

        }
    }

    bool RemoveCategoryIconForStore(bool[] iNewUnlockedStoreItems, StoreCategory iCategory,
        GameObject iCategoryButtonGO)
    {
        // Check if they are any new items in cateogry
        bool isEmptyCategory = true;
        Dictionary<string, StoreItemRecord> storeItemRecords = GameController.instance.StoreItemRecords;
        for (int i = 0; i < iNewUnlockedStoreItems.Length; i++)
        {
            string itemName = ((StoreItem)i).ToString();
            if (storeItemRecords.ContainsKey(itemName))
            {
                StoreCategory currCategory = storeItemRecords[itemName].storeCategory;
                if (iNewUnlockedStoreItems[i] &&
                    currCategory == iCategory)
                {
                    isEmptyCategory = false;
                    break;
                }
            }
        }
        if (isEmptyCategory)
        {
            Transform newIconTransform = iCategoryButtonGO.transform.FindChild(NEW_ICON_NAME);
            if (newIconTransform != null)
            {
                DestroyObject((newIconTransform).gameObject);
            }
            Transform saleIconTransform = iCategoryButtonGO.transform.FindChild(SALE_ICON_NAME);
            if (saleIconTransform != null)
            {
                DestroyObject((saleIconTransform).gameObject);
            }
        }
        return isEmptyCategory;
    }

    /// <summary>
    /// False for a null parent or when no direct child has the name.
    /// </summary>
    bool DoesChildExist(GameObject iParent, string iChildName)
    {
        bool isExist = false;

        if (iParent == null)
        {
            return isExist;
        }
        Transform exitIconTransform = iParent.transform.FindChild(iChildName);
        if (exitIconTransform != null)
        {
            isExist = true;
        }
        return isExist;
    }

    #endregion
    #endregion
    #region Objective Prefabs
    /// <summary>
    /// Builds the three objective rows once: each container holds a text label and a check box
    /// whose control is disabled and set to Blank. LoadObjectiveSet later only rewrites their text
    /// and state.
    /// </summary>
    void CreateObjectivePrefabs()
    {
        objDescriptions = new SpriteText[3];
        objCheckBoxes = new UIStateToggleBtn[3];

        float xPos = -1.2f;
        float yPos = .9f;

        for (int i = 0; i < 3; i++)
        {
            GameObject objDescriptionGO = GameObject.Instantiate(prefabObjDescription) as GameObject;

            SpriteText objDescription = objDescriptionGO.GetComponent<SpriteText>();
            objDescription.name = "Obj Text:" + i;
            objDescription.transform.localPosition = new Vector3(0.2f, 0, 0);

            UIListItemContainer container = new GameObject("TextPanel").AddComponent<UIListItemContainer>();
            container.MakeChild(objDescription.gameObject);

            this.objDescriptions[i] = objDescription;

            UIStateToggleBtn objCheckBox = (GameObject.Instantiate(prefabObjCheckBox) as GameObject).GetComponent<UIStateToggleBtn>();
            objCheckBox.name = "Obj CheckBox:" + i;
            objCheckBox.controlIsEnabled = false;
            objCheckBox.transform.localPosition = new Vector3(0, -.05f, 0);
            container.MakeChild(objCheckBox.gameObject);
            objCheckBox.SetToggleState("Blank");
            this.objCheckBoxes[i] = objCheckBox;

            objectiveTextPanelList.AddItem(container);
        }
    }

    /// <summary>
    /// Fills the three rows with the descriptions of the given set and ticks those already
    /// completed.
    /// </summary>
    void LoadObjectiveSet(int ObjSetIndex)
    {
        GameController gc = GameController.instance;
        int objSet = ObjSetIndex;

        float xPos = -1.2f;
        float yPos = .9f;

        for (int i = 0; i < 3; i++)
        {
            objDescriptions[i].Text = gc.ObjDescription(objSet, i);

            if (gc.isObjCompleted(objSet, i))
            {
                objCheckBoxes[i].SetToggleState("Checked");
            }
            else
            {
                objCheckBoxes[i].SetToggleState("Blank");
            }
        }
    }

    /// <summary>
    /// Marks an objective done in GameController and animates it only if that call reports a
    /// change. When the whole set is complete the set index advances: the box ticks at 1 s, the
    /// next set loads at 2 s and the panel closes at 3 s. Otherwise the box ticks at 1 s and the
    /// panel closes at 2 s.
    /// </summary>
    void UnlockObjective(int objSet, int objIndex)
    {
        GameController gc = GameController.instance;
        bool isUnlocked = gc.UnlockObjective(objSet, objIndex);

        if (isUnlocked)
        {
            BringInObjectivePanel();

          
            WaitAndCheckBoxObj(1f, objIndex);

            float waitSeconds = 1f;

            if (gc.isObjSetCompleted(gc.CurrentObjSet))
            {
                BringInObjectivePanel();
                gc.CurrentObjSet++;
                StartCoroutine(WaitAndLoadNewObjSet(waitSeconds, gc.CurrentObjSet, objIndex));
            }
            else
            {
                BringInObjectivePanel();

                StartCoroutine(WaitAndCheckBoxObj(waitSeconds, objIndex));
            }
        }
    }

    
    IEnumerator WaitAndCheckBoxObj(float seconds, int objIndex)
    {
        // check obj
        yield return new WaitForSeconds(seconds);

        objCheckBoxes[objIndex].SetToggleState("Checked");

        // wait a little
        yield return new WaitForSeconds(1f);

        DismissObjectivePanel();
    }
    
    IEnumerator WaitAndLoadNewObjSet(float seconds, int objSet, int objIndex)
    {
        // check obj
        yield return new WaitForSeconds(seconds);

        // objIndex still refers to the finished set's row, ticked just before the new set replaces
        // the rows.
        objCheckBoxes[objIndex].SetToggleState("Checked");

        // wait a little
        yield return new WaitForSeconds(1f);
        LoadObjectiveSet(objSet);

        // wait a little
        yield return new WaitForSeconds(1f);

        DismissObjectivePanel();
    }
    #endregion
    #region Options
    /// <summary>
    /// Sets each option toggle to ON or OFF from GameController; Volume and BossVoice show ON only
    /// when exactly 1.
    /// </summary>
    void LoadOptions()
    {
        GameController gc = GameController.instance;

        if (gc.Volume == 1)
        {
            optionSoundOnOffButton.SetToggleState("ON");
        }
        else
        {
            optionSoundOnOffButton.SetToggleState("OFF");
        }

        if (gc.BossVoice == 1)
        {
            optionBossVoiceOnOffButton.SetToggleState("ON");
        }
        else
        {
            optionBossVoiceOnOffButton.SetToggleState("OFF");
        }

        if (gc.MessageOn)
        {
            optionMsgOnOffButton.SetToggleState("ON");
        }
        else
        {
            optionMsgOnOffButton.SetToggleState("OFF");
        }

        if (gc.PreviousWeaponButtonOn)
        {
            optionPreviousWeaponOnOffButton.SetToggleState("ON");
        }
        else
        {
            optionPreviousWeaponOnOffButton.SetToggleState("OFF");
        }
    }

	//背景音乐开关
    public  void TurnSoundOnOff()
    {
        GameController gc = GameController.instance;

        // Any value other than 1 becomes 1, and 1 becomes 0; TurnBossVoiceOnOff follows the same
        // rule.
        if (gc.Volume == 1)
        {
            gc.Volume = 0;
        }
        else
        {
            gc.Volume = 1;
        }
    }
	//人物声音开关
    public  void TurnBossVoiceOnOff()
    {
        GameController gc = GameController.instance;

        if (gc.BossVoice == 1)
        {
            gc.BossVoice = 0;
        }
        else
        {
            gc.BossVoice = 1;
        }
    }
	//提示开关
    public  void TurnHintOnOff()
    {
        GameController gc = GameController.instance;
        gc.HintOn = !gc.HintOn;
    }
	//对话开关
    public  void TurnMessageOnOff()
    {
        GameController gc = GameController.instance;
        gc.MessageOn = !gc.MessageOn;
    }
	
    public  void TurnPreviousWeaponOnOff()
    {
        GameController gc = GameController.instance;
        gc.PreviousWeaponButtonOn = !gc.PreviousWeaponButtonOn;

        // The previous-weapon button moves in or out at once to match the new setting.
        UpdatePreviousWeaponButtonLocation();
    }

    //点击左上角 回到上一个道具
    public void UpdatePreviousWeaponButtonLocation()
    {
        GameController gc = GameController.instance;

        // The button is on screen only when the option is on, a previous weapon exists and the
        // menu is closed; otherwise it slides off over 0.15 s.
        bool isOn = false;
        if (gc.PreviousWeaponButtonOn && !gc.PreviousWeapon.Equals(WeaponType.None) && !isMenuOpened)
        {
            isOn = true;
        }

        if (isOn)
        {
            GHUtility.MoveTo(previousWeaponButton.gameObject, PREVIOUS_WEAPON_BUTTON_ON, .15f);
        }
        else
        {
            GHUtility.MoveTo(previousWeaponButton.gameObject, OFF_SCREEN_VECTOR, .15f);
        }
    }

    #endregion
    #region Menus Stuff

    /// <summary>
    /// Opens the main menu and blocks the boss. When already open, only the click, the boss flag
    /// and the sale GUI refresh happen, and that refresh restarts the countdown. On opening, a
    /// shown help panel is hidden, the counters and revive count slide in, the diamond counter only
    /// when diamonds are allowed, and the fav bar slides left when enabled.
    /// </summary>
    void OpenMenu()
    {
		setBossActionStatus(false);

        GHUtility.PlaySound(Sound.soundButtonClick1);
        if (!isMenuOpened)
        {
			if(isHelpPanelOpen)
			{
				helpPanel.SetActiveRecursively(false);
				mainMenuButton.Hide(false);
				
				isHelpPanelOpen = false;
			}
            mainMenuPanel.BringIn();
            closeMenuButton.transform.localPosition = CLOSE_MENU_BUTTON_POSITION;
            mainMenuButton.Hide(true);
            isMenuOpened = true;

            coinIcon.renderer.enabled = true;
            GHUtility.MoveTo(coinText.gameObject, COIN_AMOUNT_MENU_OPENED, .15f);
            if (GameController.instance.CanShowDiamonds())
            {
                GHUtility.MoveTo(diamondText.gameObject, DIAMOND_AMOUNT_MENU_OPENED, .15f);
            }
            BringInReviveButton(true);

            if (GameController.instance.ShowFavBar)
            {
                GHUtility.MoveTo(favWeaponGroup, FAV_BAR_LEFT, .15f);
            }
        }


        UpdateOnSaleGUI();
    }

    /// <summary>
    /// Reverse of OpenMenu: lets the boss act, slides counters out, hides the close button and
    /// bubble, leaves fav or upgrade mode, and moves the fav bar right or off-screen by
    /// isFavOpened. The boss flag and click sound change even when the menu was already closed.
    /// </summary>
    void CloseMenu()
    {
		
		setBossActionStatus(true);
		
        GHUtility.PlaySound(Sound.soundButtonClick1);
        if (isMenuOpened)
        {
            mainMenuPanel.Dismiss();
            mainMenuButton.Hide(false);
            isMenuOpened = false;

            coinIcon.renderer.enabled = false;
            GHUtility.MoveTo(coinText.gameObject, COIN_AMOUNT_MENU_CLOSED, .15f);
            GHUtility.MoveTo(diamondText.gameObject, DIAMOND_AMOUNT_MENU_CLOSED, .15f);
            BringInReviveButton(false);
            closeMenuButton.transform.localPosition = OFF_SCREEN_VECTOR;
            DismissBubblePanel();

            if (mode == HUDMode.Favourite)
            {
                TurnOnFavMode(false);
            }

            if (mode == HUDMode.Upgrade)
            {
                TurnOnUpgradeMode(false);
            }

            if (GameController.instance.ShowFavBar)
            {
                if (isFavOpened)
                {
                    GHUtility.MoveTo(favWeaponGroup, FAV_BAR_RIGHT, .15f);
                }
                else
                {
                    GHUtility.MoveTo(favWeaponGroup, FAV_BAR_OFF_SCREEN, .15f);
                }
            }

            if (GameController.instance.PreviousWeaponButtonOn)
            {
                UpdatePreviousWeaponButtonLocation();
            }
        }
    }

    public void UpdateReviveCount()
    {
        reviveAmount.Text = GameController.instance.ReviveCount.ToString();
    }

    void RateGameDelegate()
    {

        GameController.instance.RateGameWithDiamondReward(true);
    }

    /// <summary>
    /// Equips GameController's previous weapon by name through SelectWeapon, which also closes the
    /// menu; a name with no weapon does nothing.
    /// </summary>
    void PreviousWeaponDelegate()
    {
        print("Previous Weapon: " + GameController.instance.PreviousWeapon);
        GameObject weapon = GetWeapon(GameController.instance.PreviousWeapon.ToString());

        if ((weapon) != null)
        {
            SelectWeapon(weapon);
        }
    }

    /// <summary>
    /// Uses a revive if one is left; otherwise plays the fail sound and, 30 percent of the time, a
    /// sad boss line.
    /// </summary>
    void ReviveDelegate()
    {
        if (GameController.instance.ReviveCount > 0)
        {
            new MessageSelectWeapon(WeaponType.Revive);
            GHUtility.PlaySound(Sound.soundButtonClick1);
        }
        else
        {
            if (UnityEngine.Random.value < .3f)
            {
                new MessageMakeBossTalk(BossText.NoMoreRevive, BossSound.None, BossExpression.Sad);
            }
            GHUtility.PlaySound(Sound.soundFail);
        }
    }

    void SlideInOutFavBar()
    {

    }

    void SlideInFavBar()
    {

    }

    void SlideOutFavBar()
    {

    }

    void GotoFacebook()
    {
        string url = "http://social.example/officegame";
        Application.OpenURL(url);

    }

    void BringInMenuSound()
    {
        GHUtility.PlaySound(Sound.soundButtonClick1);
    }

    void BringInCategorySound()
    {
        GHUtility.PlaySound(Sound.soundButtonClick1);
    }

    /// <summary>
    /// Shows the weapons tab and reopens the category saved in GameController, defaulting to
    /// Office.
    /// </summary>
    void BringInWeaponsMenu()
    {
        BringInMenuSound();
        UnselectMenuCategory();


        weaponsMenuButton.SetState(CATEGORY_SELECTED);
        weaponsMenuPanel.transform.localPosition = ZERO_VECTOR;

        WeaponCategory iCategory = GameController.instance.CurrentWeaponCategory;

        if (iCategory == WeaponCategory.Misc)
        {
            BringInCategoryMisc();
        }
        else if (iCategory == WeaponCategory.Gun)
        {
            BringInCategoryGun();
        }
        else if (iCategory == WeaponCategory.Knife)
        {
            BringInCategoryKnife();
        }
        else if (iCategory == WeaponCategory.Food)
        {
            BringInCategoryFood();
        }
        else
        {
            BringInCategoryOffice();
        }
    }

    /// <summary>
    /// Store tab: Coin and Office reopen their lists, and any other saved category shows Boss.
    /// </summary>
    void BringInStoreMenu()
    {
        BringInMenuSound();
        UnselectMenuCategory();
        storeMenuButton.SetState(CATEGORY_SELECTED);
        storeMenuPanel.transform.localPosition = ZERO_VECTOR;


        StoreCategory iCategory = GameController.instance.CurrentStoreCategory;
        if (iCategory == StoreCategory.Coin)
        {
            BringInStoreCategoryCoin();
        }
        else if (iCategory == StoreCategory.Office)
        {
            BringInStoreCategoryOffice();
        }
        else
        {
            BringInStoreCategoryBoss();
        }
    }

    void BringInOptionsMenu()
    {
        BringInMenuSound();
        UnselectMenuCategory();
        optionsMenuButton.SetState(CATEGORY_SELECTED);
        optionsMenuPanel.transform.localPosition = ZERO_VECTOR;
    }

    /// <summary>
    /// Each category opener clears all category toggles, selects its own and shows its list through
    /// ShowWeaponCategory, which also saves the choice.
    /// </summary>
    void BringInCategoryOffice()
    {
        BringInCategorySound();
        UnselectWeaponCategory();
        categoryOfficeButton.SetState(CATEGORY_SELECTED);
        ShowWeaponCategory(WeaponCategory.Office);
    }

    void BringInCategoryGun()
    {
        BringInCategorySound();
        UnselectWeaponCategory();
        categoryGunButton.SetState(CATEGORY_SELECTED);
        ShowWeaponCategory(WeaponCategory.Gun);
    }

    void BringInCategoryKnife()
    {
        BringInCategorySound();
        UnselectWeaponCategory();
        categoryKnifeButton.SetState(CATEGORY_SELECTED);
        ShowWeaponCategory(WeaponCategory.Knife);
    }

    void BringInCategoryFood()
    {
        BringInCategorySound();
        UnselectWeaponCategory();
        categoryFoodButton.SetState(CATEGORY_SELECTED);
        ShowWeaponCategory(WeaponCategory.Food);
    }

    void BringInCategoryMisc()
    {
        BringInCategorySound();
        UnselectWeaponCategory();
        categoryMiscButton.SetState(CATEGORY_SELECTED);
        ShowWeaponCategory(WeaponCategory.Misc);
    }

    void BringInStoreCategoryBoss()
    {
        BringInCategorySound();
        categoryStoreBossButton.SetState(CATEGORY_SELECTED);
        categoryStoreCoinButton.SetState(CATEGORY_UNSELECTED);
        categoryStoreOfficeButton.SetState(CATEGORY_UNSELECTED);
        ShowStoreCategory(StoreCategory.Boss);
    }

    void BringInStoreCategoryOffice()
    {
        BringInCategorySound();
        categoryStoreBossButton.SetState(CATEGORY_UNSELECTED);
        categoryStoreOfficeButton.SetState(CATEGORY_SELECTED);
        categoryStoreCoinButton.SetState(CATEGORY_UNSELECTED);
        ShowStoreCategory(StoreCategory.Office);
    }
	
    /// <summary>
    /// The coin category opens only after the gate product is paid; before that the tap just leaves
    /// the tab unselected and shows no list, which also applies to JumpToStore.
    /// </summary>
    void BringInStoreCategoryCoin()
    {
		if(!BillngTools.checkPay(BillngTools.PRODUCT_Id_PAY_GATE))
		{
			categoryStoreCoinButton.SetState(CATEGORY_UNSELECTED);
		}
		else
		{
	        BringInCategorySound();
	        categoryStoreBossButton.SetState(CATEGORY_UNSELECTED);
	        categoryStoreOfficeButton.SetState(CATEGORY_UNSELECTED);
	        categoryStoreCoinButton.SetState(CATEGORY_SELECTED);
	        ShowStoreCategory(StoreCategory.Coin);
		}
    }

    /// <summary>
    /// Slides the revive counter to its opened or closed spot; opening also sends the
    /// previous-weapon button off-screen, and closing re-evaluates it.
    /// </summary>
    void BringInReviveButton(bool isBringIn)
    {
        GameController gc = GameController.instance;
        if (isBringIn)
        {
            GHUtility.MoveTo(reviveAmount.gameObject, HEART_AMOUNT_MENU_OPENED, .15f);
            GHUtility.MoveTo(previousWeaponButton.gameObject, OFF_SCREEN_VECTOR, .15f);
        }
        else
        {
            GHUtility.MoveTo(reviveAmount.gameObject, HEART_AMOUNT_MENU_CLOSED, .15f);
            UpdatePreviousWeaponButtonLocation();
        }

        GHUtility.MoveTo(previousWeaponButton.gameObject, OFF_SCREEN_VECTOR, .15f);
    }

    void BringInObjectivePanel()
    {
		objectivePanel.BringIn();
    }

    void DismissObjectivePanel()
    {
		objectivePanel.Dismiss();
    }

    /// <summary>
    /// Each mode toggle flips between its own mode and Select.
    /// </summary>
    void GotoFavMode()
    {
        if (mode == HUDMode.Favourite)
        {
            TurnOnFavMode(false);
        }
        else
        {
            TurnOnFavMode(true);
        }
    }

    void GotoUpgradeMode()
    {
        if (mode == HUDMode.Upgrade)
        {
            TurnOnUpgradeMode(false);
        }
        else
        {
            TurnOnUpgradeMode(true);
        }
    }
	
    void getAndroidMessage(string str)
    {
        print("from android xxl: " + str);
    }
    #endregion
    #region Main Menu Stuff

    /// <summary>
    /// Clears the scene: flashes a bright light, advances the IntroGarbage tutorial once after
    /// IntroAimWeapon has been seen, destroys all spawned weapons, respawns the current boss at the
    /// origin and closes the menu.
    /// </summary>
    void ResetWeaponsAndBoss()
    {
        GameController.instance.ShowBrightLight(0.9f, 0.01f, 0.01f, 0.5f);
        if (GameController.instance.GetTutorialCount(TutorialType.IntroGarbage) < 1 &&
            GameController.instance.GetTutorialCount(TutorialType.IntroAimWeapon) > 0)
        {
            GameController.instance.IncrementTutorialCount(TutorialType.IntroGarbage);
        }
        WeaponController wc = (GameObject.Find("PlaySceneController")).GetComponent<WeaponController>();
        wc.destroyAllWeapons();

        // Spawn boss again
        if (GameController.instance.currentBossRef != null)
        {
            new MessageSpawnBoss(GameController.instance.currentBossRef.costumeType, Vector3.zero, false, true);
        }

        CloseMenu();
    }

    void BringInBubblePanel(string text, float waitSeconds = 3f, bool autoDismiss = true)
    {
        bubbleText.Text = text;
        bubblePanel.BringIn();
    }

    /// <summary>
    /// Shows the bubble through a coroutine that dismisses it after a fixed 3 s; restarting it
    /// replaces any pending dismissal.
    /// </summary>
    void BringInBubblePanel2(string text, float waitSeconds = 3f, bool autoDismiss = true)
    {

        StopCoroutine("WaitAndBringInBubblePanel");
        StartCoroutine("WaitAndBringInBubblePanel", text);
    }

    IEnumerator WaitAndBringInBubblePanel(string text)
    {


        bubbleText.Text = text;
        bubblePanel.BringIn();

        float waitSeconds = 3f;
        yield return new WaitForSeconds(waitSeconds);

        DismissBubblePanel();
    }

    void DismissBubblePanel()
    {
        bubblePanel.Dismiss();

        bubbleText.Text = string.Empty;
    }

    /// <summary>
    /// Resets all three tabs to unselected and moves their panels away; each tab opener then
    /// selects one and moves its panel to the origin.
    /// </summary>
    void UnselectMenuCategory()
    {
        weaponsMenuButton.SetState(CATEGORY_UNSELECTED);
        storeMenuButton.SetState(CATEGORY_UNSELECTED);
        optionsMenuButton.SetState(CATEGORY_UNSELECTED);
        weaponsMenuPanel.transform.localPosition = OFF_SCREEN_VECTOR;
        storeMenuPanel.transform.localPosition = OFF_SCREEN_VECTOR;
        optionsMenuPanel.transform.localPosition = OFF_SCREEN_VECTOR;
    }

    void UnselectWeaponCategory()
    {
        categoryOfficeButton.SetState(CATEGORY_UNSELECTED);
        categoryGunButton.SetState(CATEGORY_UNSELECTED);
        categoryKnifeButton.SetState(CATEGORY_UNSELECTED);
        categoryFoodButton.SetState(CATEGORY_UNSELECTED);
        categoryMiscButton.SetState(CATEGORY_UNSELECTED);
    }

    /// <summary>
    /// Saves the chosen category in GameController, hides every list and moves the chosen one to
    /// WEAPON_LIST_POSITION.
    /// </summary>
    void ShowWeaponCategory(WeaponCategory iCategory)
    {
        GameController.instance.CurrentWeaponCategory = iCategory;
        foreach (WeaponCategory weaponCategory in Enum.GetValues(typeof(WeaponCategory)))
        {
            weaponList[weaponCategory].transform.localPosition = OFF_SCREEN_VECTOR;
            if (iCategory == weaponCategory)
            {
                weaponList[weaponCategory].transform.localPosition = WEAPON_LIST_POSITION;
            }
        }
    }

    /// <summary>
    /// Store lists use the weapon list's on-screen position as well.
    /// </summary>
    void ShowStoreCategory(StoreCategory iCategory)
    {
        GameController.instance.CurrentStoreCategory = iCategory;
        foreach (StoreCategory storeCategory in Enum.GetValues(typeof(StoreCategory)))
        {
            storeList[storeCategory].transform.localPosition = OFF_SCREEN_VECTOR;
            if (iCategory == storeCategory)
            {
                storeList[storeCategory].transform.localPosition = WEAPON_LIST_POSITION;
            }
        }
    }

    public void AddDimScreen()
    {
        GameObject tempGo = GameObject.Instantiate(prefabDimScreen) as GameObject;
    }
    #region Language Panel

    /// <summary>
    /// Instantiates the language panel and binds each child named "lang" + Language value to
    /// ChangeLanguage, storing that Language in the button's data; languages with no such child are
    /// skipped. It then closes the menu and keeps the panel's background sprite for TouchEnded.
    /// </summary>
    void ShowLanguagePanel()
    {
        languagePanel = GameObject.Instantiate(prefabLanguagePanel) as GameObject;

        // device position offset
        if (GameController.instance.deviceType == DeviceType.iPad)
        {
            languagePanel.transform.localPosition += new Vector3(0, 1, 0);
        }

        foreach (Language lang in Enum.GetValues(typeof(Language)))
        {
            Transform langChild = languagePanel.transform.FindChild("lang" + lang.ToString());
            if (langChild != null)
            {
                UIButton button = langChild.gameObject.GetComponent<UIButton>();
                button.Data = lang;
                button.SetValueChangedDelegate(ChangeLanguage);
            }
        }

        UIButton xButton = (languagePanel.transform.FindChild("CloseButton")).gameObject.GetComponent<UIButton>();
        xButton.SetValueChangedDelegate(CloseLanguagePanel);

        CloseMenu();

        languageFakeButton = (languagePanel.transform.FindChild("FakeButton")).gameObject.GetComponent<tk2dSprite>();
    }

    void CloseLanguagePanel(IUIObject obj)
    {
        if (languagePanel != null)
        {
            DestroyObject(languagePanel);
        }

    }

    /// <summary>
    /// Unboxes the Language that ShowLanguagePanel stored in the button's data.
    /// </summary>
    void ChangeLanguage(IUIObject obj)
    {
        ChangeLanguage((Language)obj.Data);
    }

    /// <summary>
    /// Applies a language to all HUD text: GameController first, then the tab sprites, the font,
    /// colour and text of every built weapon label, and the labels of every store item, then closes
    /// the panel. weaponNames[i] is set only for weapons that had info when the list was built, and
    /// its index is the WeaponInfo key read here.
    /// </summary>
    void ChangeLanguage(Language lang)
    {
        GameController gc = GameController.instance;
        FontController fontController = gc.fontController;
        gc.ChangeLanguage(lang);
        ChangeMenuButtonSprite(weaponsMenuButton, "menuWeaponButton", lang);
        ChangeMenuButtonSprite(storeMenuButton, "menuStoreButton", lang);
        ChangeMenuButtonSprite(optionsMenuButton, "menuOptionButton", lang);
        // change sprites on weapons

        for (int i = 0; i < weaponNames.Length; i++)
        {
            if (weaponNames[i] == null)
                continue;
            // change font

            SpriteText nameSpriteText = weaponNames[i];
            nameSpriteText.SetFont(fontController.GetWeaponNameFont(), fontController.GetWeaponNameMaterial());
            nameSpriteText.color = Color.black;

            WeaponInfo weaponInfo = gc.WeaponInfo[(WeaponType)i];
            nameSpriteText.Text = weaponInfo.WeaponName[(int)lang];
        }

        Dictionary<string, StoreItemRecord> storeItemRecords = GameController.instance.StoreItemRecords;

        foreach (string key in storeItemRecords.Keys)
        {
            StoreItemRecord record = storeItemRecords[key];

            if (record == null) continue;

            int indexInStoreNum = (int)record.storeItem;

            storeItemDisplayNames[indexInStoreNum].SetFont(
                fontController.GetStoreItemNameFont(),
                fontController.GetStoreItemNameMaterial());

            storeItemDescriptions[indexInStoreNum].SetFont(
                fontController.GetStoreItemDescriptionFont(),
                fontController.GetStoreItemDescriptionMaterial());

            storeItemDisplayNames[indexInStoreNum].color = Color.black;
            storeItemDescriptions[indexInStoreNum].color = Color.black;

            storeItemDisplayNames[indexInStoreNum].Text = record.displayName[(int)lang];
            storeItemDescriptions[indexInStoreNum].Text = record.description[(int)lang];

            storeItemDisplayNames[indexInStoreNum].SetCharacterSize(fontController.GetStoreItemNameFontSize());
            storeItemDescriptions[indexInStoreNum].SetCharacterSize(fontController.GetStoreItemDescriptionFontSize());

            storeItemDisplayNames[indexInStoreNum].SetCharacterSize(fontController.GetStoreItemNameFontSize());
            storeItemDescriptions[indexInStoreNum].SetCharacterSize(fontController.GetStoreItemDescriptionFontSize());

        }

        GHUtility.PlaySound(Sound.soundDrop1);

        CloseLanguagePanel(null);
    }

    /// <summary>
    /// Swaps a tab's Sprite child to the file for the language: the prefix alone for English or
    /// when no short name exists, otherwise prefix + "_" + short name. A sprite id of 0 or below is
    /// not applied.
    /// </summary>
    void ChangeMenuButtonSprite(UIStateToggleBtn iButton, string iFilePrefix, Language iLanguage)
    {
        Transform spriteTransform = iButton.transform.FindChild("Sprite");
        if (spriteTransform == null)
        {
            Debug.LogError("Button doesn't contain Sprite gameobject: HUD.ChangeMenuButtonSprite");
            return;
        }
        tk2dSprite sprite = spriteTransform.GetComponent<tk2dSprite>();
        if (sprite == null)
        {
            Debug.LogError("Button doesn't contain tk2d sprite! Should have it!");
            return;
        }
        
        string fileName = iFilePrefix;
        if (iLanguage != Language.English)
        {
            string shortLangName = GameController.instance.ConvertLanguageToShort(iLanguage);
            if (shortLangName != string.Empty)
            {
                fileName = iFilePrefix + "_" + shortLangName;
            }
        }
        int spriteId = sprite.GetSpriteIdByName(fileName);

        if (spriteId > 0)
        {
            sprite.spriteId = spriteId;
        }
    }
    #endregion

    void _AddCash(MessageAddCash msg)
    {
        AddCash(msg.Amount);
    }

    /// <summary>
    /// With the menu closed the diamond counter slides into view at once; AddDiamond's coroutine
    /// slides it away 2 s after its count finishes, about 2.2 s later.
    /// </summary>
    void _AddDiamond(MessageAddDiamond msg)
    {
        AddDiamond(msg.Amount);

        // only show if menu is closed
        if (!isMenuOpened)
        {
            BringInDiamondTextForDiamondEarn();
        }
    }

    void BringInDiamondTextForDiamondEarn()
    {
        float animationTime = 0.3f;
        if (isMenuOpened)
        {
            GHUtility.MoveTo(diamondText.gameObject, DIAMOND_AMOUNT_MENU_OPENED, animationTime);
        }
        else
        {
            GHUtility.MoveTo(diamondText.gameObject, DIAMOND_AMOUNT_MENU_CLOSED_SHOW, animationTime);
        }
    }

    IEnumerator BringOutDiamondTextForDiamondEarn()
    {
        float animationTime = .3f;
        yield return new WaitForSeconds(2f);
        if (!isMenuOpened)
        {
            GHUtility.MoveTo(diamondText.gameObject, DIAMOND_AMOUNT_MENU_CLOSED, animationTime);
        }
    }

    void _AddHeart(MessageAddHeart msg)
    {
        AddHeart(msg.Amount);
    }


    void _RefreshStore()
    {
        RefreshStore();
    }

    void _AddDimScreen()
    {
        AddDimScreen();
    }

    /// <summary>
    /// A request to hide the revive counter is ignored while the menu is open.
    /// </summary>
    void _BringInReviveButton(MessageBringInReviveButton msg)
    {

        if (msg.IsBringIn)
        {
            BringInReviveButton(true);
        }
        else if (!isMenuOpened)
        {
            BringInReviveButton(false);
        }
    }

    void _MakeSound()
    {
        Debug.Log("YOOOHOOOO!!");
    }

    void _UnlockObj(MessageUnlockObj msg)
    {
        UnlockObjective(msg.objSet, msg.objIndex);
    }

    void _InsertStoreItem(MessageInsertStoreItem msg)
    {
        InsertStoreItem(msg.storeCategory, msg.storeItem);
    }

    void _UnlockWeapon(MessageUnlockWeapon msg)
    {

        UnlockWeapon(msg.weaponType);
    }

    void _ShowWeaponPack(MessageShowWeaponPack msg)
    {
        ShowWeaponPack(msg.storeItem);
    }
    #endregion
	
	/// <summary>
	/// Logs and sets the shared static flag described at bossAction.
	/// </summary>
	public void setBossActionStatus(bool status)
	{
		Debug.Log("===========================setBossActionStatus :  " + status);
		bossAction = status;
	}

    #region ===========YODO====【充值界面（活动） 】自动上传SDK=========
	
	/// <summary>
	/// If the gate product is unpaid, opens the trial notice whose two buttons both call
	/// openAllWeapons, blocks the boss, starts the session timer used by Update and hides the
	/// upgrade button, which Update shows again once the gate is paid. If already paid, the boss is
	/// simply allowed to act.
	/// </summary>
	private void initPayGate()
	{
	      bool isPaid = BillngTools.checkPay(BillngTools.PRODUCT_Id_PAY_GATE);
		  if(!isPaid)
		  {
		      string titleText = "试玩";
		      string descriptionText = "  试玩的过程中道具全开,试玩时间十分钟！";
		      GameObject prefab = Resources.Load("Prefabs/MISC/AlertPanel/AlertPanelPrefab2") as GameObject;
		      alertPanel = Instantiate(prefab) as GameObject;
		
		      FontController fontController = GameController.instance.fontController;
		
		      // device position offset
		      if (GameController.instance.deviceType == DeviceType.iPad)
		      {
		          alertPanel.transform.localPosition += new Vector3(0, 0.75f, 0f);
		      }
		
		
		      SpriteText title = (alertPanel.transform.FindChild("Title")).GetComponent<SpriteText>();
		      title.SetFont(fontController.GetAlertPanelTitleFont(),
		          fontController.GetAlertPanelTitleMaterial());
		      title.SetCharacterSize(fontController.GetAlertPanelTitleFontSize());
		      title.Text = titleText;
		
		      SpriteText description = (alertPanel.transform.FindChild("Description")).GetComponent<SpriteText>();
		      description.SetFont(fontController.getChineseFont(),
		              fontController.getChineseMaterial());
			 
		      description.color = Color.black;
		      description.SetCharacterSize(fontController.GetAlertPanelDescriptionFontSize());
		      description.Text = descriptionText;
		
		      UIButton okayButton = (alertPanel.transform.FindChild("OkayButton")).GetComponent<UIButton>();
		      okayButton.SetValueChangedDelegate(openAllWeapons);
		
		      UIButton xButton = (alertPanel.transform.FindChild("CloseButton")).GetComponent<UIButton>();
		      xButton.SetValueChangedDelegate(openAllWeapons);
		
		      UIButton fakeButton = (alertPanel.transform.FindChild("FakeButton")).GetComponent<UIButton>();
		      fakeButton.width = 10f;
		      fakeButton.height = 7f;
		
		
		      GHUtility.PlaySound(Sound.soundPanel);
		      
			  isPayGateWariningOpen = true;
			  
			  setBossActionStatus(false);
             
			  timeCount = getTimeMillise();

              gotoUpgrade.gameObject.SetActiveRecursively(false);
		  }
		  else
		  {
              setBossActionStatus(true);
		  }
	}
	
	/// <summary>
	/// Closes the trial notice and lets the boss act again.
	/// </summary>
	private void  openAllWeapons(IUIObject obj)
	{
	    isPayGateWariningOpen = false;
		DestroyObject(obj.transform.parent.gameObject);

        setBossActionStatus(true);
	}
	
	
	/// <summary>
	/// Milliseconds since the Unix epoch from the UTC clock, truncated to long; callers only use
	/// differences between two readings.
	/// </summary>
	private long getTimeMillise()
	{
    	DateTime CurrentTime = DateTime.UtcNow;
    	DateTime TimeOrigin = new DateTime(1970, 1, 1, 0, 0, 0);
    	TimeSpan SpanTime = new TimeSpan(CurrentTime.Ticks - TimeOrigin.Ticks);
    	double MsSinceEpoch = SpanTime.TotalMilliseconds;
    	return (long)MsSinceEpoch;
	}
	
	 /// <summary>
	 /// When the HUD is destroyed with the gate unpaid, all stores and weapons are downgraded
	 /// through GameController and the game is saved; the total play time is saved in every case.
	 /// </summary>
	 void OnDestroy()
    {
		if(!BillngTools.checkPay(BillngTools.PRODUCT_Id_PAY_GATE))
		{
			GameController.instance.DownGradeAllStrores(false);
			GameController.instance.DowngradeAllWeapons(false);
			GameController.instance.saveGame();
		}
		
        BillngTools.saveTotalPlayTime();
    }

     /// <summary>
     /// Result of the gate purchase. Stores and weapons are downgraded first either way. On success
     /// the starting boss and office are restored, the weapon and store GUI redrawn to match, and
     /// 1000 coins added; on failure the sound settings are passed to BillngTools and scene 0 is
     /// loaded. saveGame runs after either branch.
     /// </summary>
     private void payForGateCallBack(string message)
     {
		GameController.instance.DownGradeAllStrores(false);
		GameController.instance.DowngradeAllWeapons(false);
			
	    Yodo1SDK.Yodo14GameSmsPay.PayCallbackParams response = new Yodo1SDK.Yodo14GameSmsPay.PayCallbackParams(message);
		
		if(response.result == Yodo1SDK.Yodo14GameSmsPay.PayCallbackParams.Result.Succeed)
		{
			new MessageSpawnBoss(CostumeType.BossJoe, GHConst.BOSS_SPAWN_POS );
			new MessageChangeOffice(StoreItem.OfficeJoe);
			refreshAllWeapons();
			refreshAllStores();
			AddCash(1000f);
			
			Debug.Log("===============payForGateCallBack===============1000");
			
		}
		else
		{
			Debug.Log("HUD  GameController.instance.Volume :  " + GameController.instance.Volume);
			
			if(GameController.instance.Volume > 0)
			{
			    BillngTools.setVolume(1);	
			}
			else
			{
				BillngTools.setVolume(0);
			}
			
			if(GameController.instance.BossVoice > 0)
			{
		    	 BillngTools.setBossVolume(1);		
			}
			else
			{
				BillngTools.setBossVolume(0);
			}

            Application.LoadLevel(0);
		}

        GameController.instance.saveGame();
	 }
	 
	 /// <summary>
	 /// Redraws the boss and office lists after the downgrade. Each unbought boss other than
	 /// BossJoe loses its check mark and shows its coin price with a coin icon. In the office list,
	 /// up to three Dmitry and Amber offices are collected and removed, while the David and
	 /// Rosenberg offices are re-priced with a coin icon.
	 /// </summary>
	 private void refreshAllStores()
	 {
	     GameController.instance.DownGradeAllStrores(false);
		 
		 UIScrollList bossStores = storeList[StoreCategory.Boss];
		 UIScrollList officeStores = storeList[StoreCategory.Office];
		
		 Dictionary<string, StoreItemRecord> storeItemRecords = GameController.instance.StoreItemRecords; 
		 
		 for(int i = 0 ; i < bossStores.Count ; i++)
		 {
		     IUIListObject tempItem = bossStores.GetItem(i);
			 
			 Transform checkMark = tempItem.transform.FindChild("checkMark");
			 GameObject cionIcon = (GameObject.Instantiate(prefabCoinIcon) as GameObject);
             cionIcon.name = "coinIcon";
			 SpriteText priceText = (tempItem.transform.FindChild("price")).GetComponent<SpriteText>();
			 
			 if(tempItem.name.StartsWith("Boss"))
			 {
				 string costConins = storeItemRecords[tempItem.name].costCoins + "";
				 
				 StoreItem storeItem =(StoreItem)Enum.Parse(typeof(StoreItem), tempItem.name );
                 int storeItemPurchaseCount = GameController.instance.GetStoreItemPurchaseCount(storeItem);
                 
                 if (storeItemPurchaseCount <= 0 && !tempItem.name.Equals(StoreItem.BossJoe.ToString()))
				 {
					 checkMark.renderer.enabled = false;
					 priceText.Text = costConins + "金币";
					 
		            float width = priceText.GetWidth(priceText.Text);
		            float xPos = priceText.transform.position.x - width - .12f;
		            float yPos = priceText.transform.position.y - .08f;
		            cionIcon.transform.position = new Vector3(xPos, yPos, 0);
		            cionIcon.transform.parent = tempItem.transform;
                    Debug.LogError(cionIcon.transform.parent.name);

                    tempItem.gameObject.AddComponent("coinIcon");
				 }
			 }

		 }
		 
		 IUIListObject[] delList = new IUIListObject[3];

         int dcount = 0;
		 for(int i = 0 ; i < officeStores.Count ; i++)
		 {
		     IUIListObject tempItem = officeStores.GetItem(i);
			 
			 if(tempItem.name.Equals(StoreItem.OfficeDmitry.ToString())||
				tempItem.name.Equals(StoreItem.OfficeAmber.ToString())||
                tempItem.name.Equals(StoreItem.OfficeAmberModern.ToString()))
			 {
                 delList[dcount++] = tempItem;
			 }
			 else if(tempItem.name.Equals(StoreItem.OfficeDavid.ToString())||tempItem.name.Equals(StoreItem.OfficeRosenberg.ToString()))
			 {
                 Transform checkMark = tempItem.transform.FindChild("checkMark");
                 GameObject cionIcon = (GameObject.Instantiate(prefabCoinIcon) as GameObject);
                 cionIcon.name = "coinIcon";
                 SpriteText priceText = (tempItem.transform.FindChild("price")).GetComponent<SpriteText>();
                 string costConins = storeItemRecords[tempItem.name].costCoins + "";

                 StoreItem storeItem = (StoreItem)Enum.Parse(typeof(StoreItem), tempItem.name);

                 checkMark.renderer.enabled = false;
                 priceText.Text = costConins;

                 float width = priceText.GetWidth(priceText.Text);
                 float xPos = priceText.transform.position.x - width - .12f;
                 float yPos = priceText.transform.position.y - .08f;
                 cionIcon.transform.position = new Vector3(xPos, yPos, 0);
                 cionIcon.transform.parent = tempItem.transform;
                 Debug.LogError(cionIcon.transform.parent.name);
             }
		 }

         for (int i = 0; i < 3; i++)
         {
             officeStores.RemoveItem(delList[i], false);
         }
		 
		 
	 }
	 
	 /// <summary>
	 /// Redraws each locked weapon after the downgrade: icon dimmed, yellow stars 0 to 2 destroyed,
	 /// and the CostCoin[0] price shown with the coin icon beside it. The type name comes from the
	 /// icon name minus its "icon" prefix, so iconArrow gives Arrow, which names the stars and cost
	 /// objects. weaponIcons must hold an icon for each listed weapon.
	 /// </summary>
	 private void refreshAllWeapons()
	 {
	     foreach (WeaponCategory itemCategory in Enum.GetValues(typeof(WeaponCategory)))
         {
            WeaponInfo[] tempWeaponInfo = GameController.instance.GetWeaponList(itemCategory);
            for (int j = 0; j < tempWeaponInfo.Length; j++)
            {
                int index = (int)tempWeaponInfo[j].WeaponType;
	            
	            GameObject iconGO = weaponIcons[index];
                UIListItemContainer weaponGroup = iconGO.transform.parent.gameObject.GetComponent<UIListItemContainer>();
                string iWeaponName = ((UnityEngine.Object)iconGO).name;
                string suffix = iWeaponName.Substring("icon".Length);

                Transform weaponTransform = weaponGroup.transform.FindChild(iWeaponName);

                Transform starGO1 = weaponGroup.transform.FindChild(HUD_YELLOWSTAR_ICON + suffix + "0");
                Transform starGO2 = weaponGroup.transform.FindChild(HUD_YELLOWSTAR_ICON + suffix + "1");
                Transform starGO3 = weaponGroup.transform.FindChild(HUD_YELLOWSTAR_ICON + suffix + "2");

                Transform weaponCostText = weaponGroup.transform.FindChild(HUD_WEAPON_TEXT_COST + suffix);
                Transform weaponUpgradedIcon = weaponGroup.transform.FindChild(HUD_WEAPON_COIN_ICON + suffix);
            
                WeaponInfo info = GetWeaponInfo(suffix);
            
                if (info.CurrentLevel < 0)
                {
                	weaponTransform.GetComponent<UIButton>().Color = COLOR_DIM;
                	
                    if (starGO1 != null)
                    {
                        DestroyObject((starGO1).gameObject);
                    }
                    if (starGO2 != null)
                    {
                        DestroyObject((starGO2).gameObject);
                    }
                    if (starGO3 != null)
                    {
                        DestroyObject((starGO3).gameObject);
                    }
					
                    weaponCostText.GetComponent<SpriteText>().Text = GetWeaponInfo(suffix).CostCoin[0] + "";
                    
                    float costWidth = weaponCostText.GetComponent<SpriteText>().GetWidth(weaponCostText.GetComponent<SpriteText>().Text);
                    weaponUpgradedIcon.position = weaponCostText.position + new Vector3(-costWidth / 2 - .15f, .02f, 0);
                }
            }
        }
	 }
	#endregion
    #region 返回主菜单
    /// <summary>
    /// Asks for confirmation before leaving to the main menu: closes the menu, blocks the boss, and
    /// shows a panel whose Go button calls backMainMenu while Close and More cancel.
    /// isExitPanelOpen lets Escape cancel it too.
    /// </summary>
    public void OpenBackMainMenuPanel ()
	{
		CloseMenu();

        setBossActionStatus(false);
		
		string titleText = string.Empty;
		string descriptionText = "是否确定返回主菜单？";
		
		GameObject prefab = Resources.Load("Prefabs/MISC/AlertPanel/AlertPanelFreeCoinPrefab") as GameObject;
		alertPanel = Instantiate(prefab) as GameObject;
		
		FontController fontController = GameController.instance.fontController;
		
		// device position offset
		if (GameController.instance.deviceType == DeviceType.iPad)
		{
		    alertPanel.transform.localPosition += new Vector3(0, 0.75f, 0f);
		}
		
		
		SpriteText title = (alertPanel.transform.FindChild("Title")).GetComponent<SpriteText>();
		title.SetFont(fontController.GetAlertPanelTitleFont(),
		    fontController.GetAlertPanelTitleMaterial());
		title.SetColor(Color.black);
		title.SetCharacterSize(fontController.GetAlertPanelTitleFontSize());
		title.Text = titleText;
		
		SpriteText description = (alertPanel.transform.FindChild("Description")).GetComponent<SpriteText>();
		description.SetFont(fontController.getChineseFont(),
		                    fontController.getChineseMaterial());

		description.SetColor(Color.black);
		description.SetCharacterSize(fontController.GetAlertPanelDescriptionFontSize());
		description.Text = descriptionText;
		
		UIButton okayButton = (alertPanel.transform.FindChild("GoButton")).GetComponent<UIButton>();
		okayButton.SetValueChangedDelegate(backMainMenu);
		
		UIButton xButton = (alertPanel.transform.FindChild("CloseButton")).GetComponent<UIButton>();
		xButton.SetValueChangedDelegate(cancelBackMainMenu);
		
		UIButton moreButton = (alertPanel.transform.FindChild("MoreButton")).GetComponent<UIButton>();
		moreButton.SetValueChangedDelegate(cancelBackMainMenu);
		
		UIButton fakeButton = (alertPanel.transform.FindChild("FakeButton")).GetComponent<UIButton>();
		fakeButton.width = 10f;
		fakeButton.height = 7f;
		
		GHUtility.PlaySound(Sound.soundPanel);
		
		isExitPanelOpen = true;
	}
	
	/// <summary>
	/// Banks this session's play time, passes the sound settings to BillngTools, saves and loads
	/// scene 0.
	/// </summary>
	private void backMainMenu(IUIObject obj)
	{
		long currentTime = getTimeMillise();
		
		long time = currentTime - timeCount;

        BillngTools.addTotalPlayTime(time);
		
		if(GameController.instance.Volume > 0)
		{
		    BillngTools.setVolume(1);	
		}
		else
		{
			BillngTools.setVolume(0);
		}
		
		if(GameController.instance.BossVoice > 0)
		{
		    BillngTools.setBossVolume(1);		
		}
		else
		{
			BillngTools.setBossVolume(0);
		}

        GameController.instance.saveGame();
		
        Application.LoadLevel(0);
	}
	
	/// <summary>
	/// Destroys the confirmation panel, reopens the menu and clears the exit flag.
	/// </summary>
	private void cancelBackMainMenu(IUIObject obj)
	{
	    DestroyObject(obj.transform.parent.gameObject);

        OpenMenu();
	
		isExitPanelOpen = false;
	}
    #endregion
	
	#region   help界面
     /// <summary>
     /// Shows the help panel over a closed menu. CloseMenu sets the boss flag to true, so the false
     /// call has to come after it. The close button is brought on screen for the panel.
     /// </summary>
     public void OpenHelpPanel ()
	{
		
		isHelpPanelOpen = true;
		
		helpPanel.SetActiveRecursively(true);
		 
		CloseMenu();
		
		mainMenuButton.Hide(true);
		
        setBossActionStatus(false);
			
		closeMenuButton.transform.localPosition = CLOSE_MENU_BUTTON_POSITION;
		
	}
    #endregion
    
	
	#region ==============suit===============
	
	//[HD;SHR;BD;SD;SS;DZ]
	private void initSuitMessage()
	{
	   // Creates the six suit entries with empty weapon lists; must run before any weapon is
	   // built.
	   for(int i = 0 ; i < 6 ; i++)
	   {
	       suitMessage[i] = new SuitMessage();
	       suitMessage[i].weapons = new List<UIButton>();
	   }
	}
	
	/// <summary>
	/// Finds which suit enum contains the weapon type's name and adds its fake button to that suit.
	/// Checks run HD, DZ, BD, SRH, SD, SS and later matches overwrite the index, so a name in
	/// several suits goes to the last one.
	/// </summary>
	private void createSuitWeapons(UIButton button , WeaponInfo weaponInfo)
	{
	    string weaponTypeStr = weaponInfo.WeaponType.ToString();
		
		int index = -1;
		
		object HDSuitEnum = GHUtility.GetEnum(typeof(HDSuit), weaponTypeStr);
		object DZSuitEnum = GHUtility.GetEnum(typeof(DZSuit), weaponTypeStr);
		object BDSuitEnum = GHUtility.GetEnum(typeof(BDSuit), weaponTypeStr);
        object SRHSuitEnum = GHUtility.GetEnum(typeof(SRHSuit), weaponTypeStr);
        object SDSuitEnum = GHUtility.GetEnum(typeof(SDSuit), weaponTypeStr);
        object SSSuitEnum = GHUtility.GetEnum(typeof(SSSuit), weaponTypeStr);


        if (HDSuitEnum != null)
        {
            index = 0;
        }
        if (DZSuitEnum != null)
        {
            index = 1;
        }
        if (BDSuitEnum != null)
        {
            index = 2;
        }
        if (SRHSuitEnum != null)
        {
            index = 3;
        }
        if (SDSuitEnum != null)
        {
            index = 4;
        }
        if (SSSuitEnum != null)
        {
            index = 5;
        }
		
		if (index!= -1)
        {
            suitMessage[index].weapons.Add(button);
            Debug.LogError(button.name + "  " + index);
        }
	}
	
	
	/// <summary>
	/// Same matching for store item keys; each suit holds a single boss record, and a later
	/// matching key replaces an earlier one.
	/// </summary>
	private void createSuitBoss()
	{
	     foreach(string key in GameController.instance.StoreItemRecords.Keys)
         {
              int index = -1;

              object HDSuitEnum = GHUtility.GetEnum(typeof(HDSuit), key);
              object DZSuitEnum = GHUtility.GetEnum(typeof(DZSuit), key);
              object BDSuitEnum = GHUtility.GetEnum(typeof(BDSuit), key);
              object SRHSuitEnum = GHUtility.GetEnum(typeof(SRHSuit), key);
              object SDSuitEnum = GHUtility.GetEnum(typeof(SDSuit), key);
              object SSSuitEnum = GHUtility.GetEnum(typeof(SSSuit), key);


              if (HDSuitEnum != null)
              {
                  index = 0;
              }
              if (DZSuitEnum != null)
              {
                  index = 1;
              }
              if (BDSuitEnum != null)
              {
                  index = 2;
              }
              if (SRHSuitEnum != null)
              {
                  index = 3;
              }
              if (SDSuitEnum != null)
              {
                  index = 4;
              }
              if (SSSuitEnum != null)
              {
                  index = 5;
              }

              if (index != -1)
              {
                  suitMessage[index].boss = GameController.instance.StoreItemRecords[key];
                  Debug.LogError(suitMessage[index].boss.displayName[2] + "  " + index);
              }
         }
	}
	
	
	
	/// <summary>
	/// Grants every weapon of a suit as a purchase would (level 0, star, price cleared, tint
	/// restored, counted and equipped) and then the suit's boss, including the extra offices for
	/// Amber and Dmitry. Saving is left to payForSuitCallBack, its caller.
	/// </summary>
	private void suitBuy(int suitId)
	{
	    GameController gc = GameController.instance;
	    SuitMessage suitMsg = suitMessage[suitId];

        foreach (UIButton weaponItem in suitMsg.weapons)
        {
        	Debug.LogError("h");
            GameObject weapon = weaponItem.gameObject;
            WeaponInfo weaponInfo = GetWeaponInfo(weapon.name);


            UIButton weaponButton = weapon.GetComponent<UIButton>();
            Transform icon = (weapon.transform.parent.FindChild(HUD_WEAPON_ICON + weapon.name));
            UIButton iconButton = icon.gameObject.GetComponent<UIButton>();
            WeaponType weaponType = weaponInfo.WeaponType;
            

            weaponInfo.CurrentLevel = 0;
            CreateStar(prefabYellowStar, weaponInfo.CurrentLevel, weapon);
            HideWeaponCost(weapon);
            Hashtable data = (Hashtable)weaponButton.Data;
            Debug.Log("weapon" + weaponButton.name + "  weapondata: " + data);
            iconButton.Color = (Color)data[HUD_WEAPON_COLOR];
            gc.IncrementWeaponsBought();
            GHUtility.PlaySound(Sound.SoundPurchase);

            // Equip it
            new MessageSelectWeapon(weaponInfo.WeaponType);
            print("gc on sale:" + gc.isSalesOn + " percent: " + gc.GetOnSalePercentage(weaponInfo.WeaponType));
            if (gc.isSalesOn && gc.GetOnSalePercentage(weaponInfo.WeaponType) > .5f)
            {
                print("bought:" + weaponInfo.WeaponName);
                RemoveNewIconForWeapon(weaponInfo);

                gc.NewUnlockedWeapons[(int)weaponInfo.WeaponType] = true;
            }
        }
        
        // The boss part and the store refresh run only when the suit has a boss record.
        if(suitMessage[suitId].boss != null)
        {
        	StoreItem storeItem = suitMessage[suitId].boss.storeItem;
        	
        	gc.LogFlurryEvent("FLURRY_EVENT_BOSS_PURCHASED_" + storeItem);
            if (storeItem == StoreItem.BossAmber)
            {
                InsertStoreItem(StoreCategory.Office, StoreItem.OfficeAmber);
                InsertStoreItem(StoreCategory.Office, StoreItem.OfficeAmberModern);

                new MessageChangeOffice(StoreItem.OfficeAmber);
                new MessageSpawnBoss(CostumeType.BossAmber, GHConst.BOSS_SPAWN_POS);
				
                gc.IncrementStoreItemPurchaseCount(StoreItem.BossAmber);
                gc.IncrementStoreItemPurchaseCount(StoreItem.OfficeAmber);
                gc.IncrementStoreItemPurchaseCount(StoreItem.OfficeAmberModern);
                RemoveNewIconForStoreItem(GameController.instance.StoreItemRecords[storeItem.ToString()]);

                gc.NewUnlockedStoreItems[(int)StoreItem.OfficeAmber] = true;
            }
            else if(storeItem == StoreItem.BossDmitry)
            {
                InsertStoreItem(StoreCategory.Office, StoreItem.OfficeDmitry);
                new MessageChangeOffice(StoreItem.OfficeDmitry);
                new MessageSpawnBoss(CostumeType.BossDmitry, GHConst.BOSS_SPAWN_POS);
			
                gc.IncrementStoreItemPurchaseCount(StoreItem.BossDmitry);
                gc.IncrementStoreItemPurchaseCount(StoreItem.OfficeDmitry);
                RemoveNewIconForStoreItem(GameController.instance.StoreItemRecords[storeItem.ToString()]);

                gc.NewUnlockedStoreItems[(int)StoreItem.OfficeDmitry] = true;
            }
            else
            {
                gc.IncrementStoreItemPurchaseCount(storeItem);
                RemoveNewIconForStoreItem(GameController.instance.StoreItemRecords[storeItem.ToString()]);

                gc.NewUnlockedStoreItems[(int)storeItem] = true;
            }
            
            // Amber and Dmitry were spawned above; these bosses are spawned here.
            if(storeItem == StoreItem.BossAnBei)
            {
                new MessageSpawnBoss(CostumeType.BossAnBei, GHConst.BOSS_SPAWN_POS);
            }
            else if(storeItem == StoreItem.BossRosenberg)
            {
                new MessageSpawnBoss(CostumeType.BossRosenberg, GHConst.BOSS_SPAWN_POS);
            }
            else if(storeItem == StoreItem.BossDavid)
            {
                new MessageSpawnBoss(CostumeType.BossDavid, GHConst.BOSS_SPAWN_POS);
            }
            else if(storeItem == StoreItem.BossJin)
            {
                new MessageSpawnBoss(CostumeType.BossJin, GHConst.BOSS_SPAWN_POS);
            }
            
            
            GHUtility.PlaySound(Sound.SoundPurchase);

            UpdateNewUnlockedStoreItems();
            RefreshStore();
        }



	}

    private void alreadyHaveDelegate(IUIObject obj)
    {
        OpenMenu();
        DestroyObject(obj.transform.parent.gameObject);
    }

    /// <summary>
    /// Tells the player a product is already owned; both buttons reopen the menu and destroy the
    /// panel.
    /// </summary>
    private void alreadyHaveAlertPanel()
    {
        CloseMenu();

        string titleText = "感谢";
        string descriptionText = "你已购买此道具，无需重复购买。";

        GameObject prefab = Resources.Load("Prefabs/MISC/AlertPanel/AlertPanelPrefab2") as GameObject;
        GameObject panel = Instantiate(prefab) as GameObject;

        FontController fontController = GameController.instance.fontController;

        // device position offset
        if (GameController.instance.deviceType == DeviceType.iPad)
        {
            panel.transform.localPosition += new Vector3(0, 0.75f, 0f);
        }

        SpriteText title = (panel.transform.FindChild("Title")).GetComponent<SpriteText>();
        title.SetFont(fontController.GetAlertPanelTitleFont(),
            fontController.GetAlertPanelTitleMaterial());
        title.SetCharacterSize(fontController.GetAlertPanelTitleFontSize());
        title.Text = titleText;

        SpriteText description = (panel.transform.FindChild("Description")).GetComponent<SpriteText>();
        description.SetFont(fontController.GetAlertPanelDescriptionFont(),
            fontController.GetAlertPanelDescriptionMaterial());
        description.SetCharacterSize(fontController.GetAlertPanelDescriptionFontSize());
        description.Text = descriptionText;

        UIButton okayButton = (panel.transform.FindChild("OkayButton")).GetComponent<UIButton>();
        okayButton.SetValueChangedDelegate(alreadyHaveDelegate);

        UIButton xButton = (panel.transform.FindChild("CloseButton")).GetComponent<UIButton>();
        xButton.SetValueChangedDelegate(alreadyHaveDelegate);

        UIButton fakeButton = (panel.transform.FindChild("FakeButton")).GetComponent<UIButton>();
        fakeButton.width = 10f;
        fakeButton.height = 7f;

        GHUtility.PlaySound(Sound.soundPanel);
    }

    /// <summary>
    /// Handles each SDK purchase result started from the store. On success the returned product id
    /// picks the reward: double income, a coin pack of BillngTools.Coins1 or Coins2, or suitBuy
    /// with the suit index 0 to 5 matching suitMessage. The game is saved whatever the result.
    /// </summary>
    private void payForSuitCallBack(string message)
    {
        GameController gc = GameController.instance;

        Yodo1SDK.Yodo14GameSmsPay.PayCallbackParams response = new Yodo1SDK.Yodo14GameSmsPay.PayCallbackParams(message);

        if (response.result == Yodo1SDK.Yodo14GameSmsPay.PayCallbackParams.Result.Succeed)
        {
            string productId = response.getMessage();

            if (productId.Equals(BillngTools.PRODUCT_Id_DOUBLE_COINS))
            {
                gc.IncrementStoreItemPurchaseCount(StoreItem.DoubleIncome);
                GHUtility.PlaySound(Sound.SoundPurchase);
            }
            else if (productId.Equals(BillngTools.PRODUCT_Id_COINS_1))
            {
                AddCash(BillngTools.Coins1);
            }
            else if (productId.Equals(BillngTools.PRODUCT_Id_COINS_2))
            {
                AddCash(BillngTools.Coins2);
            }
            else if (productId.Equals(BillngTools.PRODUCT_Id_HDSUIT))
            {
                suitBuy(0);
            }
            else if (productId.Equals(BillngTools.PRODUCT_Id_DZSUIT))
            {
                suitBuy(1);
            }
            else if (productId.Equals(BillngTools.PRODUCT_Id_BDSUIT))
            {
                suitBuy(2);
            }
            else if (productId.Equals(BillngTools.PRODUCT_Id_SRHSUIT))
            {
                suitBuy(3);
            }
            else if (productId.Equals(BillngTools.PRODUCT_Id_SDSUIT))
            {
                suitBuy(4);
            }
            else if (productId.Equals(BillngTools.PRODUCT_Id_SSSUIT))
            {
                suitBuy(5);
            }
        }

        gc.saveGame();
        Debug.LogError("fu fei hou de jie guo shi :  " + message);
    }
	#endregion
}
