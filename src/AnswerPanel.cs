/*
 * Rebuilds the answer area: the old children are destroyed, then one empty UILabel child is added
 * for each character of Question.Answer, so a four-character answer gives Answer_0 to Answer_3.
 */
using UnityEngine;

public class AnswerPanel : MonoBehaviour {

	public QuestionRow Question;

	//每个答案字一个空格
	public void InitAnswerPanel(){
		foreach(Transform Child in transform){
			Destroy(Child.gameObject);
		}
		for(int i = 0;i<Question.Answer.Length;i++){
			GameObject Slot = new GameObject("Answer_" + i.ToString());
			Slot.transform.parent = transform;
			Slot.transform.localScale = new Vector3 (1.0f, 1.0f, 1.0f);
			Slot.AddComponent<UILabel>();
		}
	}
}
