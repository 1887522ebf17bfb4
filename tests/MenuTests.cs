using System;
using System.IO;
using AnagramHost;
using GoogleMobileAds.Api;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.SceneManagement;
using Xunit;

public class MenuTests
{
    [Fact]
    public void CustomQuizPromptsForBadInputAndForFiltersNothingPasses()
    {
        App.Start();
        App.Do("tap Custom Quiz", "tap 680 40");
        // At the default width the card's Back sits above y 1100. The wide-screen case below
        // expects it lower.
        Assert.True(Driver.Find("Back").rect.y < 1100);
        // Two backspaces empty the question-count field, which Proceed must refuse.
        App.Do("tap Back", "tap 600 1015", "type \\b\\b", "tap Proceed");
        Assert.True(App.Shows("Invalid input for number of questions."));
        App.Do("tap Back", "tap 600 1015", "type 5");

        // A block of 2s: Starts With QQ passes nothing
        App.Do("tap Add new filter", "tap 500 380", "tap Starts With", "tap 500 460", "type qq", "tap Proceed", "wait 4");
        Assert.True(App.Shows(MainMenu.QUIZ_EMPTY));
        // Replacing "qq" with "z" lets exactly two questions through.
        App.Do("tap Back", "tap 500 460", "type \\b\\bz", "tap Proceed", "wait 4");
        Assert.Equal("Question 1 / 2", App.LabelStarting("Question"));

        // Threes with A, then twos with O: once the threes' half is asked, the rest are twos
        App.Do("tap Quit", "wait 3", "tap Custom Quiz", "drag 80 260 170 260", "tap Add new filter", "tap 500 380", "tap Has Letters", "tap 500 460", "type a",
            "tap 90 785", "drag 300 850 300 500", "tap 200 715", "tap 500 673", "tap Has Letters", "tap 500 753", "type o", "tap 600 1015", "type \\b\\b40", "tap Proceed", "wait 5");
        // With 40 questions split over two blocks, at least 19 of the pooled questions must be
        // twos.
        Assert.True(App.Saver.GetPooledUniques().FindAll(q => q.Length == 2).Count >= 19);

        // Ten filters fill a block; removing the first brings "Add new filter" back
        App.Do("tap Quit", "wait 3", "tap Custom Quiz");
        // Each new filter is followed by a drag so the next "Add new filter" comes into view.
        for (int i = 0; i < 10; i++) { App.Do("tap Add new filter", "drag 300 800 300 400"); }
        for (int i = 0; i < 6; i++) { App.Do("drag 300 400 300 900"); }
        // After scrolling back to the top, 76 382 removes the first filter.
        App.Do("tap 76 382", "wait 1");
        for (int i = 0; i < 6; i++) { App.Do("drag 300 800 300 400"); }
        Assert.True(App.Shows("Add new filter"));

        // A wide screen: the instruction card's and the prompt's buttons take taps where they are drawn
        App.Start(width: 1000);
        App.Do("tap Custom Quiz", "tap 820 40", "tap Back", "wait 1");
        Assert.True(Driver.Find("Back").rect.y > 1100);
        // At this width the prompt's button is drawn at 630 880, and the message must be gone
        // after it.
        App.Do("tap 750 1015", "type \\b\\b", "tap Proceed", "tap 630 880", "wait 1");
        Assert.False(App.Shows("Invalid input for number of questions."));
    }

    [Fact]
    public void ANamedCustomQuizIsListedPlaysAgainAndIsDeletedWithTwoTaps()
    {
        string data = App.Start();
        // Naming and listing custom quizzes needs the premium pass.
        App.Buy();
        // Threes: Starts With B, Has Letters A, Has Pattern R push "Add new filter" below the list, under the Quiz Name field
        App.Do("tap Custom Quiz", "drag 80 260 170 260", "tap Add new filter", "tap 500 380", "tap Starts With", "tap 500 460", "type b",
            "tap Add new filter", "tap 500 540", "tap Has Letters", "tap 500 622", "type a", "tap Add new filter", "tap 500 700", "tap Has Pattern", "tap 500 784", "type r");
        App.Do("tap 450 940", "type Mine", "tap Proceed", "wait 4", "tap Quit", "wait 3");
        Assert.True(File.Exists(data + Saver.CUSTOM_QUIZ_FILE + "Mine.txt"));
        string quiz = File.ReadAllText(data + Saver.CUSTOM_QUIZ_FILE + "Mine.txt");

        App.Do("tap Word List", "drag 72 263 700 263", "tap Mine", "wait 4");
        Assert.Equal("Main", SceneManager.GetActiveScene().name);
        // Two taps on the same row delete the list and its file.
        App.Do("tap Quit", "wait 3", "tap Word List", "drag 72 263 700 263", "tap 540 340", "tap 540 340");
        Assert.False(App.Shows("Mine"));
        Assert.Empty(App.Saver.GetCustomNames());
        Assert.False(File.Exists(data + Saver.CUSTOM_QUIZ_FILE + "Mine.txt"));

        // Twenty lists: the delete taps on the sixteenth row delete that one
        string index = "20\n";
        for (int i = 1; i <= 20; i++)
        {
            File.WriteAllText(data + Saver.CUSTOM_QUIZ_FILE + "C" + i + ".txt", quiz);
            index += "C" + i + "\n";
        }
        File.WriteAllText(data + Saver.CUSTOM_QUIZ_FILES, index);
        // The receipt is granted before Start so the passes come back after the restart. It is
        // reset right after so no later test inherits it.
        StoreStandIn.GrantReceipt(Purchaser.premiumPass);
        App.Start(data: data);
        StoreStandIn.Reset();
        // After the scroll, row 791 is the sixteenth list, and deleting it leaves 19.
        App.Do("tap Word List", "drag 72 263 700 263", "drag 300 1000 300 400", "wait 1", "tap 540 791", "tap 540 791", "wait 1");
        Assert.False(File.Exists(data + Saver.CUSTOM_QUIZ_FILE + "C16.txt"));
        Assert.Equal(19, App.Saver.GetCustomNames().Count);
    }

