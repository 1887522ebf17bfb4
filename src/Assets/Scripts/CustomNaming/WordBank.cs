using System.Collections.Generic;
using UnityEngine;

public class WordBank 
{
	// Lists indexed by card number
	public List<string> alphagrams;
	public List<string> anagrams;
	public List<string> frontHooks;
	public List<string> backHooks;	
	public List<string> uniques; //Unique alphagrams
    public List<int> uniqueCounts;

	// Extra data one might find in WordUpdateData tables
	public List<int> cardboxScore;
	public List<string> cardboxTimestamp;
	public List<int> playability;
	public List<int> probability;
	public List<string> innerFronts;
	public List<string> innerBacks;

	public bool cardbox;					// Used by Cardbox class to make sure we only
											// make one cardbox per device

	public string listname;					// Text file's name
	public int wordListCode;				// Code corresponding to which list this is

	private System.IO.StreamReader asyncReader;	// For async word loading
	public string asyncName;
	public int numAlphas = 100;
	public int loadAtOnce = 1000;
	public bool asyncLoad;
	public float loadProg;					// For async load progress bars
	private int loadProgInt;

    private TextAsset textAsset;			// Used in async word loading
	private bool loadingFromAsset;			// from txt files
    private List<string> assetList;

	private int lastCount;
	private string lastAlpha = "";

	public int startProb;			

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

	public WordBank Copy()
	{
		WordBank bank = new WordBank();
		bank.Congrue(this);
		return bank;
	}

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

