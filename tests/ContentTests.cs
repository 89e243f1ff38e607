/*
 * Drives the Content scene through the GameTest helpers and checks what the player sees and what
 * gets saved. Each test sets the starting question, loads the scene, and reads UILabel and
 * UISprite fields by hierarchy path. Reward questions open dialogues whose clicks are then
 * followed. Calling GameData.InitData again reloads saved values, so an assertion made after it
 * proves the value reached storage.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class ContentTests : GameTest
{
	const string Content = "Camera/Anchor/Panel/Content";
	const string Frame = Content + "/FrameContent/FrameSprite/";
	const string Dialogues = "Camera/Anchor/Panel/ContentDialogue/";

	static UILabel Label(string Path)
	{
		// GameObject.Find skips inactive objects, so a path under a hidden object gives null and
		// this throws NullReferenceException.
		return GameObject.Find(Path).GetComponent<UILabel>();
	}

	static string[] Texts(string Path)
	{
		// Reads each direct child's UILabel text in child order; a child with no UILabel would
		// throw.
		return GameObject.Find(Path).transform.Cast<Transform>().Select(C => C.GetComponent<UILabel>().text).ToArray();
	}

	[Fact]
	public void QuestionShowsItsFrameWordsAndEmptySlots()
	{
		Progress(4);
		Load("Content");

		Assert.Equal("第4题", Label(Frame + "QuestionIndexLabel").text);
		Assert.Equal("鲁菜", Label(Frame + "AlertTextLabel").text);
		Assert.Equal(new Color(0.35f, 0.01f, 0.02f), Label(Frame + "QuestionIndexLabel").color);
		Assert.Equal(new Color(0.35f, 0.01f, 0.02f), Label(Frame + "AlertTextLabel").color);
		Assert.Equal("zi72", GameObject.Find(Frame + "TypeSprite").GetComponent<UISprite>().spriteName);
		Assert.Equal("zi21_title", GameObject.Find(Frame + "TitleSprite").GetComponent<UISprite>().spriteName);
		// Joining the word labels gives back the Words string, because WordPanel makes one label
		// per character. The four empty strings are the AnswerPanel slots, one per answer
		// character.
		Assert.Equal("糖醋鲤鱼宫保鸡丁白菜", string.Concat(Texts(Content + "/WordPanel")));
		Assert.Equal(new[] { "", "", "", "" }, Texts(Content + "/AnswerPanel"));
	}

	[Fact]
	public void ReInitShowsTheNewQuestionWithTheOldWordsGone()
	{
		Progress(4);
		Load("Content");

		// Sets question 3 directly and calls ReInit, as NextQuestion does after a dialogue.
		// Question 3's type sprite is hidden, so Find returns null for it.
		Questions.QuestionIndex = 3;
		GameObject.Find(Content).GetComponent<ContentInit>().ReInit();

		Assert.Equal("第3题", Label(Frame + "QuestionIndexLabel").text);
		Assert.Null(GameObject.Find(Frame + "TypeSprite"));
		// Only question 3's words remain, which shows the earlier word labels were cleared before
		// the new ones were added.
		Assert.Equal("麻婆豆腐红烧鱼香肉丝", string.Concat(Texts(Content + "/WordPanel")));
		Assert.Equal(4, Texts(Content + "/AnswerPanel").Length);
	}

	[Fact]
	public void LuckyQuestionGivesItsRewardAndSavesItsProgressThenAClickGoesOn()
	{
		// Without a Progress call, loading opens the lucky dialogue at once and hides Content.
		Load("Content");

		Assert.Equal("金币: 20", Label(Dialogues + "LuckyDialogue(Clone)/Content/LuckyPanel/CoinLabel").text);
		Assert.Equal("经验: 30", Label(Dialogues + "LuckyDialogue(Clone)/Content/LuckyPanel/ExperienceLabel").text);
		Assert.Null(GameObject.Find(Content));
		GameData.InitData();
		// InitData reloads from storage, so the 20 coins, the 30 experience and the move to
		// question 2 must already have been saved.
		Assert.Equal((20, 30, 2), (GameData.Coin, GameData.Experience, GameData.QuestionIndex));
		Assert.Equal(3, QuestionStorage.GetQuestionData(1).StarNumber);

		Click(Dialogues + "LuckyDialogue(Clone)/Content/LuckyPanel");

		Assert.Null(GameObject.Find(Dialogues + "LuckyDialogue(Clone)"));
		// Closing the lucky dialogue goes on to question 2, which opens the gift dialogue.
		Assert.NotNull(GameObject.Find(Dialogues + "GiftDialogue(Clone)"));
	}

	[Fact]
	public void GiftQuestionGivesItsCoinsOnClickAndGoesOn()
	{
		// Question 2's dialogue shows 15 coins, but they are added only when the button is
		// clicked.
		Questions.QuestionIndex = 2;
		Load("Content");

		Assert.Equal("金币: 15", Label(Dialogues + "GiftDialogue(Clone)/Content/CoinLabel").text);
		Click(Dialogues + "GiftDialogue(Clone)/Content/ContinueButton");

		GameData.InitData();
		Assert.Equal((15, 3), (GameData.Coin, GameData.QuestionIndex));
		Assert.Equal(3, QuestionStorage.GetQuestionData(2).StarNumber);
		Assert.Null(GameObject.Find(Dialogues + "GiftDialogue(Clone)"));
		// After the click, Content is active again and shows question 3.
		Assert.Equal("第3题", Label(Frame + "QuestionIndexLabel").text);
	}

	[Theory]
	[InlineData(1, "LuckyDialogue(Clone)/Content/LuckyPanel")]
	[InlineData(2, "GiftDialogue(Clone)/Content/ContinueButton")]
	public void ReplayedRewardQuestionGivesNothing(int Index, string Button)
	{
		// Question Index is replayed while the player is already at question 5. The click must
		// leave coins, experience and the current question unchanged and write no progress entry.
		Progress(5, Index);
		Load("Content");

		Click(Dialogues + Button);

		GameData.InitData();
		Assert.Equal((0, 0, 5), (GameData.Coin, GameData.Experience, GameData.QuestionIndex));
		Assert.Null(QuestionStorage.GetQuestionData(Index));
	}

	[Fact]
	public void QuestionNotShippedIsDownloadedFromItsBlock()
	{
		// Question 5's alert and words come from the block file that the local Server serves.
		Progress(5);
		Load("Content");

		Assert.Equal("第5题", Label(Frame + "QuestionIndexLabel").text);
		Assert.Equal("粤菜", Label(Frame + "AlertTextLabel").text);
		Assert.Equal("白切鸡叉烧包烤鸭肠粉", string.Concat(Texts(Content + "/WordPanel")));
	}

	[Fact]
	public void FailedDownloadOpensTheAlertOnce()
	{
		Progress(60);
		Load("Content");
		// ErrorAlert is called again on top of the failed load. Exactly one AlertDialogue clone
		// must remain afterwards, and DialogueIsOpen must be set.
		GameObject.Find(Content).GetComponent<ContentInit>().ErrorAlert();

		Assert.Single(GameObject.Find(Content).transform.Cast<Transform>(), C => C.name == "AlertDialogue(Clone)");
		Assert.Equal("题目加载失败，\n请检查网络是否打开！", Label(Content + "/AlertDialogue(Clone)/Content/AlertLabel").text);
		Assert.True(GameData.DialogueIsOpen);
	}

	[Fact]
	public void NextBlockRowsAreSavedForTheLevelListOnce()
	{
		Progress(3);
		Load("Content");
		// Loading question 3 also stores the next block's rows, so indexes 26 and 27 read back
		// with types 5 and 6.
		Assert.Equal((5, 6), (QuestionStorage.GetQuestionDownloadRow(26).QuestionType, QuestionStorage.GetQuestionDownloadRow(27).QuestionType));

		// Overwrites block 1 with a single row. The second load finds the file exists and does not
		// rewrite it, so row 26 keeps type 1 and row 27 gives null.
		QuestionStorage.SavaDownQuestionData(1, new List<QuestionDownload> { new QuestionDownload { Index = 26, QuestionType = 1 } });
		Load("Content");

		Assert.Equal(1, QuestionStorage.GetQuestionDownloadRow(26).QuestionType);
		Assert.Null(QuestionStorage.GetQuestionDownloadRow(27));
	}
}
