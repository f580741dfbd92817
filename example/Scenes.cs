// The start's scene builder: builds the two scenes of the game (not in the repository) as Unity would load them.
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Builds a level's objects in code for Host: Build is handed to Host as the level builder, and
/// each level is made as a set of inactive roots that are filled and then switched on together.
/// </summary>
public static class Scenes
{
	/// <summary>
	/// Prefix of every path under the HUD's main menu panel; the trailing slash lets a name be
	/// appended directly, e.g. MENU + "Weapon" gives "Menu System/0 Main Menu/Weapon", which Path
	/// splits into three names.
	/// </summary>
	const string MENU = "Menu System/0 Main Menu/";

	// Boots the engine with level 0 (the main menu), as Unity starts the game.
	public static void Boot()
	{
		// The builder is assigned before Host.Boot is called, so Host holds it from the moment
		// Boot starts.
		Host.LevelBuilder = Build;
		Host.Boot(0);
	}

	/// <summary>
	/// Level 0 builds the main menu; any other number, negative ones included, builds the play
	/// scene.
	/// </summary>
	public static void Build(int level)
	{
		List<GameObject> roots = new List<GameObject>();
		if (level == 0) {
			BuildMainMenu(roots);
		} else {
			BuildPlay(roots);
		}
		// Every root is filled in before any root is activated, so nothing wakes while another
		// root still has placeholders. Activation follows creation order, so in the play scene
		// MessageController is switched on first and Right Wall last.
		foreach (GameObject root in roots) {
			Host.FillInspectorPlaceholders(root);
		}
		foreach (GameObject root in roots) {
			root.SetActive(true);
		}
	}

	static void BuildMainMenu(List<GameObject> roots)
	{
		// The menu scene has one camera, tagged MainCamera and orthographic, left at the origin.
		GameObject camera = Root(roots, "Main Camera", typeof(Camera));
		camera.tag = "MainCamera";
		camera.GetComponent<Camera>().orthographic = true;

		GameObject menu = Root(roots, "MainMenuController", typeof(MainMenuController));
		MainMenuController controller = menu.GetComponent<MainMenuController>();
		controller.optionPanel = Child(menu, "OptionPanel");
		controller.volumn = Child(controller.optionPanel, "Volume", typeof(UIStateToggleBtn));
		controller.bossVolumn = Child(controller.optionPanel, "BossVolume", typeof(UIStateToggleBtn));
		controller.infoPanel = Child(menu, "InfoPanel");
		// Switched off as a child, so activating the root later leaves it off and the info panel
		// starts hidden.
		controller.infoPanel.SetActive(false);
		controller.startGameBtn = Child(menu, "StartGame", typeof(UIButton));
		controller.moreGameBtn = Child(menu, "MoreGame", typeof(UIButton));
		controller.progress = Child(menu, "Progress", typeof(UIProgressBar)).GetComponent<UIProgressBar>();
		// Volume, BossVolume, StartGame and MoreGame already hold controls, so Wire only points
		// them at the controller; Options, Help and Exit are made here as new buttons under the
		// menu root.
		Wire(menu, controller, "StartGame", "StartGame", "MoreGame", "OpenMoreGame", "Options", "OpenOptionPanel",
			"Help", "OpenHelpPanel", "Exit", "ExitGame", "OptionPanel/Volume", "setVoice", "OptionPanel/BossVolume", "setBossVoice");
	}

