using System.Linq;
using UnityEngine;
using Xunit;

// One test a job of the game, run from the example's scene as a player would.
public class JobTests : GameTest
{
	[Fact]
	public void StartLoadsTheSavedStatsAndSettingsThenOpensTheGuideOrTheMainScreen()
	{
		PlayerPrefs.SetInt("MaxNum", 42);
		PlayerPrefs.SetInt("Music", 1);
		PlayerPrefs.SetInt("Language", 2);
		Start();
		Assert.Equal(42, GameData.MaxNum);
		Assert.False(Scene.Game.transform.parent.Find("Scene").GetComponent<AudioSource>().enabled);
		Assert.True(Shown("Main/Set/2/Sprite"));
		Assert.Equal(GameData.StateType.Main, GameData.nowState);
		Assert.Contains("Main/Best: 42", Host.Show());
	}

	[Fact]
	public void DailyChallengeCountsTheStreakAndShowsTheDayPanel()
	{
		PlayerPrefs.SetInt("SDay", System.DateTime.Now.DayOfYear - 1);
		PlayerPrefs.SetInt("CDay", 2);
		PlayerPrefs.SetInt("NewFirst", 1);
		Host.Start(null);
		Host.Wait(5);
		Assert.Equal(3, GameData.Days);
		Assert.Equal("Day 3 in a row!", Text("Day/Label"));
		Assert.Equal(Color.white, UI("Day/D2").GetComponent<UISprite>().color);
		Assert.False(Shown("Main"));
		Press("Day/Main");
		Assert.True(Shown("Main"));
		Assert.False(Shown("Day"));
	}

	[Fact]
	public void TheGuideRunsToTheMainScreenAndGivesTheWelcomeGold()
	{
		Start(false);
		Assert.True(Shown("Guide"));
		Host.Tap();
		Press("Guide/Step1/1");
		Assert.Equal(1, PlayerPrefs.GetInt("Language"));
		Press("Guide/Step2/Next");
		Press("Guide/Step3/Next");
		for (int i = 0; i < 6; i++) TapInWindow();
		Assert.True(Shown("Guide/Step5"));
		for (int i = 0; i < 3; i++) Eat("Guilde");
		Assert.True(Shown("Guide/Step6"));
		Press("Guide/Step6/Low");
		Assert.Equal(1, PlayerPrefs.GetInt("Bloom"));
		Assert.False(Shown("Guide"));
		Assert.Equal(GameData.StateType.Main, GameData.nowState);
		Assert.Equal(1, PlayerPrefs.GetInt("NewFirst"));
		Assert.Equal(1000, GameData.NowGold);
		Assert.Contains("[message] 欢迎！: 你获得了 1000 金币！", Out.ToString());
	}

	[Fact]
	public void ARunCountsOneTwoGoThenScoresUntilTheLastLifeIsLost()
	{
		Start();
		Run(2);
		Assert.Equal(GameData.StateType.Play, GameData.nowState);
		Assert.Equal(1, GameData.Life);
		Assert.Equal(new[] { "one", "two" }, UI("Play/Site").Cast<Transform>().Select(t => t.GetComponent<UISprite>().spriteName));
		Assert.Equal(0, GameData.NowNum);
		float layer = Scene.Game.transform.parent.Find("Scene").GetChild(0).GetChild(0).position.x;
		for (int i = 0; i < 8; i++) TapInWindow();
		Assert.True(GameData.NowNum >= 5);
		Assert.NotEqual(layer, Scene.Game.transform.parent.Find("Scene").GetChild(0).GetChild(0).position.x);
		Assert.NotNull(Camera.main.GetComponent<iTween>());
		EndRun();
		Assert.Equal(GameData.StateType.Over, GameData.nowState);
		Assert.Contains(FaceManager._Instance.Sad, face => face.enabled);
		Assert.True(GameData.NextNum >= 5);
	}

	[Fact]
	public void RewardsSpawnFromComboFourAndACandyEatenAddsALife()
	{
		Start();
		UnityEngine.Random.seed = 1;
		Run();
		for (int i = 0; i < 60 && Host.Find("Candy").collider == null; i++) TapInWindow();
		int life = GameData.Life;
		Host.Tap("Candy");
		Assert.Equal(life + 1, GameData.Life);
		Assert.Equal(1, GameData.Eat_Candy);
		Assert.Equal(life.ToString(), UI("Play/Reward/Candy/0").GetComponent<UISprite>().spriteName);
	}

