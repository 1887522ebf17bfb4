using System;
using System.Collections.Generic;

// A classic cardbox: one box per word list or custom quiz, holding a 0..100 score for each
// of the list's alphagrams. Saved by Saver as the list index file and one file per box.
public class Cardbox
{
    public string quizName = "";
    public string timestamp = "";

    public int type;            // 0 word list, 1 custom quiz
    public int wordlistIndex;   // list code, or index of the custom quiz
    public int dictionary;

    public CardboxTimestamp cardboxTimestamp;
    public List<int> cardboxScore = new List<int>();
    public List<string> alphagrams = new List<string>();
    public bool newbox = true;

    public Cardbox(string quizName, string timestamp)
    {
        this.quizName = quizName;
        this.timestamp = timestamp;
        cardboxTimestamp = Now();
    }

    public Cardbox(int type, int wordlistIndex, string quizName, string timestamp, int dictionary)
    {
        this.type = type;
        this.wordlistIndex = wordlistIndex;
        this.quizName = quizName;
        this.timestamp = timestamp;
        this.dictionary = dictionary;
        SetDictCode();
        cardboxTimestamp = Now();
    }

    private static CardboxTimestamp Now()
    {
        DateTime now = DateTime.Now;
        return new CardboxTimestamp(now.Minute, now.Hour, now.Day, now.Month, now.Year);
    }

    // Only the two lexicons have lists of their own
    public void SetDictCode()
    {
        if (dictionary != Saver.DICT_TWL2016)
        {
            dictionary = Saver.DICT_CSW2015;
        }
    }

    // Takes the quiz bank's alphagrams; the scores read from the file line up with them
    public void Init(WordBank bank)
    {
        alphagrams = new List<string>(bank.uniques);
        newbox = cardboxScore.Count == 0;
        while (cardboxScore.Count < alphagrams.Count)
        {
            cardboxScore.Add(0);
        }
        if (cardboxScore.Count > alphagrams.Count)
        {
            cardboxScore.RemoveRange(alphagrams.Count, cardboxScore.Count - alphagrams.Count);
        }
    }

    // A box stands for one list: its file is named after it
    public bool EqualsCardBox(Cardbox cbox)
    {
        return quizName.Equals(cbox.quizName);
    }
}
