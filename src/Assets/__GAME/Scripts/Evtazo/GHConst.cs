/*
 * Central store of game-wide values read by the rest of the game: bundle identifiers, save-file
 * names, z depths that fix the depth order of layers, message and tag strings, Unity layer
 * numbers, resource paths, analytics and achievement keys, and counts taken from enums. Members
 * marked const are fixed at compile time and copied into each caller. The static fields can be
 * reassigned at runtime and are set when the class is first used. Because the enum-derived counts
 * are read from their enums, they need no edit here when an enum changes.
 */
using UnityEngine;

public static class GHConst 
{
	//Bundles
	public static string APP_VERSION = "2.4";
	/// <summary>
	/// These identifiers are static fields rather than constants, so code can reassign them at
	/// runtime; each starts as a fixed string when the class is initialized.
	/// </summary>
	public static string BUNDLE_FREE = "com.evtazocorp.kickthebossfree";
	public static string BUNDLE_HD = "com.evtazocorp.kicktheboss.hd";
	public static string BUNDLE_ANDROID = "com.evtazocorp.kicktheboss.android";
	public static string BUNDLE_UNITY = "unity_test";
	
	//Save Files
	public const int SAVE_FILE_COUNT = 3;
	/// <summary>
	/// SAVE_FILE_NAME_OLD is a complete file name with its extension. SAVE_FILE_NAME ends in an
	/// underscore and SAVE_FILE_NAME_EXTENSION holds only the extension, so the newer name is a
	/// prefix and a suffix around some middle part rather than a usable name on its own.
	/// </summary>
	public const string SAVE_FILE_NAME_OLD = "KICK_THE_BOSS_SAVE.bin";
	public const string SAVE_FILE_NAME = "KICK_THE_BOSS_SAVE_";
	public const string SAVE_FILE_NAME_EXTENSION = ".bin";
	
	//Collision
	public const string PROJECTILE_TRIGGER = "ProjectileTrigger";
	
	//Curious Task
	public const int MAX_SHOW_FREE_COINS_TASK_COUNT = 7;
	
	public const int NUM_WEAPONS_UPGRADED_HINT = 2;
	
	//Auto Save
	public const float AUTO_SAVE_TIME = 3f * 60f;
	
	public const int MAX_WEAPONS_DEFAULT_MULTIPLIER = 8;
	public const float IDLE_WEAPON_LESS_COINS_MULT = 0.4f;
	
	//Player Stats
	public const float KILL_COINS = 5f;
	/// <summary>
	/// The dramatic kill reward is seven times the plain one: 35 against KILL_COINS of 5.
	/// </summary>
	public const float KILL_COINS_DRAMATIC = 35f;
	
	/// <summary>
	/// Declared double, unlike the float timings around it, so arithmetic with it is done in double
	/// precision.
	/// </summary>
	public const double COIN_TASK_MIN_TIME = 5;
	
	public const int FIRST_IAP_BONUS = 50;
	
	//Camera
	public const float CAMERA_IPHONE_ZOOM_OUT = 2.680391f;
	/// <summary>
	/// In each pair the zoom-out value exceeds the zoom-in value: 2.680391 against 1.8 for the
	/// CAMERA_IPHONE pair and 3.01 against 2.4 for the CAMERA_IPAD pair. The IPAD span is therefore
	/// narrower, 0.61 against about 0.88.
	/// </summary>
	public const float CAMERA_IPHONE_ZOOM_IN = 1.8f;
	
	public const float CAMERA_IPAD_ZOOM_OUT = 3.01f;
	public const float CAMERA_IPAD_ZOOM_IN = 2.4f;
	
	/// <summary>
	/// Declared static readonly rather than const because C# allows const only for primitive, enum
	/// and string types, not a struct such as Vector3. The point -9999 on x and y lies far from the
	/// origin.
	/// </summary>
	public static readonly Vector3 OFF_SCREEN_VECTOR3 = new Vector3( -9999f, -9999f, 0f);
	
