/*
 * Holds one cardbox quiz question. It stores an alphagram and its anagrams, and for each word its
 * hooks, inner hooks and right/wrong counts, kept in seven parallel lists. It also keeps overall
 * counts, a tier and the hours left. ToString writes the question as one underscore-separated
 * string that the string constructor parses back, so both must keep the same token order. As a UI
 * tile it draws overlays, a fading flash and a correct/wrong bar, and reports a completed click to
 * MainMenu.QuestionSelected with qnIndex. CardboxTimestamp packs a time into a twelve-digit string
 * and reads it back.
 */
using System.Collections.Generic;
using System.Xml.Serialization;
using UnityEngine;

public class CardboxQuestion : UIObjectGen
{
    public string alphagram = "";
    /// <summary>
    /// Entry i of anagrams, the hook lists and the two count lists all describe the same word, so
    /// AddWord and RemoveWord change all seven together.
    /// </summary>
    public List<string> anagrams = new List<string>();
    public List<string> backHooks = new List<string>();
    public List<string> frontHooks = new List<string>();
    public List<string> innerBacks = new List<string>();
    public List<string> innerFronts = new List<string>();
    public List<int> correctCounts = new List<int>();
    public List<int> wrongCounts = new List<int>();
    public int wrongCount;
    public int correctCount;
    public int tier;
    public int hoursLeft;
    public int qnIndex;
    /// <summary>
    /// Set to 1 by Flash while the highlight fades in; Update clears it once flashAlpha reaches 1.
    /// </summary>
    public int flashing;
    public float flashAlpha;
    public Color bgCol = Color.white;
    public GUIStyle wordStyle;
    private Texture2D whiteout;
    /// <summary>
    /// Share of answers that were correct, used as the bar's green width, or -1 when nothing has
    /// been answered yet.
    /// </summary>
    public float barCorW;
    public MainMenu mm;
    public bool groupSelected;
    public bool mouseSelected;

    public CardboxQuestion(MainMenu m)
    {
        Init(m);
    }
    
    public CardboxQuestion(MainMenu m, string qnstr)
    {
        // Example: "ABT_1_BAT_ _S_ _ _2_1_5_3_1_4" splits into alphagram ABT and one anagram BAT
        // with back hook S, word counts 2 and 1, then totals 5 and 3, tier 1 and 4 hours.
        string[] splitQuestion = qnstr.Split('_');
        alphagram = splitQuestion[0];
        int anaCount = int.Parse(splitQuestion[1]);
        // With no anagrams, GetWordsString is empty, so ToString gives "ABT_0__5_3_1_4" and the
        // empty token at position 2 must be skipped.
        int index = anaCount > 0 ? 2 : 3;
        for (int z = 0; z < anaCount; z++)
        {
            anagrams.Add(splitQuestion[index]);
            // A lone space is how an empty hook is written, because an empty field would leave
            // nothing between two separators; it is turned back into "".
            if (splitQuestion[index+1].Equals(" ")) { frontHooks.Add(""); }
            else { frontHooks.Add(splitQuestion[index+1]); }
            if (splitQuestion[index+2].Equals(" ")) { backHooks.Add(""); }
            else { backHooks.Add(splitQuestion[index+2]); }
            if (splitQuestion[index+3].Equals(" ")) { innerFronts.Add(""); }
            else { innerFronts.Add(splitQuestion[index+3]); }
            if (splitQuestion[index+4].Equals(" ")) { innerBacks.Add(""); }
            else { innerBacks.Add(splitQuestion[index+4]); }
            correctCounts.Add(int.Parse(splitQuestion[index+5]));
            wrongCounts.Add(int.Parse(splitQuestion[index+6]));
            index = index + 7;
        }
        // After the loop, index points at the four trailing fields that follow the seven tokens
        // per word.
        correctCount = int.Parse(splitQuestion[index]);
        wrongCount = int.Parse(splitQuestion[index+1]);
        tier = int.Parse(splitQuestion[index+2]);
        hoursLeft = int.Parse(splitQuestion[index+3]);
        Init(m);
    }

    public CardboxQuestion(MainMenu m, string alp, int t)
    {
        alphagram = alp;
        tier = t;
        Init(m);
    }

