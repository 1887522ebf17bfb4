/*
 * Holds one saved cardbox: a list of CardboxQuestion entries, each an alphagram with its anagrams,
 * hooks and per-word and per-question correct and wrong counts. Quiz results flow in through the
 * Mark and Remark methods, which move questions between ten review tiers, each with a waiting time
 * in hours. Retier rebuilds all tiers from the stored counts, and Sync totals the counts into the
 * progress strings. The same object is also a main-menu tile: Update tracks a press and release
 * over its rectangle, and OnGUI draws it, showing statistics only once the questions are loaded.
 */
using System.Collections.Generic;
using UnityEngine;

public class CardboxPlus : UIObjectGen
{
    public string name = "";
    /// <summary>
    /// Both stamps are taken from the same DateTime.Now reading but are built as separate objects.
    /// </summary>
    public CardboxTimestamp timestamp, diffTimeStamp;
    public string timestampStr = "";

    public List<CardboxQuestion> questions = new List<CardboxQuestion>();
    Saver saver;
    private Texture2D whiteout;
    public Texture2D glow;
    public float compPerc;
    public string compPercStr = "";
    public float compCorr;
    public string compCorrStr = "";
    public int totalSeen;
    public int totalCorrect, totalWrong;

    /// <summary>
    /// 1 while the mouse is held down inside the tile, otherwise 0; it darkens the tile and arms
    /// the click in Update.
    /// </summary>
    public int selected;

    public int cardboxIndex;
    public GUIStyle titleStyle;
    private GUIStyle subtitleStyle;
    private MainMenu mm;

    /// <summary>
    /// tierHours holds one entry per tier, so a question's tier must stay within 0..9 or the
    /// lookups below go out of range.
    /// </summary>
    public int numTiers = 10;
    public int[] tierHours =  { 0, 72, 144, 216, 288, 360, 450, 540, 720, 900 };

    public Color bgColor = Color.white;
    public Color fontColor = Color.black;

    public bool loaded = false;

    /// <summary>
    /// Starts at 2015 and is set to 2019 once UpdateQuestionsDict has run.
    /// </summary>
    public int updateCode = 2015;

    /// <summary>
    /// Leaves name empty, the question list empty and loaded false, so a click on the tile calls
    /// LoadCardboxPlus instead of SelectCardbox.
    /// </summary>
    public CardboxPlus(MainMenu m, Saver sv)
    {
        whiteout = MethodLib.GenerateWhiteout();
        saver = sv;
        mm = m;

        System.DateTime now = System.DateTime.Now;
        timestamp = new CardboxTimestamp(now.Minute, now.Hour, now.Day, now.Month, now.Year);
        timestampStr = timestamp.ToFancyString();

        diffTimeStamp = new CardboxTimestamp(now.Minute, now.Hour, now.Day, now.Month, now.Year);
    }

    public CardboxPlus(MainMenu m, Saver sv, string n)
    {
        name = n;
        
        whiteout = MethodLib.GenerateWhiteout();
        saver = sv;
        mm = m;

        System.DateTime now = System.DateTime.Now;
        timestamp = new CardboxTimestamp(now.Minute, now.Hour, now.Day, now.Month, now.Year);
        timestampStr = timestamp.ToFancyString();

        diffTimeStamp = new CardboxTimestamp(now.Minute, now.Hour, now.Day, now.Month, now.Year);
    }