	//Z DEPTH
	public const float POST_IT_BACK_Z = -0.01f;
	/// <summary>
	/// These z values fix the depth order of the layers, from the background at -0.3 through the
	/// boss and weapons near -0.5 to the foreground at -3. More negative values sit nearer CAMERA_Z
	/// at about -12.3.
	/// </summary>
	public const float DARK_BACKGROUND_Z = -0.3f; 
	public const float BRIGHT_FOREGROUND_Z = -3f;
	
	/// <summary>
	/// The weapon at -0.48 sits on the far side of the boss group, which spans -0.49 to -0.53.
	/// WEAPON_FRONT_Z at -0.54 places a weapon just in front of that group.
	/// </summary>
	public const float WEAPON_Z = -0.48f;
	
	public const float BOSS_LIMBS_Z = -0.49f;
	/// <summary>
	/// Limb and body wounds are offset by WOUND_Z from their part: -0.49 plus -0.002 gives -0.492,
	/// and -0.5 gives -0.502. Each wound therefore sits just in front of the part it marks.
	/// </summary>
	public const float BOSS_LIMBS_WOUND_Z = -0.492f;
	public const float BOSS_Z = -0.5f;
	public const float BOSS_WOUND_Z = -0.502f;
	public const float BOSS_HEAD_Z = -0.51f;
	public const float BOSS_HEAD_CROWN_Z = -0.52f;
	/// <summary>
	/// These values are not in declaration order. The hair wound at -0.5107 falls between the head
	/// (-0.51) and the hair (-0.512), and the head wound at -0.5125 lies just past the hair. A new
	/// boss layer must take a value between the right numeric neighbours, not its neighbours in
	/// declaration order.
	/// </summary>
	public const float BOSS_HAIR_WOUND_Z = -0.5107f;
	public const float BOSS_HAIR_Z = -0.512f;
	public const float BOSS_HEAD_WOUND_Z = -0.5125f;
	/// <summary>
	/// At -0.53 the expression is the nearest to the camera of all the BOSS_ depths.
	/// </summary>
	public const float BOSS_HEAD_EXPRESSION = -0.53f;
	
	public const float WEAPON_FRONT_Z = -0.54f;
	
	/// <summary>
	/// Has the same value as BOSS_Z, so anything placed at this depth shares the body's -0.5.
	/// </summary>
	public const float BOSS_BETWEEN_LIMB_HEAD_Z = BOSS_Z;
	
	/// <summary>
	/// At -0.7 this lies in front of WEAPON_FRONT_Z (-0.54) but behind BUBBLE_Z (-2).
	/// </summary>
	public const float WEAPON_FRONT_PS_Z = -0.7f;
	
	public const float WOUND_Z = -0.002f;
	
	public const float BUBBLE_Z = -2f;
	
	/// <summary>
	/// Every depth value above lies between this and zero, so all layers sit on one side of the
	/// camera.
	/// </summary>
	public const float CAMERA_Z = -12.32508f;
	
	//Damage
	public const float DMG_HIT_WALL = 170f;
	public const int NUM_DIE_COUNT_PER_SEQUENCE = 3;
	public const float DMG_COOL_DOWN_HIT_WALL = 0.5f;

	/// <summary>
	/// Static and not readonly, so its zero starting value can be overwritten at runtime, and every
	/// reader then sees the new value.
	/// </summary>
	public static Vector3 BOSS_SPAWN_POS = Vector3.zero;
	
	//Store Msg
	public const string MSG_ATTACK_BOSS = "MSG_ATTACK_BOSS";
	public const string MSG_BOSS_TEXT = "MSG_BOSS_TEXT";
	public const string MSG_ADD_CASH = "MSG_ADD_CASH";
	public const string MSG_ADD_DIAMOND = "MSG_ADD_DIAMOND";
	public const string MSG_ADD_HEART = "MSG_ADD_HEART";
	public const string MSG_INSERT_STORE_ITEM = "MSG_INSERT_STORE_ITEM";
	public const string MSG_REFRESH_STORE = "MSG_REFRESH_STORE";
	public const string MSG_HUD_TOUCH = "MSG_HUD_TOUCH";
	public const string MSG_BRING_IN_REVIVE_BUTTON = "MSG_BRING_IN_REVIVE_BUTTON";
	