	static void BuildPlay(List<GameObject> roots)
	{
		Root(roots, "MessageController", typeof(MessageController));

		GameObject mainCamera = Root(roots, "Main Camera", typeof(Camera));
		mainCamera.tag = "MainCamera";
		// Both cameras sit at z -10 and look along +z toward objects with larger z; only the main
		// one is tagged MainCamera.
		mainCamera.transform.position = new Vector3(0f, 0f, -10f);
		mainCamera.GetComponent<Camera>().orthographic = true;
		GameObject hudCamera = Root(roots, "HUD Camera_IPHONE", typeof(Camera));
		hudCamera.transform.position = new Vector3(0f, 0f, -10f);
		hudCamera.GetComponent<Camera>().orthographic = true;

		GameObject controllers = Root(roots, "Controllers");
		// One object carries PlaySceneController and the weapon, office and foreground
		// controllers, so GetComponent on it reaches all four.
		GameObject play = Child(controllers, "PlaySceneController", typeof(PlaySceneController), typeof(WeaponController), typeof(OfficeController), typeof(ForegroundController));
		// The as cast gives null when nothing is loaded or the asset is not a GameObject, so the
		// field may stay null.
		play.GetComponent<PlaySceneController>().halloweenOfficeDecoPrefab = Resources.Load("Prefabs/MISC/HalloweenOfficeDecoPrefab") as GameObject;

		GameObject hud = Root(roots, "HUD_IPHONE", typeof(HUD));
		BuildHUD(hud);

		GameObject game = Root(roots, "GameController", typeof(GameController), typeof(GHTool), typeof(FontController), typeof(IAP_Android), typeof(SponsorPayScript));
		// The GameController's references come from components on its own object and on the
		// PlaySceneController object built above.
		GameController gameController = game.GetComponent<GameController>();
		gameController.ghTool = game.GetComponent<GHTool>();
		gameController.fontController = game.GetComponent<FontController>();
		gameController.iAP_AndroidManager = game.GetComponent<IAP_Android>();
		gameController.sponsorPayScript = game.GetComponent<SponsorPayScript>();
		gameController.foregroundController = play.GetComponent<ForegroundController>();
		gameController.foregroundController.brightLight = Root(roots, "BrightLight", typeof(tk2dSprite)); // the flash of ResetWeaponsAndBoss
		gameController.foregroundController.blackCircle = Root(roots, "BlackCircle", typeof(tk2dSprite)); // the fade of a dramatic kill
		gameController.foregroundController.darkCover = Root(roots, "DarkCover", typeof(tk2dSprite)); // the darkening of Lightning and Ghost
		gameController.hud = hud.GetComponent<HUD>();

		// Placed at z 5, the farthest back of the scene's objects, behind the remains wall at z 1
		// and the walls at z 0.
		GameObject background = Root(roots, "Background", typeof(tk2dSprite));
		background.tag = "BackgroundGO";
		background.transform.position = new Vector3(0f, 0f, 5f);
		// An 8 by 6 by 0.1 box one unit behind the walls' plane, found by its tag.
		GameObject remainsWall = Root(roots, "ExplosionRemainsWall", typeof(BoxCollider));
		remainsWall.tag = "explosionRemainsWall";
		remainsWall.transform.position = new Vector3(0f, 0f, 1f);
		remainsWall.transform.localScale = new Vector3(8f, 6f, 0.1f);
		// A trigger box the size of the play area: it reports overlaps but blocks nothing.
		GameObject boxSize = Root(roots, "BoxSize", typeof(BoxCollider));
		boxSize.GetComponent<BoxCollider>().isTrigger = true;
		boxSize.layer = GHConst.NonDraggingLayer; // the layer PlaySceneController.PickObject leaves out, so touches reach what is inside
		boxSize.transform.localScale = new Vector3(8f, 6f, 4f);

		// The unit BoxCollider is stretched by the scale, so Top Wall spans x -5 to 5 and y 2.65
		// to 3.15. The side walls' inner faces at x ±4.05 and the floor's top at y -2.65 enclose
		// the play area.
		Wall(roots, "Top Wall", new Vector3(0f, 2.9f, 0f), new Vector3(10f, 0.5f, 4f));
		Wall(roots, "Bottom Wall", new Vector3(0f, -2.9f, 0f), new Vector3(10f, 0.5f, 4f));
		Wall(roots, "Left Wall", new Vector3(-4.3f, 0f, 0f), new Vector3(0.5f, 6f, 4f));
		Wall(roots, "Right Wall", new Vector3(4.3f, 0f, 0f), new Vector3(0.5f, 6f, 4f));
	}