    public override void Init(MainMenu m)
    {
        mm = m;
        whiteout = mm.whiteout;
        wordStyle = mm.rangeScrollCboxQuestionStyle;
        InitBar();
    }

    public override void Init(MainMenu m, float resc)
    {


        InitBar();
    }

    public void InitBar()
    {
        // Example: 3 correct and 1 wrong gives 0.75. With no answers, -1 tells OnGUI to skip the
        // bar.
        if (correctCount + wrongCount == 0) { barCorW = -1; }
        else { barCorW = (float)correctCount / (correctCount + wrongCount); }
    }

    public void Flash()
    {
        flashing = 1;
    }

    public void AddWord(string ana, string fro, string bac, string ifro, string ibac)
    {
        anagrams.Add(ana);
        frontHooks.Add(fro);
        backHooks.Add(bac);
        innerFronts.Add(ifro);
        innerBacks.Add(ibac);
        // A newly added word starts with no right or wrong answers.
        correctCounts.Add(0);
        wrongCounts.Add(0);
    }
    
    public void RemoveWord(int index)
    {
        // An out-of-range index is ignored, so the parallel lists stay the same length.
        if (index >= 0 && index < anagrams.Count)
        {
            anagrams.RemoveAt(index);
            frontHooks.RemoveAt(index);
            backHooks.RemoveAt(index);
            innerFronts.RemoveAt(index);
            innerBacks.RemoveAt(index);
            correctCounts.RemoveAt(index);
            wrongCounts.RemoveAt(index);
        }
    }
    
    public override void Update(Vector3 mpos, bool mainAct)
    {
        if (flashing == 1)
        {
            if (flashAlpha < 1)
            {
                // At 0.04 per update, the flash takes about 25 updates to reach full strength and
                // the same number to fade out.
                flashAlpha = flashAlpha + 0.04f;
            }
            else
            {
                flashAlpha = 1;
                flashing = 0;
            }
        }
        else
        {
            if (flashAlpha > 0)
            {
                flashAlpha = flashAlpha - 0.04f;
                if (flashAlpha <= 0)
                {
                    flashAlpha = 0;
                }
            }
        }
        if (mainAct && mainActive)
        {
            // While the button is held, the tile is marked only if the pointer is inside its
            // rectangle. Dragging out clears it, so a release only counts when the press ends over
            // the tile.
            if (Input.GetMouseButton(0))
            {
                if (mpos.x > xpos && mpos.x < xpos + width && mpos.y > ypos && mpos.y < ypos + height)
                {
                    mouseSelected = true;
                }
                else { mouseSelected = false; }
            }
            else if (Input.GetMouseButtonUp(0))
            {
                if (mouseSelected) { mm.QuestionSelected(qnIndex); }
                mouseSelected = false;
            }
        }
        else
        {
            // When the tile is not active, any pending press is dropped so a later release cannot
            // select it.
            mouseSelected = false;
        }
    }

    public override void OnGUI(float alp)
    {
        // Layers are drawn in order: background, green group highlight, dark press shade, then
        // magenta flash scaled by flashAlpha.
        GUI.color = bgCol;
        GUI.DrawTexture(new Rect(xpos, ypos, width, height), whiteout);

        if (groupSelected)
        {
            GUI.color = MethodLib.ColorWithAlpha(Color.green, 0.7f);
            GUI.DrawTexture(new Rect(xpos, ypos, width, height), whiteout);
        }

        if (mouseSelected)
        {
            GUI.color = MethodLib.ColorWithAlpha(Color.black, 0.4f);
            GUI.DrawTexture(new Rect(xpos, ypos, width, height), whiteout);
        }

        if (flashAlpha > 0)
        {
            GUI.color = MethodLib.ColorWithAlpha(Color.magenta, 0.7f * flashAlpha);
            GUI.DrawTexture(new Rect(xpos, ypos, width, height), whiteout);
        }


        GUI.color = Color.black;
        // The alphagram fills the top 90% of the tile and the bar takes the bottom 10%.
        GUI.Label(new Rect(xpos, ypos, width, height * 0.9f), alphagram, wordStyle);

        if (barCorW > -1)
        {
            GUI.color = Color.green;
            GUI.DrawTexture(new Rect(xpos, ypos + height * 0.9f, width * barCorW, height * 0.1f), whiteout);
            GUI.color = Color.red;
            // The red part starts where the green ends, so the two always add up to the full
            // width.
            GUI.DrawTexture(new Rect(xpos + width * barCorW, ypos + height * 0.9f, width * (1 - barCorW), height * 0.1f), whiteout);
        }


        // Resets the tint so later GUI drawing is not coloured by the last overlay.
        GUI.color = Color.white;


    }