	public const string MSG_UNLOCK_OBJ = "MSG_UNLOCK_OBJ";
	public const string MSG_SPAWN_BOSS = "MSG_SPAWN_BOSS";
	public const string MSG_SELECT_WEAPON = "MSG_SELECT_WEAPON";
	public const string MSG_CREATE_WEAPON = "MSG_CREATE_WEAPON";
	
	public const string MSG_ADD_WEAPON_ARRAY = "MSG_ADD_WEAPON_ARRAY";
	public const string MSG_SHOW_HINT = "MSG_SHOW_HINT";
	
	public const string MSG_CREATE_COINS = "MSG_CREATE_COINS";
	public const string MSG_CREATE_DIAMONDS = "MSG_CREATE_DIAMONDS";
	
	public const string MSG_ZOOM_ON_BOSS = "MSG_ZOOM_ON_BOSS";
	public const string MSG_ADD_DIM_SCREEN = "MSG_ADD_DIM_SCREEN";
	public const string MSG_MAKE_BOSS_DIZZY = "MSG_MAKE_BOSS_DIZZY";
	public const string MSG_CHANGE_BOSS_HAIR = "MSG_CHANGE_BOSS_HAIR";
	public const string MSG_CHANGE_OFFICE = "MSG_CHANGE_OFFICE";
	
	public const string MSG_UNLOCK_WEAPON = "MSG_UNLOCK_WEAPON";
	public const string MSG_SHOW_WEAPON_PACK = "MSG_SHOW_WEAPON_PACK";
	
	public const string MSG_SNIPER_ZOOM = "MSG_SNIPER_ZOOM";
	
	public const int FAV_BAR_MAX_WEAPONS = 5;
	public const float FAV_BAR_HOLD_TIME = 1.0f;
	/// <summary>
	/// Static, unlike the constants around it, so this can be changed at runtime.
	/// </summary>
	public static float BUBBLE_FADE_TIME = 8f;
	/// <summary>
	/// Negative sentinel values, distinct from each other and from any zero-or-positive number.
	/// </summary>
	public const int WEAPON_COMING_SOON = -1;
	public const int WEAPON_CASH_ONLY = -2;
	
	/// <summary>
	/// These counts are computed once, at class initialization, from each enum's list of names.
	/// Enum.GetNames is reached through the enum type but depends only on its typeof argument.
	/// Because names are counted rather than values, two members sharing a value each add one.
	/// </summary>
	public static int LANGUAGE_COUNT = Language.GetNames(typeof(Language)).Length;

	/// <summary>
	/// One less than the number of WeaponType names: an enum with 10 names gives 9, so one member
	/// is left out of the count.
	/// </summary>
	public static int WEAPON_COUNT = WeaponType.GetNames(typeof(WeaponType)).Length - 1;
	public static int WEAPON_CATEGORY_COUNT = WeaponCategory.GetNames(typeof(WeaponCategory)).Length;
	
	public static int STORE_ITEM_COUNT = StoreItem.GetNames(typeof(StoreItem)).Length;
	public static int STORE_CATEGORY_COUNT = StoreCategory.GetNames(typeof(StoreCategory)).Length;
	
	public static int DAMAGE_TYPE_COUNT = WoundType.GetNames(typeof(WoundType)).Length;
	
	public static int FREE_COIN_TASK_COUNT = FreeCoinsTaskType.GetNames(typeof(FreeCoinsTaskType)).Length;
	
	public static int TUTORIAL_TYPE_COUNT = TutorialType.GetNames(typeof(TutorialType)).Length;
	
	public static int IAP_ITEM_COUNT = IAPItem.GetNames(typeof(IAPItem)).Length;
	
	/// <summary>
	/// These paths have no file extension and all lie under a Documents folder.
	/// </summary>
	public const string WEAPON_INFO_FILE = "Documents/WeaponInfo";
	public const string BOSS_TEXT_FILE = "Documents/BossText";
	public const string STORE_INFO_FILE = "Documents/StoreInfo";
	public const string OBJECTIVES_INFO_FILE = "Documents/objectives";
	public const string HINT_FILE = "Documents/hints";
	public const string MISC_FILE = "Documents/misc";
	public const string LOCALIZATION_FILE = "Documents/Localization";
	public const int MAX_OBJECTIVES_PER_SET = 3;
	
