using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text.Json.Nodes;
using System.Threading;
using UnityEngine;
using Xunit;
using Yodo1SDK;

// J19, J30–J32, J34–J36: the game against the game-server stand-in (example/server-vars.json), and offline.
public class ServerTests : GameTest
{
	/// <summary>
	/// xUnit makes a new instance for each test, so this holds the value from before that test,
	/// restored in Dispose.
	/// </summary>
	readonly string savedServer = Environment.GetEnvironmentVariable("KTB_SERVER");

	public override void Dispose()
	{
		// Stopped first, so no reply from this test's server reaches a later test.
		GameServer.Stop();
		Environment.SetEnvironmentVariable("KTB_SERVER", savedServer);
		base.Dispose();
	}

	// Starts the server with the example vars, changed by "key=json" pairs; sets KTB_SERVER.
	static void StartServer(params string[] changes)
	{
		// Walks up from the test binaries' folder until the example file is found; if it is never
		// found, GetDirectoryName reaches null and Path.Combine throws.
		string dir = AppContext.BaseDirectory;
		while (!File.Exists(Path.Combine(dir, "example/server-vars.json"))) {
			dir = Path.GetDirectoryName(dir);
		}
		JsonObject vars = JsonNode.Parse(File.ReadAllText(Path.Combine(dir, "example/server-vars.json"))).AsObject();
		foreach (string change in changes) {
			// Splits at the first '=' only, so a value may contain '='. For example
			// "PlayerLogin.IsTestUser=\"true\"" sets IsTestUser inside the PlayerLogin object to
			// the JSON string "true".
			string[] kv = change.Split('=', 2);
			JsonObject target = kv[0].StartsWith("PlayerLogin.") ? vars["PlayerLogin"].AsObject() : vars;
			target[kv[0].Replace("PlayerLogin.", "")] = JsonNode.Parse(kv[1]);
		}
		// Each start writes its vars to a new temporary folder, so changes never reach the example
		// file.
		string path = Path.Combine(GameTestRun.NewDataFolder(), "vars.json");
		File.WriteAllText(path, vars.ToJsonString());
		// Port 0 makes the OS choose a free loopback port; the listener is stopped so the server
		// can bind that port.
		TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
		probe.Start();
		int port = ((IPEndPoint)probe.LocalEndpoint).Port;
		probe.Stop();
		// Start's return value becomes KTB_SERVER, which the game reads at its next launch.
		Environment.SetEnvironmentVariable("KTB_SERVER", GameServer.Start(path, port));
	}

	static string HoursFromNow(double hours)
	{
		// Local time, wrapped in quotes so StartServer's JsonNode.Parse reads it as a JSON string.
		return "\"" + DateTime.Now.AddHours(hours).ToString("yyyy-MM-dd HH:mm:ss") + "\"";
	}

	// Steps the game while the server's replies (real time) come in, until the log holds TEXT.
	static void WaitForLog(string text)
	{
		DateTime until = DateTime.Now.AddSeconds(10);
		while (!GameTestRun.Log.Contains(text) && DateTime.Now < until) {
			Thread.Sleep(10);
			// Each round sleeps 10 ms of real time, then advances the game by 0.02 s so it can
			// handle any reply that arrived.
			GameTestRun.Do("wait 0.02");
		}
		Assert.Contains(text, GameTestRun.Log);
	}

	/// <summary>
	/// Only sleeps and never steps the game; it is used after the action that sends the request has
	/// already run.
	/// </summary>
	static GameServer.Request Posted(string path)
	{
		DateTime until = DateTime.Now.AddSeconds(10);
		while (!GameServer.Requests.Any(r => r.Path == path) && DateTime.Now < until) {
			Thread.Sleep(10);
		}
		// Returns the latest matching request; if none came within 10 s, Last throws.
		return GameServer.Requests.Last(r => r.Path == path);
	}

