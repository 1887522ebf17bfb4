using System.IO;
using Xunit;

public class StartTests
{
    [Fact]
    public void StartShowsTheMenuTabsAndKeepsTheMainFile()
    {
        string data = App.Start();
        foreach (string tab in new[] { "Quick Play", "Word List", "Custom Quiz", "Settings", "Saved Quizzes", "Cardbox", "Cardbox +", "Exit" })
        {
            Assert.True(App.Shows(tab), tab);
        }
        Assert.True(File.Exists(data + Saver.MAIN_SAVE_FILE));

        // Settings: word hang time 2 s, Back writes the main file; a restart reads it
        App.Do("tap Settings", "drag 360 1000 360 300", "tap 540 638", "type \\b2", "tap 360 200", "tap Back");
        App.Start(data: data);
        Assert.Equal(2f, App.Saver.GetHangtimeSetting());
    }

    [Fact]
    public void ClassicCardboxIsWrittenAndReadBackBySaver()
    {
        string data = App.Start();
        Saver saver = App.Saver;
        Cardbox box = new Cardbox(0, Saver.THREES, "3s Random", saver.GetTimeStamp(), 0);
        Assert.True(saver.AddCardbox(box));
        Assert.False(saver.AddCardbox(new Cardbox(0, Saver.THREES, "3s Random", saver.GetTimeStamp(), 0)));
        box.cardboxScore.AddRange(new[] { 100, 50, 0 });
        saver.SaveCardbox();

        App.Start(data: data);
        Cardbox back = App.Saver.GetCardboxes()[0];
        Assert.Equal("3s Random", back.quizName);
        Assert.Equal(Saver.THREES, back.wordlistIndex);
        Assert.Equal(new[] { 100, 50, 0 }, back.cardboxScore);
        Assert.Equal(box.cardboxTimestamp.ToString(), back.cardboxTimestamp.ToString());
    }
}
