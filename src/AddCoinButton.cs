/*
 * Opens the mall dialogue when clicked, placing the Resources prefab under the Content transform
 * and setting GameData.DialogueIsOpen; pressing scales the button to 1.1 until release.
 */
using UnityEngine;

public class AddCoinButton : MonoBehaviour {
	string DialoguePath = "UIRes/Dialogues/MallDialogue";
	void Start () 
	{
		
	}

	void Update () 
	{
		
	}

	void OnClick()
	{
		OpenDialogue ();
	}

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
		
		// The path is relative to a Resources folder and has no file extension.
		GameObject Prefab = Resources.Load<GameObject> (DialoguePath);
		GameObject Dialogue = Instantiate (Prefab) as GameObject;
		Dialogue.transform.parent = Content; 
		Dialogue.transform.localScale = new Vector3 (1.0f, 1.0f, 1.0f);
	}
}
