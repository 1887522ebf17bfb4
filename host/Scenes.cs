/*
 * Builds the game's two scenes in code. Start creates the data folder, resets the engine with that
 * folder and the chosen platform, registers one builder per scene name and loads the landing page.
 * Each builder adds a camera and the scene's main component, then uses reflection to fill that
 * component's public texture fields with 1x1 placeholder textures. The word lists are read from
 * disk on the first landing-page build and kept in static fields, so returning to that scene
 * reuses them.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using UnityEngine;

namespace AnagramHost
{
    // The two scenes as the Unity editor would have built them, from the game's own classes,
    // with blank placeholder art and the word lists of src/Assets/WordLists.
    public static class Scenes
    {
        /// <summary>
        /// Null until the first landing-page build, then kept for the rest of the run.
        /// </summary>
        static TextAsset[] wordLists, csw19Updates, twl19Updates;

        public static void Start(string dataPath, bool android, int width, int height)
        {
            Directory.CreateDirectory(dataPath);
            // Trailing slashes are cut, so a folder given as "/tmp/q/" becomes "/tmp/q" for
            // persistentDataPath.
            Engine.Reset(width, height, Path.GetFullPath(dataPath).TrimEnd('/'), android ? RuntimePlatform.Android : RuntimePlatform.LinuxPlayer);
            Engine.RegisterScene("Landing Page", BuildLandingPage);
            Engine.RegisterScene("Main", BuildMain);
            Engine.LoadScene("Landing Page");
        }

        static void BuildLandingPage()
        {
            AddCamera();
            // The tag is what GameObject.FindGameObjectWithTag("Saver") matches.
            GameObject saverObject = new GameObject("Saver") { tag = "Saver" };
            Saver saver = saverObject.AddComponent<Saver>();
            LoadWordLists();
            saver.wordLists = wordLists;
            saver.csw19UpdateFiles = csw19Updates;
            saver.twl19UpdateFiles = twl19Updates;
            // With no lengths given, every Texture2D[] field on the Saver becomes an empty array.
            Blank(saver);

            MainMenu menu = new GameObject("Main Menu").AddComponent<MainMenu>();
            // Arguments come in pairs of a field name and an array length.
            Blank(menu, "cardboxQnArrows", 6, "cardboxQnArrowsSelected", 6, "wordBankButtons", 2, "wordBankButtonsSelected", 2);
        }

        static void BuildMain()
        {
            AddCamera();
            Overseer overseer = new GameObject("Overseer").AddComponent<Overseer>();
            Blank(overseer, "letterTextures", 26);
        }

        static void AddCamera()
        {
            new GameObject("Main Camera") { tag = "MainCamera" }.AddComponent<Camera>();
        }

        // Inspector art: every texture a blank placeholder, arrays of the length the code indexes.
        static void Blank(object component, params object[] arrayLengths)
        {
            foreach (FieldInfo f in component.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
            {
                // A single texture is filled only while it is still null, but an array field is
                // always replaced.
                if (f.FieldType == typeof(Texture2D) && f.GetValue(component) == null)
                {
                    f.SetValue(component, new Texture2D(1, 1));
                }
                else if (f.FieldType == typeof(Texture2D[]))
                {
                    // Worked example: for Blank(overseer, "letterTextures", 26), the name is found
                    // at index 0 and the length 26 is read from index 1. A name that is not listed
                    // gets an empty array.
                    int i = Array.IndexOf(arrayLengths, f.Name);
                    Texture2D[] art = new Texture2D[i < 0 ? 0 : (int)arrayLengths[i + 1]];
                    for (int j = 0; j < art.Length; j++) { art[j] = new Texture2D(1, 1); }
                    f.SetValue(component, art);
                }
            }
        }

        static void LoadWordLists()
        {
            // Later builds of the landing page return here and reuse the cached assets.
            if (wordLists != null) { return; }
            string dir = WordListFolder();
            wordLists = Load(Directory.GetFiles(dir, "*.txt"));
            csw19Updates = Load(Directory.GetFiles(Path.Combine(dir, "Updates"), "csw19update_*.txt"));
            twl19Updates = Load(Directory.GetFiles(Path.Combine(dir, "Updates"), "twl19update_*.txt"));
        }

        static TextAsset[] Load(string[] files)
        {
            // An ordinal sort fixes the order, whatever order the file system lists the files in.
            // Uppercase names sort before lowercase, so "Z.txt" comes before "a.txt".
            Array.Sort(files, StringComparer.Ordinal);
            List<TextAsset> assets = new List<TextAsset>();
            foreach (string f in files)
            {
                // Each asset is named after its file without the extension, so "csw19update_1.txt"
                // becomes "csw19update_1".
                assets.Add(new TextAsset(File.ReadAllText(f)) { name = Path.GetFileNameWithoutExtension(f) });
            }
            return assets.ToArray();
        }

        static string WordListFolder()
        {
            // Walks up from the build output folder toward the root until a folder holds
            // src/Assets/WordLists, so the host finds the lists from any bin subfolder.
            for (DirectoryInfo d = new DirectoryInfo(AppContext.BaseDirectory); d != null; d = d.Parent)
            {
                string dir = Path.Combine(d.FullName, "src", "Assets", "WordLists");
                if (Directory.Exists(dir)) { return dir; }
            }
            throw new DirectoryNotFoundException("src/Assets/WordLists not found above " + AppContext.BaseDirectory);
        }
    }
}
