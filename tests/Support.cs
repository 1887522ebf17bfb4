using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using AnagramHost;
using UnityEngine;
using UnityEngine.Purchasing;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// The program as README starts it, on a fresh data folder, driven through the host's commands.
static class App
{
    public static string Data;

    // A fresh process: the store plug-in's statics start empty again
    public static string Start(bool android = false, string data = null, int width = 720)
    {
        foreach (string f in new[] { "m_StoreController", "m_StoreExtensionProvider" })
        {
            // These names must match Purchaser's private statics: a renamed field makes GetField
            // return null and this line throw.
            typeof(Purchaser).GetField(f, BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
        }
        // Format "N" gives 32 hex digits with no hyphens, a new folder on every start that isn't
        // handed one.
        Data = data ?? Path.Combine(Path.GetTempPath(), "aq-test-" + Guid.NewGuid().ToString("N"));
        Scenes.Start(Data, android, width, 1280);
        Driver.Wait(3);
        return Data;
    }

    public static void Do(params string[] commands)
    {
        foreach (string c in commands)
        {
            string answer = Driver.Run(c);
            // The host answers an empty string on success; a failure shows the command, the answer
            // and the screen.
            Assert.True(answer == "", c + " -> " + answer + "\n" + Driver.Screen());
        }
        // Engine errors are checked once, after every command has run.
        Assert.Empty(Engine.Errors);
    }

    public static bool Shows(string text) { return Driver.Find(text) != null; }

    public static string LabelStarting(string prefix)
    {
        foreach (Drawn d in Engine.LastFrame)
        {
            if (d.kind == "label" && d.text != null && d.text.StartsWith(prefix)) { return d.text; }
        }
        return null;
    }

    /// <summary>
    /// The Saver is looked up on each access, so after a restart it is the new one.
    /// </summary>
    public static Saver Saver { get { return GameObject.Find("Saver").GetComponent<Saver>(); } }

    // A test's own purchase: the store stand-in approves it, then the Settings banners buy it
    public static void Buy(bool cardboxPlus = false)
    {
        StoreStandIn.ApproveSales(true);
        Do("tap Settings", "tap 300 580", "wait 1");
        if (cardboxPlus) { Do("tap 300 690", "wait 1"); }
        Do("tap Back");
        // Without this reset, later purchases would also be approved.
        StoreStandIn.Reset();
    }

    // The words of the quiz's question n, from the Saver's pools as the quiz read them
    public static List<string> Words(int n)
    {
        int w = 0;
        // Words are stored flat, grouped by the counts: with counts 1, 3, 2, question 2 starts at
        // 4 and takes 2 words.
        for (int q = 0; q < n; q++) { w += Saver.GetPooledCounts()[q]; }
        return Saver.GetPooledWords().GetRange(w, Saver.GetPooledCounts()[n]);
    }

    public static void Answer(IEnumerable<string> words)
    {
        Do("tap 360 1060", "type " + string.Join("\\n", words), "tap Enter");
    }
}
