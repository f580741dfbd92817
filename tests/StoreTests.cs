/*
 * Drives the game's store and weapon menus through text commands and checks coins, weapon levels,
 * the current weapon, store categories and the newest save after each purchase. Save-editing
 * lambdas from Coins or Sale go to PlayPaid, which applies them before play. Press, Weapon and
 * BossLine turn menu paths, weapon lookups and the boss's speech bubble into one-line calls. A
 * test must start a run before it presses anything, since every press and lookup reads the live
 * GameController.
 */
using System;
using System.IO;
using System.Linq;
using System.Text.Json.Nodes;
using UnityEngine;
using Xunit;
using Yodo1SDK;

// J16–J23: buying and upgrading weapons, favourites, sale prices, bosses, offices, hearts, the coin tab.
public class StoreTests : GameTest
{
	/// <summary>
	/// Every other path is built on this prefix, so it must end with a slash.
	/// </summary>
	const string MENU = "HUD_IPHONE/Menu System/0 Main Menu/";
	const string WEAPONS = MENU + "1 Weapons Menu/WeaponList";
	const string STORE = MENU + "2 Store Menu/StoreList";
	/// <summary>
	/// Returns a save edit that only overwrites the coin balance; pass it to PlayPaid to start with
	/// that many coins.
	/// </summary>
	static Action<JsonNode> Coins(float coins)
	{
		return save => save["coins"] = coins;
	}

	/// <summary>
	/// Sends the same press command once per repetition, in order, so repeated buys or refusals
	/// happen one after another.
	/// </summary>
	static void Press(string path, int times = 1)
	{
		for (int i = 0; i < times; i++) {
			GameTestRun.Do("press " + path);
		}
	}

	static WeaponInfo Weapon(WeaponType type)
	{
		return GameController.instance.WeaponInfo[type];
	}

	/// <summary>
	/// Reads the text of the boss's talk bubble, which is where a refused purchase is answered.
	/// </summary>
	static string BossLine()
	{
		return GameTestRun.Show("Joe_McLovin(Clone)/TalkBubble(Clone)/BubbleText");
	}

	[Fact]
	public void J16_BuyingAWeaponTakesItsPriceAndATooDearOneIsRefused()
	{
		GameTestRun.PlayPaid();
		Assert.Equal(-1, Weapon(WeaponType.Pencil).CurrentLevel);
		GameTestRun.Do("press HUD_IPHONE/Menu System/0 Main Menu/Weapon");
		Press(WEAPONS + "Office/ListContainer0/Pencil");
		// The purchase is read as 500 coins at start less the Pencil's price of 100, the same
		// start balance that J23 finds untouched.
		Assert.Equal(400f, GameController.instance.Coins);
		Assert.Equal(0, Weapon(WeaponType.Pencil).CurrentLevel);
		Assert.Equal(WeaponType.Pencil, GameController.instance.CurrentWeapon);

		GameTestRun.Do("press " + MENU + "1 Weapons Menu/CategoryGun");
		Press(WEAPONS + "Gun/ListContainer4/Magnum");
		Assert.Equal(400f, GameController.instance.Coins);
		Assert.Equal(-1, Weapon(WeaponType.Magnum).CurrentLevel);
		// The refusal line is picked from two texts, so either one is accepted.
		Assert.Contains(BossLine(), new[] { "Ha! You can't afford that!", "Come back when you have more coins!" });
	}

	// Three refusals within 10 s bring up the coin tab (CheckIfNeedToBringUpCoinCategory); two don't.
	[Fact]
	public void J16_TheThirdRefusalInARowJumpsToTheCoinTab()
	{
		GameTestRun.PlayPaid();
		GameTestRun.Do("press HUD_IPHONE/Menu System/0 Main Menu/Weapon", "press " + MENU + "1 Weapons Menu/CategoryGun");
		// Two refusals in a row leave the Boss category selected; the third press below is what
		// switches to the coin tab.
		Press(WEAPONS + "Gun/ListContainer4/Magnum", 2);
		Assert.Equal(StoreCategory.Boss, GameController.instance.CurrentStoreCategory);
		Press(WEAPONS + "Gun/ListContainer4/Magnum");
		Assert.Equal(StoreCategory.Coin, GameController.instance.CurrentStoreCategory);
	}

