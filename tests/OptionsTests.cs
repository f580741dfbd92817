/*
 * Drives the play scene through GameTestRun's text commands (press, tap, wait, key, quit) and
 * checks the in-game options, language panel, help, reset, objectives list and tutorial hints.
 * Results are read from GameController.instance, HUD statics, scene objects found through Host,
 * the printed log and the newest save file. Each test starts from a fresh data folder through
 * PlayRunning, so no test depends on another's state. The class does not derive from GameTest, and
 * none of its tests marks a product paid.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// J24–J29: play-scene options, language, help, reset, objectives, hints and tutorials.
public class OptionsTests
{
	/// <summary>
	/// Prefix of the in-play menu, used both in "press " commands and in Host.Find paths; many
	/// commands below spell the same path out in full.
	/// </summary>
	const string MENU = "HUD_IPHONE/Menu System/0 Main Menu/";
	/// <summary>
	/// The hint object is looked up by this name through Host.Find, so NextHint and the final Show
	/// in J29 rely on a hint having been shown.
	/// </summary>
	const string HINT = "HintTextPrefab(Clone)";

	// Play past the trial panel, with the game running.
	static void PlayRunning()
	{
		GameTestRun.Play();
		GameTestRun.Do("press AlertPanelPrefab2(Clone)/OkayButton", "wait 3");
	}

	static string BossSays()
	{
		// The path is built from the current boss object's name, so it follows whichever boss is
		// active; Show cuts the "path: " prefix from the show command's output, leaving only the
		// bubble's text.
		return GameTestRun.Show(GameController.instance.currentBossRef.name + "/TalkBubble(Clone)/BubbleText");
	}

	[Fact]
	public void J24_OptionsToggleAndAreWrittenToTheSave()
	{
		PlayRunning();
		GameController gc = GameController.instance;
		// A fresh game starts with both volumes at 1 and both switches on; each press below flips
		// one of them once, so after quit each must read its off value.
		Assert.True(gc.Volume == 1 && gc.BossVoice == 1 && gc.MessageOn && gc.PreviousWeaponButtonOn);
		GameTestRun.Do("press HUD_IPHONE/Menu System/0 Main Menu/Main Menu", "press HUD_IPHONE/Menu System/0 Main Menu/Options", "press HUD_IPHONE/Menu System/0 Main Menu/3 Options Menu/ListContainer1/sound ON OFF", "press HUD_IPHONE/Menu System/0 Main Menu/3 Options Menu/ListContainer1/boss voice ON OFF",
			"press HUD_IPHONE/Menu System/0 Main Menu/3 Options Menu/ListContainer2/msg ON OFF", "press HUD_IPHONE/Menu System/0 Main Menu/3 Options Menu/ListContainer2/PrevWeapon ON OFF", "quit");
		// Quit writes a save; NewestSave reads every save slot and takes the one with the highest
		// saveCount, so an older slot's values are never compared.
		SaveFile save = GameTestRun.NewestSave();
		// Compared as boxed objects, so the expected zeros must be float: a boxed int 0 is not
		// Equal to a boxed 0f.
		Assert.Equal(new object[] { 0f, 0f, false, false },
			new object[] { save.volume, save.bossVoice, save.messageOn, save.previousWeaponButtonOn });
	}

	[Fact]
	public void J24_MessagesOffKeepTheBossQuiet()
	{
		PlayRunning();
		// The bubble text is read before messages are turned off; after Revive the log shows the
		// talk was triggered, yet the bubble must still hold this earlier text.
		string before = BossSays();
		GameTestRun.Do("press HUD_IPHONE/Menu System/0 Main Menu/Main Menu", "press HUD_IPHONE/Menu System/0 Main Menu/Options", "press HUD_IPHONE/Menu System/0 Main Menu/3 Options Menu/ListContainer2/msg ON OFF", "wait 0.5", "press HUD_IPHONE/ReviveAmount/Revive Button", "wait 0.5");
		Assert.Contains("_MakeBossTalk", GameTestRun.Log);
		Assert.Equal(before, BossSays());
	}

	[Fact]
	public void J24_PreviousWeaponButtonShowsOnlyWhenTheOptionIsOn()
	{
		PlayRunning();
		// Thumbtack is chosen, then the food category and Egg, so a previous weapon exists when
		// the button's position is read.
		string weapons = "press " + MENU + "1 Weapons Menu/";
		GameTestRun.Do("press HUD_IPHONE/Menu System/0 Main Menu/Main Menu", weapons + "WeaponListOffice/ListContainer0/Thumbtack", "wait 0.5",
			"press HUD_IPHONE/Menu System/0 Main Menu/Main Menu", weapons + "CategoryFood", weapons + "WeaponListFood/ListContainer0/Egg", "wait 0.5");
		// The button is shown or hidden by its x position rather than by being deactivated; the
		// same Transform is read again after the option is turned off and the menu closed.
		Transform button = Host.Find("HUD_IPHONE/PreviousWeapon Button").transform;
		Assert.InRange(button.localPosition.x, -4f, -3f); // on screen, top left
		GameTestRun.Do("press HUD_IPHONE/Menu System/0 Main Menu/Main Menu", "press HUD_IPHONE/Menu System/0 Main Menu/Options", "press HUD_IPHONE/Menu System/0 Main Menu/3 Options Menu/ListContainer2/PrevWeapon ON OFF", "press HUD_IPHONE/Close Menu Button", "wait 0.5");
		// The last argument is the decimal precision: both values are rounded to two places, so
		// 500.004 would pass.
		Assert.Equal(500f, button.localPosition.x, 2);
	}

	[Fact]
	public void J25_LanguageChangesHudAndBossTextToItsColumn()
	{
		PlayRunning();
		// After choosing German the test goes back to play and presses Revive, so the boss speaks
		// with the new language in effect.
		GameTestRun.Do("press HUD_IPHONE/Menu System/0 Main Menu/Main Menu", "press HUD_IPHONE/Menu System/0 Main Menu/Options", "press HUD_IPHONE/Menu System/0 Main Menu/3 Options Menu/ListContainer3/Language Button", "press LanguagePanelPrefab(Clone)/langGerman",
			"press HUD_IPHONE/Menu System/0 Main Menu/Main Menu", "wait 0.5", "press HUD_IPHONE/ReviveAmount/Revive Button", "wait 0.5");
		Assert.Equal(Language.German, GameController.instance.playerLanguage);
		// The weapon label's text must come from the German column; the closing test below reads
		// the same label unchanged.
		Assert.Equal("Reißzwecke", GameTestRun.Show(MENU + "1 Weapons Menu/WeaponListOffice/ListContainer0/nameThumbtack"));
		// The boss may pick either of two lines, so its text is checked against both.
		Assert.Contains(BossSays(), new[] { "Ich bin noch nicht tot!", "Netter Versuch. Ich stehe noch!" });
		tk2dSprite tab = Host.Find(MENU + "Weapon/Sprite").GetComponent<tk2dSprite>();
		// Sprites change too: the tab sprite's name, looked up by its spriteId in its collection,
		// must be the German variant.
		Assert.Equal("menuWeaponButton_de", tab.collection.spriteNames[tab.spriteId]);
		// Choosing a language also closes the panel.
		Assert.Null(Host.Find("LanguagePanelPrefab(Clone)"));
	}

	[Fact]
	public void J25_ClosingTheLanguagePanelKeepsTheLanguage()
	{
		PlayRunning();
		GameTestRun.Do("press HUD_IPHONE/Menu System/0 Main Menu/Main Menu", "press HUD_IPHONE/Menu System/0 Main Menu/Options", "press HUD_IPHONE/Menu System/0 Main Menu/3 Options Menu/ListContainer3/Language Button", "press LanguagePanelPrefab(Clone)/CloseButton");
		Assert.Null(Host.Find("LanguagePanelPrefab(Clone)"));
		// Closing without a choice keeps the starting language, Chinese_Simp for a fresh data
		// folder.
		Assert.Equal(Language.Chinese_Simp, GameController.instance.playerLanguage);
		Assert.Equal("Thumbtack", GameTestRun.Show(MENU + "1 Weapons Menu/WeaponListOffice/ListContainer0/nameThumbtack"));
	}

	[Fact]
	public void J26_HelpOpensPausedAndBackClosesIt()
	{
		PlayRunning();
		// Looked up before help opens and kept, so activeSelf can still be checked after the panel
		// is hidden again.
		GameObject help = Host.Find("HUD_IPHONE/HelpPanel");
		GameTestRun.Do("press HUD_IPHONE/Menu System/0 Main Menu/Main Menu", "press HUD_IPHONE/Menu System/0 Main Menu/Options", "press HUD_IPHONE/Menu System/0 Main Menu/3 Options Menu/ListContainer3/Help Button");
		Assert.True(help.activeSelf);
		Assert.False(HUD.bossAction);
		// Help stops game time and boss action while it is open.
		Assert.Equal(0f, Time.timeScale);
		GameTestRun.Do("key Escape");
		Assert.False(help.activeSelf);
		Assert.False(HUD.bossAction); // closing help brings the menu back
	}

	[Fact]
	public void J27_ResetClearsEveryWeaponAndRespawnsTheBoss()
	{
		PlayRunning();
		GameTestRun.Do("press HUD_IPHONE/Menu System/0 Main Menu/Main Menu",
			"press " + MENU + "1 Weapons Menu/WeaponListOffice/ListContainer0/Thumbtack",
			"tap 480 300", "tap 400 350", "tap 560 250", "wait 0.5");
		// The boss is kept from before the reset, to show afterwards that it was replaced.
		BossController boss = GameController.instance.currentBossRef;
		Assert.NotEmpty(Object.FindSceneObjectsOfType(typeof(WeaponScript)));
		GameTestRun.Do("press HUD_IPHONE/Menu System/0 Main Menu/Main Menu", "press HUD_IPHONE/Menu System/0 Main Menu/Background/Reset Button", "wait 0.5");
		Assert.Empty(Object.FindSceneObjectsOfType(typeof(WeaponScript)));
		// Unity's bool conversion of a UnityEngine.Object is false once the object is destroyed,
		// so this checks that the old boss is gone while the reference remains.
		Assert.False(boss);
		Assert.NotSame(boss, GameController.instance.currentBossRef);
		// Reset also closes the menu and leaves the game running.
		Assert.True(HUD.bossAction);
	}

	[Fact]
	public void J28_ObjectivesPanelListsSetZero()
	{
		PlayRunning();
		GameObject list = Host.Find(MENU + "1 Weapons Menu/ObjectivePanel/TextPanel ScrollList");
		// The list's SpriteText children are read in child order, so the objectives must appear in
		// this order.
		Assert.Equal(new[] { "Hit the boss with a thumbtack", "Knock out the boss once", "Buy a new weapon" },
			list.GetComponentsInChildren<SpriteText>().Select(t => t.Text).ToArray());
	}

	// Waits (at most 15 s) for the hint text to change; returns it.
	static string NextHint()
	{
		// The text is read once as the baseline; the loop waits only for a change from it.
		SpriteText hint = Host.Find(HINT).GetComponent<SpriteText>();
		string before = hint.Text;
		// At most 30 steps of 0.5 s, which is 15 s of game time.
		for (int i = 0; i < 30 && hint.Text == before; i++) {
			GameTestRun.Do("wait 0.5");
		}
		// If nothing changed in time, the old text is returned and the caller's Equal fails
		// showing it.
		return hint.Text;
	}

	[Fact]
	public void J29_TutorialHintsComeInOrderAndFirstUseHintOnEgg()
	{
		PlayRunning();
		Assert.Equal("Drag the boss around with your finger.", NextHint());
		Assert.Equal("Open the menu and choose the Thumbtack.", NextHint());
		// With no Thumbtack used for 12 s, the aim tutorial is not counted.
		GameTestRun.Do("wait 12");
		Assert.Equal(0, GameController.instance.GetTutorialCount(TutorialType.IntroAimWeapon)); // hint 1 repeats until a Thumbtack is used
		// Choosing the Thumbtack and tapping once to throw moves the tutorial on to the throw
		// hint.
		GameTestRun.Do("press HUD_IPHONE/Menu System/0 Main Menu/Main Menu", "press " + MENU + "1 Weapons Menu/WeaponListOffice/ListContainer0/Thumbtack", "tap 480 300");
		Assert.Equal("Tap or swipe toward the boss to throw.", NextHint());
		Assert.Equal("Too much mess? Tap Reset to clear the weapons.", NextHint());
		GameTestRun.Do("press HUD_IPHONE/Menu System/0 Main Menu/Main Menu", "press HUD_IPHONE/Menu System/0 Main Menu/Background/Reset Button");
		Assert.Equal("Earn coins and buy new weapons from the menu.", NextHint());
		// After the fifth hint the tutorial sequence has ended, so later hints come only from
		// first uses.
		Assert.False(GameController.instance.IsInTutorialSequence());
		// Each food selection is preceded by a 10.5 s wait, spacing the selections in time.
		GameTestRun.Do("wait 10.5", "press HUD_IPHONE/Menu System/0 Main Menu/Main Menu", "press " + MENU + "1 Weapons Menu/CategoryFood", "press " + MENU + "1 Weapons Menu/WeaponListFood/ListContainer0/Egg");
		Assert.Equal("Swipe to throw food at the boss.", GameTestRun.Show(HINT));
		// the food hint is given twice (Egg, Kiwi, Tomato share it), then no more
		string food = "press " + MENU + "1 Weapons Menu/WeaponListFood/ListContainer0/";
		// Do returns only this step's output, so each food selection is checked by itself: Tomato
		// still shows the shared hint, a second Egg does not.
		Assert.Contains("_ShowHint", GameTestRun.Do("wait 10.5", "press HUD_IPHONE/Menu System/0 Main Menu/Main Menu", food + "Tomato"));
		Assert.DoesNotContain("_ShowHint", GameTestRun.Do("wait 10.5", "press HUD_IPHONE/Menu System/0 Main Menu/Main Menu", food + "Egg"));
		// The food tutorial was counted twice, once for Egg and once for Tomato.
		Assert.Equal(2, GameController.instance.GetTutorialCount(TutorialType.IntroEgg));
	}
}
