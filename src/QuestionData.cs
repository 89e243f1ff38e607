/// <summary>
/// Saved progress for one question, keyed by Index: stars, type, lock flag and EnableCount.
/// </summary>
public class QuestionData
{
	public int Index;
	
	public int StarNumber;
	
	public int QuestionType;
	
	public bool IsLock;
	
	public int EnableCount;
}
