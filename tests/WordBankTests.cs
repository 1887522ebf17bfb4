/*
 * Loads small tab-separated word lists into a WordBank and checks the parsed columns, the anagram
 * groups and the probability numbering, then strips a seven-word bank through QuizFilterController
 * filters combined with AND, OR, NOT and include-all.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class WordBankTests
{
    /// <summary>
    /// Sets startProb before the load starts, then calls AsyncLoadWords until asyncLoad clears, so
    /// the whole text is read before returning.
    /// </summary>
    static WordBank Load(string text, int startProb = 0)
    {
        WordBank bank = new WordBank();
        bank.startProb = startProb;
        bank.AsyncLoadStart(new TextAsset(text));
        while (bank.asyncLoad) { bank.AsyncLoadWords(); }
        return bank;
    }

    [Fact]
    public void LoadWordReadsHooksInnerDotsPlayabilityAndAnagramGroups()
    {
        // Each line is front hooks, word, back hooks and playability, tab separated; the dots
        // round .ARE. mark its inner hooks, and ZZZ has no playability.
        WordBank bank = Load("\tAA\thls\t3\nbc\t.ARE.\tds\t12\n\tEAR\tlns\t7\nd\tERA\ts\t9\n\tZZZ\t\t\n", 100);

        Assert.Equal(new List<string> { "AA", "ARE", "EAR", "ERA", "ZZZ" }, bank.anagrams);
        // ARE, EAR and ERA share the alphagram AER, one unique with count 3.
        Assert.Equal(new List<string> { "AA", "AER", "ZZZ" }, bank.uniques);
        Assert.Equal(new List<int> { 1, 3, 1 }, bank.uniqueCounts);
        Assert.Equal(new List<string> { "", "bc", "", "d", "" }, bank.frontHooks);
        Assert.Equal(new List<string> { "hls", "ds", "lns", "s", "" }, bank.backHooks);
        Assert.Equal(new List<string> { "", ".", "", "", "" }, bank.innerFronts);
        Assert.Equal(new List<string> { "", ".", "", "", "" }, bank.innerBacks);
        // The empty playability of ZZZ reads as -1.
        Assert.Equal(new List<int> { 3, 12, 7, 9, -1 }, bank.playability);
        // Probability counts up by one per word from startProb 100.
        Assert.Equal(new List<int> { 100, 101, 102, 103, 104 }, bank.probability);
    }

    static WordBank Stripped(bool includeAll, params QuizFilter[] filters)
    {
        Engine.Reset(720, 1280, System.IO.Path.GetTempPath(), RuntimePlatform.LinuxPlayer);
        // The bank is stripped with a GameObject named and tagged Saver in the freshly reset
        // scene.
        new GameObject("Saver") { tag = "Saver" }.AddComponent<Saver>();
        WordBank bank = Load("\tARE\t\t1\n\tEAR\t\t1\n\tERA\t\t1\n\tBEAR\t\t1\n\tBARE\t\t1\n\tZEBRA\t\t1\n\tAZAN\t\t1\n");
        QuizFilterController cont = new QuizFilterController();
        cont.includeAll = includeAll;
        foreach (QuizFilter f in filters) { cont.AddFilter(f); }
        bank.Strip(cont, 0);
        return bank;
    }

    /// <summary>
    /// Going by the tests' comments, command 1 is Has Letters, 2 Starts With and 3 Ends With.
    /// </summary>
    static QuizFilter Filter(int command, string match, bool and = true, bool not = false)
    {
        return new QuizFilter { command = command, matchString = match, and = and, not = not };
    }

    [Fact]
    public void StripKeepsWordsPassingEveryAndFilterWithNotInverting()
    {
        // Has Letters B and E, and NOT Starts With Z
        WordBank bank = Stripped(false, Filter(1, "BE"), Filter(2, "Z", not: true));
        // ZEBRA has B and E but starts with Z, so the NOT filter drops it; BEAR and BARE form one
        // anagram group.
        Assert.Equal(new List<string> { "BEAR", "BARE" }, bank.anagrams);
        Assert.Equal(new List<int> { 2 }, bank.uniqueCounts);
    }

    [Fact]
    public void StripKeepsWordsPassingAnyOrFilter()
    {
        // Starts With Z, or Ends With N
        WordBank bank = Stripped(false, Filter(2, "Z", and: false), Filter(3, "N", and: false));
        Assert.Equal(new List<string> { "ZEBRA", "AZAN" }, bank.anagrams);
    }

    [Fact]
    public void IncludeAllBringsEveryAnagramOfAPassingWord()
    {
        // Starts With E: EAR and ERA pass, ARE only comes with include-all
        Assert.Equal(new List<string> { "EAR", "ERA" }, Stripped(false, Filter(2, "E")).anagrams);
        WordBank all = Stripped(true, Filter(2, "E"));
        // Sorted first so the check does not depend on where ARE is placed.
        all.anagrams.Sort();
        Assert.Equal(new List<string> { "ARE", "EAR", "ERA" }, all.anagrams);
        Assert.Equal(new List<string> { "AER" }, all.uniques);
        Assert.Equal(new List<int> { 3 }, all.uniqueCounts);
    }
}