	// The HUD's widgets, at the paths HUD.Awake looks them up.
	static void BuildHUD(GameObject hud)
	{
		// Deactivated as a child, so it stays hidden when the HUD root is switched on.
		HUD script = hud.GetComponent<HUD>();
		script.helpPanel = Path(hud, "HelpPanel");
		script.helpPanel.SetActive(false);
		Path(hud, "Close Menu Button", typeof(UIButton));
		Path(hud, "Diamond Amount", typeof(SpriteText));
		// The hearts counter rests off screen where the HUD moves it when the menu closes (HEART_AMOUNT_MENU_CLOSED).
		Path(hud, "ReviveAmount", typeof(SpriteText)).transform.position = new Vector3(-6f, 2.2f, -1f);
		Path(hud, "PreviousWeapon Button", typeof(UIButton));
		// Made bare first; the next call finds it and adds the scroll list as its child.
		Path(hud, "FavWeapon Group");
		Path(hud, "FavWeapon Group/FavWeapon Scroll List", typeof(UIScrollList));
		GameObject cash = Path(hud, "Cash Amount", typeof(SpriteText));
		cash.tag = "Cash Amount";
		// Made under Cash Amount, so it sits at the cash counter's position.
		Path(hud, "Cash Amount/CoinIcon", typeof(UIButton));
		Path(hud, "Menu System/Panel Text Bubble", typeof(UIPanel));
		Path(hud, "Menu System/Panel Text Bubble/BubbleText", typeof(SpriteText));
		Path(hud, "Menu System/0 Main Menu", typeof(UIPanel)).GetComponent<UIPanel>().isShown = false; // HUD starts with the menu closed
		Path(hud, MENU + "Main Menu", typeof(UIButton));
		// The tabs are made as toggles, so Wire below finds them and wires them rather than adding
		// buttons.
		foreach (string tab in new string[] { "Weapon", "Store", "Options" }) {
			Path(hud, MENU + tab, typeof(UIStateToggleBtn));
			Path(hud, MENU + tab + "/Sprite", typeof(tk2dSprite)); // the tab's picture, swapped per language (HUD.ChangeMenuButtonSprite)
		}
		Path(hud, MENU + "Background/Fake Button", typeof(UIButton));
		Path(hud, MENU + "Background/Fake Button2", typeof(UIButton));
		Path(hud, MENU + "Background/SaleCounter");
		Path(hud, MENU + "Background/SaleCounter/SaleCountDown", typeof(SpriteText));
		Path(hud, MENU + "1 Weapons Menu", typeof(UIPanel));
		// Names are joined without a space, e.g. "CategoryGun" and "WeaponListGun"; the Wire loops
		// at the end rebuild the same names and must match them.
		foreach (string category in new string[] { "Office", "Gun", "Knife", "Food", "Misc" }) {
			Path(hud, MENU + "1 Weapons Menu/Category" + category, typeof(UIStateToggleBtn));
			Path(hud, MENU + "1 Weapons Menu/WeaponList" + category, typeof(UIScrollList));
		}
		Path(hud, MENU + "1 Weapons Menu/GotoUpgradeMode", typeof(UIButton));
		Path(hud, MENU + "1 Weapons Menu/ObjectivePanel", typeof(UIPanel));
		Path(hud, MENU + "1 Weapons Menu/ObjectivePanel/TextPanel ScrollList", typeof(UIScrollList));
		Path(hud, MENU + "2 Store Menu", typeof(UIPanel));
		foreach (string category in new string[] { "Boss", "Coin", "Office" }) {
			Path(hud, MENU + "2 Store Menu/Category" + category, typeof(UIStateToggleBtn));
			Path(hud, MENU + "2 Store Menu/StoreList" + category, typeof(UIScrollList));
		}
		Path(hud, MENU + "3 Options Menu", typeof(UIPanel));
		Path(hud, MENU + "3 Options Menu/Option List", typeof(UIScrollList));
		Path(hud, MENU + "3 Options Menu/ListContainer1/sound ON OFF", typeof(UIStateToggleBtn));
		Path(hud, MENU + "3 Options Menu/ListContainer1/boss voice ON OFF", typeof(UIStateToggleBtn));
		Path(hud, MENU + "3 Options Menu/ListContainer2/msg ON OFF", typeof(UIStateToggleBtn));
		Path(hud, MENU + "3 Options Menu/ListContainer2/PrevWeapon ON OFF", typeof(UIStateToggleBtn));
		Path(hud, MENU + "3 Options Menu/Logo Button", typeof(UIButton));
		// Paths that already hold a control (Main Menu, the tabs, the toggles, GotoUpgradeMode,
		// Close Menu Button, PreviousWeapon Button) are wired as they are. The rest, such as
		// ReviveAmount/Revive Button, Background/Reset Button, GotoFavMode and the ListContainer3
		// buttons, are made here as buttons at their parent's position.
		Wire(hud, script, MENU + "Main Menu", "OpenMenu", "Close Menu Button", "closeTopPanel", "PreviousWeapon Button", "PreviousWeaponDelegate",
			"ReviveAmount/Revive Button", "ReviveDelegate",
			MENU + "Weapon", "BringInWeaponsMenu", MENU + "Store", "BringInStoreMenu", MENU + "Options", "BringInOptionsMenu",
			MENU + "Background/Reset Button", "ResetWeaponsAndBoss",
			MENU + "1 Weapons Menu/GotoUpgradeMode", "GotoUpgradeMode", MENU + "1 Weapons Menu/GotoFavMode", "GotoFavMode",
			MENU + "3 Options Menu/ListContainer1/sound ON OFF", "TurnSoundOnOff", MENU + "3 Options Menu/ListContainer1/boss voice ON OFF", "TurnBossVoiceOnOff",
			MENU + "3 Options Menu/ListContainer2/msg ON OFF", "TurnMessageOnOff", MENU + "3 Options Menu/ListContainer2/PrevWeapon ON OFF", "TurnPreviousWeaponOnOff",
			MENU + "3 Options Menu/ListContainer3/Rate Button", "RateGameDelegate", MENU + "3 Options Menu/ListContainer3/Language Button", "ShowLanguagePanel",
			MENU + "3 Options Menu/ListContainer3/Help Button", "OpenHelpPanel", MENU + "3 Options Menu/ListContainer3/Main Menu Button", "OpenBackMainMenuPanel");
		// Method names are built from the category, e.g. Office gives BringInCategoryOffice and
		// Boss gives BringInStoreCategoryBoss; these toggles already exist, so no button is made.
		foreach (string category in new string[] { "Office", "Gun", "Knife", "Food", "Misc" }) {
			Wire(hud, script, MENU + "1 Weapons Menu/Category" + category, "BringInCategory" + category);
		}
		foreach (string category in new string[] { "Boss", "Coin", "Office" }) {
			Wire(hud, script, MENU + "2 Store Menu/Category" + category, "BringInStoreCategory" + category);
		}
	}