	// A device that played its trial yesterday (save and server vars kept) and paid the gate (the test's own mark).
	static string PaidDevice(int daysAgo)
	{
		string folder = GameTestRun.Play();
		WaitForLog("done loading server vars");
		// Pushes the play time past the gate, so the next game step finds the trial over.
		BillngTools.addTotalPlayTime(BillngTools.TimeForPayGate + 1);
		GameTestRun.Do("wait 1"); // the trial is over: the gate's payment fails, the trial's items are taken back
		SaveFile save = GameTestRun.NewestSave();
		// The slot is saveCount modulo SAVE_FILE_COUNT; with a count of 3, saveCount 4 means file
		// 1.
		string name = "KICK_THE_BOSS_SAVE_" + save.saveCount % GHConst.SAVE_FILE_COUNT + ".bin";
		// With daysAgo 1 and a streak of 2, the next start is the day after a reward; with 0,
		// today's reward is already given.
		save.lastDailyRewardDate = DateTime.Now.Date.AddDays(-daysAgo);
		save.playedConsectiveDays = 2;
		SaveLoad.WriteSaveFile(name, save);
		// Marked paid only after the save is rewritten, so the next Play loads the save instead of
		// starting a new game.
		Yodo14GameSmsPay.MarkPaidForTest("product_pay_gate");
		return folder;
	}

	[Fact]
	public void J34_ServerVarsAndLoginApplyAndTheCrownedBossPaysOnKill()
	{
		// The expected coin base, UDID and coins below come from the example vars with IsTestUser
		// set.
		StartServer("PlayerLogin.IsTestUser=\"true\"");
		GameTestRun.Play();
		WaitForLog("GH: Done updating player info");
		Assert.Equal(100f, GameController.instance.saveFile.dailyRewardCoinBase);
		Assert.Equal("Android", Posted("PlayerLogin.php").Form["deviceType"]);
		Assert.Equal("SRV12345ABCDEFGH", GameController.instance.GH_UDID);
		Assert.Equal(100500f, GameController.instance.Coins);
		BossController boss = GameController.instance.currentBossRef;
		Assert.True(boss.hasCrown);
		float diamonds = GameController.instance.Diamonds;
		// The alert is dismissed so play runs while the attack is handled.
		GameTestRun.Do("press AlertPanelPrefab2(Clone)/OkayButton");
		// The attack is built directly with the boss's head and its currentHP, not thrown from the
		// menu.
		new MessageAttackBoss(boss.head, boss.currentHP, WeaponType.Thumbtack, WoundType.Stab, 1, 0);
		GameTestRun.Do("wait 1");
		Assert.False(boss.hasCrown);
		Assert.True(GameController.instance.Diamonds > diamonds);
	}

	[Fact]
	public void J19_ServerSaleShowsSalePriceAndCountdown()
	{
		StartServer();
		string folder = PaidDevice(0);
		// The server is restarted with a sale running from an hour ago until 26 hours from now.
		GameServer.Stop();
		// a new sale pushed by the server (the trial's one applied to nothing: every weapon was owned)
		StartServer("salesBeginTime=" + HoursFromNow(-1), "salesEndTime=" + HoursFromNow(26));
		GameTestRun.Play(folder);
		WaitForLog("done loading server vars");
		Assert.Contains("Pencil is on sale (forced)", GameTestRun.Log);
		Assert.True(GameController.instance.isSalesOn);
		GameTestRun.Do("press HUD_IPHONE/Menu System/0 Main Menu/Main Menu", "wait 1");
		// About 25 h 59 min remain, shown as "1 day 01:59:ss"; the pattern accepts 01:50 to 01:59
		// to allow for time spent in the test.
		Assert.Matches(@"^1 day 01:5\d:\d\d$", GameTestRun.Show("HUD_IPHONE/Menu System/0 Main Menu/Background/SaleCounter/SaleCountDown"));
		// the next start: the saved sale (a weapon and a store item) is applied at load and the server's, unchanged, keeps it on
		GameTestRun.Do("quit");
		GameTestRun.Play(folder);
		WaitForLog("done loading server vars");
		Assert.True(GameController.instance.isSalesOn);
	}

