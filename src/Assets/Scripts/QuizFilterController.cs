/*
 * Collects quiz settings: a list of filters plus word length, an include-all flag and a question
 * count defaulting to 100.
 */
using System.Collections.Generic;

//QUIZ FILTER PARAMETER
public class QuizFilterController
{
	//OPTION
	public List<QuizFilter> filters;

	//SUPER OPTION
	public int wordLength = 3;
	public bool includeAll = true;
	public int numQuestions = 100;

	public QuizFilterController()
	{
		filters = new List<QuizFilter>();
	}

	public void AddFilter(QuizFilter filt)
	{
		filters.Add (filt);
	}

}