	[Fact]
	public void GameOverSavesTheRunAndCountsTheScoreUp()
	{
		Start();
		Run();
		Host.Wait(1);
		EndRun();
		int score = GameData.NextNum;
		Assert.Equal(1, PlayerPrefs.GetInt("Dead_Normal"));
		Assert.Equal("1-" + score, PlayerPrefs.GetString("Rank"));
		Assert.Equal(score, PlayerPrefs.GetInt("MaxNum"));
		Assert.Equal(3, PlayerPrefs.GetInt("MaxCombo"));
		Assert.Contains("Over/OverNum/Score: " + score, Host.Show());
		Assert.True(Shown("Over/Share/Label"));
		Press("Over/Exit");
		Assert.Equal(GameData.StateType.Main, GameData.nowState);
	}

	[Fact]
	public void PauseShowsTheStatsAndCloseResumesTheRun()
	{
		PlayerPrefs.SetInt("Dead_Bat", 4);
		Start();
		Run();
		Host.Key("Escape");
		Assert.True(GameData.Pause);
		Assert.StartsWith("4\n0\n0\n4", Text("About/Rotate/Support/S2"));
		Press("About/Right");
		Press("About/Rotate/Item/2001");
		Assert.Equal("Hot chocolate: double speed, no misses.", Text("About/Rotate/Item/PS/Label"));
		Press("About/Close");
		Host.Wait(1.1f);
		Assert.False(GameData.Pause);
		Host.Pause();
		Assert.True(GameData.Pause);
		Press("About/Home");
		Assert.Equal(GameData.StateType.Main, GameData.nowState);
	}

	[Fact]
	public void TheShopSellsARoleAndEquipsIt()
	{
		PlayerPrefs.SetInt("NowGold", 1000);
		Start();
		Press("Main/Shop");
		Press("Shop/Tabs/Role");
		Press("Shop/List/10");
		Assert.True(Shown("Shop/Buy"));
		Press("Shop/Buy");
		Assert.Equal(200, PlayerPrefs.GetInt("NowGold"));
		Assert.Contains("JS_C_2|1|0", PlayerPrefs.GetString("ShopList"));
		Host.Wait(0.5f);
		Assert.Contains("Shop/GoldNum: 00200", Host.Show());
		Press("Shop/List/10");
		Assert.Equal("JS_C_2", ShopManager._Instance.EquipRole.iconName);
		Assert.Contains("JS_C_1|1|0-JS_C_2|2|0", PlayerPrefs.GetString("ShopList"));
		Assert.Equal("Role", PlayerControl._Instance.Frame.GetChild(PlayerControl._Instance.Frame.childCount - 1).name);
		Press("Shop/Close");
		Host.Wait(0.5f);
		Assert.Equal(Vector3.one, UI("Main").localScale);
	}

	[Fact]
	public void AGoldPackFailsInTheStoreAndAddsGoldOnlyWhenAPurchaseSucceeds()
	{
		Start();
		Press("Main/Shop");
		Press("Shop/List/7");
		Press("Shop/Buy");
		Assert.Contains("[message] Warning: Store Failed!!!", Out.ToString());
		Assert.Equal(0, GameData.NowGold);
		AndroidInAppPurchaseManager.ActionProductPurchased(new BillingResult(true, "pita_gold_10000"));
		Assert.Equal(10000, GameData.NowGold);
	}

	[Fact]
	public void TheLocalRankListsTheBestRunsAndMarksTheLatest()
	{
		PlayerPrefs.SetString("Rank", "2-300|1-100");
		PlayerPrefs.SetInt("Dead_Normal", 2);
		Start();
		Press("Main/Rank");
		Assert.Equal("300", Text("Rank/List/0/score"));
		Assert.Equal("[FFFF00]2. run", Text("Rank/List/0/name"));
		Assert.Equal("1. run", Text("Rank/List/1/name"));
		Press("Rank/Close");
	}

	[Fact]
	public void TheGooglePlayBoardTakesTheBestScore()
	{
		PlayerPrefs.SetInt("MaxNum", 77);
		Start();
		Press("Main/Rank");
		Press("Main/Rank");
		Assert.Equal("77", Text("Rank/List/0/score"));
		Assert.Equal(SA_Singleton<GooglePlayManager>.instance.GetPlayerById("local").name, Text("Rank/List/0/name"));
		Assert.Equal(string.Empty, Text("Rank/List/1/name"));
		Press("Rank/Google");
		Assert.Contains("[leaderboard] YOUR_LEADERBOARD_ID", Out.ToString());
	}

