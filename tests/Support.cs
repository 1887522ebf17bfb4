using System;
using System.IO;
using AnagramHost;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// The program as README starts it, on a fresh data folder, driven through the host's commands.
static class App
{
    public static string Start(bool android = false, string data = null)
    {
        data = data ?? Path.Combine(Path.GetTempPath(), "aq-test-" + Guid.NewGuid().ToString("N"));
        Scenes.Start(data, android, 720, 1280);
        Driver.Wait(3);
        return data;
    }

    public static void Do(params string[] commands)
    {
        foreach (string c in commands)
        {
            string answer = Driver.Run(c);
            Assert.True(answer == "", c + " -> " + answer + "\n" + Driver.Screen());
        }
    }

    public static bool Shows(string text) { return Driver.Find(text) != null; }

    public static Saver Saver { get { return GameObject.Find("Saver").GetComponent<Saver>(); } }
}
