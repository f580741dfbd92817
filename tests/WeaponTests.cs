using System;
using System.Linq;
using UnityEngine;
using Xunit;
using Yodo1SDK;

// J10–J12: choosing a weapon (menu, previous weapon, office prop), using each kind on the boss, dragging the boss.
public class WeaponTests : GameTest
{
	const string MENU = "HUD_IPHONE/Menu System/0 Main Menu/1 Weapons Menu/";
	const string BOSS = "Joe_McLovin(Clone)/";
	// Plays the trial (every weapon owned) and closes its panel.
	static BossController Play()
	{
		GameTestRun.Play();
		GameTestRun.Do("press AlertPanelPrefab2(Clone)/OkayButton", "wait 1");
		return GameController.instance.currentBossRef;
	}

	// Opens the menu and presses WEAPON in its category's list (two weapons a row).
	static void Select(string weapon)
	{
		WeaponInfo info = GameController.instance.WeaponInfo[(WeaponType)Enum.Parse(typeof(WeaponType), weapon)];
		int row = Array.IndexOf(GameController.instance.GetWeaponList(info.WeaponCategory), info);
		GameTestRun.Do("press HUD_IPHONE/Menu System/0 Main Menu/Main Menu", "press " + MENU + "Category" + info.WeaponCategory,
			"press " + MENU + "WeaponList" + info.WeaponCategory + "/ListContainer" + (row - row % 2) + "/" + weapon);
	}

	// The start's commands, ';' between them.
	static void Do(string commands)
	{
		GameTestRun.Do(commands.Split(';').Select(command => command.Trim()).ToArray());
	}

	static int Count(string name)
	{
		return UnityEngine.Object.FindSceneObjectsOfType(typeof(Transform)).Count(t => t.name == name);
	}

	// One weapon of each kind, used with a tap, swipe or hold; weaponPrefab is the object that hurts the boss.
	[Theory]
	[InlineData("Thumbtack", "Thumbtack", "tap 300 500; hit ThumbtackPrefab(Clone) " + BOSS + "head")]
	[InlineData("Pistol", "Pistol", "hold 300 300 1.5; hit PistolPrefab(Clone) " + BOSS + "body")]
	[InlineData("Egg", "Egg", "swipe 200 100 480 400; hit EggPrefab(Clone) " + BOSS + "head")]
	[InlineData("StickyBomb", "StickyBomb", "swipe 200 100 480 330; hit StickyBombPrefab(Clone) " + BOSS + "body; wait 3")]
	[InlineData("Mace", "Mace", "tap 200 300; down 200 300; move 300 320; move 400 330; hit MacePrefab(Clone) " + BOSS + "body; up")]
	[InlineData("Scissors", "Scissors", "down 200 300; move 300 310; hit ScissorsPrefab(Clone) " + BOSS + "body; up")]
	[InlineData("Lightning", "Lightning", "down 200 300; move 300 310; hit LightningPrefab(Clone) " + BOSS + "body; up")]
	[InlineData("Car", "SpawnedCar", "tap 200 300; hit SpawnedCarPrefab(Clone) " + BOSS + "leftFoot")]
	[InlineData("SniperRifle", "SniperRifle", "tap 480 433; wait 0.5; tap 480 433")]
	[InlineData("ChargableFireball", "ChargableFireball", "hold 200 300 2; wait 2.1; hit ChargableFireballPrefab(Clone) " + BOSS + "body")]
	public void J11_EachKindOfWeaponHurtsTheBossByItsDamageAndPaysItsCoins(string weapon, string weaponPrefab, string use)
	{
		BossController boss = Play();
		Select(weapon);
		Assert.Equal(weapon, GameController.instance.CurrentWeapon.ToString());
		WeaponScript script = (Resources.Load("Prefabs/Weapon Prefabs/" + weaponPrefab + "Prefab") as GameObject).GetComponent<WeaponScript>();
		float hp = boss.currentHP, coins = GameController.instance.Coins;
		Do(use);
		float damage = script is ChargableWeaponScript fireball ? fireball.chargedDamage[0] : script.damage[0]; // a held fireball is charged
		Assert.InRange(hp - boss.currentHP, damage - 0.5f, damage); // he may heal one tick (0.5) in the hit's frame
		Assert.Equal(script.coinsPerHit[0] * GameController.instance.CurrentCoinsMultiplier(), GameController.instance.Coins - coins, 3);
		Assert.DoesNotContain("Coroutine couldn't be started", GameTestRun.Log); // Lightning darkens the office (darkCover)
	}

