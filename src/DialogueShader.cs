/*
 * Stretches this object to the screen's pixel width and height on Awake and gives its child box
 * collider the same size.
 */
using UnityEngine;

public class DialogueShader : MonoBehaviour {

	// Use this for initialization
	void Awake () {
		float WidthScale = Screen.width;
		float HeightScale = Screen.height;
		
		transform.localScale = new Vector2(WidthScale,HeightScale);
		GetComponentInChildren<BoxCollider>().size = new Vector2(WidthScale,HeightScale);
	}
	
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	void OnPress(bool IsStart){
		if(IsStart){
			return;
		}	
	}
}
