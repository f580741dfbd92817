using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using UnityEngine;
using Xunit;
using Yodo1SDK;

// J33: the 10-minute trial and the pay gate.
public class PayGateTests : GameTest
{
	/// <summary>
	/// Log line written when payment for the gate product is asked.
	/// </summary>
	const string PAY_ASKED = "Yodo1: Pay product_pay_gate";

	[Fact]
	public void FirstBootShowsTheTrialPanelAndPlayRunsWithEverythingOpen()
	{
		GameTestRun.Play();
		// The trial panel is up: the boss is held and the upgrade button stays hidden.
		Assert.Equal("试玩", GameTestRun.Show("AlertPanelPrefab2(Clone)/Title"));
		Assert.False(HUD.bossAction);
		Assert.False(Host.Find("HUD_IPHONE/Menu System/0 Main Menu/1 Weapons Menu/GotoUpgradeMode").activeSelf);
		GameTestRun.Do("press AlertPanelPrefab2(Clone)/OkayButton", "wait 1");
		Assert.Null(Host.Find("AlertPanelPrefab2(Clone)"));
		Assert.Equal(1f, Time.timeScale);
		// During the trial every weapon is owned (level 0, not -1), and payment is not asked.
		Assert.Equal(0, GameController.instance.GetWeaponLevel(WeaponType.Chainsaw));
		Assert.DoesNotContain(PAY_ASKED, GameTestRun.Log);
	}

	[Fact]
	public void SpentTrialAsksInPlayAndRefusedGoesBackToTheMenuLockedWhereStartAsksAgain()
	{
		// 599990 ms of play already spent: 10 ms short of the 600000 ms (10 min) gate.
		string folder = GameTestRun.Played(599990);
		GameTestRun.Play(folder);
		Thread.Sleep(20); // the trial clock is wall-clock time in play: its last 10 ms pass
		GameTestRun.Do("wait 0.5");
		Assert.Contains(PAY_ASKED, GameTestRun.Log);
		// A refused payment leaves play and goes back to scene 0.
		Assert.Equal(0, Application.loadedLevel);
		Assert.True(int.Parse(PlayerPrefs.GetString("TotalPlayTime", "0")) >= BillngTools.TimeForPayGate);
		SaveFile save = GameTestRun.NewestSave();
		// The save is relocked: Chainsaw -1 (not owned), Thumbtack kept at 0, BossDavid not
		// bought.
		Assert.Equal(-1, save.weaponLevels[(int)WeaponType.Chainsaw]);
		Assert.Equal(0, save.weaponLevels[(int)WeaponType.Thumbtack]);
		Assert.Equal(0, save.storePurchaseCount[(int)StoreItem.BossDavid]);
	}

	// A device that played more than the trial's 10 minutes: an exit (back key) keeps the play time, and at the next
	// launch Start asks to pay and loads nothing.
	[Fact]
	public void SpentTrialIsKeptByExitAndStartAsksAndNothingLoads()
	{
		// 600001 ms is 1 ms past the gate.
		string folder = GameTestRun.Played(600001);
		GameTestRun.Boot(folder);
		GameTestRun.Do("wait 0.5", "key Escape", "wait 0.1");
		Assert.True(Host.QuitRequested);
		// The exit writes the time back unchanged; no play was added.
		Assert.Equal("600001", PlayerPrefs.GetString("TotalPlayTime", "0"));
		GameTestRun.Boot(folder);
		string log = GameTestRun.Do("press MainMenuController/StartGame", "wait 2");
		Assert.Contains(PAY_ASKED, log);
		Assert.DoesNotContain("New Game", log);
		Assert.Equal(0, Application.loadedLevel);
	}

	// A paid gate: no trial panel, the game runs and the upgrade button shows.
	[Fact]
	public void PaidGateShowsNoTrialPanelAndShowsUpgrade()
	{
		// The mark must come before Play, so the gate reads as paid at boot.
		Yodo14GameSmsPay.MarkPaidForTest(BillngTools.PRODUCT_Id_PAY_GATE);
		GameTestRun.Play();
		GameTestRun.Do("wait 0.5");
		Assert.Null(Host.Find("AlertPanelPrefab2(Clone)"));
		Assert.True(HUD.bossAction);
		Assert.True(Host.Find("HUD_IPHONE/Menu System/0 Main Menu/1 Weapons Menu/GotoUpgradeMode").activeSelf);
	}
}
