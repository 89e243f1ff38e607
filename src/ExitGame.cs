using UnityEngine;

public class ExitGame : MonoBehaviour {

	string AlertDialoguePath = "UIRes/Dialogues/ExitDialogue";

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
		Transform Anchor = GameObject.Find("Camera/Anchor/Panel/Content").transform;
		GameObject DialogueGo = Resources.Load<GameObject> (AlertDialoguePath);
		GameObject DialogueObj = Instantiate (DialogueGo) as GameObject;
		DialogueObj.transform.parent = Anchor;
		DialogueObj.transform.localScale = new Vector3 (1.0f, 1.0f, 1.0f);
	}
}
