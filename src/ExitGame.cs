/*
 * Opens the exit dialogue when Escape is pressed, unless a dialogue has already set
 * GameData.DialogueIsOpen. Opening it sets that flag too, so repeated presses open nothing more.
 */
using UnityEngine;

public class ExitGame : MonoBehaviour {

	string DialoguePath = "UIRes/Dialogues/ExitDialogue";

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
		if(!GameData.DialogueIsOpen && Input.GetKeyDown(KeyCode.Escape)){
			OpenDialogue();
		}
	}

	private void OpenDialogue(){
		GameData.DialogueIsOpen = true;
		// The dialogue is placed under the Content node found by path and reset to unit scale.
		Transform Content = GameObject.Find("Camera/Anchor/Panel/Content").transform;
		GameObject DialogueGo = Resources.Load<GameObject> (DialoguePath);
		GameObject DialogueObj = Instantiate (DialogueGo) as GameObject;
		DialogueObj.transform.parent = Content;
		DialogueObj.transform.localScale = new Vector3 (1.0f, 1.0f, 1.0f);
	}
}
