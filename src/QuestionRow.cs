/// <summary>
/// One question: its Index, type, alert text, reward count, experience, Answer, and the Words whose
/// characters are shown.
/// </summary>
public class QuestionRow
{
	public int Index;
	
	public int QuestionType;
	
	public string Alert;
	
	public int RewardCount;
	
	public int Experience;
	
	public string Answer;
	
	public string Words;
}
