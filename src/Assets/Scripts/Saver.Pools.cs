/*
 * Builds the Saver's quiz pools, which are two layers of parallel lists: pooledUniques and
 * pooledCounts hold one entry per question, while pooledAlphas, pooledWords, the hook and
 * inner-hook lists and, on the standard path, pooledPlays and pooledProbs hold one entry per
 * answer row. PreparePoolsCboxPlusQuiz fills them from questions already split into tieredQns,
 * taking a set number per tier, and stamps the active cardbox-plus set with the current time.
 * PreparePools fills them from the filtered word bank, from a run of banks for the *_EVEN list
 * codes, or from one compiled bank. It draws uniformly, by word-length quotas, or weighted by
 * cardbox score. Each draw removes the question and its answer rows from working copies together,
 * so the lists stay aligned. Both methods end by calling ConstructQuestionList for some order
 * settings.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Xml.Serialization;
using System;

public partial class Saver : MonoBehaviour
{
    /// <summary>
    /// Takes qnCounts[i] random questions from tier i of tieredQns, with no repeats. For tier 0,
    /// questions with hours left are review questions and the rest are new; new ones are used up
    /// first. Tiers other than 0 are drawn by removing from tieredQns itself, so the caller's tier
    /// lists shrink. Tier 0 is drawn from local lists and is left intact.
    /// </summary>
    public void PreparePoolsCboxPlusQuiz()
    {
        // Each pool is replaced with a new list rather than cleared, so any reference still held
        // to an old list keeps its old contents.
        this.pooledWords = new List<string>();
        this.pooledAlphas = new List<string>();
        this.pooledCounts = new List<int>();
        this.pooledFronts = new List<string>();
        this.pooledBacks = new List<string>();
        this.pooledUniques = new List<string>();
        this.pooledInnerBacks = new List<string>();
        this.pooledInnerFronts = new List<string>();
        // This path fills no playability or probability data, so these two pools are null rather
        // than empty afterwards. Any reader of pooledPlays or pooledProbs must allow for null.
        this.pooledPlays = null;
        this.pooledProbs = null;

        // Local working lists for tier 0; drawing from them leaves tieredQns[0] unchanged.
        List<CardboxQuestion> newQns = new List<CardboxQuestion>();
        List<CardboxQuestion> reviewQns = new List<CardboxQuestion>();

        // A null tier 0 leaves both lists empty, so the tier-0 draws below pick nothing and that
        // batch ends at once.
        if (this.tieredQns[0] != null)
        {
            for (int i = 0; i < this.tieredQns[0].Count; i++)
            {
                // Zero or negative hoursLeft counts as new, and new questions are drawn before any
                // review question.
                if (this.tieredQns[0][i].hoursLeft > 0)
                {
                    reviewQns.Add(this.tieredQns[0][i]);
                }
                else
                {
                    newQns.Add(this.tieredQns[0][i]);
                }
            }
        }

        int ind;
        CardboxQuestion tempCQ = null;
        bool picked = false;
        // qnCounts and tieredQns are matched by index, so tieredQns needs at least qnCounts.Length
        // entries. A null tier other than 0 simply yields nothing.
        for (int i = 0; i < this.qnCounts.Length; i++)
        {
            for (int j = 0; j < this.qnCounts[i]; j++)
            {
                picked = false;
                // Example: with qnCounts[0] = 5, 3 new and 4 review questions, the batch takes all
                // 3 new ones in random order, then 2 review ones.
                if (i == 0)
                {
                    if (newQns.Count > 0)
                    {
                        // Random.Range with int arguments excludes the upper bound, so ind is
                        // always a valid position in the list.
                        ind = UnityEngine.Random.Range(0, newQns.Count);
                        tempCQ = newQns[ind];
                        newQns.RemoveAt(ind);
                        picked = true;
                    }
                    else if (reviewQns.Count > 0)
                    {
                        ind = UnityEngine.Random.Range(0, reviewQns.Count);
                        tempCQ = reviewQns[ind];
                        reviewQns.RemoveAt(ind);
                        picked = true;
                    }
                }
                else
                {
                    // Removing the drawn question from the shared tier keeps it from being drawn
                    // again, both in this call and in later ones.
                    if (this.tieredQns[i] != null && this.tieredQns[i].Count > 0)
                    {
                        ind = UnityEngine.Random.Range(0, this.tieredQns[i].Count);
                        tempCQ = this.tieredQns[i][ind];
                        this.tieredQns[i].RemoveAt(ind);
                        picked = true;
                    }
                }

                // Only the inner loop ends. The outer loop goes on to the next tier, so the pool
                // can hold fewer questions than the sum of qnCounts.
                if (!picked) { break; }   // no questions to choose from for this batch, break to next tier

                // The question-level pools get one entry per question. The loop below adds one row
                // per anagram, reading backHooks, frontHooks, innerBacks and innerFronts by
                // anagram index, so each of those must be at least as long as anagrams.
                this.pooledUniques.Add(tempCQ.alphagram);
                this.pooledCounts.Add(tempCQ.anagrams.Count);
                for (int j2 = 0; j2 < tempCQ.anagrams.Count; j2++)
                {
                    this.pooledAlphas.Add(tempCQ.alphagram);
                    this.pooledBacks.Add(tempCQ.backHooks[j2]);
                    this.pooledFronts.Add(tempCQ.frontHooks[j2]);
                    this.pooledWords.Add(tempCQ.anagrams[j2]);
                    this.pooledInnerBacks.Add(tempCQ.innerBacks[j2]);
                    this.pooledInnerFronts.Add(tempCQ.innerFronts[j2]);
                }
            }
        }

        // Stamps the active cardbox-plus set with the local minute, hour, day, month and year at
        // which its pool was built, both as a CardboxTimestamp and as its ToFancyString text.
        if (this.cardboxPlusActive != null)
        {
            DateTime dateTime = System.DateTime.Now;
            this.cardboxPlusActive.timestamp = new CardboxTimestamp(dateTime.Minute, dateTime.Hour, dateTime.Day, dateTime.Month, dateTime.Year);
            this.cardboxPlusActive.timestampStr = this.cardboxPlusActive.timestamp.ToFancyString();
        }

        // This path rebuilds the question list only for alphabetical order, while PreparePools
        // rebuilds it for every order except random.
        if (this.questionOrderSetting == ORDER_ALPHA)
        {
            this.ConstructQuestionList();
        }
    }

    /// <summary>
    /// Builds the pools for a standard quiz from one of three sources. When filterLoad is set it
    /// uses the filtered bank and returns early. An *_EVEN list code uses the chain of banks, and
    /// any other code uses the single compiled bank. Every source copies the bank's parallel lists
    /// into temporaries and removes each drawn question from them, so a question is not drawn twice
    /// from the same copy. With an active cardbox that is not new, draws are weighted by cardbox
    /// score; otherwise they are uniform or follow length quotas.
    /// </summary>
    public void PreparePools()
    {
        // Reseeds Unity's global generator with a seed drawn from its own current state, from 0 to
        // 999999. This also changes the sequence that any other UnityEngine.Random user sees
        // afterwards.
        UnityEngine.Random.InitState(UnityEngine.Random.Range(0, 1000000));

        this.pooledAlphas = new List<string>();
        this.pooledBacks = new List<string>();
        this.pooledFronts = new List<string>();
        this.pooledWords = new List<string>();
        this.pooledUniques = new List<string>();
        this.pooledCounts = new List<int>();
        this.pooledInnerBacks = new List<string>();
        this.pooledInnerFronts = new List<string>();
        // Unlike the cardbox-plus path, these two pools are filled here, one entry per answer row.
        this.pooledPlays = new List<int>();
        this.pooledProbs = new List<int>();

        // The temp* lists are working copies of a WordBank's parallel lists. tempUniques and
        // tempCounts hold one entry per question, and the others hold one entry per answer row,
        // with tempAlphas giving each row's question.
        int wordCt;
        int i;
        int ind;
        int cardboxInd;
        string chosenWord;
        List<string> tempAlphas;
        List<string> tempFronts;
        List<string> tempBacks;
        List<string> tempWords;
        List<string> tempUniques;
        List<int> tempCounts;
        List<string> tempInnerBacks;
        List<string> tempInnerFronts;
        List<string> uniqueCardboxQns;
        List<int> cardboxScores;
        List<int> tempPlays;
        List<int> tempProbs;
        WordBank customBank;
        if (this.filterLoad)
        {
            // A pending custom name is registered once and then cleared, so a second call does not
            // add it again.
            if (this.customNameTemp != "")
            {
                this.AddCustomName(this.customNameTemp);
                this.customNameTemp = "";
            }

            // activeCardbox is an index into cardboxes and a negative value means none. The box is
            // initialised with the bank before any question is drawn.
            customBank = this.filterWordBank.Copy();
            if (this.activeCardbox >= 0)
            {
                this.cardboxes[activeCardbox].Init(customBank);
            }
            tempUniques = new List<string>();
            tempAlphas = new List<string>();
            tempFronts = new List<string>();
            tempBacks = new List<string>();
            tempWords = new List<string>();
            tempCounts = new List<int>();
            tempInnerFronts = new List<string>();
            tempInnerBacks = new List<string>();
            tempPlays = new List<int>();
            tempProbs = new List<int>();
            // AddRange fills fresh lists, so the RemoveAt calls made while drawing leave
            // customBank's own lists untouched.
            tempUniques.AddRange(customBank.uniques);
            tempAlphas.AddRange(customBank.alphagrams);
            tempBacks.AddRange(customBank.backHooks);
            tempFronts.AddRange(customBank.frontHooks);
            tempWords.AddRange(customBank.anagrams);
            tempCounts.AddRange(customBank.uniqueCounts);
            tempInnerBacks.AddRange(customBank.innerBacks);
            tempInnerFronts.AddRange(customBank.innerFronts);
            tempPlays.AddRange(customBank.playability);
            tempProbs.AddRange(customBank.probability);

            // customQuizNumQns is an upper bound: every draw loop here stops early once
            // tempUniques runs out.
            wordCt = this.customQuizNumQns;
            // The weighted draw is used only when a box is selected and not flagged newbox. A new
            // box falls through to the length-quota draw.
            if (this.activeCardbox > -1 && !this.cardboxes[this.activeCardbox].newbox)
            {
                // normalTemp holds, for each cardbox score from 0 to 100, first a count and then a
                // cumulative probability. uniqueOrganizer buckets the box's alphagrams by score,
                // so a score outside 0..100 would index past both arrays.
                float[] normalTemp = new float[101];
                float normalTotal = 0;
                int normalIndex = -1;
                int nextIndex = -1;
                uniqueCardboxQns = new List<string>();
                List<string>[] uniqueOrganizer = new List<string>[101];
                cardboxScores = new List<int>();
                // Working copies of the box's alphagrams and scores. Drawn entries are removed
                // from them, so later weights reflect only what remains.
                uniqueCardboxQns.AddRange(this.cardboxes[this.activeCardbox].alphagrams);
                cardboxScores.AddRange(this.cardboxes[this.activeCardbox].cardboxScore);
                for (i = 0; i < 101; i++)
                {
                    uniqueOrganizer[i] = new List<string>();
                }
                for (i = 0; i < uniqueCardboxQns.Count; i++)
                {
                    uniqueOrganizer[cardboxScores[i]].Add(uniqueCardboxQns[i]);
                }
                // Each pass draws one question. Score s weighs (100 - s) times the number of
                // remaining box entries with that score, so low scores come up more often and
                // score 100 carries no weight. Example: scores 0, 0 and 50 give weights 200 and 50
                // out of 250, so the cumulative value is 0.8 at score 0 and 1.0 at score 50, and a
                // Random.value of 0.85 selects score 50.
                for (int j = 0; j < wordCt; j++)
                {
                    normalIndex = -1;
                    nextIndex = -1;
                    // Stops once the bank copy is empty, even if fewer than wordCt questions were
                    // drawn.
                    if (tempUniques.Count <= 0) { break; }
                    // The histogram is rebuilt from scratch on every pass because drawn entries
                    // were removed from cardboxScores.
                    normalTemp = new float[101];
                    for (i = 0; i < cardboxScores.Count; i++)
                    {
                        normalTemp[cardboxScores[i]] += 1;
                    }
                    normalTotal = 0;
                    for (i = 0; i < 101; i++)
                    {
                        normalTotal += (100 - i) * normalTemp[i];
                    }
                    for (i = 0; i < 101; i++)
                    {
                        if (i == 0)
                        {
                            normalTemp[i] = (100 - i) * normalTemp[i] / normalTotal;
                        }
                        else
                        {
                            normalTemp[i] = normalTemp[i - 1] + ((100 - i) * normalTemp[i] / normalTotal);
                        }
                    }
                    // Random.value lies in [0, 1]; the first score whose cumulative value exceeds
                    // it is chosen.
                    normalTotal = UnityEngine.Random.value;
                    for (i = 0; i < 101; i++)
                    {
                        if (normalTotal < normalTemp[i])
                        {
                            normalIndex = i;
                            break;
                        }
                    }
                    // No score matched. This happens when the total weight is zero (all remaining
                    // scores are 100, or none remain), which turns every cumulative value into
                    // NaN. It also happens when Random.value reaches the final cumulative value,
                    // such as 1.0. Score 100 is used then.
                    if (normalIndex == -1) { normalIndex = 100; }
                    // Random.Range on an empty bucket returns 0, so nextIndex is 0 even when no
                    // alphagram has that score.
                    nextIndex = UnityEngine.Random.Range(0, uniqueOrganizer[normalIndex].Count);
                    // An empty bucket falls back to a uniform pick from the questions left in the
                    // bank copy.
                    if (uniqueOrganizer[normalIndex].Count <= 0)
                    {
                        ind = UnityEngine.Random.Range(0, tempUniques.Count);
                        if (tempUniques.Count <= 0) { break; }
                        chosenWord = tempUniques[ind];
                    }
                    else
                    {
                        chosenWord = uniqueOrganizer[normalIndex][nextIndex];
                    }
                    // The chosen alphagram is looked up in the bank copy. A box alphagram missing
                    // from the bank gives -1 and is replaced by a uniform pick.
                    ind = tempUniques.IndexOf(chosenWord);
                    if (ind >= tempUniques.Count || ind < 0)
                    {
                        ind = UnityEngine.Random.Range(0, tempUniques.Count);
                    }
                    // This is reached only when tempUniques is empty, because Random.Range(0, 0)
                    // returns 0, which is out of range only for an empty list.
                    if (ind >= tempUniques.Count || ind < 0) { break; }
                    chosenWord = tempUniques[ind];
                    // The box position is looked up for the final choice. It can differ from the
                    // bucket entry when one of the fallbacks was taken.
                    cardboxInd = uniqueCardboxQns.IndexOf(chosenWord);
                    chosenWord = tempUniques[ind];
                    this.pooledUniques.Add(chosenWord);
                    this.pooledCounts.Add(tempCounts[ind]);
                    tempUniques.RemoveAt(ind);
                    tempCounts.RemoveAt(ind);
                    // Removes the drawn bucket slot and, when the chosen alphagram is in the box,
                    // its score. The next pass then weighs only the remaining entries.
                    if (normalIndex >= 0 && nextIndex >= 0 && uniqueOrganizer[normalIndex].Count > 0)
                    {
                        uniqueOrganizer[normalIndex].RemoveAt(nextIndex);
                    }
                    if (cardboxInd >= 0)
                    {
                        uniqueCardboxQns.RemoveAt(cardboxInd);
                        cardboxScores.RemoveAt(cardboxInd);
                    }
                    // The row scan starts at ind, skips rows of other alphagrams, moves every
                    // contiguous row matching chosenWord into the pools, and stops at the first
                    // non-match after a match. Starting at ind assumes the answer rows are grouped
                    // by alphagram in the same order as the uniques, with at least one row each,
                    // so a question's rows never begin before its own index. If no row matches,
                    // the question stays in pooledUniques with no answer rows.
                    bool removeAll = false;
                    while (ind < tempAlphas.Count)
                    {
                        if (tempAlphas[ind].Equals(chosenWord))
                        {
                            this.pooledAlphas.Add(tempAlphas[ind]);
                            this.pooledBacks.Add(tempBacks[ind]);
                            this.pooledFronts.Add(tempFronts[ind]);
                            this.pooledWords.Add(tempWords[ind]);
                            this.pooledInnerBacks.Add(tempInnerBacks[ind]);
                            this.pooledInnerFronts.Add(tempInnerFronts[ind]);
                            this.pooledPlays.Add(tempPlays[ind]);
                            this.pooledProbs.Add(tempProbs[ind]);
                            // Removing at ind shifts the next row into ind, so ind stays put while
                            // matches continue. All ten lists are removed together to keep them
                            // aligned.
                            tempAlphas.RemoveAt(ind);
                            tempBacks.RemoveAt(ind);
                            tempFronts.RemoveAt(ind);
                            tempWords.RemoveAt(ind);
                            tempInnerBacks.RemoveAt(ind);
                            tempInnerFronts.RemoveAt(ind);
                            tempPlays.RemoveAt(ind);
                            tempProbs.RemoveAt(ind);
                            removeAll = true;
                        }
                        else if (removeAll)
                        {
                            break;
                        }
                        else
                        {
                            // ind advances only before the first match; after a match a
                            // non-matching row ends the scan instead.
                            ind++;
                        }
                    }
                }
            }
            else
            {
                // The length-quota draw treats tempUniques as ordered by word length and splits it
                // into up to five contiguous length groups. wordCt is shared about evenly between
                // them. arrayLens[k] is the exclusive end index of group k, or -1 if slot k is
                // unused, and quotas[k] is how many questions group k should give.
                int[] arrayLens = new int[5];
                int[] quotas = new int[5];
                int currArIn = 0;
                int total = 0;
                arrayLens[0] = -1;
                arrayLens[1] = -1;
                arrayLens[2] = -1;
                arrayLens[3] = -1;
                arrayLens[4] = -1;
                // Each length change is recorded as a group end. Only the first four are kept, so
                // any further lengths stay in the last group.
                for (i = 1; i < tempUniques.Count; i++)
                {
                    if (tempUniques[i].Length != tempUniques[i - 1].Length)
                    {
                        if(currArIn <= 3)
                        {
                            arrayLens[currArIn] = i;
                            currArIn++;
                        }
                    }
                }
                // Example: lengths 7, 7 followed by ten words of length 8, with wordCt 10. This
                // gives one boundary at 2 and currArIn 1, so quotas[0] = floor(10 / 2) = 5, group
                // 1 ends at 12 and quotas[1] = 10 - 5 = 5.
                if (arrayLens[0] > -1)
                {
                    for (i = 0; i < currArIn; i++)
                    {
                        quotas[i] = Mathf.FloorToInt((float)wordCt / (currArIn+1));
                        total += quotas[i];
                    }
                    arrayLens[currArIn] = tempUniques.Count;
                }
                // The last group takes the remainder, so the quotas add up to wordCt. With no
                // length change at all, quotas[0] gets all of wordCt.
                quotas[currArIn] = wordCt - total;
                // Rebalancing: a group whose quota exceeds its size passes one unit at a time to
                // other groups that still have room. Example: sizes 2 and 10 with quotas 5 and 5
                // end at quotas 2 and 8.
                if (arrayLens[0] > -1)
                {
                    currArIn = 0;
                    int arrayStart = 0;
                    int arrayStart2 = 0;
                    bool changed = true;
                    for (i = 0; i < quotas.Length; i++)
                    {
                        if(i == 0)
                        {
                            arrayStart = 0;
                        }
                        else
                        {
                            arrayStart = arrayLens[i - 1];
                        }
                        // Unused slots keep quota 0 and are skipped, so their -1 end is never used
                        // as a size.
                        if(quotas[i] > 0)
                        {
                            while (quotas[i] > arrayLens[i] - arrayStart)
                            {
                                changed = false;
                                for (int j = 0; j < quotas.Length; j++)
                                {
                                    if(j != i)
                                    {
                                        if(j == 0)
                                        {
                                            arrayStart2 = 0;
                                        }
                                        else
                                        {
                                            arrayStart2 = arrayLens[j - 1];
                                        }
                                        // A donor must already have a positive quota that is below
                                        // its size, so a group with quota 0 never receives.
                                        if(quotas[j] > 0 && quotas[j] < arrayLens[j] - arrayStart2)
                                        {
                                            quotas[i]--;
                                            quotas[j]++;
                                            changed = true;
                                        }
                                        // Stops handing out units as soon as this group's quota
                                        // fits its size.
                                        if (quotas[i] <= arrayLens[i] - arrayStart)
                                        {
                                            break;
                                        }
                                    }
                                }
                                // changed stays false when a full pass over the other groups found
                                // no donor. The quota is then cut to the group's size, so the
                                // quotas can add up to less than wordCt.
                                if (!changed)
                                {
                                    quotas[i] = arrayLens[i] - arrayStart; // no alternative arrays are available for quota use
                                    break;
                                }
                            }
                        }
                    }
                }
                else
                {
                    // currArIn -1 marks a bank with a single word length; the draw loop then picks
                    // uniformly from all remaining questions.
                    currArIn = -1;
                }
                // currArIn walks through the groups in order, taking quotas[currArIn] picks from
                // each before moving on. The loop stops early once tempUniques is empty.
                for (i = 0; i < wordCt; i++)
                {
                    if (tempUniques.Count <= 0) { break; }
                    ind = UnityEngine.Random.Range(0, tempUniques.Count);
                    if (currArIn > -1 && currArIn < quotas.Length)
                    {
                        if(arrayLens[currArIn] > -1)
                        {
                            if (quotas[currArIn] > 0)
                            {
                                // The group's range is clamped to tempUniques, so a stale boundary
                                // cannot index past the shrinking list.
                                if (currArIn == 0)
                                {
                                    ind = UnityEngine.Random.Range(0, Mathf.Clamp(arrayLens[currArIn], 0, tempUniques.Count));
                                }
                                else
                                {
                                    ind = UnityEngine.Random.Range(Mathf.Clamp(arrayLens[currArIn - 1], 0, tempUniques.Count - 1), Mathf.Clamp(arrayLens[currArIn], 0, tempUniques.Count));
                                }
                                // One question leaves group currArIn, so that group's end and
                                // every later end move down by one to stay matched to the shorter
                                // tempUniques.
                                quotas[currArIn] -= 1;
                                for (int j = currArIn; j < quotas.Length; j++)
                                {
                                    if (arrayLens[j] > 0)
                                    {
                                        arrayLens[j] -= 1;
                                    }
                                }
                            }
                            else
                            {
                                // This group's quota is used up. The loop moves to the next group
                                // and repeats the iteration, since i-- cancels the loop increment
                                // and nothing was drawn.
                                currArIn++;
                                i--;
                                continue;
                            }
                        }
                        else
                        {
                            // The slot holds no group. The loop advances and keeps drawing only if
                            // the next slot still has quota; otherwise the loop ends. The currArIn
                            // <= 4 test keeps quotas[currArIn] in range.
                            currArIn++;
                            if(currArIn <= 4 && quotas[currArIn] > 0)
                            {
                                if (currArIn == 0)
                                {
                                    ind = UnityEngine.Random.Range(0, arrayLens[currArIn]);
                                }
                                else
                                {
                                    ind = UnityEngine.Random.Range(arrayLens[currArIn - 1], arrayLens[currArIn]);
                                }
                                quotas[currArIn] -= 1;
                                for (int j = currArIn; j < quotas.Length; j++)
                                {
                                    if (arrayLens[j] > 0)
                                    {
                                        arrayLens[j] -= 1;
                                    }
                                }
                            }
                            else
                            {
                                break;
                            }
                        }
                    }
                    else
                    {
                        // Past the last slot, or for a single-length bank, picks are uniform over
                        // all remaining questions.
                        ind = UnityEngine.Random.Range(0, tempUniques.Count);
                    }
                    // Keeps ind inside the list. With an empty list the clamp yields -1, which the
                    // check below catches before indexing.
                    ind = Mathf.Clamp(ind, 0, tempUniques.Count - 1);

                    if (tempUniques.Count <= 0) { break; }
                    chosenWord = tempUniques[ind];

                    this.pooledUniques.Add(chosenWord);
                    this.pooledCounts.Add(tempCounts[ind]);
                    tempUniques.RemoveAt(ind);
                    tempCounts.RemoveAt(ind);
                    bool removeAll = false;
                    while (ind < tempAlphas.Count)
                    {
                        if (tempAlphas[ind].Equals(chosenWord))
                        {
                            this.pooledAlphas.Add(tempAlphas[ind]);
                            this.pooledBacks.Add(tempBacks[ind]);
                            this.pooledFronts.Add(tempFronts[ind]);
                            this.pooledWords.Add(tempWords[ind]);
                            this.pooledInnerBacks.Add(tempInnerBacks[ind]);
                            this.pooledInnerFronts.Add(tempInnerFronts[ind]);
                            this.pooledPlays.Add(tempPlays[ind]);
                            this.pooledProbs.Add(tempProbs[ind]);
                            tempAlphas.RemoveAt(ind);
                            tempBacks.RemoveAt(ind);
                            tempFronts.RemoveAt(ind);
                            tempWords.RemoveAt(ind);
                            tempInnerBacks.RemoveAt(ind);
                            tempInnerFronts.RemoveAt(ind);
                            tempPlays.RemoveAt(ind);
                            tempProbs.RemoveAt(ind);
                            removeAll = true;
                        }
                        else if (removeAll)
                        {
                            break;
                        }
                        else
                        {
                            ind++;
                        }
                    }
                }
            }
            // The filter path rebuilds the question list for every order except random, then
            // returns so that the word-list switch below is skipped.
            if (this.questionOrderSetting != ORDER_RANDOM)
            {
                this.ConstructQuestionList();
            }
            return;
        }

        switch(this.wordListCode)
        {
            // *_EVEN codes draw a few questions from each bank from firstBankIndex to
            // lastBankIndex inclusive, rather than from one bank. The number per bank comes from
            // tier settings.
            case SEVENS_EVEN:
            case EIGHTS_EVEN:
            case NINES_EVEN:
            case SIXES_EVEN:
            case FIVES_EVEN:
            case FOURS_EVEN:
                {
                    int firstBankIndex;
                    int lastBankIndex;
                    int[] rangeThresholds;
                    int[] wordCtMins;
                    int[] wordCtMaxes;
                    // For tier j, a bank gives a random count from rangeThresholds[j] +
                    // wordCtMins[j] to rangeThresholds[j] + wordCtMaxes[j] inclusive. minDiffLen
                    // sets the step between tier limits, counted in banks from firstBankIndex.
                    int minDiffLen = 10;
                    if (this.wordListCode == SEVENS_EVEN)
                    {
                        firstBankIndex = SEVENS_1000;
                        lastBankIndex = GetEndIndex(7);

                        rangeThresholds = new int[3];
                        wordCtMins = new int[3];
                        wordCtMaxes = new int[3];

                        rangeThresholds[0] = 5;
                        rangeThresholds[1] = 4;
                        rangeThresholds[2] = 3;

                        wordCtMins[0] = -1;
                        wordCtMins[1] = -1;
                        wordCtMins[2] = 0;

                        wordCtMaxes[0] = 2;
                        wordCtMaxes[1] = 2;
                        wordCtMaxes[2] = 1;

                        minDiffLen = 10;
                    }
                    else if (this.wordListCode == NINES_EVEN)
                    {
                        firstBankIndex = NINES_1000;
                        lastBankIndex = GetEndIndex(9);

                        rangeThresholds = new int[4];
                        wordCtMins = new int[4];
                        wordCtMaxes = new int[4];

                        rangeThresholds[0] = 4;
                        rangeThresholds[1] = 4;
                        rangeThresholds[2] = 3;
                        rangeThresholds[3] = 2;

                        wordCtMins[0] = 0;
                        wordCtMins[1] = -1;
                        wordCtMins[2] = -1;
                        wordCtMins[3] = 0;

                        wordCtMaxes[0] = 2;
                        wordCtMaxes[1] = 1;
                        wordCtMaxes[2] = 1;
                        wordCtMaxes[3] = 1;

                        minDiffLen = 10;
                    }
                    else if (this.wordListCode == SIXES_EVEN)
                    {
                        firstBankIndex = SIXES_1000;
                        lastBankIndex = GetEndIndex(6);

                        rangeThresholds = new int[4];
                        wordCtMins = new int[4];
                        wordCtMaxes = new int[4];

                        rangeThresholds[0] = 4;
                        rangeThresholds[1] = 5;
                        rangeThresholds[2] = 6;
                        rangeThresholds[3] = 5;

                        wordCtMins[0] = 0;
                        wordCtMins[1] = -1;
                        wordCtMins[2] = -1;
                        wordCtMins[3] = -1;

                        wordCtMaxes[0] = 1;
                        wordCtMaxes[1] = 2;
                        wordCtMaxes[2] = 2;
                        wordCtMaxes[3] = 0;

                        minDiffLen = 6;
                    }
                    else if (this.wordListCode == FIVES_EVEN)
                    {
                        firstBankIndex = FIVES_1000;
                        lastBankIndex = GetEndIndex(5);

                        rangeThresholds = new int[3];
                        wordCtMins = new int[3];
                        wordCtMaxes = new int[3];

                        rangeThresholds[0] = 6;
                        rangeThresholds[1] = 8;
                        rangeThresholds[2] = 7;

                        wordCtMins[0] = 0;
                        wordCtMins[1] = 0;
                        wordCtMins[2] = -1;

                        wordCtMaxes[0] = 2;
                        wordCtMaxes[1] = 3;
                        wordCtMaxes[2] = 1;

                        minDiffLen = 4;
                    }
                    else if (this.wordListCode == FOURS_EVEN)
                    {
                        firstBankIndex = FOURS_1000;
                        lastBankIndex = GetEndIndex(4);

                        rangeThresholds = new int[3];
                        wordCtMins = new int[3];
                        wordCtMaxes = new int[3];

                        rangeThresholds[0] = 9;
                        rangeThresholds[1] = 12;
                        rangeThresholds[2] = 9;

                        wordCtMins[0] = -2;
                        wordCtMins[1] = -2;
                        wordCtMins[2] = -2;

                        wordCtMaxes[0] = 2;
                        wordCtMaxes[1] = 3;
                        wordCtMaxes[2] = 2;

                        minDiffLen = 2;
                    }
                    else
                    {
                        // The remaining code, EIGHTS_EVEN, uses the same tier values as
                        // NINES_EVEN.
                        firstBankIndex = EIGHTS_1000;
                        lastBankIndex = GetEndIndex(8);

                        rangeThresholds = new int[4];
                        wordCtMins = new int[4];
                        wordCtMaxes = new int[4];

                        rangeThresholds[0] = 4;
                        rangeThresholds[1] = 4;
                        rangeThresholds[2] = 3;
                        rangeThresholds[3] = 2;

                        wordCtMins[0] = 0;
                        wordCtMins[1] = -1;
                        wordCtMins[2] = -1;
                        wordCtMins[3] = 0;

                        wordCtMaxes[0] = 2;
                        wordCtMaxes[1] = 1;
                        wordCtMaxes[2] = 1;
                        wordCtMaxes[3] = 1;

                        minDiffLen = 10;
                    }

                    // On this path customQuizNumQns does not cap the count; it only sets
                    // sizeSetting: 0 below 100, 1 below 1000, and 2 otherwise. sizeSetting is a
                    // field, so the choice stays set after this call.
                    if (this.customQuizNumQns < 100)
                    {
                        this.sizeSetting = 0;
                    }
                    else if(this.customQuizNumQns < 1000)
                    {
                        this.sizeSetting = 1;
                    }
                    else
                    {
                        this.sizeSetting = 2;
                    }

                    // At size 0 each tier base drops by one, spreads above 1 shrink by one, and
                    // negative minimums rise to 0 once the base is below 3. For SEVENS_EVEN this
                    // gives bases 4, 3, 2, maxes 1, 1, 1 and mins -1, -1, 0.
                    if (this.sizeSetting == 0)
                    {
                        for (int i2 = 0; i2 < rangeThresholds.Length; i2++)
                        {
                            rangeThresholds[i2] -= 1;
                            if (wordCtMaxes[i2] > 1)
                            {
                                wordCtMaxes[i2] -= 1;
                            }
                            if (wordCtMins[i2] < 0 && rangeThresholds[i2] < 3)
                            {
                                wordCtMins[i2] = 0;
                            }
                        }
                    }
                    else if(this.sizeSetting == 2)
                    {
                        // Size 2 raises every base by one and leaves the spreads unchanged.
                        for (int i2 = 0; i2 < rangeThresholds.Length; i2++)
                        {
                            rangeThresholds[i2] += 1;
                        }
                    }

                    // Each bank gets fresh copies of its lists, so draws do not repeat inside a
                    // bank but are independent between banks.
                    for (i = firstBankIndex; i <= lastBankIndex; i++)
                    {
                        tempAlphas = new List<string>();
                        tempBacks = new List<string>();
                        tempFronts = new List<string>();
                        tempWords = new List<string>();
                        tempUniques = new List<string>();
                        tempCounts = new List<int>();
                        tempInnerBacks = new List<string>();
                        tempInnerFronts = new List<string>();
                        tempPlays = new List<int>();
                        tempProbs = new List<int>();
                        tempUniques.AddRange(this.wordBanks[i].uniques);
                        tempAlphas.AddRange(this.wordBanks[i].alphagrams);
                        tempBacks.AddRange(this.wordBanks[i].backHooks);
                        tempFronts.AddRange(this.wordBanks[i].frontHooks);
                        tempWords.AddRange(this.wordBanks[i].anagrams);
                        tempCounts.AddRange(this.wordBanks[i].uniqueCounts);
                        tempInnerBacks.AddRange(this.wordBanks[i].innerBacks);
                        tempInnerFronts.AddRange(this.wordBanks[i].innerFronts);
                        tempPlays.AddRange(this.wordBanks[i].playability);
                        tempProbs.AddRange(this.wordBanks[i].probability);

                        wordCt = 0;
                        // j is the first tier with i < firstBankIndex + j * minDiffLen. Example
                        // for SEVENS_EVEN at size 1: bank firstBankIndex + 3 matches j = 1, giving
                        // Random.Range(4 - 1, 4 + 2 + 1), which is 3 to 6 questions.
                        for (int j = 0; j < rangeThresholds.Length; j++)
                        {
                            if (i < firstBankIndex + j * minDiffLen)
                            {
                                wordCt = UnityEngine.Random.Range(rangeThresholds[j] + wordCtMins[j], rangeThresholds[j] + wordCtMaxes[j] + 1);
                                break;
                            }
                        }
                        // Banks past every tier limit, and any draw of zero or less, use the last
                        // tier. For SEVENS_EVEN at size 1, bank firstBankIndex + 25 matches no
                        // tier and draws Random.Range(3, 5), which is 3 or 4 questions.
                        if (wordCt <= 0) { wordCt = UnityEngine.Random.Range(rangeThresholds[rangeThresholds.Length - 1] + wordCtMins[rangeThresholds.Length - 1], rangeThresholds[rangeThresholds.Length - 1] + wordCtMaxes[rangeThresholds.Length - 1] + 1); }
                        // This loop has no empty-list check, so each bank in the range must hold
                        // at least wordCt questions.
                        for (int j = 0; j < wordCt; j++)
                        {
                            ind = UnityEngine.Random.Range(0, tempUniques.Count);
                            chosenWord = tempUniques[ind];

                            this.pooledUniques.Add(chosenWord);
                            this.pooledCounts.Add(tempCounts[ind]);
                            tempUniques.RemoveAt(ind);
                            tempCounts.RemoveAt(ind);
                            bool removeAll = false;
                            // Same row scan as the other draw loops: the contiguous rows of
                            // chosenWord move into the pools and out of all ten copies together.
                            while (ind < tempAlphas.Count)
                            {
                                if (tempAlphas[ind].Equals(chosenWord))
                                {
                                    this.pooledAlphas.Add(tempAlphas[ind]);
                                    this.pooledBacks.Add(tempBacks[ind]);
                                    this.pooledFronts.Add(tempFronts[ind]);
                                    this.pooledWords.Add(tempWords[ind]);
                                    this.pooledInnerBacks.Add(tempInnerBacks[ind]);
                                    this.pooledInnerFronts.Add(tempInnerFronts[ind]);
                                    this.pooledPlays.Add(tempPlays[ind]);
                                    this.pooledProbs.Add(tempProbs[ind]);
                                    tempAlphas.RemoveAt(ind);
                                    tempBacks.RemoveAt(ind);
                                    tempFronts.RemoveAt(ind);
                                    tempWords.RemoveAt(ind);
                                    tempInnerBacks.RemoveAt(ind);
                                    tempInnerFronts.RemoveAt(ind);
                                    tempPlays.RemoveAt(ind);
                                    tempProbs.RemoveAt(ind);
                                    removeAll = true;
                                }
                                else if (removeAll)
                                {
                                    break;
                                }
                                else
                                {
                                    ind++;
                                }
                            }
                        }
                    }
                    break;
                }
            default:
                {
                    // Any other list code names a single bank. CompileBank is called for that code
                    // before the bank at the same index is read.
                    this.CompileBank(this.wordListCode);
                    WordBank listBank = this.wordBanks[this.wordListCode];
                    // The active box, if any, is initialised with this bank before drawing, just
                    // as the filter path does with its copy.
                    if (this.activeCardbox > -1)
                    {
                        this.cardboxes[this.activeCardbox].Init(listBank);
                    }

                    tempAlphas = new List<string>();
                    tempBacks = new List<string>();
                    tempFronts = new List<string>();
                    tempWords = new List<string>();
                    tempUniques = new List<string>();
                    tempCounts = new List<int>();
                    tempInnerBacks = new List<string>();
                    tempInnerFronts = new List<string>();
                    tempPlays = new List<int>();
                    tempProbs = new List<int>();
                    tempUniques.AddRange(listBank.uniques);
                    tempAlphas.AddRange(listBank.alphagrams);
                    tempBacks.AddRange(listBank.backHooks);
                    tempFronts.AddRange(listBank.frontHooks);
                    tempWords.AddRange(listBank.anagrams);
                    tempCounts.AddRange(listBank.uniqueCounts);
                    tempInnerBacks.AddRange(listBank.innerBacks);
                    tempInnerFronts.AddRange(listBank.innerFronts);
                    tempPlays.AddRange(listBank.playability);
                    tempProbs.AddRange(listBank.probability);

                    // As on the filter path, customQuizNumQns is an upper bound and every loop
                    // stops once the copy is empty.
                    wordCt = this.customQuizNumQns;
                    // The same score-weighted draw as on the filter path, using this bank and the
                    // active box; a new box or no box gives a uniform draw.
                    if (this.activeCardbox > -1 && !this.cardboxes[this.activeCardbox].newbox)
                    {
                        float[] normalTemp = new float[101];
                        float normalTotal = 0;
                        int normalIndex = -1;
                        int nextIndex = -1;
                        uniqueCardboxQns = new List<string>();
                        List<string>[] uniqueOrganizer = new List<string>[101];
                        cardboxScores = new List<int>();
                        uniqueCardboxQns.AddRange(this.cardboxes[this.activeCardbox].alphagrams);
                        cardboxScores.AddRange(this.cardboxes[this.activeCardbox].cardboxScore);
                        for (i = 0; i < 101; i++)
                        {
                            uniqueOrganizer[i] = new List<string>();
                        }
                        for (i = 0; i < uniqueCardboxQns.Count; i++)
                        {
                            uniqueOrganizer[cardboxScores[i]].Add(uniqueCardboxQns[i]);
                        }
                        for (int j = 0; j < wordCt; j++)
                        {
                            normalIndex = -1;
                            nextIndex = -1;
                            if (tempUniques.Count <= 0) { break; }
                            normalTemp = new float[101];
                            for (i = 0; i < cardboxScores.Count; i++)
                            {
                                normalTemp[cardboxScores[i]] += 1;
                            }
                            normalTotal = 0;
                            for (i = 0; i < 101; i++)
                            {
                                normalTotal += (100 - i) * normalTemp[i];
                            }
                            for (i = 0; i < 101; i++)
                            {
                                if (i == 0)
                                {
                                    normalTemp[i] = (100 - i) * normalTemp[i] / normalTotal;
                                }
                                else
                                {
                                    normalTemp[i] = normalTemp[i - 1] + ((100 - i) * normalTemp[i] / normalTotal);
                                }
                            }
                            normalTotal = UnityEngine.Random.value;
                            for (i = 0; i < 101; i++)
                            {
                                if (normalTotal < normalTemp[i])
                                {
                                    normalIndex = i;
                                    break;
                                }
                            }
                            // An unmatched draw (zero total weight giving NaN, or Random.value at
                            // the final cumulative value) falls back to score 100.
                            if (normalIndex == -1) { normalIndex = 100; }
                            nextIndex = UnityEngine.Random.Range(0, uniqueOrganizer[normalIndex].Count);
                            if (uniqueOrganizer[normalIndex].Count <= 0)
                            {
                                ind = UnityEngine.Random.Range(0, tempUniques.Count);
                                if (tempUniques.Count <= 0) { break; }
                                chosenWord = tempUniques[ind];
                            }
                            else
                            {
                                chosenWord = uniqueOrganizer[normalIndex][nextIndex];
                            }
                            // A box alphagram missing from this bank gives -1 and is replaced by a
                            // uniform pick from the copy.
                            ind = tempUniques.IndexOf(chosenWord);
                            if (ind >= tempUniques.Count || ind < 0)
                            {
                                ind = UnityEngine.Random.Range(0, tempUniques.Count);
                            }
                            if (ind >= tempUniques.Count || ind < 0) { break; }
                            chosenWord = tempUniques[ind];
                            cardboxInd = uniqueCardboxQns.IndexOf(chosenWord);
                            chosenWord = tempUniques[ind];
                            this.pooledUniques.Add(chosenWord);
                            this.pooledCounts.Add(tempCounts[ind]);
                            tempUniques.RemoveAt(ind);
                            tempCounts.RemoveAt(ind);
                            // Removing the bucket slot and the box score keeps the next pass's
                            // weights limited to entries not yet drawn.
                            if (normalIndex >= 0 && nextIndex >= 0 && uniqueOrganizer[normalIndex].Count > 0)
                            {
                                uniqueOrganizer[normalIndex].RemoveAt(nextIndex);
                            }
                            if (cardboxInd >= 0)
                            {
                                uniqueCardboxQns.RemoveAt(cardboxInd);
                                cardboxScores.RemoveAt(cardboxInd);
                            }
                            bool removeAll = false;
                            while (ind < tempAlphas.Count)
                            {
                                if (tempAlphas[ind].Equals(chosenWord))
                                {
                                    this.pooledAlphas.Add(tempAlphas[ind]);
                                    this.pooledBacks.Add(tempBacks[ind]);
                                    this.pooledFronts.Add(tempFronts[ind]);
                                    this.pooledWords.Add(tempWords[ind]);
                                    this.pooledInnerBacks.Add(tempInnerBacks[ind]);
                                    this.pooledInnerFronts.Add(tempInnerFronts[ind]);
                                    this.pooledPlays.Add(tempPlays[ind]);
                                    this.pooledProbs.Add(tempProbs[ind]);
                                    tempAlphas.RemoveAt(ind);
                                    tempBacks.RemoveAt(ind);
                                    tempFronts.RemoveAt(ind);
                                    tempWords.RemoveAt(ind);
                                    tempInnerBacks.RemoveAt(ind);
                                    tempInnerFronts.RemoveAt(ind);
                                    tempPlays.RemoveAt(ind);
                                    tempProbs.RemoveAt(ind);
                                    removeAll = true;
                                }
                                else if (removeAll)
                                {
                                    break;
                                }
                                else
                                {
                                    ind++;
                                }
                            }
                        }
                    }
                    else
                    {
                        // Uniform draw without repeats; it ends early when the bank copy is empty.
                        for (i = 0; i < wordCt; i++)
                        {
                            if (tempUniques.Count <= 0) { break; }
                            ind = UnityEngine.Random.Range(0, tempUniques.Count);
                            chosenWord = tempUniques[ind];

                            this.pooledUniques.Add(chosenWord);
                            this.pooledCounts.Add(tempCounts[ind]);
                            tempUniques.RemoveAt(ind);
                            tempCounts.RemoveAt(ind);
                            bool removeAll = false;
                            while (ind < tempAlphas.Count)
                            {
                                if (tempAlphas[ind].Equals(chosenWord))
                                {
                                    this.pooledAlphas.Add(tempAlphas[ind]);
                                    this.pooledBacks.Add(tempBacks[ind]);
                                    this.pooledFronts.Add(tempFronts[ind]);
                                    this.pooledWords.Add(tempWords[ind]);
                                    this.pooledInnerBacks.Add(tempInnerBacks[ind]);
                                    this.pooledInnerFronts.Add(tempInnerFronts[ind]);
                                    this.pooledPlays.Add(tempPlays[ind]);
                                    this.pooledProbs.Add(tempProbs[ind]);
                                    tempAlphas.RemoveAt(ind);
                                    tempBacks.RemoveAt(ind);
                                    tempFronts.RemoveAt(ind);
                                    tempWords.RemoveAt(ind);
                                    tempInnerBacks.RemoveAt(ind);
                                    tempInnerFronts.RemoveAt(ind);
                                    tempPlays.RemoveAt(ind);
                                    tempProbs.RemoveAt(ind);
                                    removeAll = true;
                                }
                                else if (removeAll)
                                {
                                    break;
                                }
                                else
                                {
                                    ind++;
                                }
                            }
                        }
                    }
                    break;
                }
        }
        // Reached by the *_EVEN and single-bank paths, and rebuilds the question list for every
        // order except random.
        if (this.questionOrderSetting != ORDER_RANDOM)
        {
            this.ConstructQuestionList();
        }
    }
}
