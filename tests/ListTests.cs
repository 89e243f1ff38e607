/*
 * Checks the level list scene: pages of 20 items, which items are open or locked, their star and
 * type sprites, centring on the player's page, and adding or removing pages through ListPanel.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class ListTests : GameTest
{
	const string List = "Camera/Anchor/Panel/Content/List";

	static string[] Pages()
	{
		return GameObject.Find(List).transform.Cast<Transform>().Select(P => P.name + " " + P.childCount).ToArray();
	}

	static string Item(int Index)
	{
		// The page is QuestionPanel_000 followed by (Index-1)/20, so item 26 is on
		// QuestionPanel_0001 and item 61 on QuestionPanel_0003.
		Transform Item = GameObject.Find(List).transform.FindChild("QuestionPanel_000" + (Index - 1) / 20 + "/QuestionItem_" + Index);
		Transform Type = Item.FindChild("TypeSprite");
		return Item.FindChild("IndexLabel").GetComponent<UILabel>().text + (Item.FindChild("LockSprite").gameObject.activeSelf ? " locked " : " open ")
			+ Item.FindChild("StarSprite").GetComponent<UISprite>().spriteName + (Type.gameObject.activeSelf ? " " + Type.GetComponent<UISprite>().spriteName : "");
	}

	[Fact]
	public void ItemsUpToTheProgressAreOpenWithTheirStarsAndLaterOnesLockedWithTheirType()
	{
		// A saved progress entry for question 2 and a downloaded row for 26 give those items their
		// stars and type. Item 27 has neither, so it shows star0 with no type sprite.
		QuestionStorage.SavaQuestionData(new QuestionData { Index = 2, StarNumber = 2, QuestionType = 4 });
		QuestionStorage.SavaDownQuestionData(1, new List<QuestionDownload> { new QuestionDownload { Index = 26, QuestionType = 5 } });
		Progress(3);
		Load("leve");

		Assert.Equal(new[] { "QuestionPanel_0000 20", "QuestionPanel_0001 20", "QuestionPanel_0002 20" }, Pages());
		Assert.Equal(new[] { "1 open star0", "2 open star2 type4", "3 open star0", "4 locked star0 type1", "26 locked star0 type5", "27 locked star0" },
			new[] { 1, 2, 3, 4, 26, 27 }.Select(Item));
	}

	[Fact]
	public void ListIsCentredOnThePlayersPageAndAgainWhenTheLastPageHasItsItems()
	{
		// Progress 45 is on page (45-1)/20 = 2, so the list is centred at -2 × cellWidth = -400.
		Progress(45);
		Load("leve");
		Assert.Equal(5, Pages().Length);
		Assert.Equal(-400, GameObject.Find(List).transform.localPosition.x);

		// After the list is moved back to 0 and a last page is added, the frame runs that page's
		// Start, which recentres the list.
		GameObject.Find(List).transform.localPosition = new Vector3(0, 0, 0);
		GameObject.Find(List).GetComponent<ListPanel>().AddQuestionPanel(5, false);
		Player.Frame();

		Assert.Equal(-400, GameObject.Find(List).transform.localPosition.x);
	}

	[Fact]
	public void PagesAreAddedAndRemovedOnlyPastTheFirstThree()
	{
		Progress(1);
		Load("leve");
		ListPanel Panel = GameObject.Find(List).GetComponent<ListPanel>();

		// Indexes -1 and 2 add nothing. Index 3 adds QuestionPanel_0003, whose items are 61 to 80.
		Panel.AddQuestionPanel(-1, false);
		Panel.AddQuestionPanel(2, true);
		Panel.AddQuestionPanel(3, true);
		Player.Frame();
		Assert.Equal("QuestionPanel_0003 20", Pages().Last());
		Assert.Equal("61 locked star0", Item(61));

		// Pages 0 and 3 are removed while -1 and 2 are ignored, leaving pages 1 and 2.
		Panel.DelQuestionPanel(-1, true);
		Panel.DelQuestionPanel(2, false);
		Panel.DelQuestionPanel(0, true);
		Panel.DelQuestionPanel(3, false);
		Assert.Equal(new[] { "QuestionPanel_0001 20", "QuestionPanel_0002 20" }, Pages());
	}
}
