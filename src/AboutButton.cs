/*
 * Opens an info dialogue when clicked, filling it with coins, experience, a level sprite and
 * upgrade progress read from GameData, which Start initialises first. The dialogue is built from a
 * Resources prefab under the scene's Content transform. GameData.DialogueIsOpen is set so that
 * Panel's menu key will not open a second dialogue.
 */
using UnityEngine;

public class AboutButton : MonoBehaviour {
	string DialoguePath = "UIRes/Dialogues/InforDialogue";
	void Start () 
	{
		//初始化游戏得数据
		GameData.InitData ();
	}
	
	void Update () 
	{
		
	}

	void OnClick()
	{
		OpenDialogue ();
	}

	/// <summary>
	/// Gives press feedback by enlarging the button to 1.1 while it is held and restoring 1.0 on
	/// release.
	/// </summary>
	void OnPress(bool IsPress)
	{
		if (IsPress)
		{
			transform.localScale = new Vector3(1.1f, 1.1f, 1.1f);
		}
		else
		{
			transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
		}
	}
	
	void OpenDialogue()
	{
		//记录当前开关的状态
		GameData.DialogueIsOpen = true;
		//打开窗口
		Transform Content = GameObject.Find ("Camera/Anchor/Panel/Content").transform;
		
		GameObject Prefab = Resources.Load<GameObject> (DialoguePath);
		GameObject Dialogue = Instantiate (Prefab) as GameObject;
		// Setting parent keeps the world scale, so localScale is reset to 1 afterwards to match
		// the Content space.
		Dialogue.transform.parent = Content;
		Dialogue.transform.localScale = new Vector3 (1.0f, 1.0f, 1.0f);
		//赋值 
		string SCoin = "金币: " + GameData.Coin.ToString (); 
		Dialogue.transform.FindChild ("Content/ProssBar/CoinLabel").GetComponent<UILabel> ().text = SCoin;
		string SExperience = "经验: " + GameData.Experience.ToString ();
		Dialogue.transform.FindChild ("Content/ProssBar/ExperienceLabel").GetComponent<UILabel> ().text = SExperience;
		
		Dialogue.transform.FindChild ("Content/LeveSprite").GetComponent<UISprite> ().spriteName = GameData.GetLeveSpriteName ();
		string SProgress = "升级进度: ";
		// Values above 100 show as 99. Example: 45 gives the label "45%" and fill 0.45, while 150
		// gives 0.99. Dividing by 100.0f keeps float division so fillAmount stays between 0 and 1.
		int Progress = GameData.GetUpLeveProgress ();
		if (Progress > 100)  Progress = 99;
		float FProgress = Progress / 100.0f;
		SProgress += Progress.ToString ();
		SProgress += "%";
		Dialogue.transform.FindChild ("Content/ProssBar/BarSprite/ProssLabel").GetComponent<UILabel> ().text = SProgress;
		Dialogue.transform.FindChild ("Content/ProssBar/BarSprite").GetComponent<UISprite> ().fillAmount = FProgress;
	}
}