	/// <summary>
	/// Static ints rather than constants, so these limits and rewards can be reassigned while the
	/// game runs.
	/// </summary>
	public static int MAX_VIEW_ADS_COUNT = 5;
	public static int MAX_DEAD_ADS_ACOUNT = 2;
	
	public static int VIEW_ADS_COIN_REWARD = 200;
	public static int FREE_COINS_TASK_AMOUNT_BIG = 500;
	
	public static int DAILY_REWARD_HEART_BASE = 1;
	
	public const string CHECKBOX_CHECKED = "Checked";
	public const string CHECKBOX_UNCHECKED = "Blank";
	
	/// <summary>
	/// Unity layer indices, valid from 0 to 31. HIDDEN_LAYER and LAYER_DEFAULT are both 0, so they
	/// name the same layer. A mask for one layer is 1 shifted left by its index; for example,
	/// LAYER_HUD 8 gives 256.
	/// </summary>
	public const int LAYER_DEFAULT = 0;
	public const int LAYER_HUD = 8;
	public const int LAYER_HAND = 9;
	public const int LAYER_BODY = 10;
	public const int LAYER_WATER = 4;
	public const int HIDDEN_LAYER = 0;
	public const int LAYER_NO_WALL_COLLIDING = 11;
	public const int LAYER_BULLET_SHELL = 18;
	public const int NonDraggingLayer = 19;
	public const int LAYER_COLLIDE_BOSS = 21;
	
	/// <summary>
	/// Tag strings must match the tags defined in the project exactly, including case.
	/// </summary>
	public const string TAG_WEAPON_HEART_ICON = "WeaponHeartIcon";
	public const string TAG_WEAPON_UPGRADE_ICON = "WeaponUpgradeIcon";
	public const string TAG_COIN = "Coin";
	public const string TAG_BODY_PART = "BodyPart";
	
	/// <summary>
	/// Each folder prefix ends with a slash so a name can be appended directly. Most of the prefab
	/// folders nest under RES_PREFABS, and RES_ALERT under RES_MISC, while the two sprite
	/// collection folders sit outside it.
	/// </summary>
	public const string RES_PREFABS = "Prefabs/";
	public const string RES_BOSS_PREFABS = "Prefabs/Boss/";
	public const string RES_PARTICLE_SYSTEM = "Prefabs/Particle System Prefabs/";
	public const string RES_WEAPONS = "Prefabs/Weapon Prefabs/";
	public const string RES_WOUNDS = "Prefabs/Random Wounds/";
	public const string WOUND_PREFIX = "Wound";
	public const string RES_MISC = "Prefabs/MISC/";
	public const string RES_HUD = "Prefabs/HUD/";
	public const string RES_ALERT = "Prefabs/MISC/AlertPanel/";
	public const string RES_BOX_PREFABS = "Prefabs/Box/";
	public const string RES_OFFICE_PREFABS = "Prefabs/Office/";
	public const string RES_OFFICE_PREFABS_IPAD = "Prefabs/Office_IPAD/";
	public const string RES_OFFICE_COLLECTION_IPAD = "OfficeSpriteCollections/Office_IPAD/";
	public const string RES_OFFICE_COLLECTION_IPHONE = "OfficeSpriteCollections/Office_IPHONE/";
	
	/// <summary>
	/// Child paths in parent/child form, the slash-separated form Transform.Find accepts; each body
	/// part sits inside its own container object.
	/// </summary>
	public const string BOSS_HEAD = "headContainer/head";
	public const string BOSS_BODY = "bodyContainer/body";
	public const string BOSS_LEFT_HAND = "leftHandContainer/leftHand";
	public const string BOSS_RIGHT_HAND = "rightHandContainer/rightHand";
	public const string BOSS_LEFT_FOOT = "leftFootContainer/leftFoot";
	public const string BOSS_RIGHT_FOOT = "rightFootContainer/rightFoot";
	