    [Fact]
    public void TimedModeClampsTotalTimeWithAPrompt()
    {
        App.Start();
        App.Do("tap Settings", "drag 360 1000 360 300", "tap 432 740", "tap 540 838", "type \\b\\b\\b\\b2", "tap Back");
        // 2 is below the minimum, so it is raised to 5 and the user is told.
        Assert.True(App.Shows("'Total Time' was set to\nthe min value of 5.\n"));
        Assert.Equal(5f, App.Saver.totalTime);
        Assert.True(App.Saver.timed);

        // Total Time emptied, then Timed Quizzes off: it counts as 0; a Word Hang Time of ".5" is 0.5
        App.Do("tap 360 890", "tap 540 838", "type \\b", "tap 576 740", "tap 540 638", "type \\b.5", "tap Back");
        Assert.True(App.Shows("Quick Play"));
        Assert.Equal(0f, App.Saver.totalTime);
        Assert.Equal(0.5f, App.Saver.GetHangtimeSetting());
    }

    [Fact]
    public void LexiconSwitchChangesTheListsAndTheBackground()
    {
        App.Start();
        App.Do("tap Settings", "tap 432 435", "wait 1", "tap Back");
        Assert.Equal(1, App.Saver.GetDictionary());
        Assert.Equal(Saver.TWLColor, Camera.main.backgroundColor);
        App.Do("tap Word List", "drag 72 263 170 263");
        Assert.True(App.Shows("4s 3001-4214"));
    }

    [Fact]
    public void CustomColorsReachTheMenuAndTheTiles()
    {
        App.Start();
        // Custom Colors on, background red (G 55 -> 0, R 0 -> 255), tile colour R 255 -> 0
        App.Do("tap Settings", "tap Customize", "tap 432 215", "tap 600 300", "type \\b255", "tap 600 345", "type \\b\\b0",
            "tap 600 835", "type \\b\\b\\b0", "tap 360 600", "tap Settings");
        Assert.True(App.Shows("Tile Size"));
        App.Do("tap Back");
        Assert.Equal(1, App.Saver.GetColorUsage());
        // The background stays red outside the menu too, in the quiz scene.
        Assert.Equal(new Color(1, 0, 0), Camera.main.backgroundColor);
        App.Do("tap Word List", "tap 3s Random", "wait 4");
        Assert.Equal(new Color(1, 0, 0), Camera.main.backgroundColor);
        // A tile made after the change picks up the custom colours.
        Tile tile = new Tile("A");
        Assert.Equal(1, tile.useColors);
        Assert.Equal(new Color(0, 1, 1), tile.bgColor);
    }

    [Fact]
    public void PrivacyPolicyOpensItsUrl()
    {
        App.Start();
        StringWriter output = new StringWriter();
        TextWriter console = Console.Out;
        // Output is captured to read the URL the app opens. Restoring it in finally keeps a
        // failing tap from leaving Console redirected.
        Console.SetOut(output);
        try { App.Do("tap Settings", "tap Privacy Policy"); }
        finally { Console.SetOut(console); }
        Assert.Contains("open url: https://privacy.example/anagram-quizzer-privacy-policy.html", output.ToString());
    }

    [Fact]
    public void SynchronizeReaddsLostFiles()
    {
        string data = App.Start();
        App.Buy();
        // A save file with no entry in the index is what Synchronize counts as lost.
        File.WriteAllText(data + Saver.SAVED_QUIZ_FILE + "Lost.txt", "0\n");
        App.Do("tap Settings", "tap Synchronize");
        Assert.True(App.Shows("Synchronized Successfully!\n1 lost files have been readded."));
        Assert.Contains("Lost", App.Saver.GetSavedQuizzes());
    }