	// A category button shows that category's weapon list and moves the others off the screen.
	[Fact]
	public void J10_ACategoryShowsItsWeaponList()
	{
		Play();
		Vector3 shown = Host.Find(MENU + "WeaponListOffice").transform.localPosition;
		GameTestRun.Do("press HUD_IPHONE/Menu System/0 Main Menu/Main Menu", "press HUD_IPHONE/Menu System/0 Main Menu/1 Weapons Menu/CategoryGun");
		Assert.Equal(WeaponCategory.Gun, GameController.instance.CurrentWeaponCategory);
		Assert.Equal(shown, Host.Find(MENU + "WeaponListGun").transform.localPosition);
		Assert.NotEqual(shown, Host.Find(MENU + "WeaponListOffice").transform.localPosition);
	}

	[Fact]
	public void J10_PreviousWeaponAndAnOfficePropSelectAWeapon()
	{
		Play();
		Select("Thumbtack");
		Select("Pencil");
		GameTestRun.Do("wait 0.5", "press HUD_IPHONE/PreviousWeapon Button");
		Assert.Equal(WeaponType.Thumbtack, GameController.instance.CurrentWeapon);
		Transform lamp = Host.Find("JoeOfficePrefab(Clone)/TableLamp").transform;
		Vector3 onDesk = lamp.position;
		Do("tap 883 169");
		Assert.Equal(WeaponType.TableLamp, GameController.instance.CurrentWeapon);
		Assert.NotEqual(onDesk, lamp.position);
		Select("Thumbtack");
		Assert.Equal(onDesk, lamp.position);
	}

	[Fact]
	public void J12_AFingerOnABossPartDragsItUntilLifted()
	{
		BossController boss = Play();
		Do("down 480 433; move 600 520");
		Assert.True(boss.head.GetComponent<GHDraggableObject>().isBeingDragged);
		Vector3 finger = Camera.main.ScreenToWorldPoint(new Vector3(600, 520, 0));
		Assert.Equal(finger.x, Host.Find("Rigidbody dragger").transform.position.x, 3);
		Do("up; wait 0.1");
		Assert.False(boss.head.GetComponent<GHDraggableObject>().isBeingDragged);
		Assert.Null(Host.Find("Rigidbody dragger"));
	}

	// Six stabs of the pitchfork carry the boss's head with it; a collider set to be off meanwhile is on again when the finger lifts.
	[Fact]
	public void J12_APitchforkThatStabbedTheBossCarriesHimUntilLifted()
	{
		BossController boss = Play();
		Select("Pitchfork");
		boss.head.GetComponent<GHDraggableObjectBossVersion>().colliderToDisable = boss.body.collider;
		Do("down 200 300");
		for (int stab = 0; stab < 6; stab++)
			Do("move 400 310; move 300 310; hit Pitchfork0Prefab(Clone) " + BOSS + "head");
		Assert.False(boss.body.collider.enabled);
		Do("up");
		Assert.True(boss.body.collider.enabled);
	}

	// The sniper rifle takes the finger: a touch on the boss shoots instead of dragging.
	[Fact]
	public void J12_NoDraggingWhileTheSniperRifleIsSelected()
	{
		BossController boss = Play();
		Select("SniperRifle");
		Do("down 480 433; move 600 520");
		Assert.False(boss.head.GetComponent<GHDraggableObject>().isBeingDragged);
		Do("up");
	}

	// Per-type count: EvilSatoSan's cap refuses a second one; Landmine's maximum (3 at level 0) removes the oldest.
	[Theory]
	[InlineData("EvilSatoSan", 1, false)]
	[InlineData("Landmine", 3, true)]
	public void J11_APerTypeMaximumLimitsHowManyOfAWeaponExist(string weapon, int maximum, bool oldestGoes)
	{
		Play();
		Select(weapon);
		Do("tap 100 500");
		GameObject first = Host.Find(weapon + "Prefab(Clone)");
		Do("tap 200 500; tap 300 500; tap 700 500; wait 0.1");
		Assert.Equal(maximum, Count(weapon + "Prefab(Clone)"));
		Assert.Equal(oldestGoes, first == null);
	}

	// Long-lived projectiles share a 50-slot ring: the 51st destroys the oldest.
	[Fact]
	public void J11_TheFiftyFirstProjectileDestroysTheOldest()
	{
		Play();
		Select("Shuriken");
		Do("tap 100 500");
		GameObject first = Host.Find("ShurikenPrefab(Clone)");
		for (int i = 0; i < 49; i++) {
			Do("tap 100 500");
		}
		Assert.Equal(50, Count("ShurikenPrefab(Clone)"));
		Do("tap 100 500; wait 0.1");
		Assert.Equal(50, Count("ShurikenPrefab(Clone)"));
		Assert.True(first == null);
	}

