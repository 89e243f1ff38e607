/*
 * Shows the characters of Question.Words as one single-character UILabel child each, named Word_0
 * upward. InitWordPanel only adds, so ClearChild must run before it or the old labels stay.
 */
using UnityEngine;

public class WordPanel : MonoBehaviour {

	public QuestionRow Question;

	public void InitWordPanel(){
		for(int i = 0;i<Question.Words.Length;i++){
			GameObject Word = new GameObject("Word_" + i.ToString());
			Word.transform.parent = transform;
			Word.transform.localScale = new Vector3 (1.0f, 1.0f, 1.0f);
			Word.AddComponent<UILabel>().text = Question.Words.Substring(i,1);
		}
	}

	public void ClearChild(){
		foreach(Transform Child in transform){
			Destroy(Child.gameObject);
		}
	}
}