    public string GetWordsString()
    {
        string retval = "";
        for (int q = 0; q < anagrams.Count; q++)
        {
            string anag = anagrams[q];
            string bhook = backHooks[q];
            string fhook = frontHooks[q];
            string ibhook = innerBacks[q];
            string ifhook = innerFronts[q];
            string ccts = correctCounts[q].ToString();
            string wcts = wrongCounts[q].ToString();

            // Empty hooks are written as a single space so the string constructor still finds
            // seven tokens per word.
            if (bhook.Length <= 0) { bhook = " "; }
            if (fhook.Length <= 0) { fhook = " "; }
            if (ibhook.Length <= 0) { ibhook = " "; }
            if (ifhook.Length <= 0) { ifhook = " "; }

            if (q != 0) { retval = retval + "_"; }
            retval = retval + anag + "_" + fhook + "_" + bhook + "_" + ifhook + "_" + ibhook + "_" + ccts + "_" + wcts;
        }

        return retval;
    }

    public override string ToString()
    {
        // Fields are written in this order: alphagram, anagram count, the word block, total
        // correct, total wrong, tier, hours left. The count tells the parser how many seven-token
        // groups to read.
        return alphagram + "_" + anagrams.Count.ToString() + "_" + GetWordsString() + "_" + correctCount + "_" + wrongCount + "_" + tier + "_" + hoursLeft;
    }
}

public class CardboxTimestamp
{
    public int minute;
    public int hour;
    public int day;
    public int month;
    public int year;

    public CardboxTimestamp (int m, int h, int d, int mo, int y)
    {
        minute = m;
        hour = h;
        day = d;
        month = mo;
        year = y;
    }

    /// <summary>
    /// Expects twelve digits laid out as minute, hour, day, month, four-digit year, such as
    /// "053014071999". Shorter input makes Substring throw and non-digits make int.Parse throw.
    /// </summary>
    public CardboxTimestamp(string str)
    {
        minute = int.Parse(str.Substring(0,2));
        hour = int.Parse(str.Substring(2, 2));
        day = int.Parse(str.Substring(4, 2));
        month = int.Parse(str.Substring(6, 2));
        year = int.Parse(str.Substring(8, 4));
    }

    public override string ToString()
    {
        string minStr = minute.ToString();
        string hourStr = hour.ToString();
        string dayStr = day.ToString();
        string monthStr = month.ToString();
        string yearStr = year.ToString();

        if (minStr.Length < 2) { minStr = "0" + minStr; }
        if (hourStr.Length < 2) { hourStr = "0" + hourStr; }
        if (dayStr.Length < 2) { dayStr = "0" + dayStr; }
        if (monthStr.Length < 2) { monthStr = "0" + monthStr; }
        // A two-digit year such as 24 is widened to "2024" so the string keeps its twelve
        // characters.
        if (yearStr.Length < 4) { yearStr = "20" + yearStr; }

        return minStr + hourStr + dayStr + monthStr + yearStr;
    }

    public string ToFancyString()
    {
        string minStr = minute.ToString();
        string hourStr = hour.ToString();
        string dayStr = day.ToString();
        string monthStr = month.ToString();
        string yearStr = year.ToString();

        if (minStr.Length < 2) { minStr = "0" + minStr; }
        if (hourStr.Length < 2) { hourStr = "0" + hourStr; }
        if (dayStr.Length < 2) { dayStr = "0" + dayStr; }
        if (monthStr.Length < 2) { monthStr = "0" + monthStr; }


        // Gives hour:minute day/month/year for display. The year is not padded here.
        return hourStr + ":" + minStr + " " + dayStr + "/" + monthStr + "/" + yearStr;
    }
}
