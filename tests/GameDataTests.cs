/*
 * Checks GameData's saving, its daily and online counters, level bands, tips and leaderboard
 * upload, starting from GameTest's setup. InitData reloads stored values, so calling it after a
 * change shows what actually reached storage. The leaderboard tests talk to the Server listener
 * held in Cdn.
 */
using System;
using System.Collections;
using UnityEngine;
using Xunit;

public class GameDataTests : GameTest
{
	[Fact]
	public void SavedDataIsReadBackAndTheUserKeyIsMadeOnce()
	{
		GameData.InitData();
		string Key = GameData.UserKey;
		GameData.Coin = 12;
		GameData.Experience = 150;
		GameData.Leve = 2;
		GameData.SavaData();
		// Memory is wiped before InitData, so the asserts can pass only from saved values, and the
		// 32-character key must be read back rather than made again.
		GameData.Coin = GameData.Experience = GameData.Leve = 0;
		GameData.UserKey = string.Empty;

		GameData.InitData();

		Assert.Equal(32, Key.Length);
		Assert.Equal(Key, GameData.UserKey);
		Assert.Equal((12, 150, 2), (GameData.Coin, GameData.Experience, GameData.Leve));
	}

	[Fact]
	public void DailyCountRisesOnceADay()
	{
		GameData.InitData();
		GameData.SavaData();
		GameData.SavaData();
		GameData.InitData();

		Assert.Equal(2, GameData.DailyCount);
		Assert.Equal(DateTime.Now.ToString("yyyyMMdd"), GameData.DailyDate);
	}

	[Fact]
	public void OnlineRewardStepsOnAndItsTimerCountsDown()
	{
		GameData.InitData();
		Assert.Equal(1, GameData.GetOnline().Index);

		GameData.ResetOnline();
		GameData.InitData();

		Assert.Equal(2, GameData.GetOnline(0).Index);
		Assert.Equal(3, GameData.GetOnline(3).Index);
		Assert.Null(GameData.GetOnline(99));
		// DateDiff(5) may lie slightly under 5 minutes because a little time passes between the
		// call and the check.
		Assert.Equal(TimeSpan.Zero, GameData.DateDiff(0));
		Assert.InRange(GameData.DateDiff(5).TotalMinutes, 4.9, 5);
	}

	[Fact]
	public void DailyCoinIsZeroWhenNoRowMatches()
	{
		Assert.Equal(20, GameData.GetDailyCoin(2));
		Assert.Equal(0, GameData.GetDailyCoin(99));
	}

	[Fact]
	public void LevelsRiseOneACallWithProgressAndSprite()
	{
		GameData.Leve = 1;
		GameData.Experience = 50;
		Assert.False(GameData.CheckUpLeve());
		Assert.Equal(50, GameData.GetUpLeveProgress());

		// At 350 experience, each CheckUpLeve call raises the level by exactly one, so two calls
		// are needed to reach level 3.
		GameData.Experience = 350;
		Assert.True(GameData.CheckUpLeve());
		Assert.Equal(2, GameData.Leve);
		Assert.True(GameData.CheckUpLeve());
		Assert.Equal(3, GameData.Leve);
		Assert.Equal(16, GameData.GetUpLeveProgress());
		Assert.Equal("zi23", GameData.GetLeveSpriteName());

		GameData.Leve = 8;
		Assert.Equal("zi21", GameData.GetLeveSpriteName());
	}

	[Fact]
	public void TipIsOneOfTheShippedTips()
	{
		string Shipped = ((TextAsset)Resources.Load("SysData/CommConfig/Tips")).text;

		// The tip must appear as a quoted string in the shipped text, so the test does not depend
		// on which tip is picked.
		Assert.Contains("\"" + GameData.GetTips() + "\"", Shipped);
	}

	[Fact]
	public void LeaderboardKeepsTheEscapedNameKeyScoreAndLevel()
	{
		GameData.InitData();
		GameData.Experience = 120;
		GameData.Leve = 2;
		// The space and ampersand check that the name survives URL escaping and reaches the server
		// unchanged.
		DSetting.SavaPlayerName("小 明&");

		Send(GameData.SavaDataToNet());

		Assert.Equal("name=小 明& score=120 leve=2", Server.Scores[GameData.UserKey]);
		Assert.Contains("Request Ok", Log.ToString());
	}

	[Fact]
	public void LeaderboardRequestWithNoServerFails()
	{
		GameData.InitData();
		// Closing the listener makes the request fail. The finally block restarts it on the same
		// port, so later tests still have a server even if Send throws.
		Cdn.Close();
		try
		{
			Send(GameData.SavaDataToNet());
		}
		finally
		{
			Cdn = Server.Start(Port);
		}

		Assert.Contains("Request Failed", Log.ToString());
	}

	static void Send(IEnumerator Request)
	{
		// Runs the request coroutine synchronously to its end, ignoring what it yields.
		while (Request.MoveNext()) { }
	}
}
