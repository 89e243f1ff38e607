/*
 * Reward panel. InitPanel adds the coins and experience, checks for a level rise before saving so
 * that a new level is stored, and shows both amounts. A click closes the dialogue through
 * GiftContinueButton.NextQuestion.
 */
using UnityEngine;

public class LuckyPanel : MonoBehaviour {

	public void InitPanel(int MaxVal,int Coin){
		GameData.Coin += Coin;
		GameData.Experience += MaxVal;
		GameData.CheckUpLeve();
		GameData.SavaData();

		transform.FindChild("CoinLabel").GetComponent<UILabel>().text = "金币: " + Coin.ToString();
		transform.FindChild("ExperienceLabel").GetComponent<UILabel>().text = "经验: " + MaxVal.ToString();
	}

	void OnClick(){
		GiftContinueButton.NextQuestion(transform.parent.parent.gameObject);
	}
}
