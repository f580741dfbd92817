using System;
using System.Linq;
using UnityEngine;
using Xunit;

// J13–J15: the boss's reactions, his death, recovery and revive; coins and diamonds to collect.
public class BossTests
{
	const string BOSS = "Joe_McLovin(Clone)";
	const string REVIVE = "HUD_IPHONE/ReviveAmount";

	static GameController Game { get { return GameController.instance; } }
	static BossController Boss { get { return GameController.instance.currentBossRef; } }

	// Play with the menu closed (the game opens it at start and stops time while it is open).
	static void Play()
	{
		GameTestRun.Play();
		GameTestRun.Do("press AlertPanelPrefab2(Clone)/OkayButton", "wait 0.5");
	}

	// A hit as the weapon scripts send it.
	static void Attack(float damage, float coinsPerHit = 1, float critical = 0)
	{
		new MessageAttackBoss(Boss.body, damage, WeaponType.Thumbtack, WoundType.Stab, coinsPerHit, critical);
	}

	// Seeds the random numbers so that their next draws pass the tests, in order (the draws the game makes next).
	static void NextDraw(params Func<float, bool>[] wanted)
	{
		int seed = 1;
		do {
			UnityEngine.Random.seed = ++seed;
		} while (!wanted.All(test => test(UnityEngine.Random.value)));
		UnityEngine.Random.seed = seed;
	}

	static CoinScript[] Coins<T>() where T : CoinScript
	{
		return UnityEngine.Object.FindSceneObjectsOfType(typeof(T)).Cast<CoinScript>().Where(c => c.GetType() == typeof(T)).ToArray();
	}

	static void Tap(CoinScript coin)
	{
		Vector3 screen = Camera.main.WorldToScreenPoint(coin.transform.position);
		GameTestRun.Do("tap " + screen.x + " " + screen.y);
	}

	static float DroppedAmount { get { return Coins<CoinScript>().Sum(c => c.coinAmount); } }

	static float ReviveButtonX { get { return Host.Find(REVIVE).transform.position.x; } }

	// J13: Thumbtack hits wound the hit part and cost HP; the boss talks a BossText line in the player's language.
	[Fact]
	public void ThumbtackHitsWoundTheBossWhoTalksInThePlayersLanguage()
	{
		Play();
		GameTestRun.Do("press HUD_IPHONE/Menu System/0 Main Menu/Main Menu",
			"press HUD_IPHONE/Menu System/0 Main Menu/1 Weapons Menu/WeaponListOffice/ListContainer0/Thumbtack", "wait 1");
		for (int i = 0; i < 7; i++) {
			GameTestRun.Do("swipe 100 100 400 400", "hit /ThumbtackPrefab(Clone) " + BOSS + "/head", "wait 0.5");
		}
		Assert.NotNull(Host.Find(BOSS + "/head").GetComponentInChildren<WoundScript>());
		Assert.True(Boss.currentHP < 150);
		GameTestRun.Do("press HUD_IPHONE/Menu System/0 Main Menu/Main Menu", "press HUD_IPHONE/Menu System/0 Main Menu/Options", "press HUD_IPHONE/Menu System/0 Main Menu/3 Options Menu/ListContainer3/Language Button", "press LanguagePanelPrefab(Clone)/langChinese_Trad",
			"press HUD_IPHONE/Menu System/0 Main Menu/Main Menu", "wait 0.5", "press HUD_IPHONE/ReviveAmount/Revive Button", "wait 0.5");
		Assert.Contains(GameTestRun.Show(BOSS + "/TalkBubble(Clone)/BubbleText"), new[] { "我還沒死！", "想得美，我還站著！" });
	}

	// J13: standing, his idle action (every 5 s) is a jump, or now and then a fart that he talks about.
	[Fact]
	public void StandingBossFartsNowAndThenAsAnIdleAction()
	{
		Play();
		System.Reflection.FieldInfo timer = typeof(BossController).GetField("nextActionTimer", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);
		while ((float)timer.GetValue(Boss) > 0.15f) {
			GameTestRun.Do("wait 0.1");
		}
		NextDraw(draw => draw > 0.87f && draw <= 0.9f, draw => draw >= 0.1f);
		GameTestRun.Do("wait 0.3");
		Assert.Contains(GameTestRun.Show(BOSS + "/TalkBubble(Clone)/BubbleText"), new[] { "Excuse me!", "Oops!", "Smell that?" });
	}

	// J14: enough damage kills him: coins above his head, die count up, revive button in; a heart revives him at once.
	[Fact]
	public void EnoughDamageKillsTheBossAndAHeartRevivesHim()
	{
		Play();
		Attack(149);
		Host.Step();
		Assert.Equal(BossState.Stand, Boss.bossState);
		Attack(5);
		GameTestRun.Do("wait 2.5");
		Assert.Equal(BossState.Dead, Boss.bossState);
		Assert.Equal(1, Game.bossDieCount[CostumeType.BossJoe]);
		Assert.Equal(1, Game.saveFile.totalDieCount);
		Assert.NotEmpty(Coins<CoinScript>());
		Assert.All(Coins<CoinScript>(), c => Assert.True(c.transform.position.y > Boss.head.transform.position.y));
		Assert.True(ReviveButtonX > -3f);
		BossController dead = Boss;
		GameTestRun.Do("press HUD_IPHONE/ReviveAmount/Revive Button", "wait 0.1");
		Assert.NotSame(dead, Boss);
		Assert.Equal(150f, Boss.currentHP);
		Assert.False(Boss.IsBossDead());
		Assert.Equal(4, Game.ReviveCount);
		Assert.Equal("4", GameTestRun.Show(REVIVE));
	}