	public const string BOSS_JOE_PREFAB = "Joe_McLovin";
	public const string BOSS_DAVID_PREFAB = "David_Yamamoto";
	public const string BOSS_DMITRY_PREFAB = "Dmitry";
	public const string BOSS_ROSENBERG_PREFAB = "Rosenberg";
	public const string BOSS_AMBER_PREFAB = "Amber";
	public const string BOSS_JIN_PREFAB = "Jin";
	public const string BOSS_HEATHER_PREFAB = "Heather";
	public const string BOSS_VAMPIRE_JOE_PREFAB = "VampireJoe";
	public const string BOSS_OFFICE_JERK_PREFAB = "OfficeJerk";
	public const string BOSS_SANTA_JOE_PREFAB = "SantaJoe";
	
	public const string BOSS_ANBEI = "AnBei";
	
	public const string MISC_KEY_COIN = "coin";
	
	//Flurry
	public const string FLURRY_HOOK_FREE_COINS_BUTTON = "FLURRY_HOOK_FREE_COINS_BUTTON";
	public const string FLURRY_HOOK_FREE_COINS_BUTTON_CATALOGUE = "FLURRY_HOOK_FREE_COINS_BUTTON_CATALOGUE";
	public const string FLURRY_HOOK_FREE_COINS_BUTTON_VIDEO = "FLURRY_HOOK_FREE_COINS_BUTTON_VIDEO";
	public const string FLURRY_EVENT_FIRST_FREE_COIN_CLICK = "FLURRY_EVENT_FIRST_FREE_COIN_CLICK";
	public const string FLURRY_EVENT_FREE_COINS_CLICKED = "FLURRY_EVENT_FREE_COINS_CLICKED";
	public const string FLURRY_EVENT_FIRST_FREE_DIAMOND_CLICK = "FLURRY_EVENT_FIRST_FREE_DIAMOND_CLICK";
	public const string FLURRY_EVENT_FREE_DIAMOND_CLICKED = "FLURRY_EVENT_FREE_DIAMOND_CLICKED";
	public const string FLURRY_EVENT_FAST_COIN_ENDED = "FLURRY_EVENT_FAST_COIN_ENDED";
	
	public const string FLURRY_EVENT_GENERAL_SAVE = "FLURRY_EVENT_GENERAL_SAVE";
	
	public const string FLURRY_EVENT_BOSS_DIE = "FLURRY_EVENT_BOSS_DIE";
	public const string FLURRY_EVENT_BOSS_DIE_1 = "FLURRY_EVENT_BOSS_DIE_1";
	public const string FLURRY_EVENT_BOSS_DIE_10 = "FLURRY_EVENT_BOSS_DIE_10";
	public const string FLURRY_EVENT_BOSS_DIE_50 = "FLURRY_EVENT_BOSS_DIE_50";
	public const string FLURRY_EVENT_BOSS_DIE_100 = "FLURRY_EVENT_BOSS_DIE_100";
	public const string FLURRY_EVENT_BOSS_DIE_250 = "FLURRY_EVENT_BOSS_DIE_250";
	public const string FLURRY_EVENT_BOSS_DIE_500 = "FLURRY_EVENT_BOSS_DIE_500";
	public const string FLURRY_EVENT_BOSS_DIE_1000 = "FLURRY_EVENT_BOSS_DIE_1000";
	
	public const string FLURRY_EVENT_FIRST_IAP_PURCHASE = "FLURRY_EVENT_FIRST_IAP_PURCHASE";
	public const string FLURRY_EVENT_IAP_PURCHASE = "FLURRY_EVENT_IAP_PURCHASE";
	
	public const string FLURRY_EVENT_FIRST_WEAPON_PURCHASE = "FLURRY_EVENT_FIRST_WEAPON_PURCHASE";
	public const string FLURRY_EVENT_WEAPON_PURCHASE = "FLURRY_EVENT_WEAPON_PURCHASE";
	
	public const string FLURRY_EVENT_FIRST_ROOM_PURCHASE = "FLURRY_EVENT_FIRST_ROOM_PURCHASE";
	public const string FLURRY_EVENT_ROOM_PURCHASE = "FLURRY_EVENT_ROOM_PURCHASE";
	
	public const string FLURRY_EVENT_FIRST_BOSS_PURCHASE = "FLURRY_EVENT_FIRST_BOSS_PURCHASE";
	public const string FLURRY_EVENT_BOSS_PURCHASE = "FLURRY_EVENT_BOSS_PURCHASE";
	
