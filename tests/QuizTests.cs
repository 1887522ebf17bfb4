using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using AnagramHost;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class QuizTests
{
    static void WordListQuiz(string list = "3s Random")
    {
        App.Do("tap Word List", "tap " + list, "wait 4");
        // The quiz scene loads only after the wait. A wrong list name fails here.
        Assert.Equal("Main", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void QuickPlayShowsTheListThenItsQuiz()
    {
        App.Start();
        App.Do("tap Quick Play", "wait 1");
        int code = App.Saver.GetWordListCode();
        // Quick Play first shows the name of the list it drew.
        Assert.True(App.Shows(App.Saver.GetWordListNames()[code]));
        App.Do("wait 15");
        Assert.Equal("Main", SceneManager.GetActiveScene().name);
        Assert.StartsWith("Question 1 / ", App.LabelStarting("Question"));

        // Under TWL every code Quick Play can draw plays the list its name names, the Even lists too
        App.Do("tap Quit", "wait 3", "tap Settings", "tap TWL", "wait 1", "tap Back");
        string[] names = App.Saver.GetWordListNames();
        for (int k = 0; k < names.Length; k++)
        {
            // Codes with no name are not lists.
            if (names[k] == "") { continue; }
            // Each code is loaded directly, so every list is reached, not just the one Quick Play
            // happens to draw.
            App.Saver.LoadLevel(k);
            App.Do("wait 10");
            Assert.True(App.LabelStarting("Question 1 / ") != null, names[k]);
            HashSet<string> named = NamedWords(names[k]);
            // Every pooled word must come from the file that the list's name names.
            Assert.True(App.Saver.GetPooledWords().TrueForAll(w => named.Contains(w)), names[k]);
            App.Do("tap Quit", "wait 3");
        }
    }

    // The TWL words of the file a list's name names: "9s 3001-4000" twlnines_4000, "2019 9s" TWL19_9,
    // "2019 All" TWL19_0, any other "9s ..." the twlnines files
    static HashSet<string> NamedWords(string name)
    {
        string[] lengths = { "", "", "twos", "threes", "fours", "fives", "sixes", "sevens", "eights", "nines" };
        string file;
        // "2019 9s" takes the digit at index 5, and "2019 All" maps to 0.
        if (name.StartsWith("2019 ")) { file = "TWL19_" + (name == "2019 All" ? "0" : name.Substring(5, 1)); }
        else if (char.IsDigit(name[3])) { file = "twl" + lengths[name[0] - '0'] + "_" + (int.Parse(name.Substring(3).Split('-')[0]) / 1000 + 1) * 1000; }
        else { file = "twl" + lengths[name[0] - '0'] + "(_\\d+)?"; }
        HashSet<string> words = new HashSet<string>();
        foreach (TextAsset list in App.Saver.wordLists)
        {
            // The anchors stop a pattern from matching a longer name that only starts with it.
            if (!Regex.IsMatch(list.name, "^" + file + "$")) { continue; }
            // The word is the second tab field, with its dots trimmed.
            foreach (string line in list.text.Split('\n', StringSplitOptions.RemoveEmptyEntries)) { words.Add(line.Split('\t')[1].Trim('.')); }
        }
        return words;
    }

    [Fact]
    public void WordListShowsATooltipWhenHeldAndQuizzesTheDefaultFifty()
    {
        App.Start();
        App.Do("tap Word List");
        Drawn list = Driver.Find("3s Random");
        // The list is held rather than tapped, so the tooltip shows. The release then starts the
        // quiz.
        Engine.Press(list.rect.x + 10, list.rect.y + 10);
        Driver.Wait(1);
        Assert.True(App.Shows("Totally random three letter words"));
        Engine.Release();
        App.Do("wait 4");
        Assert.Equal("Question 1 / 50", App.LabelStarting("Question"));
    }

    [Fact]
    public void AWordOfTheQuestionIsRightAnyOtherIsWrong()
    {
        App.Start();
        WordListQuiz();
        List<string> words = App.Words(0);
        // The same word is entered twice. The second entry is marked wrong because the word is
        // already found.
        App.Do("tap 360 1060", "type " + words[0] + "\\nzzz\\n" + words[0], "tap Enter");
        Assert.True(App.Shows(words[0] + " : right"));
        Assert.True(App.Shows("ZZZ : wrong"));
        Assert.True(App.Shows(words[0] + " : wrong"));
        if (words.Count == 1)
        {
            // All found: the question is right and the next one comes after the hang time
            App.Do("wait 1");
            Assert.Equal("Question 2 / 50", App.LabelStarting("Question"));
        }
        else
        {
            Assert.Equal("Words 1 / " + words.Count, App.LabelStarting("Words"));
        }
    }

    [Fact]
    public void HintShowsAWordNotFoundAndSkipGivesTheQuestionUp()
    {
        App.Start();
        WordListQuiz();
        List<string> words = App.Words(0);
        App.Do("tap Hint");
        Assert.True(App.Shows("Hint : " + words[0]));
        Assert.Equal("Words 0 / " + words.Count, App.LabelStarting("Words"));
        App.Do("tap Skip");
        // Skip shows the question's words on screen before moving on.
        Assert.Contains(Engine.LastFrame, d => d.kind == "label" && d.text.Trim('.') == words[0]);
        App.Do("wait 1");
        Assert.Equal("Question 2 / 50", App.LabelStarting("Question"));

        // With skips set to 1, Skip leaves the question where it is.
        App.Saver.skips = 1;
        App.Do("tap Skip", "wait 1");
        Assert.Equal("Question 2 / 50", App.LabelStarting("Question"));
    }

    [Fact]
    public void TilesMoveToThePartnerMatOrAreDraggedAndBigTilesWrap()
    {
        App.Start();
        App.Do("tap Word List", "drag 72 263 446 263", "tap 9s Random", "wait 8");
        List<Tile> tiles = Tiles();
        // At the default size, nine-letter tiles wrap onto two rows.
        Assert.Equal(2, tiles.ConvertAll(t => t.ypos).Distinct().Count());
        Tile first = tiles[0];
        float y = first.ypos;
        App.Do("tap " + (first.xpos + 5) + " " + (first.ypos + 5));
        // A tap sends the tile to the other mat, into its first place.
        Assert.True(first.ypos < y);
        Assert.Equal(0, first.matIndex);

        App.Saver.SetTileDragSetting(1);
        Tile other = tiles[2];
        float x = other.xpos;
        // With dragging on, dropping tile 2 onto tile 3 swaps them: tile 2 takes index 3, and tile
        // 3 takes tile 2's old x.
        App.Do("drag " + (other.xpos + 5) + " " + (other.ypos + 5) + " " + (tiles[3].xpos + 5) + " " + (tiles[3].ypos + 5));
        Assert.Equal(3, other.matIndex);
        Assert.Equal(x, tiles[3].xpos);

        // SMALL tiles keep one row
        App.Saver.SetTileSizeSetting(Saver.TILESIZE_SMALL);
        App.Do("tap Skip", "wait 1");
        Assert.Single(Tiles().ConvertAll(t => t.ypos).Distinct());
    }

    static List<Tile> Tiles()
    {
        // This reads Overseer's private field by name. If the field is renamed, GetField returns
        // null and this line throws.
        return (List<Tile>)typeof(Overseer).GetField("tiles", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(GameObject.Find("Overseer").GetComponent<Overseer>());
    }

    [Fact]
    public void TheTimedClockEndsTheQuiz()
    {
        App.Start();
        App.Saver.timed = true;
        App.Saver.totalTime = 5;
        WordListQuiz();
        Assert.StartsWith("Time ", App.LabelStarting("Time"));
        App.Do("wait 5");
        Assert.True(App.Shows("Quiz Complete"));
        // Only the first question was reached before the 5 seconds ran out.
        Assert.Equal("Questions right : 0 / 1", App.LabelStarting("Questions right"));
    }

    [Fact]
    public void TheQuestionClockGivesTheQuestionUp()
    {
        App.Start();
        App.Saver.timed = true;
        App.Saver.totalTime = 0;
        App.Saver.timePerWord = 2;
        WordListQuiz();
        // The question clock gives 2 seconds per word of the question.
        int seconds = 2 * App.Words(0).Count;
        Assert.StartsWith("Question time ", App.LabelStarting("Question time"));
        App.Do("wait " + seconds);
        Assert.Equal("Question 2 / 50", App.LabelStarting("Question "));
    }

    [Fact]
    public void TheLastQuestionLeadsBackToTheMenu()
    {
        App.Start();
        App.Do("tap Custom Quiz", "tap 600 1015", "type \\b\\b1", "tap Proceed", "wait 4");
        App.Answer(App.Words(0));
        App.Do("wait 1");
        Assert.True(App.Shows("Quiz Complete"));
        Assert.Equal("Questions right : 1 / 1", App.LabelStarting("Questions right"));
        App.Do("tap Menu", "wait 3");
        Assert.Equal("Landing Page", SceneManager.GetActiveScene().name);
        Assert.True(App.Shows("Quick Play"));
    }

    [Fact]
    public void AQuizQuitMidwayIsSavedAndResumesWhereItStopped()
    {
        string data = App.Start();
        App.Buy();
        App.Saver.SetAutosaveSetting(5);
        WordListQuiz();
        App.Answer(App.Words(0));
        App.Do("wait 1", "tap 360 1060", "type zzz\\nzzz\\nzzz\\nzzz\\nzzz", "tap Enter");
        // Premium: every 5 words entered, the quiz is saved
        Assert.True(File.Exists(data + Saver.SAVED_QUIZ_FILE + "3s Random.txt"));
        Assert.Contains("3s Random", App.Saver.GetSavedQuizzes());
        App.Do("tap Quit", "wait 3");
        // The second alphagram is checked again after resuming, to prove the pool order was saved.
        string second = App.Saver.GetPooledUniques()[1];

        App.Do("tap Saved Quizzes", "tap 3s Random", "tap Proceed", "wait 3");
        Assert.Equal("Question 2 / 50", App.LabelStarting("Question"));
        Assert.Equal(second, App.Saver.GetPooledUniques()[1]);
    }

    [Fact]
    public void AResumedQuizThatIsFinishedRemovesItsSave()
    {
        string data = App.Start();
        App.Buy();
        App.Do("tap Custom Quiz", "tap 600 1015", "type \\b\\b2", "tap Proceed", "wait 4");
        List<string> last = App.Words(1);
        App.Answer(App.Words(0));
        // The quiz is quit after the first question, so the resume starts at question 2.
        App.Do("wait 1", "tap Quit", "wait 3", "tap Saved Quizzes", "tap Custom Quiz", "tap Proceed", "wait 3");
        Assert.Equal("Question 2 / 2", App.LabelStarting("Question"));
        App.Answer(last);
        App.Do("wait 1");
        Assert.Equal("Questions right : 2 / 2", App.LabelStarting("Questions right"));
        // Finishing a resumed quiz removes both its index entry and its file.
        Assert.Empty(App.Saver.GetSavedQuizzes());
        Assert.False(File.Exists(data + Saver.SAVED_QUIZ_FILE + "Custom Quiz.txt"));
    }

    [Fact]
    public void AFinishedQuestionIsMarkedInItsCardbox()
    {
        string data = App.Start();
        App.Buy();
        App.Do("tap Cardbox", "tap New Cardbox", "tap 3s Random", "wait 4");
        string alpha = App.Saver.GetPooledUniques()[0];
        App.Answer(App.Words(0));
        App.Do("wait 1", "tap Quit", "wait 3");

        Cardbox box = App.Saver.GetCardboxes()[0];
        Assert.Equal(100, box.cardboxScore[box.alphagrams.IndexOf(alpha)]);
        string[] file = File.ReadAllLines(data + Saver.CARDBOX_QUIZ_FILE + "3s Random.txt");
        // The scores follow 5 header lines, in the order of box.alphagrams.
        Assert.Equal("100", file[5 + box.alphagrams.IndexOf(alpha)]);

        // Proceed on the box: a quiz weighted by its scores
        App.Do("tap Cardbox", "tap 3s Random", "tap Proceed", "wait 4");
        Assert.Equal("Main", SceneManager.GetActiveScene().name);
        Assert.False(App.Saver.GetCardboxes()[0].newbox);

        // Taps on the Number of Questions field, below the list, delete nothing
        App.Do("tap Quit", "wait 3", "tap Cardbox", "tap 620 1040", "tap 620 1040");
        Assert.Single(App.Saver.GetCardboxes());

        // Deleted with two taps, its file too
        App.Do("tap 625 200", "tap 625 200");
        Assert.Empty(App.Saver.GetCardboxes());
        Assert.False(File.Exists(data + Saver.CARDBOX_QUIZ_FILE + "3s Random.txt"));

        // A custom quiz's cardbox plays that quiz after an earlier custom quiz is deleted
        foreach (string name in new[] { "Aa", "Bb" })
        {
            App.Do("tap Back", "tap Custom Quiz", "tap 450 940", "type " + name, "tap Proceed", "wait 4", "tap Quit", "wait 3", "tap Cardbox");
        }
        App.Do("tap New Cardbox", "drag 72 263 700 263", "tap Bb", "wait 4", "tap Quit", "wait 3");
        // The double tap at 540 340 deletes the first listed custom quiz. The Bb box must still
        // play Bb afterwards.
        App.Do("tap Word List", "drag 72 263 700 263", "tap 540 340", "tap 540 340", "tap Back", "tap Cardbox", "tap Bb", "tap Proceed", "wait 4");
        Assert.Equal("Main", SceneManager.GetActiveScene().name);
    }
}
