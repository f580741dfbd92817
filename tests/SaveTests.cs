using System;
using System.Linq;
using UnityEngine;
using Xunit;
using Yodo1SDK;

// J07 (load side): a paid game after the trial comes back as it was saved.
public class SaveTests : GameTest
{

	static int[] StoreCounts()
	{
		// One count per StoreItem in enum order, so two arrays compare item by item.
		return Enum.GetValues(typeof(StoreItem)).Cast<StoreItem>().Select(GameController.instance.GetStoreItemPurchaseCount).ToArray();
	}

	// Saves on pause, on resume, on the upgrade and on quit rotate through the three files (file 2 keeps 500 coins);
	// the boot after the trial reads the newest; a boot during the trial starts a new game instead.
	[Fact]
	public void PaidGameAfterTheTrialLoadsTheNewestSave()
	{
		// The paid mark is needed for GotoUpgradeMode, which the trial hides.
		Yodo14GameSmsPay.MarkPaidForTest(BillngTools.PRODUCT_Id_PAY_GATE);
		string folder = GameTestRun.Play();
		GameTestRun.Do("pause", "resume", "press HUD_IPHONE/Menu System/0 Main Menu/1 Weapons Menu/GotoUpgradeMode",
			"press HUD_IPHONE/Menu System/0 Main Menu/1 Weapons Menu/WeaponListOffice/ListContainer0/Thumbtack", "wait 0.5", "quit");
		GameController game = GameController.instance;
		Assert.Equal(1, game.GetWeaponLevel(WeaponType.Thumbtack));
		float coins = game.Coins;
		int[] levels = game.GetAllWeaponLevels();
		int[] stores = StoreCounts();
		// 500 − 100 for the Thumbtack upgrade.
		Assert.Equal(400f, coins);
		// File 2 was written before the upgrade, so it still holds 500.
		Assert.Equal(500f, SaveLoad.ReadSaveFile("KICK_THE_BOSS_SAVE_2.bin").coins);

		// Play time is still under the gate, so the save is ignored and a new game starts.
		GameTestRun.Play(folder);
		Assert.Contains("New Game", GameTestRun.Log);
		Assert.Equal(0, GameController.instance.GetWeaponLevel(WeaponType.Thumbtack));

		// One ms past the gate: the next boot loads the newest save.
		PlayerPrefs.SetString("TotalPlayTime", "600001");
		GameTestRun.Play(folder);
		Assert.Contains("loading save: Coins:400", GameTestRun.Log);
		Assert.Equal(coins, GameController.instance.Coins);
		Assert.Equal(levels, GameController.instance.GetAllWeaponLevels());
		Assert.Equal(stores, StoreCounts());
	}
}
