/*
 * Container whose single field, Question, holds the list of QuestionRow entries.
 */
using System.Collections.Generic;

public class QuestionRows
{
	public List<QuestionRow> Question;
}