	[Fact]
	public void J30_DailyRewardNextDayGivesCoinsAndHearts()
	{
		StartServer();
		GameTestRun.Play(PaidDevice(1));
		// Hearts are read before the reward alert, to compare after it is accepted.
		int hearts = GameController.instance.ReviveCount;
		// The daily reward alert appears within these 6 s.
		GameTestRun.Do("wait 6");
		// streak 2 → multiplier 2: 100 + 50×2 coins, 1 + 2 hearts
		Assert.Contains("200", GameTestRun.Show("AlertPanelPrefab(Clone)/Description"));
		GameTestRun.Do("press AlertPanelPrefab(Clone)/OkayButton", "wait 1");
		Assert.Equal(hearts + 3, GameController.instance.ReviveCount);
		// The streak grows from the 2 set by PaidDevice to 3, and the reward date becomes today.
		Assert.Equal(3, GameController.instance.saveFile.playedConsectiveDays);
		Assert.Equal(DateTime.Now.Date, GameController.instance.saveFile.lastDailyRewardDate);
	}

	// J36: a tap on the logo (in the options menu) opens the studio's page.
	[Fact]
	public void J36_LogoTapOpensThePage()
	{
		const string LOGO = "HUD_IPHONE/Menu System/0 Main Menu/3 Options Menu/Logo Button";
		StartServer();
		GameTestRun.Play();
		WaitForLog("GH: Done updating player info");
		// The logo is reached through the options menu after dismissing the first alert.
		Assert.Contains("OpenURL: http://social.example/officegame", GameTestRun.Do("press AlertPanelPrefab2(Clone)/OkayButton", "press HUD_IPHONE/Menu System/0 Main Menu/Main Menu", "press HUD_IPHONE/Menu System/0 Main Menu/Options", "press " + LOGO));
	}

	[Fact]
	public void J32_RateTheGamePostsTheRatedVersion()
	{
		StartServer();
		GameTestRun.Play();
		WaitForLog("GH: Done updating player info");
		string log = GameTestRun.Do("press AlertPanelPrefab2(Clone)/OkayButton", "press HUD_IPHONE/Menu System/0 Main Menu/Main Menu", "press HUD_IPHONE/Menu System/0 Main Menu/Options", "press HUD_IPHONE/Menu System/0 Main Menu/3 Options Menu/ListContainer3/Rate Button");
		Assert.Contains("OpenURL: market://details?id=com.evtazocorp.kicktheboss.android", log);
		// The rating post carries the app version and the GHID received at login.
		GameServer.Request rated = Posted("UpdateLastRatedVersion.php");
		Assert.Equal("2.4", rated.Form["appVersion"]);
		Assert.Equal("SRV12345ABCDEFGH", rated.Form["GHID"]);
	}

	[Fact]
	public void J35_StartUpCrossPromotionShowsOnTheNextStart()
	{
		// The promotion window runs from an hour ago to an hour ahead; PaidDevice's first start
		// saves it, and the second start shows it.
		StartServer("gHAdsStartTime=" + HoursFromNow(-1), "gHAdsEndTime=" + HoursFromNow(1));
		GameTestRun.Play(PaidDevice(0));
		GameTestRun.Do("wait 1");
		Assert.Contains("GH: Ad is Kick the Boss 2", GameTestRun.Log);
		Assert.NotNull(Host.Find("GHAdsPanelPrefab(Clone)"));
		// The save's remaining show count is read after this start's show.
		Assert.Equal(4, GameController.instance.saveFile.gHAdsShowCountLeft);
	}

	[Fact]
	public void OfflineTheGameSkipsTheServer()
	{
		// Setting the variable to null removes it, so the game makes no server calls and the new
		// game's 500 coins stay unchanged.
		Environment.SetEnvironmentVariable("KTB_SERVER", null);
		GameTestRun.Play();
		GameTestRun.Do("wait 6");
		Assert.DoesNotContain("GH: updating player info", GameTestRun.Log);
		Assert.Equal(500f, GameController.instance.Coins);
	}
}
