/*
 * A button that grows to 1.1 scale while pressed and returns to 1 on release. A click opens the
 * online dialogue under the Content node and sets GameData.DialogueIsOpen, which blocks ExitGame's
 * Escape handling.
 */
using UnityEngine;

public class FreeCoinButton : MonoBehaviour {
	
	string DialoguePath = "UIRes/Dialogues/OnlineDialogue";

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	void OnPress(bool IsPress){
		if(IsPress){
			transform.localScale = new Vector3(1.1f,1.1f,1.1f);
		}else{
			transform.localScale = new Vector3(1.0f,1.0f,1.0f);
		}
	}

	void OnClick(){
		OpenDialogue();
	}

	private void OpenDialogue(){
		// The flag is set before the dialogue is created, so ExitGame cannot open its dialogue
		// over this one.
		GameData.DialogueIsOpen = true;
		Transform Content = GameObject.Find("Camera/Anchor/Panel/Content").transform;
		GameObject DialogueGo = Resources.Load<GameObject> (DialoguePath);
		GameObject DialogueObj = Instantiate (DialogueGo) as GameObject;
		DialogueObj.transform.parent = Content;
		DialogueObj.transform.localScale = new Vector3 (1.0f, 1.0f, 1.0f);
	}
}