	public void SafeCongrue(WordBank bank)
	{
		int ii = 0;
		int j = 0;

		for(ii = 0; ii < bank.uniques.Count; ii++)
		{
			if(!uniques.Contains(bank.uniques[ii]))
			{
				uniques.Add(bank.uniques[ii]);
				uniqueCounts.Add(bank.uniqueCounts[ii]);
				j = bank.alphagrams.IndexOf(bank.uniques[ii]);
				for(int jj = j; jj < j+bank.uniqueCounts[ii]; jj++)
				{
					anagrams.Add(bank.anagrams[jj]);
					backHooks.Add(bank.backHooks[jj]);
					frontHooks.Add(bank.frontHooks[jj]);
					alphagrams.Add(bank.alphagrams[jj]);

					innerBacks.Add(bank.innerBacks[jj]);
					innerFronts.Add(bank.innerFronts[jj]);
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
		int x = Random.Range(0,uniques.Count);
		return uniques[x];
	}

	// Get an alphagram based on excluding a set of alphs it shouldn't be
	// Good for chaining and other things where you don't want to see two of one alpha
	public string FetchAlpha(List<string> dupes)
	{
		List<string> okays = new List<string>();

		for(int i = 0; i < uniques.Count; i++)
		{
			if(dupes.Count == 0 || !dupes.Contains(uniques[i]))
				okays.Add(uniques[i]);
		}

		int x = Random.Range(0,okays.Count);
		return okays[x];	
	}


	// Finds all alphagrams that match the specified one, wasteful af
	public List<string> FetchAlphas(string alpha)
	{
		List<string> alphas = new List<string>();
		int i = 0;
		bool found = false;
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
		asyncName = Application.persistentDataPath + "/" + name + ".txt";

        if (System.IO.File.Exists(asyncName))
        {
            asyncReader = System.IO.File.OpenText(asyncName);
            loadProg = 0;
            asyncLoad = true;
            loadingFromAsset = false;
        }
        else
        {
            asyncLoad = false;
            // Don't load words anywhere else cause this should always work then
        }
	}
	    
    //List Codes 14 - 16 are time zero WR lists
    //17 - 20 are Prefix, Suffix, Special List, Contains all vowels, sorta just in here for now
    public void Strip(QuizFilterController cont, int listIndex)
    {
        if(cont.filters.Count == 0)
            return;

        int i, j, k, nex;
        string word = "", ap = "", bh = "", fh = "", last = "", ib = "", ifr = "";
        
        int playab = 0, probab = 0;

        bool add = true, ors = false, haveProb = false, havePlay = false;
        bool includeAll = false;
        int extra = 0;


        var sav = GameObject.FindGameObjectWithTag("Saver");
        var save = sav.GetComponent<Saver>();
        
        save.GetIncludeAllSetting(); 
        includeAll = cont.includeAll;

        List<QuizFilter> filters = cont.filters;
        List<string> nUniques = new List<string>();
        List<int> nUniqueCounts = new List<int>();

        List<string> na = new List<string>();
        List<string> nb = new List<string>();
        List<string> nf = new List<string>();
        List<string> nal = new List<string>();
        
        List<string> iis = new List<string>();
        List<string> ioo = new List<string>();

        List<int> nap = new List<int>();
        List<int> npr = new List<int>();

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
                if(cont.includeAll && !ap.Equals(lastAlphagram))
                {
                    lastAlphagram = ap;          
                    alphaCounter = 0;
                    includeAll = true;
                }
            }
            add = true;

            extra = 0;
            if(cont.includeAll)
            {
                if(ap.Equals(last))
                {
                    if(ors)
                        extra = 2;
                    else
                        extra = 1;
                }
            }

            if(extra < 1)
            {
                for(j = 0; j < filters.Count; j++)
                {
                    if(filters[j].command == 0)
                    {
                        if(word.Contains(filters[j].matchString))
                            add = true;
                        else
                            add = false;
                    }

                    else if(filters[j].command == 1)
                    {
                        add = true;
                        for(k = 0; k < filters[j].matchString.Length; k++)
                        {
                            if(!word.Contains(filters[j].matchString[k].ToString()))
                            {
                                add = false;
                                break;
                            }
                        }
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
                    else if(filters[j].command == 3)
                    {
                        if(word.EndsWith(filters[j].matchString))
                            add = true;
                        else
                            add = false;
                    }
                    else if(filters[j].command == 2)
                    {
                        if(word.StartsWith(filters[j].matchString))
                            add = true;
                        else
                            add = false;
                    }
                    else if(filters[j].command == 5)
                    {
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
                                if(!bh.Contains(filters[j].matchString[k].ToString().ToLower()))
                                {
                                    add = false;
                                    break;
                                }
                            }
                        }
                    }
                    else if(filters[j].command == 4)
                    {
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
                    else if(filters[j].command == 9)
                    {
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
                    else if(filters[j].command == 7)
                    {
                        if(cont.includeAll)
                        {
                            int tmp = uniques.IndexOf(ap);
                            nex = 1;
                            if(tmp > -1)
                                nex = uniqueCounts[tmp];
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
                    else if(filters[j].command == 8)
                    {
                        int tmp = anagrams.IndexOf(word);
                        nex = 1;
                        if(tmp > -1)
                            nex = playability[tmp];
                        if(nex >= filters[j].lowerRange - 1 && nex <= filters[j].upperRange - 1)
                            add = true;
                        else
                            add = false;

                    }
                    else if(filters[j].command == 6)
                    {
                        nex = uniques.IndexOf(ap);
                        nex = uniqueCounts[nex];
                        if(nex >= filters[j].lowerRange && nex <= filters[j].upperRange)
                            add = true;
                        else
                            add = false;
                    }
                    if(filters[j].and)
                    {
                        if(add == filters[j].not)
                        {
                            extra = -1;
                            break;
                        }
                        else
                            extra = 1;
                    }
                    else
                    {
                        ors = true;
                        if(add != filters[j].not)
                        {
                            extra = 2;
                            break;
                        }
                    }
                }

                if((!ors && extra == 1) || (ors && extra == 2))
                {
                    if(includeAll && alphaCounter > 0)
                    {
                        skipAmount = alphaCounter ;
                        alphaCounter = 0;
                        includeAll = false;
                    }
                }
            }

            if((!ors && extra == 1) || (ors && extra == 2))
            {   
                if(!nal.Contains(word))
                {    
                    na.Add(bh);
                    nb.Add(fh);
                    nal.Add(word);
                    nf.Add(ap);
                    iis.Add(ifr);
                    ioo.Add(ib);

                    if(havePlay)
                    {
                        npr.Add(playab);
                    }


                    if(haveProb)
                    {
                        nap.Add(probab);
                    }
                    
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
                    
                    if(skipAmount > 0)
                    {
                        i = i - (skipAmount + 1);
                        skipAmount = 0;
                    }
                }
            }
            else{
                last = "";
            }
            
        }
        
        anagrams = nal;
        alphagrams = nf;
        uniques = nUniques;
        uniqueCounts = nUniqueCounts;
        backHooks = na;
        frontHooks = nb;
        innerBacks = ioo;
        innerFronts = iis;

        if(havePlay)
            playability = npr;
        if(haveProb)
            probability = nap;
    }

    //Id for word lists:
    // 0 - 5 are 3's, 6 - 10 are 4's, etc
    // Time zero lists for words are 14 - 16
    //17 - 24 are Prefix, Suffix, Special List, Contains all vowels, sorta just in here for now
    //(To make custom word lists, in order to auto support trialspurt)
    public void Strip(int code)
    {
        List<string> n = new List<string>();
        List<int> na = new List<int>();
        int i, k;
        string word = "", last = "";
        bool res = true;
        
        bool done = false;

        bool havePlay = false, haveProb = false;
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
            case 14:
            case 15:
            case 16:
            case 21:
            case 22:
            case 23:
            case 28:
            case 29:
            case 30:

                for(i = 0; i < uniques.Count; i++)
                {
                    if(code == 21 || code == 14 || code == 28)
                    {
                        if(uniqueCounts[i] == 1)
                        {
                            n.Add(uniques[i]);
                            na.Add(uniqueCounts[i]);
                        }
                    }
                    else if(code == 22 || code == 15 || code == 29)
                    {
                        if(uniqueCounts[i] == 2)
                        {
                            n.Add(uniques[i]);
                            na.Add(uniqueCounts[i]);
                        }
                    }
                    else if(uniqueCounts[i] > 2)
                    {
                        n.Add(uniques[i]);
                        na.Add(uniqueCounts[i]);
                    }
                        
                }

                break;
            case 20:
            case 27:
            case 34:
            case 36:
            case 39:
            case 42:
                for(i = 0; i < uniques.Count; i++)
                {
                    word = uniques[i];
                    if(word.Contains("K") || word.Contains("Z") || word.Contains("X") || word.Contains("J") || word.Contains("Q"))
                    {
                        n.Add(uniques[i]);
                        na.Add(uniqueCounts[i]);
                    }
                }
                break;
            case 19:
            case 26:
            case 33:
            case 35:
            case 38:
            case 41:
                for(i = 0; i < uniques.Count; i++)
                {
                    if(!uniques[i].Contains("S"))
                    {
                        n.Add(uniques[i]);
                        na.Add(uniqueCounts[i]);
                    }

                }

                break;

            case 37:
            case 40:
            case 43:
                List<string> bq = new List<string>();
                List<string> bw = new List<string>();
                List<string> l = new List<string>();
                List<string> alph = new List<string>();
                List<string> afr = new List<string>();
                List<string> abr = new List<string>();
                List<int> r = new List<int>();
                
                List<int> ab = new List<int>();
                for(i = 0; i < anagrams.Count; i++)
                {
                    if(MethodLib.Strip(backHooks[i], "abcdefghijklmnopqrstuvwxyz").Length <= 0 && MethodLib.Strip(frontHooks[i], "abcdefghijklmnopqrstuvwxyz").Length <= 0)
                    {
                        k = n.IndexOf(alphagrams[i]);
                        if(k >= 0)
                        {
                            na[k] += 1;
                        }
                        else
                        {
                            n.Add(alphagrams[i]);
                            na.Add(1);
                        }

                        l.Add(anagrams[i]);
                        alph.Add(alphagrams[i]);
                        bw.Add(backHooks[i]);
                        bq.Add(frontHooks[i]);

                        abr.Add(innerBacks[i]);
                        afr.Add(innerFronts[i]);

                        if(havePlay)
                        {
                            r.Add(playability[i]);
                        }


                        if(haveProb)
                        {
                            ab.Add(probability[i]);
                        }
                    }
                }
                alphagrams = alph;
                anagrams = l;
                backHooks = bw;
                frontHooks = bq;
                uniques = n;
                uniqueCounts = na;

                innerBacks = abr;
                innerFronts = afr;

                if(havePlay)
                    playability = r;
                
                if(haveProb)
                    probability = ab;

                done = true;

                break;
            case 17:
            case 24:
            case 31:
                List<string> a = new List<string>();
                List<string> b = new List<string>();
                List<string> f = new List<string>();
                List<string> aa = new List<string>();
                List<string> cc = new List<string>();
                List<string> cb = new List<string>();

                List<int> ac = new List<int>();
                List<int> ad = new List<int>();

                bool add = false;
                int ae = 0;
                for(i = 0; i < alphagrams.Count; i++)
                {
                    add = false;
                    word = anagrams[i];
                    if(word.StartsWith("RE"))
                        add = true;
                    else if(word.StartsWith("BE"))
                        add = true;
                    else if(word.StartsWith("DE"))
                        add = true;
                    else if(word.StartsWith("UN"))
                        add = true;
                    else if(word.StartsWith("FOR"))
                        add = true;
                    else if(word.StartsWith("PRE"))
                        add = true;
                    else if(word.StartsWith("OUT"))
                        add = true;
                    else if(word.StartsWith("ANTI"))
                        add = true;
                    else if(word.StartsWith("OVER"))
                        add = true;
                    else if(word.StartsWith("POST"))
                        add = true;
                    else if(word.StartsWith("INTER"))
                        add = true;

                    if(add)
                    {
                        ae = n.IndexOf(alphagrams[i]);
                        if(ae >= 0)
                        {
                            na[ae] += 1;
                        }
                        else
                        {
                            n.Add(alphagrams[i]);
                            na.Add(1);
                        }

                        aa.Add(anagrams[i]);
                        cb.Add(alphagrams[i]);
                        
                        a.Add(backHooks[i]);
                        b.Add(frontHooks[i]);

                        cc.Add(innerBacks[i]);
                        f.Add(innerFronts[i]);

                        if(havePlay)
                        {
                            ac.Add(playability[i]);
                        }


                        if(haveProb)
                        {
                            ad.Add(probability[i]);
                        }
                    }
                }
                alphagrams = cb;
                anagrams = aa;
                backHooks = a;
                frontHooks = b;
                uniques = n;
                uniqueCounts = na;

                innerBacks = cc;
                innerFronts = f;

                if(havePlay)
                {
                    playability = ac;
                    probability = ad;
                }
                done = true;
                break;
            case 18:
            case 25:
            case 32:
                List<string> aas = new List<string>();
                List<string> cs = new List<string>();
                List<string> d = new List<string>();
                List<string> e = new List<string>();
                List<string> ff = new List<string>();
                List<string> bb = new List<string>();

                List<int> bc = new List<int>();
                List<int> bd = new List<int>();

                bool adds = false;
                int ses = 0;
                for(i = 0; i < alphagrams.Count; i++)
                {
                    adds = false;
                    word = anagrams[i];
                    last = "";
                    if(word[word.Length-1] == 'S')
                    {
                        last = word.Substring(0, word.Length-1);
                    }
                    if(word.EndsWith("ER") || last.EndsWith("ER"))
                        adds = true;
                    else if(word.EndsWith("ED") || last.EndsWith("ED"))
                        adds = true;
                    else if(word.EndsWith("IS") || last.EndsWith("IS"))
                        adds = true;
                    else if(word.EndsWith("IC") || last.EndsWith("IC"))
                        adds = true;
                    else if(word.EndsWith("ST") || last.EndsWith("ST"))
                        adds = true;
                    else if(word.EndsWith("LY") || last.EndsWith("LY"))
                        adds = true;
                    else if(word.EndsWith("TY") || last.EndsWith("TY"))
                        adds = true;
                    else if(word.EndsWith("CY") || last.EndsWith("CY"))
                        adds = true;
                    else if(word.EndsWith("SH") || last.EndsWith("SH"))
                        adds = true;
                    else if(word.EndsWith("OUT") || last.EndsWith("OUT"))
                        adds = true;
                    else if(word.EndsWith("ING") || last.EndsWith("ING"))
                        adds = true;
                    else if(word.EndsWith("ISE") || last.EndsWith("ISE"))
                        adds = true;
                    else if(word.EndsWith("IZE") || last.EndsWith("IZE"))
                        adds = true;
                    else if(word.EndsWith("OID") || last.EndsWith("OID"))
                        adds = true;
                    else if(word.EndsWith("WEAR") || last.EndsWith("WEAR"))
                        adds = true;
                    else if(word.EndsWith("WARE") || last.EndsWith("WARE"))
                        adds = true;
                    else if(word.EndsWith("LIKE") || last.EndsWith("LIKE"))
                        adds = true;

                    if(adds)
                    {
                        ses = n.IndexOf(alphagrams[i]);
                        if(ses >= 0)
                        {
                            na[ses] += 1;
                        }
                        else
                        {
                            n.Add(alphagrams[i]);
                            na.Add(1);
                        }

                        cs.Add(anagrams[i]);
                        d.Add(alphagrams[i]);

                        aas.Add(backHooks[i]);
                        bb.Add(frontHooks[i]);

                        ff.Add(innerBacks[i]);
                        e.Add(innerFronts[i]);

                        if(havePlay)
                        {
                            bc.Add(playability[i]);
                        }

                        if(haveProb)
                        {
                            bd.Add(probability[i]);
                        }
                    }
                }
                alphagrams = d;
                anagrams = cs;
                backHooks = aas;
                frontHooks = bb;
                uniques = n;
                uniqueCounts = na;

                innerBacks = ff;
                innerFronts = e;

                if(havePlay)
                    playability = bc;
                if(haveProb)
                    probability = bd;
                done = true;
                break;
            default:
                res = false;
                break;
        }

        if(!done)
        {
            if(n.Count > 0)
            {
                List<string> aar = new List<string>();
                List<string> cas = new List<string>();
                List<string> g = new List<string>();
                List<string> h = new List<string>();
                List<string> ll = new List<string>();
                List<string> ass = new List<string>();

                List<int> abs = new List<int>();
                List<int> ds = new List<int>();
                
                bool start = false;

                k = 0;
                for(i = 0; i < anagrams.Count; i++)
                {
                    if(k >= n.Count)
                        break;
                    if(alphagrams[i].Equals(n[k]))
                    {
                        if(!start)
                            start = true;

                        aar.Add(backHooks[i]);
                        cas.Add(frontHooks[i]);
                        g.Add(anagrams[i]);
                        h.Add(alphagrams[i]);

                        ll.Add(innerBacks[i]);
                        ass.Add(innerFronts[i]);

                        if(haveProb)
                        {
                            abs.Add(probability[i]);
                        }
                        if(havePlay)
                        {
                            ds.Add(playability[i]);
                        }
                    }
                    else
                    { 
                        if(start)
                        {
                            start = false;
                            k++;
                            i--;
                        }
                    }
                }
                        
                alphagrams= h;
                anagrams = g;
                backHooks = aar;
                frontHooks = cas;
                uniques = n;
                uniqueCounts = na;

                innerBacks = ll;
                innerFronts = ass;

                if(havePlay)
                    playability = ds;
                if(haveProb)
                    probability = abs;
            }
            else if(res)
            {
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
        textAsset = asset;
        loadProg = 0;
        loadProgInt = 0;
        asyncLoad = true;
        loadingFromAsset = true;
        assetList = new List<string>(asset.text.Split('\n'));
    }
    
	public void LoadWord(string word)
	{
        string irs = "", ir = "", hook = "", playString = "";
        int count = 0;

        ir = "";
        hook = "";
        irs = "";
        playString = "";
        
        for(int i = 0; i < word.Length; i++)
        {
            if(!"ABCDEFGHIJKLMNOPQRSTUVWXYZabcdefghijklmnopqrstuvwxyz0123456789.".Contains(word[i].ToString()))
            {
                if(count % 2 == 0)
                {
                    count++;
                }
            }
            else
            {
                if(count % 2 == 1)
                {
                    count++;
                    if(count == 4)
                    {
                        if("0123456789".Contains(word[i].ToString()))
                        {
                            count = 6;
                        }
                    }
                }
                if(count == 0)
                {
                    ir += word[i].ToString();
                }
                else if(count == 2)
                {
                    irs += word[i].ToString();
                }
                else if(count == 4)
                {
                    hook += word[i].ToString();
                }
                else if(count == 6)
                {
                    playString += word[i].ToString();
                }

            }

        }
        if(irs != "" && irs != " " && irs != "\t")
        {
            if(irs[0].ToString().Equals("."))
            {
                innerFronts.Add(".");
                irs = irs.Substring(1);
            }
            else
            {
                innerFronts.Add("");
            }
            if(irs[irs.Length-1].ToString().Equals("."))
            {
                innerBacks.Add(".");
                irs = irs.Substring(0, irs.Length-1);
            }   
            else
            {
                innerBacks.Add("");
            }

            anagrams.Add(irs);
            backHooks.Add(hook);
            frontHooks.Add(ir);
            probability.Add(probability.Count+startProb);
            playString = MethodLib.Strip(playString, "0123456789");
            if(playString.Length > 0)
            {
                playability.Add(int.Parse(playString));
            }
            else
            {
                playability.Add(-1);
            }

            string thisAlpha = Alphagram(irs);
            alphagrams.Add(thisAlpha);
            if(!uniques.Contains(thisAlpha))
                uniques.Add(thisAlpha);

            
            if(lastAlpha.Equals(thisAlpha))
            {
                lastCount++;
            }
            else
            {
                if(lastAlpha != "")
                {
                    uniqueCounts.Add(lastCount);
                }
                lastAlpha = thisAlpha;
                lastCount = 1;
            }
        }
       
	}

	public void AsyncLoadWords()
	{
        string line = "";

        //If we're loading from a text asset, we don't have to do IO shit, yay
        if(loadingFromAsset)
        {
            for(int i = 0; i < loadAtOnce; i++)
            {
                if(i+loadProgInt < assetList.Count)
                {
                    line = assetList[i+loadProgInt];
                    LoadWord(line);
                }
                else
                {
                    uniqueCounts.Add(lastCount);
                    asyncLoad = false;
                    break;
                }
            }
            loadProgInt += loadAtOnce;
        }
        //Otherwise we read the next chunk of lines from the opened file
        else{

            for(int i = 0; i < loadAtOnce; i++)
            {
                line = asyncReader.ReadLine();
                if(line != null)
                {
                    loadProg++;
                    LoadWord(line);
                }
                else
                {
                    uniqueCounts.Add(lastCount);
                    asyncLoad = false;
                    asyncReader.Close();
                    break;
                }
            }
        }

	}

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
		string asyncName = Application.persistentDataPath + "/" + name + ".txt";
		if(System.IO.File.Exists(asyncName))
		{
			file = System.IO.File.OpenText(asyncName);
			while((line = file.ReadLine()) != null)
			{
				LoadWord(line);
			}
			uniqueCounts.Add(lastCount);
			file.Close();
		}
	}
}
