/*
 * Runs the whole program on a fresh data folder and checks the loading phases, the menu tabs, and
 * that settings and a cardbox are written to that folder and read back after a restart. The
 * Settings and quiz checks drive the screens by tap, drag and type commands, so their coordinates
 * depend on the 720 by 1280 layout.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Xunit;

public class StartTests
{
    [Fact]
    public void StartShowsTheMenuTabsAndKeepsTheMainFile()
    {
        string data = App.Start();
        // A restart loads one phase a frame behind the loading cover
        AnagramHost.Scenes.Start(data, false, 720, 1280);
        List<string> phases = new List<string>();
        for (int i = 0; i < 10; i++)
        {
            UnityEngine.Engine.Step();
            // A phase may stay on screen for several frames, so each label is kept only the first
            // time it is seen.
            string phase = App.LabelStarting("Loading...");
            if (phase != null && !phases.Contains(phase)) { phases.Add(phase); }
        }
        // (the last phase, Cardbox Plusses, ends the process in the frame it starts)
        Assert.Equal(new[] { "Main File", "Custom Quizzes", "Saved Quizzes", "Cardboxes" }, phases.Select(p => p.Substring(11)));
        // The Substring(11) above drops the 11 characters of "Loading... ", and once loading ends
        // no such label is left.
        Assert.Null(App.LabelStarting("Loading..."));
        AnagramHost.Driver.Wait(3);
        foreach (string tab in new[] { "Quick Play", "Word List", "Custom Quiz", "Settings", "Saved Quizzes", "Cardbox", "Cardbox +", "Exit" })
        {
            Assert.True(App.Shows(tab), tab);
        }
        Assert.True(File.Exists(data + Saver.MAIN_SAVE_FILE));

        // Settings: word hang time 2 s, Back writes the main file; a restart reads it
        App.Do("tap Settings", "drag 360 1000 360 300", "tap 540 638", "type \\b2", "tap 360 200", "tap Back");
        // Restarting on the same folder means the 2 seconds must come back from the saved file.
        App.Start(data: data);
        Assert.Equal(2f, App.Saver.GetHangtimeSetting());

        // Qn Order Alpha: the quiz's questions come in alphagram order
        App.Do("tap Settings", "drag 360 1000 360 300", "tap Alpha", "tap Back", "tap Word List", "tap 3s Random", "wait 4");
        List<string> questions = App.Saver.GetPooledUniques();
        // The Alpha button stores question order 3, and the pool then equals its own ordinal sort.
        Assert.Equal(3, App.Saver.GetQuestionOrder());
        Assert.Equal(questions.OrderBy(q => q, System.StringComparer.Ordinal), questions);

        // Qn Order Prob: COADMIRE (8s 39001-40000) comes before COAGENTS (8s 40001-41000)
        App.Do("tap Quit", "wait 3", "tap Settings", "drag 360 1000 360 300", "tap Prob", "tap Back", "tap Custom Quiz", "drag 80 260 480 260",
            "tap Add new filter", "tap 500 380", "tap Starts With", "tap 500 460", "type co", "tap 600 1015", "type \\b\\b99", "tap Proceed", "wait 15");
        // Questions are alphagrams, so the two words are looked up by their sorted letters.
        questions = App.Saver.GetPooledUniques();
        Assert.True(questions.IndexOf("ACDEIMOR") < questions.IndexOf("ACEGNOST"));
    }

    [Fact]
    public void ClassicCardboxIsWrittenAndReadBackBySaver()
    {
        string data = App.Start();
        Saver saver = App.Saver;
        Cardbox box = new Cardbox(0, Saver.THREES, "3s Random", saver.GetTimeStamp(), 0);
        Assert.True(saver.AddCardbox(box));
        // Adding a cardbox with the same list index and name again returns false.
        Assert.False(saver.AddCardbox(new Cardbox(0, Saver.THREES, "3s Random", saver.GetTimeStamp(), 0)));
        box.cardboxScore.AddRange(new[] { 100, 50, 0 });
        saver.SaveCardbox();

        App.Start(data: data);
        Cardbox back = App.Saver.GetCardboxes()[0];
        Assert.Equal("3s Random", back.quizName);
        Assert.Equal(Saver.THREES, back.wordlistIndex);
        Assert.Equal(new[] { 100, 50, 0 }, back.cardboxScore);
        // Timestamps are compared as strings, so only what ToString shows has to survive the round
        // trip.
        Assert.Equal(box.cardboxTimestamp.ToString(), back.cardboxTimestamp.ToString());
    }
}