	// A Mace stopped on the floor is picked up, moved into the boss and hits him while held: its damage, full coins.
	[Fact]
	public void J12_AMacePickedUpFromTheFloorHitsWhileDraggedForItsFullCoins()
	{
		BossController boss = Play();
		Select("Mace");
		WeaponScript script = (Resources.Load("Prefabs/Weapon Prefabs/MacePrefab") as GameObject).GetComponent<WeaponScript>();
		GameTestRun.Do("tap 200 300", "wait 0.3", "hit MacePrefab(Clone) Bottom Wall", "wait 1");
		float hp = boss.currentHP, coins = GameController.instance.Coins;
		GameTestRun.Do("down 200 30", "move 480 320", "hit MacePrefab(Clone) " + BOSS + "body", "up");
		Assert.Equal(script.damage[0], hp - boss.currentHP, 0);
		Assert.Equal(script.coinsPerHit[0] * GameController.instance.CurrentCoinsMultiplier(), GameController.instance.Coins - coins, 3);
	}

	// A grenade thrown at the boss stops on his body and goes off there when its time is up.
	[Fact]
	public void J11_AGrenadeStoppedOnTheBossGoesOffThereAndHurtsHim()
	{
		BossController boss = Play();
		Select("Grenade");
		WeaponScript script = (Resources.Load("Prefabs/Weapon Prefabs/GrenadePrefab") as GameObject).GetComponent<WeaponScript>();
		float hp = boss.currentHP, coins = GameController.instance.Coins;
		GameTestRun.Do("tap 300 500", "wait 0.1", "hit GrenadePrefab(Clone) " + BOSS + "body", "wait 2.4");
		Assert.InRange(hp - boss.currentHP, script.damage[0] - 0.5f, script.damage[0]); // he may heal one tick after the blast
		Assert.Equal(script.coinsPerHit[0] * GameController.instance.CurrentCoinsMultiplier(), GameController.instance.Coins - coins, 3);
	}

	// The sound stand-in prints what is played: a Thumbtack hit makes Joe say one of his ouches.
	[Fact]
	public void J13_AThumbtackHitPrintsJoesOuch()
	{
		Play();
		Select("Thumbtack");
		Assert.Matches(@"sound: Audio/BossJoe/Ouch\d volume 1", GameTestRun.Do("tap 300 500", "hit ThumbtackPrefab(Clone) " + BOSS + "head"));
	}

	// AirStrike, from the Misc list: a tap sends a plane whose bombs hurt the boss by their damage and pay their coins.
	[Fact]
	public void J11_AirStrikesPlaneDropsBombsThatHurtTheBoss()
	{
		BossController boss = Play();
		Select("AirStrike");
		Assert.Equal(WeaponType.AirStrike, GameController.instance.CurrentWeapon);
		float hp = boss.currentHP, coins = GameController.instance.Coins;
		GameTestRun.Do("tap 200 300", "wait 2.5", "hit AirStrikeBombPrefab(Clone) " + BOSS + "head");
		WeaponScript bomb = (Resources.Load("Prefabs/Weapon Prefabs/AirStrikeBombPrefab") as GameObject).GetComponent<WeaponScript>();
		Assert.Equal(WeaponType.AirStrike, bomb.weaponType);
		Assert.Equal(bomb.damage[0], hp - boss.currentHP, 0);
		Assert.Equal(bomb.coinsPerHit[0] * GameController.instance.CurrentCoinsMultiplier(), GameController.instance.Coins - coins, 3);
	}

	// An upgraded ChalkEraser (level 1) may come up with its rare image (the 4th throw from the seeded boot): its hit's
	// coins, times its critical multiplier, are dropped at the body part instead of added.
	[Fact]
	public void J11_ARareChalkEraserDropsItsCriticalCoinsAtTheBodyPart()
	{
		GameTestRun.PlayPaid(save => save["weaponLevels"][(int)WeaponType.ChalkEraser] = 1);
		Select("ChalkEraser");
		for (int i = 0; i < 3; i++) {
			GameTestRun.Do("swipe 200 100 480 400", "wait 6.1");
		}
		GameTestRun.Do("swipe 200 100 480 400", "wait 0.1");
		WeaponScript eraser = Host.Find("ChalkEraserPrefab(Clone)").GetComponent<WeaponScript>();
		Assert.True(eraser.criticalMultiplier > 1);
		BossController boss = GameController.instance.currentBossRef;
		float hp = boss.currentHP, coins = GameController.instance.Coins;
		GameTestRun.Do("hit ChalkEraserPrefab(Clone) " + BOSS + "head");
		Assert.Equal(eraser.damage[1], hp - boss.currentHP, 0);
		Assert.Equal(coins, GameController.instance.Coins);
		Assert.Equal(boss.head.transform.position.x, Host.Find("Coin1(Clone)").transform.position.x, 3);
		GameTestRun.Do("wait 1");
		float dropped = eraser.coinsPerHit[1] * GameController.instance.CurrentCoinsMultiplier() * eraser.criticalMultiplier;
		Assert.Equal(Math.Ceiling(dropped), Count("Coin1(Clone)"));
	}
}