	/// <summary>
	/// Unlike the other event names these end in an underscore, so they are prefixes. For example,
	/// appending 3 to FLURRY_EVENT_WEAPON_SELECTED gives FLURRY_EVENT_WEAPON_SELECTED_3.
	/// </summary>
	public const string FLURRY_EVENT_WEAPON_SELECTED = "FLURRY_EVENT_WEAPON_SELECTED_";
	public const string FLURRY_EVENT_WEAPON_PURCHASED = "FLURRY_EVENT_WEAPON_PURCHASED_";
	public const string FLURRY_EVENT_OFFICE_SELECTED = "FLURRY_EVENT_OFFICE_SELECTED_";
	public const string FLURRY_EVENT_OFFICE_PURCHASED = "FLURRY_EVENT_OFFICE_PURCHASED_";
	public const string FLURRY_EVENT_BOSS_SELECTED = "FLURRY_EVENT_BOSS_SELECTED_";
	public const string FLURRY_EVENT_BOSS_PURCHASED = "FLURRY_EVENT_BOSS_PURCHASED_";
	
	public const string FLURRY_KEY_COIN_COUNT = "FLURRY_KEY_COIN_COUNT";
	public const string FLURRY_KEY_TOTAL_DIE_COUNT = "FLURRY_KEY_TOTAL_DIE_COUNT";
	public const string FLURRY_KEY_WEAPON_BOUGHT = "FLURRY_KEY_WEAPON_BOUGHT";
	public const string FLURRY_KEY_TIME_ELAPSED = "FLURRY_KEY_TIME_ELAPSED";
	public const string FLURRY_KEY_DAYS_COUNT = "FLURRY_KEY_DAYS_COUNT";
	public const string FLURRY_KEY_CURRENT_WEAPON = "FLURRY_KEY_CURRENT_WEAPON";
	public const string FLURRY_KEY_CURRENT_BOSS = "FLURRY_KEY_CURRENT_BOSS";
	public const string FLURRY_KEY_REVIVES_USED = "FLURRY_KEY_REVIVES_USED";
	
	public const string FLURRY_KEY_REVIVES_CURRENT_COUNT = "FLURRY_KEY_REVIVES_CURRENT_COUNT";
	
	public const string FLURRY_KEY_TOTAL_COINS_EARNT = "FLURRY_KEY_TOTAL_COINS_EARNT";
	
	public const string FLURRY_KEY_COINS_EARNT_IAP = "FLURRY_KEY_COINS_EARNT_IAP";
	public const string FLURRY_KEY_COINS_EARNT_ADS = "FLURRY_KEY_COINS_EARNT_ADS";
	public const string FLURRY_KEY_COINS_EARNT_OFFERWALL = "FLURRY_KEY_COINS_EARNT_OFFERWALL";
	public const string FLURRY_KEY_COINS_EARNT_DAILY_REWARD = "FLURRY_KEY_COINS_EARNT_DAILY_REWARD";
	public const string FLURRY_KEY_COINS_EARNT_TASK = "FLURRY_KEY_COINS_EARNT_TASK";
	
	public const string FLURRY_KEY_FREE_COIN_PRESS_COUNT = "FLURRY_KEY_FREE_COIN_PRESS_COUNT";
	
	public const string FLURRY_KEY_TOTAL_BOSSES_OWNED = "FLURRY_KEY_TOTAL_BOSSES_OWNED";
	public const string FLURRY_KEY_TOTAL_ROOMS_OWNED = "FLURRY_KEY_TOTAL_ROOMS_OWNED";
	
	
	/// <summary>
	/// Subtype numbers are unique only within a pair: 1 and 2 mean left and right for watermelon
	/// but top and bottom for pumpkin. A value of 1 alone does not say which object it belongs to.
	/// </summary>
	public const int SUBTYPE_WATERMELON_LEFT_HALF = 1;
	public const int SUBTYPE_WATERMELON_RIGHT_HALF = 2;
	
	public const int SUBTYPE_PUMPKIN_TOP_HALF = 1;
	public const int SUBTYPE_PUMPKIN_BOTTOM_HALF = 2;
	
	
	//// KIIP ACHIEVEMENT   /////
	
