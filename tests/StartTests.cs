using System;
using System.IO;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

// J01–J09: boot, main menu, save, pause.
public class StartTests
{
	const string MENU = "MainMenuController/";
	const string BACK_PANEL = "AlertPanelFreeCoinPrefab(Clone)";

	// Play with the trial panel dismissed.
	static string Play()
	{
		string folder = GameTestRun.Play();
		// Dismisses the trial panel, so the game runs.
		GameTestRun.Do("press AlertPanelPrefab2(Clone)/OkayButton", "wait 0.5");
		return folder;
	}

	[Fact]
	public void FreshDataFolderBootsPlayWithANewTrialGame()
	{
		GameTestRun.Play();
		Assert.Contains("New Game", GameTestRun.Log);
		// Scene 1 is the play scene.
		Assert.Equal(1, Application.loadedLevel);
		Assert.Equal(500f, GameController.instance.Coins);
	}

	// J02: Start is ignored while the options are out; then it loads the play scene.
	[Fact]
	public void StartLoadsPlayButNotWhileTheOptionsAreOpen()
	{
		GameTestRun.Boot();
		// With Options open, StartGame does nothing; scene 0 stays loaded.
		GameTestRun.Do("wait 0.5", "press MainMenuController/Options", "press MainMenuController/StartGame", "wait 1");
		Assert.Equal(0, Application.loadedLevel);
		// Escape closes the options, so the next Start goes through.
		GameTestRun.Do("key Escape", "press MainMenuController/StartGame", "wait 1");
		Assert.Equal(1, Application.loadedLevel);
		Assert.Contains("New Game", GameTestRun.Log);
	}

	// J03: the sound and boss-voice toggles are kept in PlayerPrefs, shown at the next boot and used in play.
	[Fact]
	public void SoundTogglesAreKeptAndUsedInPlay()
	{
		string folder = GameTestRun.Boot();
		GameTestRun.Do("wait 0.5", "press MainMenuController/Options", "press MainMenuController/OptionPanel/Volume", "press MainMenuController/OptionPanel/BossVolume");
		// The same folder keeps the PlayerPrefs, so the toggles must show Off at the next boot.
		GameTestRun.Boot(folder);
		GameTestRun.Do("wait 0.5");
		Assert.Equal("Off", Host.Find(MENU + "OptionPanel/Volume").GetComponent<UIStateToggleBtn>().StateName);
		Assert.Equal("Off", Host.Find(MENU + "OptionPanel/BossVolume").GetComponent<UIStateToggleBtn>().StateName);
		GameTestRun.Do("press MainMenuController/StartGame", "wait 1");
		Assert.Equal(0f, GameController.instance.Volume);
		Assert.Equal(0f, GameController.instance.BossVoice);
	}

	// J04: help opens; Escape closes it (and does not exit the game).
	[Fact]
	public void HelpOpensAndEscapeClosesIt()
	{
		GameTestRun.Boot();
		GameTestRun.Do("wait 0.5", "press MainMenuController/Help");
		Assert.True(Host.Find(MENU + "InfoPanel").activeSelf);
		GameTestRun.Do("key Escape");
		Assert.False(Host.Find(MENU + "InfoPanel").activeSelf);
		// Escape here closes only the help panel.
		Assert.False(Host.QuitRequested);
	}

	// J05: exit goes through the Yodo1 exit dialog (answers yes), keeps the play time and quits.
	[Fact]
	public void ExitAsksYodo1SavesThePlayTimeAndQuits()
	{
		GameTestRun.Boot();
		string log = GameTestRun.Do("wait 0.5", "press MainMenuController/Exit", "wait 0.1");
		Assert.Contains("exit game>>>>>>>>", log);
		// The exit writes TotalPlayTime before quitting.
		Assert.True(PlayerPrefs.HasKey("TotalPlayTime"));
		Assert.True(Host.QuitRequested);
	}

	// J06: more games opens the China Mobile games page.
	[Fact]
	public void MoreGamesOpensTheGamesPage()
	{
		GameTestRun.Boot();
		Assert.Contains("OpenURL: http://g.10086.cn/e/action/middle", GameTestRun.Do("wait 0.5", "press MainMenuController/MoreGame"));
	}

	// J07: nothing is saved at start; the autosave writes after 180 s of play; quitting saves, then the scene's end
	// (HUD.OnDestroy) leaves the unpaid trial's save locked: weapons but Thumbtack and bosses but Joe not owned.
	[Fact]
	public void AutosaveAfter180SecondsAndQuitLeavesALockedSave()
	{
		string folder = Play();
		string first = Path.Combine(folder, "KICK_THE_BOSS_SAVE_1.bin");
		// Nothing is written before 180 s of play.
		Assert.False(File.Exists(first));
		GameTestRun.Do("wait 180");
		Assert.True(File.Exists(first));
		GameTestRun.Do("quit");
		SaveFile save = GameTestRun.NewestSave();
		// saveCount 3 counts the autosave and the writes made on quitting.
		Assert.Equal(3, save.saveCount);
		Assert.Equal(500f, save.coins);
		// -1 means not owned, and 0 means owned at level 0.
		Assert.Equal(-1, save.weaponLevels[(int)WeaponType.Chainsaw]);
		Assert.Equal(0, save.weaponLevels[(int)WeaponType.Thumbtack]);
		Assert.Equal(0, save.storePurchaseCount[(int)StoreItem.BossDavid]);
		Assert.Equal(1, save.storePurchaseCount[(int)StoreItem.BossJoe]);
	}

