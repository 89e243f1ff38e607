/// <summary>
/// The Index and QuestionType of a downloaded question row, stored in blocks of 25.
/// </summary>
public class QuestionDownload
{
	public int Index;
	
	public int QuestionType;
}
