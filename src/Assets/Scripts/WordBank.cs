/*
 * Holds a word list as parallel per-row lists (word, alphagram, front and back hooks, inner-hook
 * markers, playability, probability) plus a second parallel pair of distinct alphagrams and their
 * group sizes, and offers loading, merging, lookup and filtering over them. Lines are parsed one
 * at a time by LoadWord, either all at once by LoadWords or in chunks through AsyncLoadStart
 * followed by repeated AsyncLoadWords calls; in every path the last group's size is appended only
 * once the input runs out. Lookups and merges assume rows sharing an alphagram sit next to each
 * other, in the same order as uniques. The two Strip overloads build filtered copies of the lists
 * and swap them in.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Row i means the same word in alphagrams, anagrams, frontHooks, backHooks, innerFronts,
/// innerBacks, playability and probability, so any code that adds or removes a row must touch each
/// of these lists together; uniques[j] and uniqueCounts[j] describe one alphagram group.
/// </summary>
public class WordBank 
{
	// Lists indexed by card number
	public List<string> alphagrams;
	/// <summary>
	/// The words themselves; alphagrams[i] is Alphagram(anagrams[i]) for rows added by LoadWord.
	/// </summary>
	public List<string> anagrams;
	/// <summary>
	/// Front hooks exactly as read from the first field of a line; the hook filters in Strip
	/// compare against them in lowercase.
	/// </summary>
	public List<string> frontHooks;
	public List<string> backHooks;	
	public List<string> uniques; //Unique alphagrams
    /// <summary>
    /// Size of each alphagram group, counted as a run of consecutive rows, e.g. rows ACT, ACT, ACT,
    /// DGO give uniques [ACT, DGO] and counts [3, 1].
    /// </summary>
    public List<int> uniqueCounts;

	// Extra data one might find in WordUpdateData tables
	public List<int> cardboxScore;
	public List<string> cardboxTimestamp;
	/// <summary>
	/// Parsed from the digits of the line's playability field, or -1 when the line has none.
	/// </summary>
	public List<int> playability;
	/// <summary>
	/// The row's load position offset by startProb, e.g. with startProb 0 the third word loaded
	/// gets 2.
	/// </summary>
	public List<int> probability;
	/// <summary>
	/// Holds "." when the word was read with a leading dot and "" otherwise; innerBacks does the
	/// same for a trailing dot.
	/// </summary>
	public List<string> innerFronts;
	public List<string> innerBacks;

	public bool cardbox;					// Used by Cardbox class to make sure we only
											// make one cardbox per device

	public string listname;					// Text file's name
	public int wordListCode;				// Code corresponding to which list this is

	/// <summary>
	/// Opened by AsyncLoadStart(string) and closed by AsyncLoadWords when ReadLine returns null.
	/// </summary>
	private System.IO.StreamReader asyncReader;	// For async word loading
	/// <summary>
	/// Full path of the file being loaded in chunks, built under Application.persistentDataPath.
	/// </summary>
	public string asyncName;
	public int numAlphas = 100;
	/// <summary>
	/// Upper bound on how many lines one AsyncLoadWords call parses.
	/// </summary>
	public int loadAtOnce = 1000;
	/// <summary>
	/// Set when a chunked load starts and cleared once the input is exhausted or the file does not
	/// exist, so it marks whether more AsyncLoadWords calls have work to do.
	/// </summary>
	public bool asyncLoad;
	/// <summary>
	/// Reset to 0 by both AsyncLoadStart overloads; only the file branch of AsyncLoadWords
	/// increments it, once per line read.
	/// </summary>
	public float loadProg;					// For async load progress bars
	/// <summary>
	/// Offset into assetList where the next chunk starts; advanced by loadAtOnce after every
	/// asset-branch call.
	/// </summary>
	private int loadProgInt;

    private TextAsset textAsset;			// Used in async word loading
	/// <summary>
	/// Chooses which branch AsyncLoadWords takes; set by whichever AsyncLoadStart overload ran
	/// last.
	/// </summary>
	private bool loadingFromAsset;			// from txt files
    /// <summary>
    /// The text asset split on '\n', one entry per line, so a '\r' left at a line end is just a
    /// separator to LoadWord.
    /// </summary>
    private List<string> assetList;

	/// <summary>
	/// Length of the current run of equal alphagrams; together with lastAlpha it carries across
	/// LoadWord calls so a group split between two chunks is still counted as one run.
	/// </summary>
	private int lastCount;
	/// <summary>
	/// Alphagram of the previous loaded row; the empty starting value tells LoadWord there is no
	/// earlier run to close.
	/// </summary>
	private string lastAlpha = "";

	/// <summary>
	/// Added to every probability value LoadWord assigns, so a bank can continue the numbering of
	/// another list.
	/// </summary>
	public int startProb;			

	/// <summary>
	/// Creates empty lists and leaves listname unset; Copy relies on this before appending another
	/// bank's rows.
	/// </summary>
	public WordBank()
	{
		alphagrams = new List<string>();
		anagrams = new List<string>();
		uniques = new List<string>();
		backHooks = new List<string>();
		frontHooks = new List<string>();
        uniqueCounts = new List<int>();
		playability = new List<int>();

		probability = new List<int>();
		innerBacks = new List<string>();
		innerFronts = new List<string>();
	}

	/// <summary>
	/// Creates the lists and then loads the file synchronously through LoadWords, so all rows exist
	/// when the constructor returns.
	/// </summary>
	public WordBank(string name)
	{
		alphagrams = new List<string>();
		anagrams = new List<string>();
		uniques = new List<string>();
		backHooks = new List<string>();
		frontHooks = new List<string>();
        uniqueCounts = new List<int>();
		playability = new List<int>();
		probability = new List<int>();
		innerFronts = new List<string>();
		innerBacks = new List<string>();

		listname = name;
		LoadWords(listname);
	}

	/// <summary>
	/// Builds a fresh bank and appends all of this bank's rows into it, giving new lists whose
	/// later changes do not affect this bank; name, code and loading state are not carried over.
	/// </summary>
	public WordBank Copy()
	{
		WordBank bank = new WordBank();
		bank.Congrue(this);
		return bank;
	}

	/// <summary>
	/// Appends each list of the other bank onto the matching list here with no duplicate check, so
	/// an alphagram present in both ends up twice in uniques; SafeCongrue is the merge that skips
	/// groups already present.
	/// </summary>
	public void Congrue(WordBank bank)
	{
		alphagrams.AddRange(bank.alphagrams);
		anagrams.AddRange(bank.anagrams);
		uniques.AddRange(bank.uniques);
		backHooks.AddRange(bank.backHooks);
		frontHooks.AddRange(bank.frontHooks);
        uniqueCounts.AddRange(bank.uniqueCounts);
		playability.AddRange(bank.playability);

		probability.AddRange(bank.probability);
		innerBacks.AddRange(bank.innerBacks);
		innerFronts.AddRange(bank.innerFronts);
	}

	/// <summary>
	/// Merges another bank group by group, adding only alphagrams not yet in this bank's uniques
	/// and copying every row of each new group.
	/// </summary>
	public void SafeCongrue(WordBank bank)
	{
		int ii = 0;
		int groupStart = 0;

		for(ii = 0; ii < bank.uniques.Count; ii++)
		{
			// Groups already present here are skipped whole, so a word is never merged into an
			// existing group.
			if(!uniques.Contains(bank.uniques[ii]))
			{
				uniques.Add(bank.uniques[ii]);
				uniqueCounts.Add(bank.uniqueCounts[ii]);
				// The group's rows are found as a block starting at the first row with that
				// alphagram and running uniqueCounts[ii] rows, which holds only while the source
				// keeps each group contiguous.
				groupStart = bank.alphagrams.IndexOf(bank.uniques[ii]);
				for(int jj = groupStart; jj < groupStart+bank.uniqueCounts[ii]; jj++)
				{
					anagrams.Add(bank.anagrams[jj]);
					backHooks.Add(bank.backHooks[jj]);
					frontHooks.Add(bank.frontHooks[jj]);
					alphagrams.Add(bank.alphagrams[jj]);

					innerBacks.Add(bank.innerBacks[jj]);
					innerFronts.Add(bank.innerFronts[jj]);
					// Playability and probability are extended only while this bank's list stays
					// one row behind anagrams, i.e. in step with it, and the source has values:
					// with 10 words and 10 scores the 11th word brings its score, but with 10
					// words and an empty list the list stays empty rather than going out of step.
					if(playability.Count == anagrams.Count - 1 && bank.playability.Count > 0)
						playability.Add(bank.playability[jj]);
					if(probability.Count == anagrams.Count - 1 && bank.probability.Count > 0)
						probability.Add(bank.probability[jj]);
				}
			}
		}
	}

	// Gets an alphagram based on random index
	public string FetchAlpha()
	{
		// Picks one distinct alphagram uniformly; Random.Range with int arguments excludes the
		// upper bound, so every index 0..Count-1 is possible, and at least one alphagram must
		// exist.
		return uniques[Random.Range(0,uniques.Count)];
	}

	// Get an alphagram based on excluding a set of alphs it shouldn't be
	// Good for chaining and other things where you don't want to see two of one alpha
	public string FetchAlpha(List<string> dupes)
	{
		// Collects the distinct alphagrams not listed in dupes; when dupes is empty every
		// alphagram qualifies and Contains is never called.
		List<string> okays = new List<string>();

		for(int i = 0; i < uniques.Count; i++)
		{
			if(dupes.Count == 0 || !dupes.Contains(uniques[i]))
				okays.Add(uniques[i]);
		}

		// Requires at least one alphagram to survive the exclusion, since the pick indexes into
		// okays.
		return okays[Random.Range(0,okays.Count)];	
	}


	// Finds all alphagrams that match the specified one, wasteful af
	public List<string> FetchAlphas(string alpha)
	{
		List<string> alphas = new List<string>();
		int i = 0;
		bool found = false;
		// Scans rows in order and stops at the first mismatch after a match, so only the first
		// contiguous block of matching rows is returned; the result holds the alphagram once per
		// word in its group, and is empty when nothing matches.
		for(i = 0; i < alphagrams.Count; i++)
		{
			if(alphagrams[i].Equals(alpha))
			{
				alphas.Add(alphagrams[i]);
				found = true;
			}
			else if(found)
				break;
		}
		return alphas;
	}

	// Finds words in the word bank that match a certain
	// alphagram and loads them into a list when its called
	public List<string> FetchWords(string alpha)
	{
		// Returns the words of the group in row order, using the same scan that ends at the first
		// row after the group.
		List<string> words = new List<string>();
		int i = 0;
		bool found = false;
		for(i = 0; i < alphagrams.Count; i++)
		{
			if(alphagrams[i].Equals(alpha))
			{
				words.Add(anagrams[i]);
				found = true;
			}
			else if(found)
				break;
		}
		return words;
	}

	/// <summary>
	/// Returns the group size once per row of the group, e.g. a three-word group gives [3, 3, 3];
	/// the size is looked up in uniqueCounts through the position of alpha in uniques.
	/// </summary>
	public List<int> FetchCounts(string alpha)
	{
		List<int> counts = new List<int>();
		int i = 0;
		bool found = false;
		for(i = 0; i < alphagrams.Count; i++)
		{
			if(alphagrams[i].Equals(alpha))
			{
				counts.Add(uniqueCounts[uniques.IndexOf(alpha)]);
				found = true;
			}
			else if(found)
				break;
		}
		return counts;
	}

	/// <summary>
	/// Collects the front hooks of each row in the group, in row order, stopping after the group's
	/// contiguous block.
	/// </summary>
	public List<string> FetchFronts(string alpha)
	{
		List<string> fronts = new List<string>();
		int i = 0;
		bool found = false;
		for(i = 0; i < alphagrams.Count; i++)
		{
			if(alphagrams[i].Equals(alpha))
			{
				fronts.Add(frontHooks[i]);
				found = true;
			}
			else if(found)
				break;
		}
		return fronts;
	}

	// Gets the back hooks for a certain alpha
	public List<string> FetchBacks(string alpha)
	{
		// Same scan as FetchWords, returning backHooks entries instead of words.
		List<string> backs = new List<string>();
		int i = 0;
		bool found = false;
		for(i = 0; i < alphagrams.Count; i++)
		{
			if(alphagrams[i].Equals(alpha))
			{
				backs.Add(backHooks[i]);
				found = true;
			}
			else if(found)
				break;
		}
		return backs;
	}

	/// <summary>
	/// Returns the inner-front markers ("." or "") of the group's rows, in row order.
	/// </summary>
	public List<string> FetchInnerFronts(string alpha)
	{
		List<string> fronts = new List<string>();
		int i = 0;
		bool found = false;
		for(i = 0; i < alphagrams.Count; i++)
		{
			if(alphagrams[i].Equals(alpha))
			{
				fronts.Add(innerFronts[i]);
				found = true;
			}
			else if(found)
				break;
		}
		return fronts;
	}

	// Gets the inner back hooks for a certain alpha
	public List<string> FetchInnerBacks(string alpha)
	{
		// Returns the inner-back markers of the group's rows, ending the scan after the group.
		List<string> backs = new List<string>();
		int i = 0;
		bool found = false;
		for(i = 0; i < alphagrams.Count; i++)
		{
			if(alphagrams[i].Equals(alpha))
			{
				backs.Add(innerBacks[i]);
				found = true;
			}
			else if(found)
				break;
		}
		return backs;
	}


	// Starts async text file reading
	public void AsyncLoadStart(string name)
	{
		// The list is looked for as name plus ".txt" under Application.persistentDataPath, the
		// same place LoadWords reads from.
		asyncName = Application.persistentDataPath + "/" + name + ".txt";

        // Only an existing file starts a chunked load; the reader stays open until AsyncLoadWords
        // reaches its end.
        if (System.IO.File.Exists(asyncName))
        {
            asyncReader = System.IO.File.OpenText(asyncName);
            loadProg = 0;
            asyncLoad = true;
            loadingFromAsset = false;
        }
        else
        {
            // With no file, asyncLoad stays false and no reader is opened.
            asyncLoad = false;
            // Don't load words anywhere else cause this should always work then
        }
	}
	    
    //List Codes 14 - 16 are time zero WR lists
    //17 - 20 are Prefix, Suffix, Special List, Contains all vowels, sorta just in here for now
    public void Strip(QuizFilterController cont, int listIndex)
    {
        // With no filters the bank is left untouched, rather than every row being dropped for
        // never reaching an accepting state.
        if(cont.filters.Count == 0)
            return;

        int i, j, k, nex;
        string word = "", ap = "", bh = "", fh = "", last = "", ib = "", ifr = "";
        
        int playab = 0, probab = 0;

        bool add = true, ors = false, haveProb = false, havePlay = false;
        bool includeAll = false;
        int matchState = 0;


        // Looks up the Saver component on the object tagged "Saver"; GetIncludeAllSetting is
        // called before cont.includeAll is copied below.
        var save = GameObject.FindGameObjectWithTag("Saver").GetComponent<Saver>();
        
        save.GetIncludeAllSetting(); 
        // The local includeAll gates the rewind step and is switched off after a rewind, while
        // cont.includeAll stays the fixed setting for the whole pass.
        includeAll = cont.includeAll;

        List<QuizFilter> filters = cont.filters;
        List<string> nUniques = new List<string>();
        List<int> nUniqueCounts = new List<int>();

        List<string> nBackHooks = new List<string>();
        List<string> nFrontHooks = new List<string>();
        List<string> nAlphagrams = new List<string>();
        List<string> nAnagrams = new List<string>();
        
        List<string> nInnerFronts = new List<string>();
        List<string> nInnerBacks = new List<string>();

        List<int> nProbability = new List<int>();
        List<int> nPlayability = new List<int>();

        // Playability and probability are read and rebuilt only when they hold data, so an empty
        // list stays empty instead of being indexed.
        if(probability != null && probability.Count > 0)
        {
            haveProb = true;
        }
        if(playability != null && playability.Count > 0)
        {
            havePlay = true;
        }

        string lastAlphagram = "";
        int alphaCounter = 0;
        int skipAmount = 0; 
        // Walks every row once, except that a rewind can send i back to the start of the current
        // alphagram group; the kept rows go into the n-prefixed lists, which replace the bank's
        // lists at the end.
        for(i = 0; i < anagrams.Count; i++)
        {
            word = anagrams[i] ;
            bh = backHooks[i];
            fh = frontHooks[i];
            ap = alphagrams[i];

            ifr = innerFronts[i];
            ib = innerBacks[i];

            if(havePlay)
                playab = playability[i];
            if(haveProb)
                probab = probability[i];

            // While rewinding is allowed, alphaCounter is this row's position within its alphagram
            // group, 0 for the group's first row.
            if(includeAll)
            {
                if(ap.Equals(lastAlphagram))
                {
                    alphaCounter++;
                }
                else
                {
                    alphaCounter = 0;
                    lastAlphagram = ap;          
                }
            }
            else
            {
                // After a rewind, counting stays off until the next alphagram begins, which
                // re-enables it with the counter at 0, so each group can rewind at most once.
                if(cont.includeAll && !ap.Equals(lastAlphagram))
                {
                    lastAlphagram = ap;          
                    alphaCounter = 0;
                    includeAll = true;
                }
            }
            add = true;

            // With include-all on, a row whose alphagram equals that of the last accepted row
            // skips the filters and is accepted at once, so one passing word brings in the rest of
            // its group; last is cleared whenever a row is rejected.
            matchState = 0;
            if(cont.includeAll)
            {
                if(ap.Equals(last))
                {
                    if(ors)
                        matchState = 2;
                    else
                        matchState = 1;
                }
            }

            if(matchState < 1)
            {
                // Each filter sets add for this row; an and-filter that fails rejects the row and
                // an or-filter that matches accepts it, both ending the loop early.
                for(j = 0; j < filters.Count; j++)
                {
                    // Substring test on the word itself, not on the alphagram.
                    if(filters[j].command == CustomFilter.CONTAINS_PATTERN)
                    {
                        if(word.Contains(filters[j].matchString))
                            add = true;
                        else
                            add = false;
                    }

                    else if(filters[j].command == CustomFilter.CONTAINS_LETTERS)
                    {
                        // First checks that each listed letter occurs in the word at all, then
                        // that the word holds enough copies of every letter.
                        add = true;
                        for(k = 0; k < filters[j].matchString.Length; k++)
                        {
                            if(!word.Contains(filters[j].matchString[k].ToString()))
                            {
                                add = false;
                                break;
                            }
                        }
                        // Consumes one listed letter for each matching word letter and passes when
                        // none remain, e.g. letters "EE" pass on TREE but fail on TEN, where one E
                        // is left over.
                        if(add)
                        {     
                            add = false;   
                            List<string> anagChars = new List<string>();
                            for(k = 0; k < filters[j].matchString.Length; k++)
                            anagChars.Add(filters[j].matchString[k].ToString());
                            for(k = 0; k < word.Length; k++)
                            {
                                for(int l = 0; l < anagChars.Count; l++)
                                {
                                    if(anagChars[l].Equals(word[k].ToString()))
                                    {
                                        anagChars.RemoveAt(l);
                                        break;
                                    }
                                }
                                if(anagChars.Count <= 0)
                                    break;
                            }
                            if(anagChars.Count <= 0)
                                add = true;
                            else
                                add = false;
                        }
                    }
                    else if(filters[j].command == CustomFilter.ENDS_WITH)
                    {
                        if(word.EndsWith(filters[j].matchString))
                            add = true;
                        else
                            add = false;
                    }
                    else if(filters[j].command == CustomFilter.STARTS_WITH)
                    {
                        if(word.StartsWith(filters[j].matchString))
                            add = true;
                        else
                            add = false;
                    }
                    else if(filters[j].command == CustomFilter.BACK_HOOK)
                    {
                        // An empty match string asks for words with no back hooks at all;
                        // otherwise every listed letter, lowercased, must appear in the hook
                        // string.
                        add = true;
                        if(filters[j].matchString == "")
                        {
                            if(bh == "")
                                add = true;
                            else
                                add = false;
                        }
                        else
                        {
                            for(k = 0; k < filters[j].matchString.Length; k++)
                            {
                                // A single letter missing from the hooks rejects the word for this
                                // filter.
                                if(!bh.Contains(filters[j].matchString[k].ToString().ToLower()))
                                {
                                    add = false;
                                    break;
                                }
                            }
                        }
                    }
                    else if(filters[j].command == CustomFilter.FRONT_HOOK)
                    {
                        // Mirrors the back-hook case on the front hooks: an empty match string
                        // requires no front hooks, otherwise all listed letters must be present.
                        add = true;
                        if(filters[j].matchString == "")
                        {
                            if(fh == "")
                                add = true;
                            else
                                add = false;
                        }
                        else
                        {
                            for(k = 0; k < filters[j].matchString.Length; k++)
                            {
                                if(!fh.Contains(filters[j].matchString[k].ToString().ToLower()))
                                {
                                    add = false;
                                    break;
                                }
                            }
                        }   
                    }
                    else if(filters[j].command == CustomFilter.NUM_VOWELS)
                    {
                        // Counts only the uppercase letters A, E, I, O and U of the alphagram, so
                        // Y is never a vowel here; the range check is inclusive at both ends.
                        int numV = 0;
                        for(k = 0; k < ap.Length; k++)
                        {
                            switch(ap[k])
                            {
                                case 'A':
                                case 'E':
                                case 'I':
                                case 'O':
                                case 'U':
                                    numV++;
                                    break;
                                default:
                                    break;
                            }
                        }

                        if(numV >= filters[j].lowerRange && numV <= filters[j].upperRange)
                            add = true;
                        else
                            add = false;
                    }
                    else if(filters[j].command == CustomFilter.PROB_RANGE)
                    {
                        // Position is the row index plus listIndex, 0-based, while the filter
                        // range is 1-based, hence the minus 1; with include-all a row also passes
                        // when its group would reach into the range, e.g. range 10..20 is 9..19,
                        // so a row at 7 in a group of 3 passes since 7+3-1 = 9, and so does a row
                        // at 21 since 21-3+1 = 19.
                        if(cont.includeAll)
                        {
                            int uniqueIndex = uniques.IndexOf(ap);
                            nex = 1;
                            if(uniqueIndex > -1)
                                nex = uniqueCounts[uniqueIndex];
                            if((i+listIndex >= filters[j].lowerRange - 1 && i+listIndex <= filters[j].upperRange - 1)  || 
                            (i+listIndex < filters[j].lowerRange - 1 && i+listIndex+nex-1 >= filters[j].lowerRange - 1) ||
                            (i+listIndex > filters[j].upperRange - 1 && i+listIndex-nex+1 <= filters[j].upperRange - 1))
                                add = true;
                            else
                                add = false;
                        }
                        //Keeps things always nice and the same if you have include all off
                        else if(i+listIndex >= filters[j].lowerRange - 1 && i+listIndex <= filters[j].upperRange - 1)
                            add = true;
                        else
                            add = false;

                    }
                    else if(filters[j].command == CustomFilter.PLAY_RANGE)
                    {
                        // Reads the score at the word's first row and tests it against the range
                        // minus 1, e.g. range 1..100 accepts scores 0..99, so a missing score of
                        // -1 fails unless the lower bound is 0.
                        int wordIndex = anagrams.IndexOf(word);
                        nex = 1;
                        if(wordIndex > -1)
                            nex = playability[wordIndex];
                        if(nex >= filters[j].lowerRange - 1 && nex <= filters[j].upperRange - 1)
                            add = true;
                        else
                            add = false;

                    }
                    else if(filters[j].command == CustomFilter.NUM_ANAG)
                    {
                        // The word's group size must lie within the inclusive range.
                        nex = uniques.IndexOf(ap);
                        nex = uniqueCounts[nex];
                        if(nex >= filters[j].lowerRange && nex <= filters[j].upperRange)
                            add = true;
                        else
                            add = false;
                    }
                    // A non-negated and-filter fails when add is false and a negated one when add
                    // is true; a pass only records matchState 1 and evaluation moves on to the
                    // next filter.
                    if(filters[j].and)
                    {
                        if(add == filters[j].not)
                        {
                            matchState = -1;
                            break;
                        }
                        else
                            matchState = 1;
                    }
                    else
                    {
                        // Once any or-filter is evaluated, ors stays true for later rows, and
                        // acceptance then needs matchState 2, a matching or-filter, rather than
                        // all and-filters passing.
                        ors = true;
                        if(add != filters[j].not)
                        {
                            matchState = 2;
                            break;
                        }
                    }
                }

                // A row that passes on its own after earlier words of its group were rejected
                // records how far back the group begins, so the group is revisited once the row is
                // stored.
                if((!ors && matchState == 1) || (ors && matchState == 2))
                {
                    if(includeAll && alphaCounter > 0)
                    {
                        skipAmount = alphaCounter ;
                        alphaCounter = 0;
                        includeAll = false;
                    }
                }
            }

            // Accepted rows are stored once; a word already kept, such as one reached again after
            // a rewind, is not added a second time.
            if((!ors && matchState == 1) || (ors && matchState == 2))
            {   
                if(!nAnagrams.Contains(word))
                {    
                    nBackHooks.Add(bh);
                    nFrontHooks.Add(fh);
                    nAnagrams.Add(word);
                    nAlphagrams.Add(ap);
                    nInnerFronts.Add(ifr);
                    nInnerBacks.Add(ib);

                    if(havePlay)
                    {
                        nPlayability.Add(playab);
                    }


                    if(haveProb)
                    {
                        nProbability.Add(probab);
                    }
                    
                    // Group sizes are rebuilt by counting kept rows per alphagram in the order
                    // groups first appear.
                    k = nUniques.IndexOf(ap);
                    if(k >= 0)
                    {
                        nUniqueCounts[k] += 1;
                    }
                    else
                    {
                        nUniques.Add(ap);
                        nUniqueCounts.Add(1);
                    }
                    last = ap;
                    
                    // Sets i to one before the group's first row so the loop increment lands on
                    // it, e.g. a passing row 6 with two earlier group rows (counter 1) gives i =
                    // 4, then 5, and rows 5 to 7 are accepted through the last-alphagram check;
                    // the output group then reads 6, 5, 7.
                    if(skipAmount > 0)
                    {
                        i = i - (skipAmount + 1);
                        skipAmount = 0;
                    }
                }
            }
            else{
                // A rejected row clears last, so the following row of the same group gets its own
                // filter check.
                last = "";
            }
            
        }
        
        // Swaps in the filtered lists in one step, so readers between calls never see a
        // half-filtered bank.
        anagrams = nAnagrams;
        alphagrams = nAlphagrams;
        uniques = nUniques;
        uniqueCounts = nUniqueCounts;
        backHooks = nBackHooks;
        frontHooks = nFrontHooks;
        innerBacks = nInnerBacks;
        innerFronts = nInnerFronts;

        // Replaced only when they held data, since the rebuilt lists stay empty otherwise.
        if(havePlay)
            playability = nPlayability;
        if(haveProb)
            probability = nProbability;
    }

    //Id for word lists:
    // 0 - 5 are 3's, 6 - 10 are 4's, etc
    // Time zero lists for words are 14 - 16
    //17 - 24 are Prefix, Suffix, Special List, Contains all vowels, sorta just in here for now
    //(To make custom word lists, in order to auto support trialspurt)
    public void Strip(int code)
    {
        List<string> nUniques = new List<string>();
        List<int> nUniqueCounts = new List<int>();
        int i, k;
        string word = "", withoutS = "";
        bool isListCode = true;
        
        bool done = false;

        bool havePlay = false, haveProb = false;
        // Like the filter overload, playability and probability are touched only when they already
        // hold data.
        if(probability != null && probability.Count > 0)
        {
            haveProb = true;
        }
        if(playability != null && playability.Count > 0)
        {
            havePlay = true;
        }

        //We need to take everything from a preloaded list that uses a certain amount
        //of letters and give it the indice of each of its strings from the master list
        //then make a new lists of only those strings
        switch (code)
        {
            // Anagram-count codes choose groups by size: the _1 codes keep single-word groups, the
            // _2 codes groups of exactly two, and the MULTI codes groups of three or more; only
            // uniques are chosen here, and the rows are copied in the shared pass after the
            // switch.
            case Saver.SEVENS_ANAG_1:
            case Saver.SEVENS_ANAG_2:
            case Saver.SEVENS_ANAG_MULTI:
            case Saver.EIGHTS_ANAG_1:
            case Saver.EIGHTS_ANAG_2:
            case Saver.EIGHTS_ANAG_MULTI:
            case Saver.NINES_ANAG_1:
            case Saver.NINES_ANAG_2:
            case Saver.NINES_ANAG_MULTI:

                for(i = 0; i < uniques.Count; i++)
                {
                    if(code == Saver.EIGHTS_ANAG_1 || code == Saver.SEVENS_ANAG_1 || code == Saver.NINES_ANAG_1)
                    {
                        if(uniqueCounts[i] == 1)
                        {
                            nUniques.Add(uniques[i]);
                            nUniqueCounts.Add(uniqueCounts[i]);
                        }
                    }
                    else if(code == Saver.EIGHTS_ANAG_2 || code == Saver.SEVENS_ANAG_2 || code == Saver.NINES_ANAG_2)
                    {
                        if(uniqueCounts[i] == 2)
                        {
                            nUniques.Add(uniques[i]);
                            nUniqueCounts.Add(uniqueCounts[i]);
                        }
                    }
                    else if(uniqueCounts[i] > 2)
                    {
                        nUniques.Add(uniques[i]);
                        nUniqueCounts.Add(uniqueCounts[i]);
                    }
                        
                }

                break;
            // Keeps alphagram groups with at least one of K, Z, X, J or Q, matched in uppercase.
            case Saver.SEVENS_KJQXZ:
            case Saver.EIGHTS_KJQXZ:
            case Saver.NINES_KJQXZ:
            case Saver.SIXES_KJQXZ:
            case Saver.FIVES_KJQXZ:
            case Saver.FOURS_KJQXZ:
                for(i = 0; i < uniques.Count; i++)
                {
                    word = uniques[i];
                    if(word.Contains("K") || word.Contains("Z") || word.Contains("X") || word.Contains("J") || word.Contains("Q"))
                    {
                        nUniques.Add(uniques[i]);
                        nUniqueCounts.Add(uniqueCounts[i]);
                    }
                }
                break;
            // Keeps alphagram groups without an uppercase S.
            case Saver.SEVENS_ESSLESS:
            case Saver.EIGHTS_ESSLESS:
            case Saver.NINES_ESSLESS:
            case Saver.SIXES_ESSLESS:
            case Saver.FIVES_ESSLESS:
            case Saver.FOURS_ESSLESS:
                for(i = 0; i < uniques.Count; i++)
                {
                    if(!uniques[i].Contains("S"))
                    {
                        nUniques.Add(uniques[i]);
                        nUniqueCounts.Add(uniqueCounts[i]);
                    }

                }

                break;

            // Builds the row lists directly: a row is kept when MethodLib.Strip of both its back
            // and front hooks against the lowercase alphabet comes back empty, counting group
            // sizes as rows are kept.
            case Saver.SIXES_BLOCKERS:
            case Saver.FIVES_BLOCKERS:
            case Saver.FOURS_BLOCKERS:
                List<string> blockerFrontHooks = new List<string>();
                List<string> blockerBackHooks = new List<string>();
                List<string> blockerAnagrams = new List<string>();
                List<string> blockerAlphagrams = new List<string>();
                List<string> blockerInnerFronts = new List<string>();
                List<string> blockerInnerBacks = new List<string>();
                List<int> blockerPlayability = new List<int>();
                
                List<int> blockerProbability = new List<int>();
                for(i = 0; i < anagrams.Count; i++)
                {
                    if(MethodLib.Strip(backHooks[i], "abcdefghijklmnopqrstuvwxyz").Length <= 0 && MethodLib.Strip(frontHooks[i], "abcdefghijklmnopqrstuvwxyz").Length <= 0)
                    {
                        k = nUniques.IndexOf(alphagrams[i]);
                        if(k >= 0)
                        {
                            nUniqueCounts[k] += 1;
                        }
                        else
                        {
                            nUniques.Add(alphagrams[i]);
                            nUniqueCounts.Add(1);
                        }

                        blockerAnagrams.Add(anagrams[i]);
                        blockerAlphagrams.Add(alphagrams[i]);
                        blockerBackHooks.Add(backHooks[i]);
                        blockerFrontHooks.Add(frontHooks[i]);

                        blockerInnerBacks.Add(innerBacks[i]);
                        blockerInnerFronts.Add(innerFronts[i]);

                        if(havePlay)
                        {
                            blockerPlayability.Add(playability[i]);
                        }


                        if(haveProb)
                        {
                            blockerProbability.Add(probability[i]);
                        }
                    }
                }
                // These codes swap in their own lists and set done, so the shared row-copy pass
                // and the clearing branch below are skipped.
                alphagrams = blockerAlphagrams;
                anagrams = blockerAnagrams;
                backHooks = blockerBackHooks;
                frontHooks = blockerFrontHooks;
                uniques = nUniques;
                uniqueCounts = nUniqueCounts;

                innerBacks = blockerInnerBacks;
                innerFronts = blockerInnerFronts;

                if(havePlay)
                    playability = blockerPlayability;
                
                if(haveProb)
                    probability = blockerProbability;

                done = true;

                break;
            // Keeps words beginning with any of the listed prefixes; the first matching test ends
            // the chain, and group sizes count only the kept words.
            case Saver.SEVENS_STARTSWITH:
            case Saver.EIGHTS_STARTSWITH:
            case Saver.NINES_STARTSWITH:
                List<string> prefixBackHooks = new List<string>();
                List<string> prefixFrontHooks = new List<string>();
                List<string> prefixInnerFronts = new List<string>();
                List<string> prefixAnagrams = new List<string>();
                List<string> prefixInnerBacks = new List<string>();
                List<string> prefixAlphagrams = new List<string>();

                List<int> prefixPlayability = new List<int>();
                List<int> prefixProbability = new List<int>();

                bool hasPrefix = false;
                int prefixGroup = 0;
                for(i = 0; i < alphagrams.Count; i++)
                {
                    hasPrefix = false;
                    word = anagrams[i];
                    if(word.StartsWith("RE"))
                        hasPrefix = true;
                    else if(word.StartsWith("BE"))
                        hasPrefix = true;
                    else if(word.StartsWith("DE"))
                        hasPrefix = true;
                    else if(word.StartsWith("UN"))
                        hasPrefix = true;
                    else if(word.StartsWith("FOR"))
                        hasPrefix = true;
                    else if(word.StartsWith("PRE"))
                        hasPrefix = true;
                    else if(word.StartsWith("OUT"))
                        hasPrefix = true;
                    else if(word.StartsWith("ANTI"))
                        hasPrefix = true;
                    else if(word.StartsWith("OVER"))
                        hasPrefix = true;
                    else if(word.StartsWith("POST"))
                        hasPrefix = true;
                    else if(word.StartsWith("INTER"))
                        hasPrefix = true;

                    if(hasPrefix)
                    {
                        prefixGroup = nUniques.IndexOf(alphagrams[i]);
                        if(prefixGroup >= 0)
                        {
                            nUniqueCounts[prefixGroup] += 1;
                        }
                        else
                        {
                            nUniques.Add(alphagrams[i]);
                            nUniqueCounts.Add(1);
                        }

                        prefixAnagrams.Add(anagrams[i]);
                        prefixAlphagrams.Add(alphagrams[i]);
                        
                        prefixBackHooks.Add(backHooks[i]);
                        prefixFrontHooks.Add(frontHooks[i]);

                        prefixInnerBacks.Add(innerBacks[i]);
                        prefixInnerFronts.Add(innerFronts[i]);

                        if(havePlay)
                        {
                            prefixPlayability.Add(playability[i]);
                        }


                        if(haveProb)
                        {
                            prefixProbability.Add(probability[i]);
                        }
                    }
                }
                alphagrams = prefixAlphagrams;
                anagrams = prefixAnagrams;
                backHooks = prefixBackHooks;
                frontHooks = prefixFrontHooks;
                uniques = nUniques;
                uniqueCounts = nUniqueCounts;

                innerBacks = prefixInnerBacks;
                innerFronts = prefixInnerFronts;

                if(havePlay)
                {
                    playability = prefixPlayability;
                    probability = prefixProbability;
                }
                done = true;
                break;
            // A word that ends in S is also tested with that S removed, so RUNNERS matches ER
            // through RUNNER; the kept rows and group sizes are built as in the prefix case.
            case Saver.SEVENS_ENDSWITH:
            case Saver.EIGHTS_ENDSWITH:
            case Saver.NINES_ENDSWITH:
                List<string> suffixBackHooks = new List<string>();
                List<string> suffixAnagrams = new List<string>();
                List<string> suffixAlphagrams = new List<string>();
                List<string> suffixInnerFronts = new List<string>();
                List<string> suffixInnerBacks = new List<string>();
                List<string> suffixFrontHooks = new List<string>();

                List<int> suffixPlayability = new List<int>();
                List<int> suffixProbability = new List<int>();

                bool hasSuffix = false;
                int suffixGroup = 0;
                for(i = 0; i < alphagrams.Count; i++)
                {
                    hasSuffix = false;
                    word = anagrams[i];
                    withoutS = "";
                    if(word[word.Length-1] == 'S')
                    {
                        withoutS = word.Substring(0, word.Length-1);
                    }
                    if(word.EndsWith("ER") || withoutS.EndsWith("ER"))
                        hasSuffix = true;
                    else if(word.EndsWith("ED") || withoutS.EndsWith("ED"))
                        hasSuffix = true;
                    else if(word.EndsWith("IS") || withoutS.EndsWith("IS"))
                        hasSuffix = true;
                    else if(word.EndsWith("IC") || withoutS.EndsWith("IC"))
                        hasSuffix = true;
                    else if(word.EndsWith("ST") || withoutS.EndsWith("ST"))
                        hasSuffix = true;
                    else if(word.EndsWith("LY") || withoutS.EndsWith("LY"))
                        hasSuffix = true;
                    else if(word.EndsWith("TY") || withoutS.EndsWith("TY"))
                        hasSuffix = true;
                    else if(word.EndsWith("CY") || withoutS.EndsWith("CY"))
                        hasSuffix = true;
                    else if(word.EndsWith("SH") || withoutS.EndsWith("SH"))
                        hasSuffix = true;
                    else if(word.EndsWith("OUT") || withoutS.EndsWith("OUT"))
                        hasSuffix = true;
                    else if(word.EndsWith("ING") || withoutS.EndsWith("ING"))
                        hasSuffix = true;
                    else if(word.EndsWith("ISE") || withoutS.EndsWith("ISE"))
                        hasSuffix = true;
                    else if(word.EndsWith("IZE") || withoutS.EndsWith("IZE"))
                        hasSuffix = true;
                    else if(word.EndsWith("OID") || withoutS.EndsWith("OID"))
                        hasSuffix = true;
                    else if(word.EndsWith("WEAR") || withoutS.EndsWith("WEAR"))
                        hasSuffix = true;
                    else if(word.EndsWith("WARE") || withoutS.EndsWith("WARE"))
                        hasSuffix = true;
                    else if(word.EndsWith("LIKE") || withoutS.EndsWith("LIKE"))
                        hasSuffix = true;

                    if(hasSuffix)
                    {
                        suffixGroup = nUniques.IndexOf(alphagrams[i]);
                        if(suffixGroup >= 0)
                        {
                            nUniqueCounts[suffixGroup] += 1;
                        }
                        else
                        {
                            nUniques.Add(alphagrams[i]);
                            nUniqueCounts.Add(1);
                        }

                        suffixAnagrams.Add(anagrams[i]);
                        suffixAlphagrams.Add(alphagrams[i]);

                        suffixBackHooks.Add(backHooks[i]);
                        suffixFrontHooks.Add(frontHooks[i]);

                        suffixInnerBacks.Add(innerBacks[i]);
                        suffixInnerFronts.Add(innerFronts[i]);

                        if(havePlay)
                        {
                            suffixPlayability.Add(playability[i]);
                        }

                        if(haveProb)
                        {
                            suffixProbability.Add(probability[i]);
                        }
                    }
                }
                alphagrams = suffixAlphagrams;
                anagrams = suffixAnagrams;
                backHooks = suffixBackHooks;
                frontHooks = suffixFrontHooks;
                uniques = nUniques;
                uniqueCounts = nUniqueCounts;

                innerBacks = suffixInnerBacks;
                innerFronts = suffixInnerFronts;

                if(havePlay)
                    playability = suffixPlayability;
                if(haveProb)
                    probability = suffixProbability;
                done = true;
                break;
            // Codes not listed here leave nUniques empty and are marked as no list code, so the
            // bank is left unchanged.
            default:
                isListCode = false;
                break;
        }

        // Only codes that chose groups through nUniques reach this pass; it copies every row of
        // the chosen groups into new lists.
        if(!done)
        {
            if(nUniques.Count > 0)
            {
                List<string> keptBackHooks = new List<string>();
                List<string> keptFrontHooks = new List<string>();
                List<string> keptAnagrams = new List<string>();
                List<string> keptAlphagrams = new List<string>();
                List<string> keptInnerBacks = new List<string>();
                List<string> keptInnerFronts = new List<string>();

                List<int> keptProbability = new List<int>();
                List<int> keptPlayability = new List<int>();
                
                bool inGroup = false;

                k = 0;
                // Walks rows and chosen groups together, which needs nUniques in the same order as
                // the rows; for rows A, A, B, C, C and groups [A, C], both A rows are kept, B ends
                // the A group and is then checked again against C, and both C rows are kept.
                for(i = 0; i < anagrams.Count; i++)
                {
                    // Once every chosen group has been passed, the remaining rows cannot match, so
                    // the walk ends early.
                    if(k >= nUniques.Count)
                        break;
                    if(alphagrams[i].Equals(nUniques[k]))
                    {
                        if(!inGroup)
                            inGroup = true;

                        keptBackHooks.Add(backHooks[i]);
                        keptFrontHooks.Add(frontHooks[i]);
                        keptAnagrams.Add(anagrams[i]);
                        keptAlphagrams.Add(alphagrams[i]);

                        keptInnerBacks.Add(innerBacks[i]);
                        keptInnerFronts.Add(innerFronts[i]);

                        if(haveProb)
                        {
                            keptProbability.Add(probability[i]);
                        }
                        if(havePlay)
                        {
                            keptPlayability.Add(playability[i]);
                        }
                    }
                    else
                    { 
                        // Leaving a kept group moves on to the next chosen alphagram and steps i
                        // back one so the current row is compared against it.
                        if(inGroup)
                        {
                            inGroup = false;
                            k++;
                            i--;
                        }
                    }
                }
                        
                alphagrams= keptAlphagrams;
                anagrams = keptAnagrams;
                backHooks = keptBackHooks;
                frontHooks = keptFrontHooks;
                uniques = nUniques;
                uniqueCounts = nUniqueCounts;

                innerBacks = keptInnerBacks;
                innerFronts = keptInnerFronts;

                if(havePlay)
                    playability = keptPlayability;
                if(haveProb)
                    probability = keptProbability;
            }
            else if(isListCode)
            {
                // A list code that chose nothing empties the bank rather than leaving the
                // unfiltered words in place.
                alphagrams.Clear();
                anagrams.Clear();
                backHooks.Clear();
                frontHooks.Clear();
                uniques.Clear();
                uniqueCounts.Clear();

                innerBacks.Clear();
                innerFronts.Clear();

                if(playability != null)
                    playability.Clear();
                if(probability != null)
                    probability.Clear();
            }
        }
    }

    // Starts async word loading from a bundled text asset
	public void AsyncLoadStart(TextAsset asset)
    {
        // Prepares a chunked load from a bundled asset; its whole text is split into lines here
        // and read in chunks by AsyncLoadWords.
        textAsset = asset;
        loadProg = 0;
        loadProgInt = 0;
        asyncLoad = true;
        loadingFromAsset = true;
        assetList = new List<string>(asset.text.Split('\n'));
    }
    
	/// <summary>
	/// Parses one line into fields split by runs of characters outside letters, digits and '.':
	/// front hooks, the word, back hooks and playability; e.g. "b CAT s 25" gives fronts "b", word
	/// CAT, backs "s" and score 25, while a line starting with a separator has no front hooks.
	/// </summary>
	public void LoadWord(string line)
	{
        string word = "", fronts = "", backs = "", playString = "";
        int fieldState = 0;

        fronts = "";
        backs = "";
        word = "";
        playString = "";
        
        for(int i = 0; i < line.Length; i++)
        {
            // Even fieldState means inside a field and odd means inside a separator run, so each
            // change between the two advances the state by one.
            if(!"ABCDEFGHIJKLMNOPQRSTUVWXYZabcdefghijklmnopqrstuvwxyz0123456789.".Contains(line[i].ToString()))
            {
                if(fieldState % 2 == 0)
                {
                    fieldState++;
                }
            }
            else
            {
                // Entering the third field with a digit means the line has no back hooks, so the
                // digits go straight to playability; content after the playability field reaches
                // state 8 and is ignored.
                if(fieldState % 2 == 1)
                {
                    fieldState++;
                    if(fieldState == 4)
                    {
                        if("0123456789".Contains(line[i].ToString()))
                        {
                            fieldState = 6;
                        }
                    }
                }
                if(fieldState == 0)
                {
                    fronts += line[i].ToString();
                }
                else if(fieldState == 2)
                {
                    word += line[i].ToString();
                }
                else if(fieldState == 4)
                {
                    backs += line[i].ToString();
                }
                else if(fieldState == 6)
                {
                    playString += line[i].ToString();
                }

            }

        }
        // Lines without a word field, such as blank lines, add no row.
        if(word != "" && word != " " && word != "\t")
        {
            // A leading or trailing dot is moved from the word into innerFronts or innerBacks, and
            // each of the two lists gets one entry per row either way.
            if(word[0].ToString().Equals("."))
            {
                innerFronts.Add(".");
                word = word.Substring(1);
            }
            else
            {
                innerFronts.Add("");
            }
            if(word[word.Length-1].ToString().Equals("."))
            {
                innerBacks.Add(".");
                word = word.Substring(0, word.Length-1);
            }   
            else
            {
                innerBacks.Add("");
            }

            anagrams.Add(word);
            backHooks.Add(backs);
            frontHooks.Add(fronts);
            // Probability follows load order, so the row count before adding plus startProb gives
            // consecutive values.
            probability.Add(probability.Count+startProb);
            // The score string is passed through MethodLib.Strip with the digit set before
            // parsing; an empty result records -1.
            playString = MethodLib.Strip(playString, "0123456789");
            if(playString.Length > 0)
            {
                playability.Add(int.Parse(playString));
            }
            else
            {
                playability.Add(-1);
            }

            // The alphagram is computed from the word after its dots are removed.
            string thisAlpha = Alphagram(word);
            alphagrams.Add(thisAlpha);
            // A distinct alphagram is added only on first sight, and its group size is counted as
            // a run by the steps below.
            if(!uniques.Contains(thisAlpha))
                uniques.Add(thisAlpha);

            
            // Extends the current run while the alphagram repeats, so a group's words are expected
            // on consecutive lines.
            if(lastAlpha.Equals(thisAlpha))
            {
                lastCount++;
            }
            else
            {
                // A new alphagram closes the previous run and adds its count; the final run is
                // added by the caller once input ends.
                if(lastAlpha != "")
                {
                    uniqueCounts.Add(lastCount);
                }
                lastAlpha = thisAlpha;
                lastCount = 1;
            }
        }
       
	}

	/// <summary>
	/// Parses up to loadAtOnce lines per call from whichever source AsyncLoadStart prepared, and
	/// clears asyncLoad once the input is used up.
	/// </summary>
	public void AsyncLoadWords()
	{
        string line = "";

        //If we're loading from a text asset, we don't have to do IO shit, yay
        if(loadingFromAsset)
        {
            for(int i = 0; i < loadAtOnce; i++)
            {
                // Stops at the end of the split lines; the offset into assetList is loadProgInt
                // plus the position within this chunk.
                if(i+loadProgInt < assetList.Count)
                {
                    line = assetList[i+loadProgInt];
                    LoadWord(line);
                }
                else
                {
                    // Ending the input closes the last alphagram run, since LoadWord only adds a
                    // count when a new alphagram begins.
                    uniqueCounts.Add(lastCount);
                    asyncLoad = false;
                    break;
                }
            }
            // Advances by a whole chunk even when the end was reached partway through it.
            loadProgInt += loadAtOnce;
        }
        //Otherwise we read the next chunk of lines from the opened file
        else{

            for(int i = 0; i < loadAtOnce; i++)
            {
                // ReadLine returns null at the end of the file, which ends the load.
                line = asyncReader.ReadLine();
                if(line != null)
                {
                    loadProg++;
                    LoadWord(line);
                }
                else
                {
                    // At the end of the file the last run's count is added and the reader is
                    // closed, so no further call may read from it.
                    uniqueCounts.Add(lastCount);
                    asyncLoad = false;
                    asyncReader.Close();
                    break;
                }
            }
        }

	}

	/// <summary>
	/// Returns the word's characters sorted into order, e.g. CAT gives ACT.
	/// </summary>
	public static string Alphagram(string word)
	{
		List<string> chars = new List<string>();

		// Very slow.
		for(int i = 0; i < word.Length; i++)
		{
			chars.Add(word[i].ToString());
		}

		// Alphabetize
		chars.Sort();
		// Sort runs on one-character strings with the default string comparer, and the sorted
		// pieces are joined back into one string.
		word = "";
		for(int i = 0; i < chars.Count; i++)
		{
			word += chars[i];
		}
		return word;
	}

	// Loads a whole word list file from persistent data in one go,
	// one word per line in the format
	//
	// fronthooks word backhooks playability
	public void LoadWords(string name)
	{
		string line = "";
		System.IO.StreamReader file;
		// Reads the same persistentDataPath file name that AsyncLoadStart(string) uses; a missing
		// file leaves the bank unchanged.
		string path = Application.persistentDataPath + "/" + name + ".txt";
		if(System.IO.File.Exists(path))
		{
			file = System.IO.File.OpenText(path);
			// Every line goes through LoadWord, so runs and counts build up exactly as in the
			// chunked path.
			while((line = file.ReadLine()) != null)
			{
				LoadWord(line);
			}
			// Closes the last alphagram run after all lines are read, matching what AsyncLoadWords
			// does when its input ends.
			uniqueCounts.Add(lastCount);
			file.Close();
		}
	}
}
