/*
 * Builds one page of the level list. Start instantiates ItemObjct once for each entry in ItemList,
 * parents the clone here, and fills its index label, lock sprite, star sprite and type sprite from
 * the data. On the page flagged IsLast, the parent's ListPanelCenter is asked to recentre once all
 * items exist.
 */
using UnityEngine;
using System.Collections.Generic;

public class QuestionPanel : MonoBehaviour {

	public GameObject ItemObjct;
	public List<QuestionData> ItemList;
	public bool IsLast;

	void Start () {
		foreach(QuestionData Data in ItemList){
			GameObject Item = Instantiate (ItemObjct) as GameObject;
			Item.transform.parent = transform;
			Item.transform.localScale = new Vector3 (1.0f, 1.0f, 1.0f);
			// Renaming drops the "(Clone)" suffix, so each item can be found by its path as
			// QuestionItem_N.
			Item.name = "QuestionItem_" + Data.Index.ToString();
			Item.transform.FindChild("IndexLabel").GetComponent<UILabel>().text = Data.Index.ToString();
			Item.transform.FindChild("LockSprite").gameObject.SetActive(Data.IsLock);
			// StarNumber 2 gives the sprite "star2". QuestionType 0 keeps its sprite name "type0"
			// but hides that sprite.
			Item.transform.FindChild("StarSprite").GetComponent<UISprite>().spriteName = "star" + Data.StarNumber.ToString();
			Item.transform.FindChild("TypeSprite").GetComponent<UISprite>().spriteName = "type" + Data.QuestionType.ToString();
			Item.transform.FindChild("TypeSprite").gameObject.SetActive(Data.QuestionType != 0);
		}

		//最后一页加载完，重新居中
		if(IsLast){
			transform.parent.GetComponent<ListPanelCenter>().InitCenter();
		}
	}
}
