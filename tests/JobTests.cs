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
	public void FirstStartOpensTheGuide()
	{
		Start(false);
		Assert.True(Shown("Guide"));
		Assert.Equal(GameData.StateType.None, GameData.nowState);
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
		Host.Tap();
		Press("Guide/Step1/1");
		Assert.Equal(1, PlayerPrefs.GetInt("Language"));
		Press("Guide/Step2/Next");
		Press("Guide/Step3/Next");
		for (int i = 0; i < 6; i++) TapInWindow();
		Assert.True(Shown("Guide/Step5"));
		for (int i = 0; i < 3; i++) { Host.Wait(0.2f); Host.Tap("Guilde"); }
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
		TapInWindow();
		Host.Wait(1);
		Assert.True(GameData.NowNum >= 5);
		float layer = Scene.Game.transform.parent.Find("Scene").GetChild(0).GetChild(0).position.x;
		Host.Wait(0.5f);
		Assert.NotEqual(layer, Scene.Game.transform.parent.Find("Scene").GetChild(0).GetChild(0).position.x);
		EndRun();
		Assert.Equal(GameData.StateType.Over, GameData.nowState);
		Assert.True(GameData.NextNum >= 5);
	}
}