    /// <summary>
    /// The word lists are flat and parallel; uniqC[i] says how many consecutive entries belong to
    /// uniq[i]. For uniqC = {2, 1}, entries 0 and 1 go to the first question and entry 2 to the
    /// second, so every list must hold at least the sum of uniqC.
    /// </summary>
    public CardboxPlus(MainMenu m, Saver sv, string n, List<string> anag, List<string> uniq, List<int> uniqC, List<string> fhook, List<string> bhook, List<string> ifhook, List<string> ibhook)
    {
        whiteout = MethodLib.GenerateWhiteout();
        saver = sv;
        mm = m;

        name = n;
        System.DateTime now = System.DateTime.Now;
        timestamp = new CardboxTimestamp(now.Minute, now.Hour, now.Day, now.Month, now.Year);
        timestampStr = timestamp.ToFancyString();
        diffTimeStamp = new CardboxTimestamp(now.Minute, now.Hour, now.Day, now.Month, now.Year);
        int index = 0;
        for(int i = 0; i < uniq.Count; i++)
        {
            CardboxQuestion q = new CardboxQuestion(mm, uniq[i], 0);
            for(int j = 0; j < uniqC[i]; j++)
            {
                q.anagrams.Add(anag[index]);
                q.backHooks.Add(bhook[index]);
                q.frontHooks.Add(fhook[index]);
                q.innerBacks.Add(ibhook[index]);
                q.innerFronts.Add(ifhook[index]);
                q.correctCounts.Add(0);
                q.wrongCounts.Add(0);
                index++;
            }
            questions.Add(q);
        }
        // Only this constructor marks the box loaded, because only it fills the questions.
        loaded = true;
    }

    /// <summary>
    /// Applies a dictionary update in place: files[0] lists affixed words, files[1] and files[2]
    /// their front and back hooks, line for line, so those three must stay aligned. For the CSW2019
    /// code, files[3] also lists words to delete.
    /// </summary>
    public void UpdateQuestionsDict(int dictCode)
    {
        // Kept index-aligned with questions, so an IndexOf result here is also the position of
        // that question.
        List<string> alphagrams = new List<string>();
        for(int i = 0; i < questions.Count; i++)
        {
            alphagrams.Add(questions[i].alphagram);
        }

        TextAsset[] files;
        if(dictCode == Saver.DICT_CSW2019)
        {
            files = saver.csw19UpdateFiles;
        }
        else
        {
            files = saver.twl19UpdateFiles;
        }

        string[] fh = files[1].text.Split(new char[] {'\n'});
        string[] bh = files[2].text.Split(new char[] {'\n'});
        string[] aff = files[0].text.Split(new char[] {'\n'});
        int size = aff.Length;
        string[] innBack = new string[size];
        string[] innFront = new string[size];

        // The first and last characters of each word line, kept through a Strip that retains '.'
        // and '-', set the inner-hook markers: a '.' or '-' at the front yields "." in innFront,
        // otherwise " ", and likewise at the back. Lines shorter than two characters leave both
        // markers null.
        for(int i = 0; i < size; i++)
        {
            string v = MethodLib.Strip(aff[i], "ABCDEFGHIJKLMNOPQRSTUVWXYZ.-");
            if(v.Length >= 2)
            {
                if(v[0] == '-' || v[0] == '.')
                {
                    innFront[i] = ".";
                }
                else
                {
                    innFront[i] = " ";
                }
                if(v[v.Length-1] == '-' || v[v.Length-1] == '.')
                {
                    innBack[i] = ".";
                }
                else
                {
                    innBack[i] = " ";
                }
            }
            aff[i] = MethodLib.Strip(v, "ABCDEFGHIJKLMNOPQRSTUVWXYZ");
        }

        // Words whose alphagram is not already in the box are skipped, so the update never adds
        // new questions, only new words to existing ones.
        for(int i = 0; i < size; i++)
        {
            string alp = WordBank.Alphagram(aff[i]);
            int index = alphagrams.IndexOf(alp);
            if(index >= 0)
            {
                // Hooks are kept to lowercase letters; an empty result becomes a single space.
                bh[i] = MethodLib.Strip(bh[i], "abcdefghijklmnopqrstuvwxyz");
                if(bh[i].Length <= 0)
                {
                    bh[i] = " ";
                }
                fh[i] = MethodLib.Strip(fh[i], "abcdefghijklmnopqrstuvwxyz");
                if(fh[i].Length <= 0)
                {
                    fh[i] = " ";
                }
                // An existing word only gets its hooks and inner markers rewritten, keeping its
                // counts; a new word goes through AddWord.
                int wordIndex = questions[index].anagrams.IndexOf(aff[i]);
                if(wordIndex >= 0)
                {
                    questions[index].backHooks[wordIndex] = bh[i];
                    questions[index].frontHooks[wordIndex] = fh[i];
                    questions[index].innerBacks[wordIndex] = innBack[i];
                    questions[index].innerFronts[wordIndex] = innFront[i];
                }
                else
                {
                    questions[index].AddWord(aff[i], fh[i], bh[i], innFront[i], innBack[i]);
                }
            }
        }

        if(dictCode == Saver.DICT_CSW2019)
        {
            string[] dl = saver.csw19UpdateFiles[3].text.Split(new char[] {'\n'});
            size = dl.Length;
            for(int i = 0; i < size; i++)
            {
                dl[i] = MethodLib.Strip(dl[i], "ABCDEFGHIJKLMNOPQRSTUVWXYZ");
                string alp = WordBank.Alphagram(dl[i]);
                int index = alphagrams.IndexOf(alp);
                if(index >= 0)
                {
                    CardboxQuestion q = questions[index];
                    int wordIndex = q.anagrams.IndexOf(dl[i]);
                    if(wordIndex >= 0)
                    {
                        // Removing the last word of a question removes the whole question, and the
                        // matching alphagram entry is removed too so later IndexOf results still
                        // line up with questions.
                        if(q.anagrams.Count > 1)
                        {
                            Debug.Log("Deletion Word : " + q.anagrams[wordIndex]);
                            questions[index].RemoveWord(wordIndex);
                        }
                        else
                        {
                            Debug.Log("Deletion : " + q.alphagram);
                            questions.RemoveAt(index);
                            alphagrams.RemoveAt(index);
                        }
                    }
                    else
                    {
                        Debug.Log("Deletion Failed : " + dl[i]);
                    }
                }
            }
        }
        updateCode = 2019;
    }