	// J15: a dropped coin tapped flies to the counter and adds its amount.
	[Fact]
	public void TappedCoinFliesToTheCounterAndAddsItsAmount()
	{
		Play();
		new MessageCreateCoins(3);
		GameTestRun.Do("wait 1");
		CoinScript[] coins = Coins<CoinScript>();
		float before = Game.Coins;
		Tap(coins[0]);
		Vector3 last = coins[0].transform.position;
		for (int i = 0; i < 120 && coins[0]; i++) {
			last = coins[0].transform.position;
			Host.Step();
		}
		Assert.True(Vector3.Distance(last, new Vector3(2.9f, 2.3f, 0f)) < 0.3f);
		GameTestRun.Do("wait 1");
		Assert.Empty(Coins<CoinScript>());
		Assert.Equal(before + coins.Sum(c => c.coinAmount), Game.Coins);
		Assert.Equal(((int)Game.Coins).ToString(), GameTestRun.Show("HUD_IPHONE/Cash Amount"));
	}

	// Rules: a hit takes its damage off HP as it is; its coins are paid at once times the multiplier (trial: 1.3 for
	// fewer than 8 weapons bought × 2 for double income), or dropped as coins when the hit is critical (multiplier > 1).
	[Theory]
	[InlineData(1f, true)]
	[InlineData(3f, false)]
	public void HitPaysCoinsTimesTheMultiplierOrDropsThemWhenCritical(float critical, bool paidAtOnce)
	{
		Play();
		float hp = Boss.currentHP - 20, coins = Game.Coins;
		Attack(20, 5, critical);
		Assert.Equal(hp, Boss.currentHP);
		GameTestRun.Do("wait 2");
		Assert.Equal(paidAtOnce ? coins + 13f : coins, Game.Coins, 3);
		Assert.InRange(DroppedAmount, paidAtOnce ? 0 : 39, paidAtOnce ? 0 : 42);
	}

	// Rule: 6 % of kills are dramatic: 35 coins and the revive button only after 2 s; else 5 coins and the button at once.
	[Theory]
	[InlineData(0.05f, 0.06f, true)]
	[InlineData(0.06f, 0.07f, false)]
	public void SixPercentOfKillsAreDramatic(float drawFrom, float drawTo, bool dramatic)
	{
		Play();
		Attack(200);
		NextDraw(draw => draw >= drawFrom && draw < drawTo);
		GameTestRun.Do("wait 0.5");
		Assert.Equal(BossState.Dead, Boss.bossState);
		Assert.Equal(!dramatic, ReviveButtonX > -3f);
		GameTestRun.Do("wait 3");
		Assert.True(ReviveButtonX > -3f);
		Assert.InRange(DroppedAmount, dramatic ? 35 : 5, dramatic ? 37 : 5);
		Assert.DoesNotContain("Coroutine couldn't be started", GameTestRun.Log); // the dramatic kill's fade (blackCircle) runs
	}

	// Rule: the boss stays dead 5 s, growing with his die count to 10 s from 100 deaths; then he recovers and wakes.
	[Theory]
	[InlineData(50, 7.5f)]
	[InlineData(150, 10f)]
	public void DeadTimeGrowsWithTheDieCount(int dieCount, float seconds)
	{
		Play();
		Game.bossDieCount[CostumeType.BossJoe] = dieCount;
		GameTestRun.Do("press HUD_IPHONE/Menu System/0 Main Menu/Main Menu", "press HUD_IPHONE/Menu System/0 Main Menu/Background/Reset Button", "wait 0.1");
		Attack(200);
		GameTestRun.Do("wait " + (seconds - 0.3f));
		Assert.Equal(BossState.Dead, Boss.bossState);
		GameTestRun.Do("wait 0.6");
		Assert.Equal(BossState.Recovering, Boss.bossState);
		GameTestRun.Do("wait 10");
		Assert.Equal(BossState.Stand, Boss.bossState);
		Assert.Equal(dieCount + 1, Game.bossDieCount[CostumeType.BossJoe]);
		Assert.True(ReviveButtonX < -5f);
	}

	// Rule: each revive takes a heart; with none left a revive is refused and the boss stays dead.
	[Fact]
	public void ReviveIsRefusedWhenTheHeartsAreSpent()
	{
		Play();
		for (int hearts = 4; hearts >= -1; hearts--) {
			Attack(200);
			GameTestRun.Do("wait 0.2", "press HUD_IPHONE/ReviveAmount/Revive Button", "wait 0.2");
			Assert.Equal(Math.Max(hearts, 0), Game.ReviveCount);
			Assert.Equal(hearts < 0, Boss.IsBossDead());
		}
		Assert.Equal(5, Game.saveFile.revivesUsed);
	}

	// Rules: coins wait while the menu is open; a tapped diamond goes to the diamond count, not to the coins.
	[Theory]
	[InlineData(false, true)]
	[InlineData(true, false)]
	public void TapCollectsDiamondsAndNothingWhileTheMenuIsOpen(bool diamond, bool menuOpen)
	{
		Play();
		float coins = Game.Coins, diamonds = Game.Diamonds;
		if (diamond) {
			new MessageCreateDiamonds(1);
		} else {
			new MessageCreateCoins(1);
		}
		GameTestRun.Do("wait 0.5", menuOpen ? "press HUD_IPHONE/Menu System/0 Main Menu/Main Menu" : "wait 0");
		Tap(diamond ? Coins<DiamondScript>()[0] : Coins<CoinScript>()[0]);
		GameTestRun.Do("wait 1.5");
		Assert.Equal(coins, Game.Coins);
		Assert.Equal(diamond ? diamonds + 1 : diamonds, Game.Diamonds);
		Assert.Equal(menuOpen ? 1 : 0, Coins<CoinScript>().Length + Coins<DiamondScript>().Length);
	}
}
