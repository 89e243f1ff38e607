using UnityEngine;
using System.Collections.Generic;
using LitJson;

public class Questions {

	public const int TYPE_LUCKY = 3;
	public const int TYPE_GIFT = 4;

	static string ResQuestionPath = "SysData/Questions/QuestionConf_0_";

	public static int QuestionIndex;
	public static List<QuestionRow> QuestionList;

	// Reload reads the shipped block of 25 that holds Index; the list is null when none is shipped.
	public static QuestionRow GetQuestionRow(int Index, bool Reload){
		if(Reload){
			TextAsset asset = Resources.Load (ResQuestionPath + ((Index-1)/25).ToString()) as TextAsset;
			QuestionList = asset == null ? null : JsonMapper.ToObject<QuestionRows> (asset.text).Question;
		}
		if(QuestionList == null){
			return null;
		}
		foreach (QuestionRow item in QuestionList){
			if(item.Index == Index){
				return item;
			}
		}
		return null;
	}
}
