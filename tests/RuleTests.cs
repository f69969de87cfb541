/*
 * Tests of the game's scoring, shop, streak, reward and guide rules, run through the GameTest
 * helpers. Each test sets PlayerPrefs before calling Start, because the game reads them at
 * startup. It then drives play with Press, Tap, Run, Miss and Wait, and checks GameData, the saved
 * prefs and the UI. Spawn puts a reward at the origin under RewardRoot so that a tap by name can
 * hit it.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

// The rules that the jobs rest on.
public class RuleTests : GameTest
{
	/// <summary>
	/// Copies the first listed prefab whose name equals the enum name; First throws if there is
	/// none.
	/// </summary>
	static Transform Spawn(RewardJudge.RewardType type)
	{
		Transform item = (Transform)UnityEngine.Object.Instantiate(RewardManager._Instance.Items.First(i => i.prefab.name == type.ToString()).prefab);
		item.parent = RewardManager._Instance.RewardRoot;
		item.position = Vector3.zero;
		return item;
	}

	[Fact]
	public void TheRankIsKeptSortedAndCutAtTwentyFive()
	{
		Start();
		// Thirty distinct scores, since 101 is prime and i stays below it; i = 30 gives 1110 % 101
		// = 100, the top one.
		for (int i = 1; i <= 30; i++) GameControl._Instance.SaveRank(i, i * 37 % 101);
		string[] saved = PlayerPrefs.GetString("Rank").Split('|');
		Assert.Equal(25, saved.Length);
		// Each saved entry holds its score after the first '-', and entries are joined by '|'.
		int[] scores = saved.Select(s => int.Parse(s.Split('-')[1])).ToArray();
		Assert.Equal(scores.OrderByDescending(s => s), scores);
		Assert.Equal(100, scores[0]);
		GameControl._Instance.LoadRank();
		Assert.Equal(25, GameControl._Instance.MyRanks.Count);
		Assert.Equal("100", Text("Rank/List/0/score"));
	}

	[Fact]
	public void TheShopIsLoadedByNameAndBoughtItemsAreUsedUpByTheNextRun()
	{
		// Entries are split by '-' and fields by '|'; the third field of DJ_0 is the bought count,
		// as the buy test below checks.
		PlayerPrefs.SetString("ShopList", "DJ_0|0|2-JS_C_2|2|0-CH_B|2|0-BJ_B|2|0-YY_2|2|0");
		Start();
		Assert.Contains("JS_C_2|2|0", PlayerPrefs.GetString("ShopList"));
		ShopManager shop = ShopManager._Instance;
		Assert.Equal("JS_C_2", shop.EquipRole.iconName);
		Assert.Equal("CH_B", shop.Path[0].material.GetTexture("_MainTex").name);
		Assert.True(shop.Path[0].transform.Find("Effect").gameObject.activeSelf);
		Assert.Equal("SceneB(Clone)", shop.Scene.GetChild(0).name);
		Assert.Equal("YY_2", shop.Scene.GetComponent<AudioSource>().clip.name);
		Press("Main/Play");
		Assert.Equal(1 + 2 + 1, GameData.Life);
		Assert.Equal(1 + 1, GameData.Addition);
		// The bought count drops back to zero once Play starts, so the items are spent on that
		// run.
		Assert.Contains("DJ_0|0|0", PlayerPrefs.GetString("ShopList"));
	}

	[Theory]
	[InlineData(150, 1, 50)]
	[InlineData(1000, 3, 700)]
	public void BuyIsWithdrawnWhenTheNextItemCouldNotBePaidOrTheMaximumIsReached(int gold, int bought, int left)
	{
		PlayerPrefs.SetInt("NowGold", gold);
		Start();
		Press("Main/Shop");
		Press("Shop/List/4");
		// Host.Press returns false once a buy is refused. At 150 gold one buy of 100 leaves 50. At
		// 1000 gold three buys leave 700, so the maximum stops the loop before the gold does.
		while (Host.Press("Shop/Buy")) { }
		Assert.Equal(left, GameData.NowGold);
		Assert.Contains("DJ_0|0|" + bought, PlayerPrefs.GetString("ShopList"));
	}

	[Theory]
	[InlineData(1, 4, 5)]
	[InlineData(1, 5, 5)]
	[InlineData(0, 3, 3)]
	[InlineData(3, 4, 1)]
	public void TheDayStreakGrowsOnTheNextDayUpToFiveAndGoesBackToOneAfterAGap(int daysAgo, int streak, int expected)
	{
		// Cases: yesterday with 4 grows to 5, yesterday with 5 stays capped at 5, today with 3 is
		// unchanged, and three days ago resets to 1.
		PlayerPrefs.SetInt("SDay", DateTime.Now.DayOfYear - daysAgo);
		PlayerPrefs.SetInt("CDay", streak);
		Start();
		Assert.Equal(expected, GameData.Days);
		Assert.Equal(expected, PlayerPrefs.GetInt("CDay"));
		Assert.Equal(DateTime.Now.DayOfYear, PlayerPrefs.GetInt("SDay"));
	}

	[Fact]
	public void GameOverGoldGetsTheRoleSceneAndDayBonuses()
	{
		PlayerPrefs.SetString("ShopList", "JS_C_2|2|0-BJ_B|2|0");
		// With a streak of 2 saved yesterday, Start raises it to 3 before the bonus is taken.
		PlayerPrefs.SetInt("SDay", DateTime.Now.DayOfYear - 1);
		PlayerPrefs.SetInt("CDay", 2);
		Start();
		GameData.NextNum = 2000;
		GameData.NextGold = 90;
		UIManager._Instance.UpdateOverNum();
		Assert.Equal("Up60%", Text("Over/OverNum/Add"));
		Assert.Equal(160, GameData.NowGold);
		Assert.Equal(160, PlayerPrefs.GetInt("NowGold"));
	}

	[Fact]
	public void ThePoolSpawnsEachItemBetweenItsMinAndMaxAndRefillsWhenEmpty()
	{
		Start();
		Press("Main/Play");
		RewardManager reward = RewardManager._Instance;
		reward.Items = reward.Items.Where(i => i.prefab.name == "Candy" || i.prefab.name == "Lolly").ToList();
		// Lolly gets a maximum of 0, so only Candy clones may appear over the six shows.
		reward.Items[0].min = reward.Items[0].max = 2;
		reward.Items[1].min = reward.Items[1].max = 0;
		reward.InitItem();
		for (int i = 0; i < 6; i++) reward.ShowReward();
		Assert.Equal(new[] { "Candy(Clone)", "Candy(Clone)", "Candy(Clone)" }, reward.RewardRoot.Cast<Transform>().Select(t => t.name));
	}

	[Fact]
	public void AnAloneItemIsNotSpawnedAgainWithinFiveShows()
	{
		Start();
		Press("Main/Play");
		RewardManager reward = RewardManager._Instance;
		reward.Items = reward.Items.Where(i => i.prefab.name == "Bat").ToList();
		reward.Items[0].min = 2;
		reward.Items[0].max = 2;
		reward.InitItem();
		// Ten shows still leave just the first two Bats.
		for (int i = 0; i < 10; i++) reward.ShowReward();
		Assert.Equal(2, reward.RewardRoot.childCount);
	}

	[Fact]
	public void AMissCostsALifeOnlyFromComboThreeAndNotWhileImmune()
	{
		Start();
		Run(2);
		// A miss below combo three only resets the combo and keeps the run going.
		Miss();
		Assert.Equal(0, GameData.NowCombo);
		Assert.Equal(GameData.StateType.Play, GameData.nowState);
		for (int i = 0; i < 3; i++) TapInWindow();
		Spawn(RewardJudge.RewardType.Hot);
		Host.Tap("Hot");
		Assert.True(GameData.Immune);
		Miss();
		Assert.Equal(1, GameData.Life);
		Spawn(RewardJudge.RewardType.Hot);
		Host.Tap("Hot");
		// Waits up to 900 frames for immunity to end; the run then goes on at speed 1 and ends
		// with a normal death after ten more seconds.
		for (int i = 0; i < 900 && GameData.Immune; i++) Host.Wait(Host.FrameTime);
		Assert.Equal(1, GameData.Speed);
		Assert.Equal(GameData.StateType.Play, GameData.nowState);
		Host.Wait(10);
		Assert.Equal(GameData.StateType.Over, GameData.nowState);
		Assert.Equal(GameData.DeadType.Normal, GameData.Dead);
	}

	[Fact]
	public void TheBatEndsTheRunAndTheWrongItemCostsALife()
	{
		PlayerPrefs.SetString("ShopList", "DJ_0|0|2");
		Start();
		Run();
		Spawn(RewardJudge.RewardType.Wrong);
		Host.Tap("Wrong");
		// Two bought DJ_0 items and the Wrong hit leave 2 lives.
		Assert.Equal(2, GameData.Life);
		Assert.Equal("1", UI("Play/Reward/Candy/0").GetComponent<UISprite>().spriteName);
		Spawn(RewardJudge.RewardType.Bat);
		Host.Tap("Bat");
		Assert.Equal(GameData.StateType.Over, GameData.nowState);
		Assert.Equal(1, PlayerPrefs.GetInt("Dead_Bat"));
	}

	[Fact]
	public void ABadTapStartsTheGuidePracticeAgain()
	{
		Start(false);
		Host.Tap();
		Press("Guide/Step1/0");
		Press("Guide/Step2/Next");
		Press("Guide/Step3/Next");
		for (int i = 0; i < 3; i++) TapInWindow();
		Assert.True(Shown("Guide/Step4/Add/2"));
		// In steps 4 and 5 a miss and a tap hide the progress marks, so practice starts again.
		Miss();
		Host.Tap();
		Assert.False(Shown("Guide/Step4/Add/0"));
		for (int i = 0; i < 6; i++) TapInWindow();
		Eat("Guilde");
		Assert.True(Shown("Guide/Step5/Add/0"));
		Miss();
		Host.Tap();
		Assert.False(Shown("Guide/Step5/Add/0"));
		for (int i = 0; i < 3; i++) Eat("Guilde");
		Assert.True(Shown("Guide/Step6"));
	}
}