	public const string KIIP_LB_BOSS_TERMINATOR = "KIIP_LB_BOSS_TERMINATOR";
	/// <summary>
	/// Achievement identifiers, each equal to its constant's name. The group from KIIP_ENERGY_SWORD
	/// to KIIP_BEAM_GUN lacks the _AC_ part that the others carry.
	/// </summary>
	public const string KIIP_AC_FURY_OF_ZEUS = "KIIP_AC_FURY_OF_ZEUS";
	public const string KIIP_AC_AK_47 = "KIIP_AC_AK_47";
	public const string KIIP_AC_PLATES = "KIIP_AC_PLATES";
	public const string KIIP_AC_NEEDLE = "KIIP_AC_NEEDLE";
	public const string KIIP_AC_SLAPPING_HAND = "KIIP_AC_SLAPPING_HAND";
	public const string KIIP_AC_BUTCHER_KNIFE = "KIIP_AC_BUTCHER_KNIFE";
	public const string KIIP_AC_CLAWS = "KIIP_AC_CLAWS";
	public const string KIIP_AC_FLAME_THROWER = "KIIP_AC_FLAME_THROWER";
	public const string KIIP_AC_RPG = "KIIP_AC_RPG";
	public const string KIIP_AC_FART = "KIIP_AC_FART";
	public const string KIIP_AC_CROWS = "KIIP_AC_CROWS";
	public const string KIIP_AC_MAGNUM = "KIIP_AC_MAGNUM";
	public const string KIIP_AC_MOLOTOV = "KIIP_AC_MOLOTOV";
	public const string KIIP_AC_WATER_BALLOONS = "KIIP_AC_WATER_BALLOONS";
	public const string KIIP_AC_MACHETE = "KIIP_AC_MACHETE";
	public const string KIIP_AC_COINS = "KIIP_AC_COINS";
	public const string KIIP_AC_NINJA_STARS = "KIIP_AC_NINJA_STARS";
	public const string KIIP_AC_BALLS = "KIIP_AC_BALLS";
	public const string KIIP_ENERGY_SWORD = "KIIP_ENERGY_SWORD";
	public const string KIIP_PITCH_FORK = "KIIP_PITCH_FORK";
	public const string KIIP_MINI_BOMBS = "KIIP_MINI_BOMBS";
	public const string KIIP_NAIL_GUN = "KIIP_NAIL_GUN";
	public const string KIIP_SHOCKWAVE = "KIIP_SHOCKWAVE";
	public const string KIIP_CAR = "KIIP_CAR";
	public const string KIIP_PAINTBALL = "KIIP_PAINTBALL";
	public const string KIIP_BEAM_GUN = "KIIP_BEAM_GUN";
	public const string KIIP_AC_CHAINSAW = "KIIP_AC_CHAINSAW";
	public const string KIIP_AC_SHOTGUN = "KIIP_AC_SHOTGUN";
	public const string KIIP_AC_PLANT = "KIIP_AC_PLANT";
	public const string KIIP_AC_WIFE = "KIIP_AC_WIFE";
	public const string KIIP_AC_MINIGUN = "KIIP_AC_MINIGUN";
	public const string KIIP_AC_TANK = "KIIP_AC_TANK";
	public const string KIIP_AC_PINEAPPLE = "KIIP_AC_PINEAPPLE";
	public const string KIIP_AC_PLUNGER = "KIIP_AC_PLUNGER";
	
	/// <summary>
	/// CHART_BOOST_DEATH_15Forced mixes upper and lower case, and C# string equality is
	/// case-sensitive by default, so the spelling must be kept exactly.
	/// </summary>
	public const string CHART_BOOST_DEATH = "CHART_BOOST_DEATH";
	public const string CHART_BOOST_DEATH_15 = "CHART_BOOST_DEATH_15";
	public const string CHART_BOOST_DEATH_15Forced = "CHART_BOOST_DEATH_15Forced";
	public const string CHART_BOOST_FREE_COIN = "CHART_BOOST_FREE_COIN";
	public const string CHART_BOOST_FREE_COIN_ANDROID = "CHART_BOOST_FREE_COIN_ANDROID";
	public const string CHART_BOOST_TEST_ANDROID = "CHART_BOOST_TEST_ANDROID";
	
	
	
}
