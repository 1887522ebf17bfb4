/*
 * Reads the command-line options for the data folder, the Android platform flag and the screen
 * size, builds the game's first scene, then runs a loop over standard input. Each input line goes
 * to Driver.Run and any non-empty answer is printed. The loop ends on a "quit" line, at end of
 * input, or once the game has called Application.Quit, which sets Engine.QuitRequested.
 */
using System;
using System.IO;
using UnityEngine;

namespace AnagramHost
{
    // dotnet run --project host -- [--data DIR] [--android] [--size WxH]
    // then one command a line on standard input (see README).
    public static class Program
    {
        public static int Main(string[] args)
        {
            // Defaults, used unless the options below change them: a hidden folder in the user's
            // home directory and a 720x1280 portrait screen.
            string data = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".anagram-quizzer");
            bool android = false;
            int width = 720, height = 1280;
            for (int i = 0; i < args.Length; i++)
            {
                if (args[i] == "--data") { data = args[++i]; }
                else if (args[i] == "--android") { android = true; }
                else if (args[i] == "--size")
                {
                    // For example, "800x600" splits into "800" and "600", giving width 800 and
                    // height 600.
                    string[] wh = args[++i].Split('x');
                    width = int.Parse(wh[0]);
                    height = int.Parse(wh[1]);
                }
                else
                {
                    Console.Error.WriteLine("usage: AnagramQuizzer [--data DIR] [--android] [--size WxH]");
                    return 2;
                }
            }

            Scenes.Start(data, android, width, height);
            string line;
            while (!Engine.QuitRequested && (line = Console.ReadLine()) != null)
            {
                string answer = Driver.Run(line);
                if (answer.Length > 0) { Console.WriteLine(answer); }
                // The quit line still goes through Driver.Run first, so its answer is printed
                // before the loop ends.
                if (line.Trim() == "quit") { break; }
            }
            // The last line tells whether the game quit itself or the input ended.
            Console.WriteLine(Engine.QuitRequested ? "application quit" : "bye");
            return 0;
        }
    }
}