    /// <summary>
    /// A click needs a press inside the rectangle followed by a release: while the button is held,
    /// selected follows whether the cursor is inside, and on the release frame the held check is
    /// false, so the second branch reads the last value of selected. Dragging out before release
    /// cancels the click.
    /// </summary>
    public override void Update(Vector3 mpos, bool mainAct)
    {
        if(mainAct)
        {
            if(Input.GetMouseButton(0))
            {
                if(mpos.x > xpos && mpos.x < xpos + width && mpos.y > ypos && mpos.y < ypos + height)
                {
                    selected = 1;
                }
                else
                {
                    selected = 0;
                }
            }
            else if(Input.GetMouseButtonUp(0))
            {
                if(selected == 1)
                {
                    if(loaded)
                    {
                        mm.SelectCardbox(cardboxIndex);
                    }
                    else
                    {
                        mm.LoadCardboxPlus(cardboxIndex);
                    }
                }
                selected = 0;
            }
        }
        else
        {
            // Clears selection when the menu is not the active layer, so a press started elsewhere
            // cannot fire later.
            selected = 0;
        }
    }

    /// <summary>
    /// Linear scan by alphagram; returns the first match or null, so with duplicate alphagrams only
    /// the first is ever found.
    /// </summary>
    public CardboxQuestion FindQuestion(string alp)
    {
        for(int i = 0; i < questions.Count; i++)
        {
            if(questions[i].alphagram.Equals(alp))
            {
                return questions[i];
            }
        }
        return null;
    }

    /// <summary>
    /// Removes only the first question with that alphagram and does nothing when none matches.
    /// </summary>
    public void RemoveQuestion(string alp)
    {
        for(int i = 0; i < questions.Count; i++)
        {
            if(questions[i].alphagram.Equals(alp))
            {
                questions.RemoveAt(i);
                return;
            }
        }
    }

    public bool ContainsAlphagram(string alp)
    {
        for(int i = 0; i < questions.Count; i++)
        {
            if(questions[i].alphagram.Equals(alp))
            {
                return true;
            }
        }
        return false;
    }

    public override void DisconnectMouse()
    {
        selected = 0;
    }

