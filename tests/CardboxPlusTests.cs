using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class CardboxPlusTests
{
    /// <summary>
    /// Every Cardbox+ test starts here. It returns the data folder so tests can read the box files
    /// written under Saver.CARDBOX_PLUS_FILE.
    /// </summary>
    static string StartWithPass()
    {
        string data = App.Start();
        // Cardbox+ can only be reached after this purchase, so Buy must come before the menu tap.
        App.Buy(cardboxPlus: true);
        App.Do("tap Cardbox +");
        return data;
    }

    static void NewEmptyBox(string name)
    {
        // The tap before "type" focuses the name field. The wait gives the new box time to be
        // written before the next step.
        App.Do("tap Add New", "tap Create Empty", "tap 360 767", "type " + name, "tap OK", "wait 1");
    }

    // An empty box named Box1, opened, with the typed words added to tier 0
    static CardboxPlus BoxWith(string words)
    {
        NewEmptyBox("Box1");
        // The first tap on Box1 loads it and the second opens it, as the first test checks with
        // "Qns : 0" and then the tiers. Typed words are split by "\n".
        App.Do("tap Box1", "wait 1", "tap Box1", "wait 1", "tap Add", "tap 360 300", "type " + words, "tap Add", "wait 8", "tap Add", "wait 5");
        // Index 0 is correct only while these tests make a single box.
        return App.Saver.GetCardboxesPlus()[0];
    }

    [Fact]
    public void CreateEmptyRefusesEmptyAndTakenNamesThenListsLoadsAndOpensTheBox()
    {
        string data = StartWithPass();
        // OK with the name field never touched must be refused.
        App.Do("tap Add New", "tap Create Empty", "tap OK");
        Assert.True(App.Shows("Name can't be left empty!"));
        App.Do("tap 360 767", "type Box1", "tap OK", "wait 1");
        Assert.True(File.Exists(data + Saver.CARDBOX_PLUS_FILE + "Box1.txt"));
        // A second box with the same name is refused, and the first file stays.
        NewEmptyBox("Box1");
        Assert.True(App.Shows("Name already in use!"));
        App.Do("tap Back", "wait 1");

        // Back in the list, the box is only a name waiting to be loaded.
        Assert.True(App.Shows("Click to Load"));
        App.Do("tap Box1", "wait 1");
        Assert.True(App.Shows("Qns : 0"));
        App.Do("tap Box1", "wait 1");
        Assert.True(App.Shows("Tier 0 (0)"));
        Assert.True(App.Shows("Tier 9 (0)"));
    }

    [Fact]
    public void ChooseListAndPerformSearchBuildBoxes()
    {
        StartWithPass();
        // A custom list's name dialog backed out of leaves its list behind
        App.Do("tap Back", "tap Custom Quiz", "tap 450 940", "type C2s", "tap Proceed", "wait 4", "tap Quit", "wait 3", "tap Cardbox +");
        App.Do("tap Add New", "tap Choose List", "drag 72 263 700 263", "tap C2s", "tap Back", "wait 1", "tap Back", "wait 1");
        App.Do("tap Add New", "tap Choose List", "drag 640 263 60 263", "tap 3s Random", "tap 360 767", "type Threes", "tap OK", "wait 6");
        Assert.True(App.Shows("Threes"));
        // A box built from a chosen list holds every question of that list.
        Assert.Equal(843, App.Saver.GetCardboxesPlus()[0].questions.Count);

        // A list's name dialog backed out of leaves the page making boxes
        App.Do("tap Add New", "tap Choose List", "tap 3s Random", "tap Back", "wait 1", "tap Back", "wait 1");
        App.Do("tap Add New", "tap Perform Search", "tap Proceed", "tap 360 767", "type Twos", "tap OK", "wait 6");
        Assert.True(App.Shows("Twos"));
        Assert.Equal(91, App.Saver.GetCardboxesPlus()[1].questions.Count);

        // So does backing out of a box's Search
        App.Do("tap Twos", "wait 1", "tap Twos", "wait 1", "tap Add", "tap Search", "tap Back", "wait 1", "tap Back", "wait 1", "tap Back", "wait 1");
        App.Do("tap Add New", "tap Choose List", "tap 3s Random", "wait 6");
        Assert.True(App.Shows("Provide a name for your new Cardbox!"));
    }

    [Fact]
    public void TheQuestionPageOpensATierAndAQuestionCanBeRemoved()
    {
        string data = StartWithPass();
        CardboxPlus box = BoxWith("ear\\nane\\nyay");
        App.Do("tap Tier 0 (3)");
        Assert.True(App.Shows("AER"));
        App.Do("tap AER");
        Assert.True(App.Shows("Time left"));
        App.Do("tap Remove", "wait 1");
        Assert.True(App.Shows("Tier 0 (2)"));
        Assert.Null(box.FindQuestion("AER"));
        // Line [2] of the box file follows the question count: three were added and one removed,
        // leaving 2.
        Assert.Equal("2", File.ReadAllLines(data + Saver.CARDBOX_PLUS_FILE + "Box1.txt")[2]);

        // A tier's select-all makes a bank each time select mode starts
        foreach (string action in new[] { "Remove", "Demote" })
        {
            App.Do("tap " + action, "tap Select", "tap 660 270", "tap Confirm", "wait 3");
            // Bank 1 both times: each pass starts with no bank left over from the one before.
            Assert.True(App.Shows("Bank 1 : 2 questions"), action);
            App.Do("tap 360 1186", "wait 1");
        }
    }

    [Fact]
    public void WordBanksCanBeViewedDeletedAndPromoted()
    {
        StartWithPass();
        CardboxPlus box = BoxWith("ear\\nane");
        // The first Promote only gathers the typed words into a bank. Nothing moves tier yet.
        App.Do("tap Promote", "tap 360 300", "type ear\\nane", "tap Promote", "wait 8");
        Assert.True(App.Shows("Bank 1 : 2 questions"));
        App.Do("tap 490 208");
        Assert.True(App.Shows("Viewing Words"));
        Assert.True(App.Shows("AEN"));
        // 625 208 deletes the bank, as the next assert checks.
        App.Do("tap 300 1150", "wait 1", "tap 625 208");
        Assert.False(App.Shows("Bank 1 : 2 questions"));

        // The second Promote applies the bank. AER moves to tier 1 with that tier's hours, and
        // AEN, not typed, stays in tier 0.
        App.Do("tap 360 300", "type ear", "tap Promote", "wait 8", "tap Promote", "wait 2");
        Assert.Equal(1, box.FindQuestion("AER").tier);
        Assert.Equal(box.tierHours[1], box.FindQuestion("AER").hoursLeft);
        Assert.Equal(0, box.FindQuestion("AEN").tier);

        // Auto Re-tier: a question never answered goes back to tier 0
        App.Do("tap Settings", "tap Auto Re-tier", "wait 1");
        Assert.Equal(0, box.FindQuestion("AER").tier);

        // A search after typed words makes a bank of the search
        App.Do("tap Add", "tap Search", "tap Proceed", "wait 8");
        Assert.True(App.Shows("Bank 1 : 91 questions"));
    }

    [Fact]
    public void BoxSettingsSetTierHoursUpdateToCsw19AndDeleteAfterFourTaps()
    {
        string data = StartWithPass();
        // REAN is new in the CSW19 update file: a box with its alphagram gains it
        CardboxPlus box = BoxWith("earn");
        Assert.DoesNotContain("REAN", box.FindQuestion("AENR").anagrams);
        // Three backspaces clear the tier 2 field before 10 is typed. The tap at 360 100 leaves
        // the field.
        App.Do("tap Settings", "tap 200 450", "type \\b\\b\\b10", "tap 360 100");
        Assert.Equal(10, box.tierHours[2]);
        App.Do("tap 360 1186", "wait 1");
        // Loading the box again from disk shows the value was saved, not only held in memory.
        Assert.Equal(10, App.Saver.LoadCardboxPlus("Box1").tierHours[2]);

        App.Do("tap Settings", "tap Update CSW19", "wait 1");
        Assert.Contains("REAN", box.FindQuestion("AENR").anagrams);
        Assert.Equal(2019, box.updateCode);

        // The three numbered taps only arm the delete. The file must still be there until Confirm
        // Delete.
        App.Do("tap Settings", "tap Delete Cardbox", "tap Delete? (1)", "tap Delete? (2)", "tap Delete? (3)");
        Assert.True(File.Exists(data + Saver.CARDBOX_PLUS_FILE + "Box1.txt"));
        App.Do("tap Confirm Delete", "wait 1");
        Assert.Empty(App.Saver.GetCardboxesPlus());
        Assert.False(File.Exists(data + Saver.CARDBOX_PLUS_FILE + "Box1.txt"));
    }

    [Fact]
    public void TheBoxQuizPromotesWhatIsAnswered()
    {
        string data = StartWithPass();
        CardboxPlus box = BoxWith("yay\\nane\\near");
        // "\b3" replaces the question count with 3, so the quiz is exactly the three typed words.
        App.Do("tap Quiz", "tap 200 390", "type \\b3", "tap 360 100", "tap GO!", "wait 3");
        Assert.Equal("Main", SceneManager.GetActiveScene().name);
        Assert.Equal("Question 1 / 3", App.LabelStarting("Question"));
        for (int q = 0; q < 3; q++)
        {
            App.Answer(App.Words(q));
            App.Do("wait 1");
        }
        Assert.True(App.Shows("Quiz Complete"));
        Assert.Equal(1, box.FindQuestion("AYY").tier);
        Assert.Equal(1, box.FindQuestion("AYY").correctCount);
        // The saved line carries the alphagram, its new tier 1 and the word YAY.
        Assert.Contains("AYY_1_YAY_", File.ReadAllText(data + Saver.CARDBOX_PLUS_FILE + "Box1.txt"));
    }

    [Fact]
    public void ArrowsAndTheMagnifierScrollTheQuestions()
    {
        StartWithPass();
        App.Do("tap Add New", "tap Choose List", "tap 3s Random", "tap 360 767", "type Threes", "tap OK", "wait 6", "tap Threes", "wait 1", "tap Tier 0 (843)");
        string first = App.Saver.GetCardboxesPlus()[0].questions[0].alphagram;
        Assert.True(App.Shows(first));
        Assert.False(App.Shows("AYY"));

        // The magnifier jumps to the typed word's alphagram, moving the page off the first
        // question.
        App.Do("tap 280 860", "type yay", "tap 165 858");
        Assert.True(App.Shows("AYY"));
        Assert.False(App.Shows(first));
        // The left arrow returns to the page with the first question, and the right one leaves it
        // again.
        App.Do("tap 66 204");
        Assert.True(App.Shows(first));
        App.Do("tap 418 204");
        Assert.False(App.Shows(first));
    }
}
