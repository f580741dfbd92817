using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using UnityEngine;
using Xunit;
using Yodo1SDK;

// A device's data folder and launches, for the trial clock (PlayerPrefs "TotalPlayTime", ms).
static class Device
{
	// A data folder as a device that played MS of the trial leaves it.
	public static string Played(long ms)
	{
		string folder = GameTestRun.NewDataFolder();
		File.WriteAllText(Path.Combine(folder, "PlayerPrefs.json"), "{\"strings\":{\"TotalPlayTime\":\"" + ms + "\"}}");
		return folder;
	}

	// A new launch: BillngTools keeps the play time read from PlayerPrefs in a static for the process.
	public static void Relaunch()
	{
		typeof(BillngTools).GetField("TotalPlayTime", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, -1L);
		BillngTools.mainmenuCoins = 0f;
	}

	public static SaveFile NewestSave()
	{
		return Enumerable.Range(0, 3).Select(i => SaveLoad.ReadSaveFile("KICK_THE_BOSS_SAVE_" + i + ".bin"))
			.Where(f => f != null).OrderBy(f => f.saveCount).Last();
	}

	public static int PlayTime()
	{
		return int.Parse(PlayerPrefs.GetString("TotalPlayTime", "0"));
	}
}

// J33: the 10-minute trial and the pay gate.
public class PayGateTests : IDisposable
{
	const string PAY_ASKED = "Yodo1: Pay product_pay_gate";

	public PayGateTests()
	{
		Device.Relaunch();
	}

	public void Dispose()
	{
		Yodo14GameSmsPay.ClearPaidForTest();
		Device.Relaunch();
	}

	[Fact]
	public void FirstBootShowsTheTrialPanelAndPlayRunsWithEverythingOpen()
	{
		GameTestRun.Play();
		Assert.Equal("试玩", GameTestRun.Show("AlertPanelPrefab2(Clone)/Title"));
		Assert.False(HUD.bossAction);
		Assert.False(Host.Find("HUD_IPHONE/Menu System/0 Main Menu/1 Weapons Menu/GotoUpgradeMode").activeSelf);
		GameTestRun.Do("press AlertPanelPrefab2(Clone)/OkayButton", "wait 1");
		Assert.Null(Host.Find("AlertPanelPrefab2(Clone)"));
		Assert.Equal(1f, Time.timeScale);
		Assert.Equal(0, GameController.instance.GetWeaponLevel(WeaponType.Chainsaw));
		Assert.DoesNotContain(PAY_ASKED, GameTestRun.Log);
	}

	[Fact]
	public void SpentTrialAsksInPlayAndRefusedGoesBackToTheMenuLockedWhereStartAsksAgain()
	{
		string folder = Device.Played(599990);
		GameTestRun.Play(folder);
		Thread.Sleep(20); // the trial clock is wall-clock time in play: its last 10 ms pass
		GameTestRun.Do("wait 0.5");
		Assert.Contains(PAY_ASKED, GameTestRun.Log);
		Assert.Equal(0, Application.loadedLevel);
		Assert.True(Device.PlayTime() >= 600000);
		SaveFile save = Device.NewestSave();
		Assert.Equal(-1, save.weaponLevels[(int)WeaponType.Chainsaw]);
		Assert.Equal(0, save.weaponLevels[(int)WeaponType.Thumbtack]);
		Assert.Equal(0, save.storePurchaseCount[(int)StoreItem.BossDavid]);

		string again = GameTestRun.Do("call MainMenuController StartGame", "wait 2");
		Assert.Contains(PAY_ASKED, again);
		Assert.Equal(0, Application.loadedLevel);
	}

	// The trial is 10 minutes: exactly 600000 ms played is spent (the HUD's clock asks at >= 600000).
	[Fact]
	public void TenMinutesPlayedAsksAtStartAndNothingLoads()
	{
		GameTestRun.Boot(Device.Played(600000));
		string log = GameTestRun.Do("call MainMenuController StartGame", "wait 2");
		Assert.Contains(PAY_ASKED, log);
		Assert.DoesNotContain("New Game", log);
		Assert.Equal(0, Application.loadedLevel);
	}

	[Fact]
	public void PaidGateLocksAllButThumbtackGives1000CoinsAndShowsUpgrade()
	{
		Yodo14GameSmsPay.MarkPaidForTest(BillngTools.PRODUCT_Id_PAY_GATE);
		GameTestRun.Play();
		Assert.Null(Host.Find("AlertPanelPrefab2(Clone)"));
		GameTestRun.Do("call HUD_IPHONE payForGateCallBack Succeed|product_pay_gate", "wait 0.5");
		GameController game = GameController.instance;
		Assert.Equal(1500f, game.Coins);
		Assert.Equal(0, game.GetWeaponLevel(WeaponType.Thumbtack));
		Assert.Equal(-1, game.GetWeaponLevel(WeaponType.Chainsaw));
		Assert.Equal(1, game.GetStoreItemPurchaseCount(StoreItem.BossJoe));
		Assert.Equal(0, game.GetStoreItemPurchaseCount(StoreItem.BossDavid));
		Assert.True(Host.Find("HUD_IPHONE/Menu System/0 Main Menu/1 Weapons Menu/GotoUpgradeMode").activeSelf);
	}
}