    /// <summary>
    /// Adds one to the count of the first anagram equal to word; a word whose alphagram or spelling
    /// is not in the box is ignored.
    /// </summary>
    public void MarkWordCorrect(string word)
    {
        string alp = WordBank.Alphagram(word);
        CardboxQuestion q = FindQuestion(alp);
        if(q != null)
        {
            for(int i = 0; i < q.anagrams.Count; i++)
            {
                if(q.anagrams[i].Equals(word))
                {
                    q.correctCounts[i] += 1;
                    break;
                }
            }
        }
    }

    /// <summary>
    /// Flips an earlier wrong mark to correct: one count moves from wrong to correct, and only when
    /// the wrong count is above zero, so totals never go negative.
    /// </summary>
    public void RemarkWordCorrect(string word)
    {
        string alp = WordBank.Alphagram(word);
        CardboxQuestion q = FindQuestion(alp);
        if(q != null)
        {
            for(int i = 0; i < q.anagrams.Count; i++)
            {
                if(q.anagrams[i].Equals(word))
                {
                    if(q.wrongCounts[i] > 0)
                    {
                        q.correctCounts[i] += 1;
                        q.wrongCounts[i] -= 1;
                    }
                    return;
                }
            }
        }
    }

    public void MarkWordWrong(string word)
    {
        string alp = WordBank.Alphagram(word);
        CardboxQuestion q = FindQuestion(alp);
        if(q != null)
        {
            for(int i = 0; i < q.anagrams.Count; i++)
            {
                if(q.anagrams[i].Equals(word))
                {
                    q.wrongCounts[i] += 1;
                    break;
                }
            }
        }
    }

    /// <summary>
    /// Reverse of RemarkWordCorrect: moves one count from correct to wrong only if a correct count
    /// exists.
    /// </summary>
    public void RemarkWordWrong(string word)
    {
        string alp = WordBank.Alphagram(word);
        CardboxQuestion q = FindQuestion(alp);
        if(q != null)
        {
            for(int i = 0; i < q.anagrams.Count; i++)
            {
                if(q.anagrams[i].Equals(word))
                {
                    if(q.correctCounts[i] > 0)
                    {
                        q.wrongCounts[i] += 1;
                        q.correctCounts[i] -= 1;
                    }
                    return;
                }
            }
        }
    }

    /// <summary>
    /// A correct answer raises the tier by one up to 9 and sets hoursLeft to that tier's wait; at
    /// tier 9 the tier stays and hoursLeft is reset to 900.
    /// </summary>
    public void MarkQuestionCorrect(string alp)
    {
        CardboxQuestion q = FindQuestion(alp);
        if(q != null)
        {
            q.correctCount++;
            if(q.tier < 9)
            {
                q.tier++;
                q.hoursLeft = tierHours[q.tier];
            }
            else
            {
                q.hoursLeft = tierHours[q.tier];
            }
        }
    }

    /// <summary>
    /// Undoes a wrong mark as a correct one, also promoting the tier as MarkQuestionCorrect does;
    /// without an earlier wrong count nothing changes.
    /// </summary>
    public void RemarkQuestionCorrect(string alp)
    {
        CardboxQuestion q = FindQuestion(alp);
        if(q != null)
        {
            if(q.wrongCount > 0)
            {
                q.wrongCount -= 1;
                q.correctCount += 1;
                if(q.tier < 9)
                {
                    q.tier++;
                    q.hoursLeft = tierHours[q.tier];
                }
                else
                {
                    q.hoursLeft = tierHours[q.tier];
                }
            }
        }
    }

    /// <summary>
    /// Any wrong answer drops the question to tier 0 with a wait of 0 hours.
    /// </summary>
    public void MarkQuestionWrong(string alp)
    {
        CardboxQuestion q = FindQuestion(alp);
        if(q != null)
        {
            q.wrongCount++;
            q.tier = 0;
            q.hoursLeft = tierHours[0];
        }
    }

