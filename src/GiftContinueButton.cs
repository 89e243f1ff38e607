/*
 * Continue button of the gift dialogue. A click adds CoinNumber to GameData.Coin unless SetOpened
 * was called, saves in either case, then closes the dialogue and reinitialises Content.
 */
using UnityEngine;

public class GiftContinueButton : MonoBehaviour {

	public int CoinNumber;
	private bool Opened;

	void Start () {
		transform.parent.FindChild("CoinLabel").GetComponent<UILabel>().text = "金币: " + CoinNumber.ToString();
	}

	//礼包已经领过
	public void SetOpened(){
		Opened = true;
	}

	void OnClick(){
		if(!Opened){
			GameData.Coin += CoinNumber;
		}
		GameData.SavaData();
		NextQuestion(transform.parent.parent.gameObject);
	}

	//关闭对话框，进入下一题
	public static void NextQuestion(GameObject Dialogue){
		Destroy(Dialogue);
		// Content is inactive while a dialogue is open, and GameObject.Find returns only active
		// objects, so Content is reached through its active parent.
		GameObject Content = GameObject.Find("Camera/Anchor/Panel").transform.FindChild("Content").gameObject;
		Content.SetActive(true);
		Content.GetComponent<ContentInit>().ReInit();
	}
}
