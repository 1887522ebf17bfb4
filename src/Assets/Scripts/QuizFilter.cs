/*
 * Holds one filter condition as public fields; the range defaults to 0 through 1000, and only
 * ToString has code.
 */
using UnityEngine;

public class QuizFilter
{
	public int control;
	public int command;

	public int lowerRange = 0;
	public int upperRange = 1000;

	public string matchString = "";
	public int matchValue = 0 ;

	/// <summary>
	/// Comparison codes numbered 0 to 4; this class only declares them and never compares anything
	/// itself.
	/// </summary>
	public const int GREATER = 0;
	public const int LESS = 1;
	public const int GREATER_EQUALS = 2;
	public const int LESS_EQUALS = 3;
	public const int EQUALS = 4;

	public bool and = true;
	public bool not = false;

	public override string ToString()
	{
		return "COMMAND : " + command.ToString() + 
			", CONTROL : " + control.ToString() +
			", LOWERRANGE : " + lowerRange.ToString()  +
			", UPPERRANGE : " + upperRange.ToString() +
			",MATCHSTRING : "+matchString +
			", MATCHVALUE : "+matchValue.ToString() +
			", AND : "+and.ToString() +
			", NOT : "+not.ToString();
	}
}
