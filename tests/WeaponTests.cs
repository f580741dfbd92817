using System;
using UnityEngine;
using Xunit;
using Xunit.Abstractions;

// J10–J12: choosing a weapon from the weapons menu, using it on the boss, dragging the boss.
public class WeaponTests
{
	const string MENU = "HUD_IPHONE/Menu System/0 Main Menu/1 Weapons Menu/";
	readonly ITestOutputHelper output;
	public WeaponTests(ITestOutputHelper output) { this.output = output; }

	// Plays the trial (every weapon owned, level 0) and selects WEAPON from its category's list.
	static BossController Select(string category, string weapon)
	{
		GameTestRun.Play();
		GameTestRun.Do("press AlertPanelPrefab2(Clone)/OkayButton", "wait 1", "call HUD_IPHONE OpenMenu",
			"press " + MENU + "Category" + category);
		int row = Array.FindIndex(GameController.instance.GetWeaponList((WeaponCategory)Enum.Parse(typeof(WeaponCategory), category)),
			info => info.WeaponType.ToString() == weapon);
		GameTestRun.Do("press " + MENU + "WeaponList" + category + "/ListContainer" + (row - row % 2) + "/" + weapon);
		return GameController.instance.currentBossRef;
	}

	// The start's commands, plus a finger kept down across commands: "down X Y", "move X Y", "up X Y".
	static void Play(string commands)
	{
		foreach (string command in commands.Split(';')) {
			string[] w = command.Trim().Split(' ');
			TouchPhase phase = w[0] == "down" ? TouchPhase.Began : w[0] == "move" ? TouchPhase.Moved : TouchPhase.Ended;
			if (w[0] == "down" || w[0] == "move" || w[0] == "up") {
				Input.SetTouches(new Touch { fingerId = 0, position = new Vector2(float.Parse(w[1]), float.Parse(w[2])), phase = phase });
				Host.Step();
				Input.SetTouches();
			} else {
				GameTestRun.Do(command.Trim());
			}
		}
	}

	[Theory]
	[InlineData("Office", "Thumbtack", "tap 480 400; hit ThumbtackPrefab(Clone) Joe_McLovin(Clone)/head", 5, 1)]
	[InlineData("Gun", "Pistol", "hold 300 300 1.5; hit PistolPrefab(Clone) Joe_McLovin(Clone)/body", 8, 1)]
	[InlineData("Food", "Egg", "swipe 200 100 480 400; hit EggPrefab(Clone) Joe_McLovin(Clone)/head", 8, 1)]
	[InlineData("Misc", "StickyBomb", "swipe 200 100 480 330; hit StickyBombPrefab(Clone) Joe_McLovin(Clone)/body; wait 3", 30, 3)]
	[InlineData("Knife", "Mace", "tap 200 300; down 200 300; move 300 320; move 400 330; hit MacePrefab(Clone) Joe_McLovin(Clone)/body; up 400 330", 12, 2)]
	[InlineData("Office", "ExactoKnife", "down 200 300; move 300 310; move 400 320; hit ExactoKnifePrefab(Clone) Joe_McLovin(Clone)/body; up 400 320", 4, 1)]
	[InlineData("Misc", "Car", "tap 200 300; hit SpawnedCarPrefab(Clone) Joe_McLovin(Clone)/leftFoot", 15, 2)]
	[InlineData("Gun", "SniperRifle", "tap 480 433; wait 0.5; tap 480 433", 30, 3)]
	[InlineData("Gun", "ChargableFireball", "hold 200 300 2; wait 2.1; hit ChargableFireballPrefab(Clone) Joe_McLovin(Clone)/body", 15, 2)]
	public void J11_EachKindOfWeaponHurtsTheBossByItsDamageAndPaysItsCoins(string category, string weapon, string use, float damage, float coins)
	{
		BossController boss = Select(category, weapon);
		Assert.Equal(weapon, GameController.instance.CurrentWeapon.ToString());
		float hp = boss.currentHP, cash = GameController.instance.Coins;
		string log = "";
		foreach (string c in use.Split(';')) { Play(c);
			foreach (Transform t in UnityEngine.Object.FindSceneObjectsOfType(typeof(Transform)))
				if (t.name.Contains(weapon) || t.name.Contains("dragger")) output.WriteLine(c + " :: " + t.name + " at " + t.position + " " + (t.rigidbody ? t.rigidbody.velocity.ToString() : "") + (t.GetComponent<GHDraggableObject>() ? " drag " + t.GetComponent<GHDraggableObject>().isBeingDragged : ""));
		}
		output.WriteLine(GameTestRun.Log.Substring(Math.Max(0, GameTestRun.Log.Length - 3000)));
		Assert.Equal(damage, hp - boss.currentHP, 0);
		Assert.Equal(coins * GameController.instance.CurrentCoinsMultiplier(), GameController.instance.Coins - cash, 3);
	}
}