	[Fact]
	public void J17_UpgradingAnOwnedWeaponRaisesItsLevelForItsPrice()
	{
		GameTestRun.PlayPaid();
		GameTestRun.Do("press HUD_IPHONE/Menu System/0 Main Menu/Weapon", "press HUD_IPHONE/Menu System/0 Main Menu/1 Weapons Menu/GotoUpgradeMode");
		Press(WEAPONS + "Office/ListContainer0/Thumbtack");
		// Thumbtack starts owned at level 0, so one upgrade press lifts it to 1 and costs 100.
		Assert.Equal(1, Weapon(WeaponType.Thumbtack).CurrentLevel);
		Assert.Equal(400f, GameController.instance.Coins);
		Assert.Equal(WeaponType.Thumbtack, GameController.instance.CurrentWeapon);
	}

	// The top level (MaxLevel - 1) is not upgraded further; a locked weapon in upgrade mode is bought.
	[Fact]
	public void J17_UpgradeStopsAtTheTopLevelAndBuysALockedWeapon()
	{
		GameTestRun.PlayPaid();
		// The loop reopens the menu each time because an upgrade press leaves it. Traced: 500 →
		// 400 at level 1 → 200 at level 2, and the third press is refused at the top level, so
		// coins stay 200.
		for (int i = 0; i < 3; i++) {
			GameTestRun.Do("press HUD_IPHONE/Menu System/0 Main Menu/Weapon", "press HUD_IPHONE/Menu System/0 Main Menu/1 Weapons Menu/GotoUpgradeMode");
			Press(WEAPONS + "Office/ListContainer0/Thumbtack");
		}
		Assert.Equal(2, Weapon(WeaponType.Thumbtack).CurrentLevel);
		Assert.Equal(200f, GameController.instance.Coins);
		// Still in upgrade mode, the locked Pencil is bought at level 0 for 100, which leaves 100.
		Press(WEAPONS + "Office/ListContainer0/Pencil");
		Assert.Equal(0, Weapon(WeaponType.Pencil).CurrentLevel);
		Assert.Equal(100f, GameController.instance.Coins);
	}

	[Fact]
	public void J18_AnOwnedWeaponGoesToTheFavouritesBarIsUsedFromItAndKeptInTheSaveALockedOneDoesNot()
	{
		GameTestRun.PlayPaid();
		GameTestRun.Do("press HUD_IPHONE/Menu System/0 Main Menu/Weapon", "press HUD_IPHONE/Menu System/0 Main Menu/1 Weapons Menu/GotoFavMode");
		Press(WEAPONS + "Office/ListContainer0/Pencil");
		Assert.Equal("Pencil is locked. Cannot add to favourite", GameTestRun.Show("HUD_IPHONE/Menu System/Panel Text Bubble/BubbleText"));
		Press(WEAPONS + "Office/ListContainer0/Thumbtack");
		UIScrollList bar = Host.Find("HUD_IPHONE/FavWeapon Group/FavWeapon Scroll List").GetComponent<UIScrollList>();
		Assert.Equal(1, bar.Count);
		Assert.NotNull(Host.Find("HUD_IPHONE/FavWeapon Group/FavWeapon Scroll List/ListContainerThumbtack/Thumbtack"));
		// Adding a favourite does not select it; only pressing it on the bar does.
		Assert.Equal(WeaponType.None, GameController.instance.CurrentWeapon);
		GameTestRun.Do("press HUD_IPHONE/FavWeapon Group/FavWeapon Scroll List/ListContainerThumbtack/Thumbtack");
		Assert.Equal(WeaponType.Thumbtack, GameController.instance.CurrentWeapon);
		// Quitting writes the save that NewestSave reads.
		GameTestRun.Do("quit");
		SaveFile save = GameTestRun.NewestSave();
		Assert.Equal("Thumbtack", save.mostRecentWeapons[0]);
		Assert.True(save.favWeapons[0]);
	}

