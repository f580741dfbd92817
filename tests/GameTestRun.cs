using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.Json.Nodes;
using UnityEngine;
using Xunit;
using Yodo1SDK;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Runs the game through the start, as the README's start command does, and keeps what it prints.
public static class GameTestRun
{
	static StringWriter log;

	// A new launch of the game on the device with the given data folder (a fresh one when null): BillngTools keeps
	// the trial clock and the menu's coins in statics for the process, so they start again as in a new process.
	public static string Boot(string dataFolder = null)
	{
		typeof(BillngTools).GetField("TotalPlayTime", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, -1L);
		BillngTools.mainmenuCoins = 0f;
		Host.DataFolder = dataFolder ?? NewDataFolder();
		log = new StringWriter();
		Console.SetOut(log);
		Scenes.Boot();
		return Host.DataFolder;
	}

	// A data folder as a device that played MS of the trial leaves it (a launch that set the play time).
	public static string Played(long ms)
	{
		string folder = Boot();
		PlayerPrefs.SetString("TotalPlayTime", ms.ToString());
		return folder;
	}

	// A game after the trial with the gate paid: the trial is played and left (its save is locked but Thumbtack),
	// ten minutes have passed, the test pays the gate, SAVE may change the save file, then play starts again.
	public static string PlayPaid(Action<JsonNode> save = null)
	{
		string folder = Play();
		Do("press AlertPanelPrefab2(Clone)/OkayButton", "press HUD_IPHONE/Menu System/0 Main Menu/Main Menu", "press HUD_IPHONE/Menu System/0 Main Menu/Options", "press HUD_IPHONE/Menu System/0 Main Menu/3 Options Menu/ListContainer3/Main Menu Button",
			"press AlertPanelFreeCoinPrefab(Clone)/GoButton", "wait 0.5");
		BillngTools.addTotalPlayTime(BillngTools.TimeForPayGate + 1);
		Yodo14GameSmsPay.MarkPaidForTest(BillngTools.PRODUCT_Id_PAY_GATE);
		foreach (string file in Directory.GetFiles(folder, "KICK_THE_BOSS_SAVE_*.bin").Where(f => save != null)) {
			JsonNode node = JsonNode.Parse(File.ReadAllText(file));
			save(node);
			File.WriteAllText(file, node.ToJsonString());
		}
		Do("press MainMenuController/StartGame", "wait 1.5", "press HUD_IPHONE/Menu System/0 Main Menu/Main Menu");
		return folder;
	}

	public static SaveFile NewestSave()
	{
		return Enumerable.Range(0, GHConst.SAVE_FILE_COUNT).Select(i => SaveLoad.ReadSaveFile("KICK_THE_BOSS_SAVE_" + i + ".bin"))
			.Where(f => f != null).OrderBy(f => f.saveCount).Last();
	}

	public static string NewDataFolder()
	{
		string folder = Path.Combine(Path.GetTempPath(), "ktb-test-" + Guid.NewGuid().ToString("N"));
		Directory.CreateDirectory(folder);
		return folder;
	}

	// Boots and starts play from the main menu (the trial of a fresh data folder).
	public static string Play(string dataFolder = null)
	{
		string folder = Boot(dataFolder);
		Do("wait 0.5", "press MainMenuController/StartGame", "wait 1.5");
		return folder;
	}

	// Runs commands; returns what the game printed meanwhile.
	public static string Do(params string[] commands)
	{
		int from = log.GetStringBuilder().Length;
		foreach (string command in commands) {
			Program.Run(command);
		}
		return log.ToString().Substring(from);
	}

	public static string Log { get { return log.ToString(); } }

	public static string Show(string path)
	{
		string shown = Do("show " + path).TrimEnd('\n');
		return shown.Substring(shown.IndexOf(path + ": ") + path.Length + 2);
	}
}

// The test classes: what a test marked paid (it lasts for the process in the billing stand-in) is taken back after it.
public abstract class GameTest : IDisposable
{
	public virtual void Dispose()
	{
		Yodo14GameSmsPay.ClearPaidForTest();
	}
}