	[Fact]
	public void SettingsAreSavedAndReadAgainAtTheNextStart()
	{
		string prefs = System.IO.Path.GetTempFileName();
		PlayerPrefs.UseFile(prefs);
		Start();
		Press("Main/Music");
		Assert.Contains("Main/Music: checked", Host.Show());
		Press("Main/Bloom");
		Assert.False(Camera.main.GetComponent<CameraEffect>().Bloom.enabled);
		Press("Main/Bloom");
		Assert.True(Camera.main.GetComponent<CameraEffect>().Bloom.enabled);
		Assert.Contains("Main/Bloom: unchecked", Host.Show());
		Press("Main/Bloom");
		Assert.Contains("Main/Bloom: checked", Host.Show());
		Press("Main/Set/2");
		Assert.Equal(2, LanguageManager.NowLanguage);
		Fresh();
		Host.Start(prefs);
		Host.Wait(0.5f);
		Assert.True(UI("Main/Music").GetComponent<UIToggle>().value);
		Assert.True(UI("Main/Bloom").GetComponent<UIToggle>().value);
		Assert.False(Camera.main.GetComponent<CameraEffect>().Bloom.enabled);
		Assert.True(UI("Main/Set/2/Sprite").gameObject.activeSelf);
		Assert.Equal("ランキング", LanguageManager.GetLanguage(1015));
	}

	[Fact]
	public void ShareAfterANewBestSharesTheScoreAndGivesTwentyGoldOnce()
	{
		Start();
		Run();
		Host.Wait(1);
		EndRun();
		Press("Over/Share");
		Host.Wait(0.1f);
		Assert.Contains("[share] Pita: #Pita# " + GameData.MaxNum + " points in Pita! http://share.example/app", Out.ToString());
		Assert.Equal(20, GameData.NowGold);
		Press("Over/Share");
		Assert.Equal(20, GameData.NowGold);
	}

	[Fact]
	public void RatingSavesRate()
	{
		Start();
		Press("Main/Rate");
		Assert.Contains("[rate] Rate Pita: Do you like Pita? Rate it!", Out.ToString());
		Host.Answer("RATED");
		Assert.Equal(1, PlayerPrefs.GetInt("Rate"));
	}

	[Fact]
	public void TheVideoAndTheBannerEachGiveAHundredGold()
	{
		Start();
		for (int run = 0; run < 3; run++)
		{
			Run();
			EndRun();
			if (run == 0)
			{
				Press("Over/Video");
				Assert.Equal(100, GameData.NowGold);
				Assert.False(Shown("Over/Video"));
			}
			if (run < 2) Press("Over/Exit");
		}
		Assert.True(Shown("Over/AD"));
		Host.Tap("banner");
		Assert.Equal(200, GameData.NowGold);
		Host.Tap("banner");
		Assert.Equal(200, GameData.NowGold);
	}

	[Fact]
	public void EscapeOutsideARunAsksToQuitAndYesQuits()
	{
		Start();
		Host.Key("Escape");
		Assert.Contains("Do you want to quit?", Out.ToString());
		Host.Answer("maybe");
		Assert.Contains("no answer maybe", Out.ToString());
		Host.Answer("YES");
		Assert.True(Application.HasQuit);
	}

	[Fact]
	public void KeysHideTheUIFreezeTimeAndATouchPlaysTheClickEffect()
	{
		Start();
		Host.Key("Tab");
		Assert.False(Scene.UIPanel.activeSelf);
		Host.Key("Tab");
		Assert.True(Scene.UIPanel.activeSelf);
		Host.Key("Space");
		Assert.Equal(0, Time.timeScale);
		Host.Key("Space");
		Assert.Equal(1, Time.timeScale);
		Assert.True(Host.Run("key Escap") && Host.Run("wait x") && Host.Run("press"));
		Assert.Contains("no key Escap", Out.ToString());
		Assert.Contains("commands:", Out.ToString());
		Host.Tap();
		Assert.True(UI("Click").GetComponent<ParticleSystem>().isPlaying);
		Assert.Equal(-5000, UI("Click").position.x);
	}
}