	// The bar takes any number of favourites; the save keeps the five newest (the trial owns every weapon).
	[Fact]
	public void J18_SixFavouritesAreSavedAsTheFiveNewest()
	{
		GameTestRun.Play();
		GameTestRun.Do("press AlertPanelPrefab2(Clone)/OkayButton", "press " + MENU + "Main Menu", "press " + MENU + "1 Weapons Menu/GotoFavMode");
		WeaponInfo[] office = GameController.instance.GetWeaponList(WeaponCategory.Office);
		for (int row = 0; row < 6; row++) {
			// The list puts two weapons in each container, named after its first row: rows 0 and 1
			// are under ListContainer0, 2 and 3 under ListContainer2, 4 and 5 under
			// ListContainer4.
			Press(WEAPONS + "Office/ListContainer" + (row - row % 2) + "/" + office[row].WeaponType);
		}
		GameTestRun.Do("quit");
		// The six presses go from office[0] to office[5]; the save lists the newest first and
		// drops office[0], giving office[5] down to office[1].
		Assert.Equal(office.Take(6).Skip(1).Reverse().Select(info => info.WeaponType.ToString()), GameTestRun.NewestSave().mostRecentWeapons);
	}

	// A sale window kept in the save is replayed at load: store items cost int(cost - cost * p / 100).
	[Fact]
	public void J19_ASavedSaleWindowLowersAStoreItemsPrice()
	{
		GameTestRun.PlayPaid(Sale(StoreItem.BossDavid, (int)SaleItemType.Store, 30f, 1, 10000f));
		Assert.Contains("Sales is ON!", GameTestRun.Log);
		GameTestRun.Do("press HUD_IPHONE/Menu System/0 Main Menu/Store", "press HUD_IPHONE/Menu System/0 Main Menu/2 Store Menu/CategoryBoss");
		Press(STORE + "Boss/BossDavid/storeItemButton");
		// BossDavid costs 5000 (see J20); at 30 % the cut is 1500, so int(5000 - 1500) = 3500 is
		// paid and 10000 leaves 6500.
		Assert.Equal(6500f, GameController.instance.Coins);
	}

	// A weapon's first price: cut by whole percentages (int), not below 1 %, and only inside the window.
	[Theory]
	[InlineData(33f, 1, 400f)]
	[InlineData(0.5f, 1, 350f)]
	[InlineData(33f, -1, 350f)]
	public void J19_AWeaponsSalePrice(float percentage, int endHours, float coinsLeft)
	{
		GameTestRun.PlayPaid(Sale(WeaponType.Pen, (int)SaleItemType.Weapon, percentage, endHours, 500f));
		GameTestRun.Do("press HUD_IPHONE/Menu System/0 Main Menu/Weapon");
		Press(WEAPONS + "Office/ListContainer2/Pen");
		Assert.Equal(coinsLeft, GameController.instance.Coins);
	}

	/// <summary>
	/// Builds a save edit for a single sale. The window opens two hours ago and closes endHours
	/// from now, so a negative value gives a window that is already over. The index, type and
	/// percentage go into parallel one-element arrays. The enum is stored as its integer value.
	/// </summary>
	static Action<JsonNode> Sale(Enum item, int type, float percentage, int endHours, float coins)
	{
		return save => {
			save["coins"] = coins;
			save["salesBeginTime"] = DateTime.Now.AddHours(-2);
			save["salesEndTime"] = DateTime.Now.AddHours(endHours);
			save["onSaleItemIndex"] = new JsonArray(Convert.ToInt32(item));
			save["onSaleItemType"] = new JsonArray(type);
			save["onSaleItemPercentage"] = new JsonArray(percentage);
		};
	}

