/*
 * Drives the menu scene through the GameTest harness and checks what the player would see: label
 * texts, sprite fills, button scales, spawned dialogue clones, logged Android calls and saved
 * values. Each test loads a scene with Load, acts through Click, SendMessage, Input.Key followed
 * by Player.Frame, or direct Panel calls, then finds objects by their path under Content. Saved
 * state lives in GameData and DSetting, so some tests re-read it with InitData or Init before
 * asserting.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class MenuTests : GameTest
{
	const string Content = "Camera/Anchor/Panel/Content";

	/// <summary>
	/// Reads the UILabel text at a path below Content, so the assertions only need to name the part
	/// of the path inside the dialogue.
	/// </summary>
	static string Text(string Path)
	{
		return GameObject.Find(Content + "/" + Path).GetComponent<UILabel>().text;
	}

	[Fact]
	public void AboutButtonShowsSavedCoinsExperienceAndLevel()
	{
		// The values are saved before Load so that the scene starts with them; with 250 experience
		// at level 1, the test expects both the 99% label and a 0.99 fill.
		GameData.InitData();
		GameData.Coin = 30;
		GameData.Experience = 250;
		GameData.Leve = 1;
		GameData.SavaData();
		Load("Main");

		Click(Content + "/AboutButton");

		Assert.Equal("金币: 30", Text("InforDialogue(Clone)/Content/ProssBar/CoinLabel"));
		Assert.Equal("经验: 250", Text("InforDialogue(Clone)/Content/ProssBar/ExperienceLabel"));
		Assert.Equal("升级进度: 99%", Text("InforDialogue(Clone)/Content/ProssBar/BarSprite/ProssLabel"));
		Assert.Equal(0.99f, GameObject.Find(Content + "/InforDialogue(Clone)/Content/ProssBar/BarSprite").GetComponent<UISprite>().fillAmount);
		Assert.Equal("zi21", GameObject.Find(Content + "/InforDialogue(Clone)/Content/LeveSprite").GetComponent<UISprite>().spriteName);
	}

	[Theory]
	[InlineData("AddCoinButton", "MallDialogue")]
	[InlineData("FreeCoinButton", "OnlineDialogue")]
	public void ButtonGrowsWhilePressedAndOpensItsDialogue(string Button, string Dialogue)
	{
		Load("Main");
		GameObject Target = GameObject.Find(Content + "/" + Button);

		// OnPress is sent by itself so that the pressed 1.1 scale can be checked first; Click must
		// then bring the scale back to 1 and open the dialogue.
		Target.SendMessage("OnPress", true);
		Assert.Equal(new Vector3(1.1f, 1.1f, 1.1f), Target.transform.localScale);
		Click(Content + "/" + Button);

		Assert.Equal(new Vector3(1, 1, 1), Target.transform.localScale);
		Assert.NotNull(GameObject.Find(Content + "/" + Dialogue + "(Clone)"));
		Assert.True(GameData.DialogueIsOpen);
	}

	[Theory]
	[InlineData(KeyCode.Escape, "ExitDialogue")]
	[InlineData(KeyCode.Menu, "SettingDialogue")]
	public void KeyOpensItsDialogueOnlyWhenNoneIsOpen(KeyCode Key, string Dialogue)
	{
		Load("Main");
		int Before = GameObject.Find(Content).transform.childCount;

		// The key under test is pressed first, then both keys are pressed again; the child count
		// growing by exactly one shows that the later presses open nothing while a dialogue is
		// open.
		Input.Key = Key;
		Player.Frame();
		Input.Key = KeyCode.Escape;
		Player.Frame();
		Input.Key = KeyCode.Menu;
		Player.Frame();

		Assert.NotNull(GameObject.Find(Content + "/" + Dialogue + "(Clone)"));
		Assert.Equal(Before + 1, GameObject.Find(Content).transform.childCount);
	}

	[Theory]
	[InlineData("Main", "Android: CloseBannerADV()")]
	[InlineData("Content", "Android: OpenBannerADV()")]
	public void BannerFollowsTheSceneAndHomeKeyIsToldUnlessAnOrderIsUnderWay(string Scene, string Banner)
	{
		Load(Scene);
		GameObject Panel = GameObject.Find("Camera/Anchor/Panel");
		// While OnOrder is set, a pause must not log OnExitByHome; after it is cleared, the same
		// pause must log both the banner call for this scene and OnExitByHome.
		GameData.OnOrder = true;
		Panel.SendMessage("OnApplicationPause", true);
		Assert.DoesNotContain("OnExitByHome", Log.ToString());

		GameData.OnOrder = false;
		Panel.SendMessage("OnApplicationPause", true);

		Assert.Contains(Banner, Log.ToString());
		Assert.Contains("Android: OnExitByHome()", Log.ToString());
	}

	[Fact]
	public void AndroidCallbacksGiveCoinsAndShareRewardOnceADay()
	{
		Load("Main");
		Panel Panel = GameObject.Find("Camera/Anchor/Panel").GetComponent<Panel>();

		// After these four calls the saved total must be 30 and exactly one OpenToast line may
		// appear; InitData re-reads the saved coins.
		Panel.AndroidCallBack("Coin&20");
		Panel.AndroidCallBack("Coin&10");
		Panel.AndroidCallBack("Coin&10");
		Panel.AndroidCallBack("Coin");
		GameData.InitData();

		Assert.Equal(30, GameData.Coin);
		Assert.Single(Log.ToString().Split('\n'), L => L.StartsWith("Android: OpenToast("));
	}

	[Fact]
	public void AndroidSetUserKeepsTheFirstName()
	{
		Load("Main");
		Panel Panel = GameObject.Find("Camera/Anchor/Panel").GetComponent<Panel>();

		// A second name and a value without an ampersand must both leave the first name in place;
		// DSetting.Init re-reads what was stored.
		Panel.AndroidSetUser("x&Ann");
		Panel.AndroidSetUser("x&Bob");
		Panel.AndroidSetUser("Carl");
		DSetting.Init();

		Assert.Equal("Ann", DSetting.PlayerName);
	}

	[Fact]
	public void BackgroundMusicIsMadeOnce()
	{
		// Loading Main a second time must not add a second object tagged BgMusic.
		Load("Main");
		Load("Main");

		Assert.Single(Player.All(), G => G.tag == "BgMusic");
	}

	[Fact]
	public void LandscapeSceneAndDialogueFitANarrowerScreen()
	{
		// Only the width is changed; the third argument of Assert.Equal compares to three decimal
		// places.
		Screen.width = 800;
		Load("Main");
		Click(Content + "/AddCoinButton");

		Assert.Equal(0.8782f, GameObject.Find("Camera/Anchor/Panel").transform.localScale.x, 3);
		Assert.Equal(0.8432f, GameObject.Find(Content).transform.localScale.x, 3);
		Assert.Equal(new Vector3(800, 480, 0), GameObject.Find(Content + "/MallDialogue(Clone)/Background").transform.localScale);
		Assert.Equal(new Vector3(800, 480, 0), GameObject.Find(Content + "/MallDialogue(Clone)/Background").GetComponent<BoxCollider>().size);
	}

	[Fact]
	public void PortraitDesignFitsAWiderScreen()
	{
		Screen.width = 768;
		Screen.height = 1024;
		GameObject Panel = new GameObject("Panel");
		GameObject Content = new GameObject("Content");
		// Both objects stay inactive while the components are added, so the standard sizes are set
		// before those components run on activation.
		Panel.SetActive(false);
		Content.SetActive(false);
		UIAdaptation Adaptation = Panel.AddComponent<UIAdaptation>();
		ContentAdjustor Adjustor = Content.AddComponent<ContentAdjustor>();
		Adaptation.standard_width = Adjustor.standard_width = 480;
		Adaptation.standard_height = Adjustor.standard_height = 854;

		Panel.SetActive(true);
		Content.SetActive(true);

		Assert.Equal(0.8993f, Panel.transform.localScale.x, 3);
		Assert.Equal(0.6745f, Content.transform.localScale.x, 3);
	}
}