    /// <summary>
    /// Turning an earlier correct mark into a wrong one also resets the tier to 0, and does so only
    /// when a correct count exists.
    /// </summary>
    public void RemarkQuestionWrong(string alp)
    {
        CardboxQuestion q = FindQuestion(alp);
        if(q != null)
        {
            if(q.correctCount > 0)
            {
                q.correctCount -= 1;
                q.wrongCount += 1;
                q.tier = 0;
                q.hoursLeft = tierHours[0];
            }
        }
    }

    /// <summary>
    /// Recomputes the totals from scratch, so it must run after marks change for the tile text to
    /// be current. Example: 3 questions, 2 with any answer, 5 correct and 3 wrong overall give
    /// compPercStr "66.67%" and compCorrStr "62.50%".
    /// </summary>
    public void Sync()
    {
        totalSeen = 0;
        totalCorrect = 0; totalWrong = 0;
        for(int i = 0; i < questions.Count; i++)
        {
            if(questions[i].correctCount > 0 || questions[i].wrongCount > 0)
            {
                totalSeen++;
            }
            totalCorrect += questions[i].correctCount;
            totalWrong += questions[i].wrongCount;
        }
        // Both percentages fall back to "NA" instead of dividing by zero on an empty or unanswered
        // box.
        if(totalCorrect + totalWrong == 0)
        {
            compCorr = 0;
            compCorrStr = "NA";
        }
        else
        {
            compCorr = 100f * totalCorrect / (totalCorrect + totalWrong);
            compCorrStr = compCorr.ToString("N2") + "%";
        }
        if(questions.Count == 0)
        {
            compPerc = 0;
            compPercStr = "NA";
        }
        else
        {
            compPerc = 100f * totalSeen / questions.Count;
            compPercStr = compPerc.ToString("N2") + "%";
        }
    }

    /// <summary>
    /// Derives each tier from the counts alone. With no wrong answers the tier follows the correct
    /// count: 4 correct gives tier 4, 19 or more gives tier 9. With some wrong answers the tier
    /// follows the difference and tops out at 8: 5 correct and 2 wrong gives diff 3 and tier 2,
    /// while a diff of 1 gives tier 0.
    /// </summary>
    public void Retier()
    {
        int correct = 0;
        int wrong = 0;
        int diff = 0;
        int newTier = 0;
        for(int i = 0; i < questions.Count; i++)
        {
            correct = questions[i].correctCount;
            wrong = questions[i].wrongCount;
            diff = correct-wrong;
            newTier = 0;
            if(correct == 0 && wrong == 0)
            {
                newTier = 0;
            }
            else if(wrong > correct)
            {
                newTier = 0;
            }
            else if(correct>wrong)
            {
                if(wrong == 0)
                {
                    if(correct <= 1)
                    {
                        newTier = 1;
                    }
                    else if(correct <= 2)
                    {
                        newTier = 2;
                    }
                    else if(correct <= 3)
                    {
                        newTier = 3;
                    }
                    else if(correct <= 5)
                    {
                        newTier = 4;
                    }
                    else if(correct <= 7)
                    {
                        newTier = 5;
                    }
                    else if(correct <= 10)
                    {
                        newTier = 6;
                    }
                    else if(correct <= 14)
                    {
                        newTier = 7;
                    }
                    else if(correct <= 18)
                    {
                        newTier = 8;
                    }
                    else
                    {
                        newTier = 9;
                    }
                }
                else if(diff <= 1)
                {
                    newTier = 0;
                }
                else
                {
                    if(diff <= 2)
                    {
                        newTier = 1;
                    }
                    else if(diff <= 4)
                    {
                        newTier = 2;
                    }
                    else if(diff <= 6)
                    {
                        newTier = 3;
                    }
                    else if(diff <= 8)
                    {
                        newTier = 4;
                    }
                    else if(diff <= 11)
                    {
                        newTier = 5;
                    }
                    else if(diff <= 14)
                    {
                        newTier = 6;
                    }
                    else if(diff <= 17)
                    {
                        newTier = 7;
                    }
                    else
                    {
                        newTier = 8;
                    }
                }
            }
            else
            {
                if(correct > 10)
                {
                    newTier = 2;
                }
                else if(correct > 5)
                {
                    newTier = 1;
                }
                else
                {
                    newTier = 0;
                }
            }
            // A question already at tier 0 that stays at 0 is left untouched, so its current
            // hoursLeft survives the retier.
            if(!(questions[i].tier == 0 && newTier == 0))
            {
                questions[i].tier = newTier;
                questions[i].hoursLeft = tierHours[newTier];
            }
        }
    }


    