	[Fact]
	public void J20_ABossIsBoughtThenSelectedAndATooDearOneIsRefused()
	{
		GameTestRun.PlayPaid(Coins(10000f));
		GameTestRun.Do("press HUD_IPHONE/Menu System/0 Main Menu/Store", "press HUD_IPHONE/Menu System/0 Main Menu/2 Store Menu/CategoryBoss");
		Press(STORE + "Boss/BossAnBei/storeItemButton");
		Assert.Contains(BossLine(), new[] { "Ha! You can't afford that!", "Come back when you have more coins!" });
		Press(STORE + "Boss/BossDavid/storeItemButton");
		// 10000 less BossDavid's 5000. The refused BossAnBei is left unbought, and Joe stays the
		// boss until David is pressed again.
		Assert.Equal(5000f, GameController.instance.Coins);
		Assert.Equal(0, GameController.instance.GetStoreItemPurchaseCount(StoreItem.BossAnBei));
		Assert.Equal(CostumeType.BossJoe, GameController.instance.currentBossRef.costumeType);
		// A second press on an owned boss selects it; the short wait lets the boss swap finish
		// before its costume is read.
		Press(STORE + "Boss/BossDavid/storeItemButton");
		GameTestRun.Do("wait 0.2");
		Assert.Equal(CostumeType.BossDavid, GameController.instance.currentBossRef.costumeType);
	}

	[Fact]
	public void J21_AnOfficeIsBoughtAndSelectedAndVampireJoeInJoesOfficeBringsTheHalloweenDeco()
	{
		GameTestRun.PlayPaid(Coins(23000f));
		GameTestRun.Do("press HUD_IPHONE/Menu System/0 Main Menu/Store", "press HUD_IPHONE/Menu System/0 Main Menu/2 Store Menu/CategoryOffice");
		// The first press buys the office for 3000 and the second selects it; its scene object is
		// found under another name.
		Press(STORE + "Office/OfficeDavid/storeItemButton", 2);
		GameTestRun.Do("wait 0.2");
		Assert.Equal(20000f, GameController.instance.Coins);
		Assert.NotNull(Host.Find("SatoOfficePrefab(Clone)"));
		GameTestRun.Do("press HUD_IPHONE/Menu System/0 Main Menu/Main Menu", "press HUD_IPHONE/Menu System/0 Main Menu/2 Store Menu/CategoryBoss");
		Press(STORE + "Boss/BossVampireJoe/storeItemButton", 2);
		GameTestRun.Do("wait 0.2");
		// Vampire Joe bought and selected in David's office brings no deco; it only appears below,
		// once Joe's office is selected too.
		Assert.Null(Host.Find("HalloweenOfficeDecoPrefab(Clone)"));
		GameTestRun.Do("press HUD_IPHONE/Menu System/0 Main Menu/Main Menu", "press HUD_IPHONE/Menu System/0 Main Menu/2 Store Menu/CategoryOffice");
		Press(STORE + "Office/OfficeJoe/storeItemButton", 2);
		GameTestRun.Do("wait 0.2");
		Assert.Equal(Office.Joe, Host.Find("Controllers/PlaySceneController").GetComponent<OfficeController>().GetCurrentOfficeID());
		Assert.NotNull(Host.Find("HalloweenOfficeDecoPrefab(Clone)"));
		// The second boss and office together use up the remaining 20000 exactly.
		Assert.Equal(0f, GameController.instance.Coins);
	}