	// J08: back to the main menu asks first (Escape cancels); Go saves, adds the play time and loads level 0.
	[Fact]
	public void BackToMainMenuAsksThenGoesBackAndSaves()
	{
		string folder = Play();
		GameTestRun.Do("press HUD_IPHONE/Menu System/0 Main Menu/Main Menu", "press HUD_IPHONE/Menu System/0 Main Menu/Options", "press HUD_IPHONE/Menu System/0 Main Menu/3 Options Menu/ListContainer3/Main Menu Button", "key Escape");
		// Escape dismissed the back panel and stayed in play.
		Assert.Null(Host.Find(BACK_PANEL));
		Assert.Equal(1, Application.loadedLevel);
		GameTestRun.Do("press HUD_IPHONE/Menu System/0 Main Menu/3 Options Menu/ListContainer3/Main Menu Button", "press " + BACK_PANEL + "/GoButton", "wait 0.5");
		Assert.Equal(0, Application.loadedLevel);
		Assert.NotNull(Host.Find("MainMenuController"));
		// Going back adds this session's play time, so it is above 0.
		Assert.True(int.Parse(PlayerPrefs.GetString("TotalPlayTime", "0")) > 0);
		Assert.Equal(500f, GameTestRun.NewestSave().coins);
	}

	// The app sent to the background saves (a new save file); back in front, the game shows its menu.
	[Fact]
	public void PauseSavesAndResumeOpensTheMenu()
	{
		string folder = Play();
		GameTestRun.Do("pause");
		// The first write of a new game goes to file _1.
		Assert.True(File.Exists(Path.Combine(folder, "KICK_THE_BOSS_SAVE_1.bin")));
		GameTestRun.Do("resume", "wait 0.1");
		// On resume the menu is open, so game time is stopped and the boss held.
		Assert.Equal(0f, Time.timeScale);
		Assert.False(HUD.bossAction);
	}

	// J09: the in-game menu stops the game's time while open; Escape closes and opens it.
	[Fact]
	public void InGameMenuPausesTheGame()
	{
		Play();
		Assert.Equal(1f, Time.timeScale);
		GameTestRun.Do("press HUD_IPHONE/Menu System/0 Main Menu/Main Menu", "wait 0.1");
		Assert.Equal(0f, Time.timeScale);
		// Escape toggles the menu, so two presses close and reopen it.
		GameTestRun.Do("key Escape", "wait 0.1");
		Assert.Equal(1f, Time.timeScale);
		GameTestRun.Do("key Escape", "wait 0.1");
		Assert.Equal(0f, Time.timeScale);
		Assert.False(HUD.bossAction);
	}

	// A finger reaches only the alert panel that is up, and of the closed menu only its Main Menu button; with help
	// open from the menu, the Close Menu Button closes help (the menu comes back), then the menu.
	[Fact]
	public void OnlyTheOpenPanelAndTheClosedMenusButtonAreInReach()
	{
		GameTestRun.Play();
		HUD hud = GameController.instance.hud;
		string menu = "press HUD_IPHONE/Menu System/0 Main Menu/";
		string[] closedMenu = { menu + "Options", menu + "3 Options Menu/ListContainer3/Help Button", "press HUD_IPHONE/ReviveAmount/Revive Button" };
		// Counts the "can't be reached" lines in the log of these commands. Each refused press
		// writes one.
		Func<string[], int> unreached = commands => Regex.Matches(GameTestRun.Do(commands), "can't be reached").Count;
		// With the trial panel up, even the menu's Main Menu button is out of reach.
		Assert.Equal(1, unreached(new[] { menu + "Main Menu" }));
		GameTestRun.Do("press AlertPanelPrefab2(Clone)/OkayButton", "wait 0.5");
		// With the menu closed, all three presses are refused.
		Assert.Equal(3, unreached(closedMenu));
		GameTestRun.Do(menu + "Main Menu", menu + "Options", menu + "3 Options Menu/ListContainer3/Help Button", "press HUD_IPHONE/Close Menu Button");
		Assert.False(Host.Find("HUD_IPHONE/HelpPanel").activeSelf);
		Assert.True(hud.isMenuOpened);
		// The first press closed help, so this one closes the menu itself.
		GameTestRun.Do("press HUD_IPHONE/Close Menu Button", "wait 0.5");
		Assert.False(hud.isMenuOpened);
		Assert.Equal(3, unreached(closedMenu));
	}
}