    //Main Menu

    public override void Init(MainMenu m)
    {
        // Copies the menu styles, so changing titleStyle or subtitleStyle here does not affect
        // other tiles; the subtitle is 90% of the title size, rounded.
        mm = m;
        titleStyle = new GUIStyle(mm.cardboxTitleStyle);
        subtitleStyle = new GUIStyle(titleStyle);
        subtitleStyle.fontSize = Mathf.RoundToInt(subtitleStyle.fontSize * 0.9f);
        glow = mm.cardboxPlusGlow;
        // Called here so the statistic strings are filled before the first OnGUI.
        Sync();
    }

    /// <summary>
    /// Draws the tile as four quarter-height bands over the background colour, alternating light
    /// and dark translucent overlays, with the name in the top band.
    /// </summary>
    public override void OnGUI(float alp)
    {
        GUI.color = bgColor;
        GUI.DrawTexture(new Rect(xpos, ypos, width, height), whiteout);
        // The pressed state is shown by a 40% black overlay across the whole tile.
        if(selected == 1)
        {
            GUI.color = MethodLib.ColorWithAlpha(Color.black, 0.4f);
            GUI.DrawTexture(new Rect(xpos, ypos, width, height), whiteout);
        }
        
        GUI.color = MethodLib.ColorWithAlpha(Color.white, 0.3f);
        GUI.DrawTexture(new Rect(xpos, ypos, width, height * 0.25f), whiteout);

        GUI.color = fontColor;
        GUI.Label(new Rect(xpos, ypos + height * 0.0375f, width, height * 0.2f), name, titleStyle);

        // Question count, seen and correct percentages, and the creation timestamp are shown only
        // for a loaded box; an unloaded one shows the load prompt in the bottom band.
        if(loaded)
        {
            GUI.color = MethodLib.ColorWithAlpha(Color.black, 0.3f);
            GUI.DrawTexture(new Rect(xpos, ypos + height * 0.25f, width, height * 0.25f), whiteout);
            GUI.color = fontColor;
            GUI.Label(new Rect(xpos, ypos + height * 0.2750f, width, height * 0.2f), "Qns : " + questions.Count.ToString(), titleStyle);

            GUI.color = MethodLib.ColorWithAlpha(Color.white, 0.3f);
            GUI.DrawTexture(new Rect(xpos, ypos + height * 0.50f, width, height * 0.25f), whiteout);
            GUI.color = fontColor;
            GUI.Label(new Rect(xpos, ypos + height * 0.5250f, width, height * 0.2f), compPercStr + "/" + compCorrStr, subtitleStyle);
            GUI.color = Color.white;

            GUI.color = MethodLib.ColorWithAlpha(Color.black, 0.3f);
            GUI.DrawTexture(new Rect(xpos, ypos + height * 0.75f, width, height * 0.25f), whiteout);
            GUI.color = fontColor;
            GUI.Label(new Rect(xpos, ypos + height * 0.7625f, width, height * 0.2f), timestampStr, subtitleStyle);
            GUI.color = Color.white;
        }
        else
        {
            GUI.color = MethodLib.ColorWithAlpha(Color.black, 0.3f);
            GUI.DrawTexture(new Rect(xpos, ypos + height * 0.75f, width, height * 0.25f), whiteout);
            GUI.color = fontColor;
            GUI.Label(new Rect(xpos, ypos + height * 0.7625f, width, height * 0.2f), "Click to Load", subtitleStyle);
            GUI.color = Color.white;
        }

        // Drawn last with GUI.color reset to white, so the glow sits untinted over every band.
        GUI.DrawTexture(new Rect(xpos, ypos, width, height), glow);
    }
}