	[Fact]
	public void J22_HeartsAreBoughtForCoins()
	{
		// The pay gate is marked paid before Play, so the plain run starts with 500 coins. A first
		// heart takes 100 of them and raises the revive count from 5 to 8.
		Yodo14GameSmsPay.MarkPaidForTest(BillngTools.PRODUCT_Id_PAY_GATE);
		GameTestRun.Play();
		GameTestRun.Do("press HUD_IPHONE/Menu System/0 Main Menu/Main Menu", "press HUD_IPHONE/Menu System/0 Main Menu/Store", "press HUD_IPHONE/Menu System/0 Main Menu/2 Store Menu/CategoryCoin");
		Press(STORE + "Coin/Revive/storeItemButton");
		Assert.Equal(400f, GameController.instance.Coins);
		Assert.Equal("8", GameTestRun.Show("HUD_IPHONE/ReviveAmount"));
	}

	// GetCurrentHeartPrice: 100, 200, 350, 500, 700, 900 coins, six purchases a step (the count starts at 1).
	[Fact]
	public void J22_HeartPricesRiseWithThePurchaseCountAndAShortPurseIsRefused()
	{
		GameTestRun.PlayPaid(Coins(11800f));
		GameTestRun.Do("press HUD_IPHONE/Menu System/0 Main Menu/Store", "press HUD_IPHONE/Menu System/0 Main Menu/2 Store Menu/CategoryCoin");
		int[] steps = { 100, 200, 350, 500, 700 };
		float coins = 11800f;
		// Purchase i is priced steps[i / 6]: i 1–5 cost 100, 6–11 200, 12–17 350, 18–23 500 and
		// 24–29 700, in total 11000, so 800 is left after 29 buys.
		for (int i = 1; i < 30; i++) {
			Press(STORE + "Coin/Revive/storeItemButton");
			coins -= steps[i / 6];
			Assert.Equal(coins, GameController.instance.Coins);
		}
		Assert.Equal("900", GameTestRun.Show(STORE + "Coin/Revive/price"));
		// The 30th heart costs 900, which is more than the 800 left, so it is refused and coins
		// and revives stay put (5 + 3 for each of the 29 buys).
		Press(STORE + "Coin/Revive/storeItemButton");
		Assert.Equal(800f, GameController.instance.Coins);
		Assert.Equal(5 + 29 * 3, GameController.instance.ReviveCount);
	}

	[Fact]
	public void J23_EveryCoinTabPurchaseIsRefusedAsUnpaid()
	{
		GameTestRun.PlayPaid();
		GameTestRun.Do("press HUD_IPHONE/Menu System/0 Main Menu/Store", "press HUD_IPHONE/Menu System/0 Main Menu/2 Store Menu/CategoryCoin");
		Assert.Equal(StoreCategory.Coin, GameController.instance.CurrentStoreCategory);
		foreach (string item in new[] { "DoubleIncome", "Coin1", "Coin2", "Coin3", "Coin4", "Diamond1", "Diamond2", "Diamond3", "Diamond4" }) {
			// Each press is followed by a short wait, so a payment answer would have time to
			// arrive before the next item is pressed.
			GameTestRun.Do("press " + STORE + "Coin/" + item + "/storeItemButton", "wait 0.2");
		}
		// Nothing was granted: coins stay at the start balance, and neither DoubleIncome, the boss
		// nor the Pistol that a pack could unlock has changed.
		Assert.Equal(500f, GameController.instance.Coins);
		Assert.Equal(0, GameController.instance.GetStoreItemPurchaseCount(StoreItem.DoubleIncome));
		Assert.Equal(0, GameController.instance.GetStoreItemPurchaseCount(StoreItem.BossRosenberg));
		Assert.Equal(-1, Weapon(WeaponType.Pistol).CurrentLevel);
		// a coin pack the player paid for (a test's mark) is answered by Yodo1 and adds its coins
		Yodo14GameSmsPay.MarkPaidForTest(BillngTools.PRODUCT_Id_COINS_2);
		GameTestRun.Do("press " + STORE + "Coin/Coin2/storeItemButton", "wait 2");
		// The longer wait gives the paid answer time to arrive before the balance is checked.
		Assert.Equal(500f + BillngTools.Coins2, GameController.instance.Coins);
	}
}
