/*
 * Holds the data for one question as plain public fields with no logic: five string lists, two
 * integer lists, the alphagram and three counters.
 */
using System.Collections.Generic;

public class QuestionHolder
{
	public List<string> anagrams = new List<string>();
	public List<string> backHooks = new List<string>();
	public List<string> frontHooks = new List<string>();
	public List<string> innerFrontHooks = new List<string>();
	public List<string> innerBackHooks = new List<string>();

	public List<int> play = new List<int>();
	public List<int> prob = new List<int>();

	public string alphagram = "";
	public int uniqueCount;

	public int lowestPlay = 0;
	public int lowestProb = 0;
}