    [Fact]
    public void BackupAndRestoreCopyTheSaveFilesOnAndroid()
    {
        // Whether the backup folder existed beforehand is recorded, so cleanup deletes it only if
        // this test made it.
        bool existed = Directory.Exists("/sdcard/AnagramQuizzer");
        string data = App.Start(android: true);
        App.Buy(cardboxPlus: true);
        try
        {
            // A Cardbox+ box, then a restart whose passes come from the store: the box is only a name until opened
            App.Do("tap Cardbox +", "tap Add New", "tap Choose List", "tap 2019 2s", "tap 360 767", "type Bx", "tap OK", "wait 6", "tap Back");
            StoreStandIn.GrantReceipt(Purchaser.bundle);
            App.Start(android: true, data: data);
            App.Do("tap Settings", "tap Backup Data");
            Assert.True(App.Shows("Backed up successfully to\n/sdcard/AnagramQuizzer"));
            Assert.True(File.Exists("/sdcard/AnagramQuizzer" + Saver.MAIN_SAVE_FILE));
            // This is the line that drops to 2 after a removal in the Cardbox+ question test. Here
            // it reads 45.
            Assert.Equal("45", File.ReadAllLines("/sdcard/AnagramQuizzer" + Saver.CARDBOX_PLUS_FILE + "Bx.txt")[2]);
            App.Do("tap 360 890", "tap Restore Data");
            Assert.True(App.Shows("Restored successfully from\n/sdcard/AnagramQuizzer"));
            // After the restore the paid state is back: ads are off and the cardbox is on.
            Assert.Equal(0, App.Saver.GetAdsEnabledSetting());
            Assert.Equal(1, App.Saver.IsCardboxEnabled());
        }
        finally
        {
            StoreStandIn.Reset();
            if (!existed) { Directory.Delete("/sdcard/AnagramQuizzer", true); }
        }
    }

    [Fact]
    public void ScreenRotateSetsAutorotation()
    {
        App.Start(android: true);
        App.Do("tap Settings", "drag 360 1000 360 500", "tap Screen Rotate");
        Drawn rotate = Driver.Find("Screen Rotate");
        // The y comes from where the label is drawn, because the earlier drag moves it.
        App.Do("tap 432 " + (rotate.rect.y + 30));
        Assert.Equal(1, App.Saver.GetScreenRotateSetting());
        Assert.True(Screen.autorotateToLandscapeLeft);
        App.Do("tap 432 " + (rotate.rect.y + 30));
        Assert.False(Screen.autorotateToLandscapeLeft);
    }

    [Fact]
    public void TheStoreAnswersUnpaidUnlessATestApprovesAndReceiptsRestorePasses()
    {
        string data = App.Start();
        App.Do("tap Settings", "tap 300 580", "wait 1", "tap Back", "tap Saved Quizzes");
        Assert.True(App.Shows("Sorry, this feature\nrequires a premium\npass!"));
        // With no pass, the store answers unpaid and ads stay on.
        Assert.Equal(1, App.Saver.GetAdsEnabledSetting());

        App.Do("tap 500 885");
        App.Buy(cardboxPlus: true);
        Assert.Equal(0, App.Saver.GetAdsEnabledSetting());
        Assert.Equal(1, App.Saver.IsCardboxEnabled());
        // The purchase is written to the main save file, not only held in memory.
        Assert.Equal("0", File.ReadAllLines(data + Saver.MAIN_SAVE_FILE)[1]);

        // A restart: the anti-tamper check takes the passes back, the store's receipts restore them
        StoreStandIn.GrantReceipt(Purchaser.premiumPass);
        App.Start(data: data);
        Assert.Equal(0, App.Saver.GetAdsEnabledSetting());
        Assert.Equal(0, App.Saver.IsCardboxEnabled());
        // Reset so later tests start without the receipt.
        StoreStandIn.Reset();
    }

    [Fact]
    public void AdsShowAtTheRootMenuAndFiveTapsKillThem()
    {
        string data = App.Start(android: true);
        Assert.Equal(new[] { "requested", "loaded" }, BannerView.History.GetRange(BannerView.History.Count - 2, 2));
        // Away from the root menu the banner goes; back there a new one is requested
        App.Do("tap Settings", "wait 2", "tap Back", "wait 5");
        Assert.Equal(new[] { "destroyed", "requested", "loaded" }, BannerView.History.GetRange(BannerView.History.Count - 3, 3));
        // Five taps on the same spot write the kill-ads file and destroy the banner.
        App.Do("tap 360 150", "tap 360 150", "tap 360 150", "tap 360 150", "tap 360 150", "wait 2");
        Assert.True(File.Exists(data + Saver.KILL_ADS_FILE));
        Assert.Equal("destroyed", BannerView.History[BannerView.History.Count - 1]);
    }

    [Fact]
    public void ExitSavesAndQuits()
    {
        string data = App.Start();
        App.Do("tap Exit");
        // Exit both requests the quit and writes the three index files.
        Assert.True(Engine.QuitRequested);
        Assert.True(File.Exists(data + Saver.SAVED_QUIZ_FILES));
        Assert.True(File.Exists(data + Saver.CARDBOX_QUIZ_FILES));
        Assert.True(File.Exists(data + Saver.CARDBOX_PLUS_FILES));
    }
}