	// The scene's buttons, PATH and METHOD in pairs, wired as EZ GUI wires one: tapped, it calls METHOD of SCRIPT.
	// A control already at the path (a toggle) is wired; else a button is made.
	static void Wire(GameObject root, MonoBehaviour script, params string[] pathsAndMethods)
	{
		// Steps two at a time: entry i is a path under root and entry i + 1 the method name for
		// it.
		for (int i = 0; i < pathsAndMethods.Length; i += 2) {
			GameObject go = Path(root, pathsAndMethods[i]);
			// Path without component types returns the object found or a new bare child, so an
			// existing control keeps its own type and only a bare object gets a UIButton.
			AutoSpriteControlBase control = go.GetComponent<AutoSpriteControlBase>() ?? go.AddComponent<UIButton>();
			control.scriptWithMethodToInvoke = script;
			// The method is stored by name only; nothing here checks that SCRIPT has such a
			// method.
			control.methodToInvoke = pathsAndMethods[i + 1];
		}
	}

	static void Wall(List<GameObject> roots, string name, Vector3 position, Vector3 size)
	{
		GameObject wall = Root(roots, name, typeof(WallScript), typeof(BoxCollider), typeof(Rigidbody));
		wall.tag = "Wall";
		// Kinematic, so physics forces and collisions never move the wall, while other bodies
		// still bounce off it.
		wall.GetComponent<Rigidbody>().isKinematic = true;
		wall.GetComponent<Rigidbody>().mass = 10f;
		wall.transform.position = position;
		wall.transform.localScale = size;
	}

	// A scene root, inactive until the whole scene is built (so Awake sees the wired references).
	static GameObject Root(List<GameObject> roots, string name, params Type[] components)
	{
		GameObject go = new GameObject(name);
		// Deactivated before any component is added, so none of them runs Awake at AddComponent.
		// The root is listed in roots at once, so Build both fills and activates it.
		go.SetActive(false);
		roots.Add(go);
		foreach (Type type in components) {
			go.AddComponent(type);
		}
		return go;
	}

	static GameObject Child(GameObject parent, string name, params Type[] components)
	{
		GameObject go = new GameObject(name);
		// Parented first, so the zero local position that follows is measured from the parent; a
		// child is never deactivated itself and follows its root.
		go.transform.parent = parent.transform;
		go.transform.localPosition = Vector3.zero; // at its parent's position, as a scene's child is placed
		foreach (Type type in components) {
			go.AddComponent(type);
		}
		return go;
	}

	// The object at a path under a root, made with its parents where missing.
	static GameObject Path(GameObject root, string path, params Type[] components)
	{
		// Each '/' separates one level, so a name that itself holds a slash can't be reached;
		// spaces inside a name are kept.
		string[] names = path.Split('/');
		Transform current = root.transform;
		for (int i = 0; i < names.Length; i++) {
			// Transform.Find with one name looks only at direct children, so the path is matched
			// one level at a time. A missing level is made with Child and sits at its parent's
			// position.
			Transform next = current.Find(names[i]);
			current = next != null ? next : Child(current.gameObject, names[i]).transform;
		}
		// Components go on the last object whether it was found or made.
		foreach (Type type in components) {
			current.gameObject.AddComponent(type);
		}
		return current.gameObject;
	}
}
