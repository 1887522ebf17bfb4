/*
 * Turns one text command into scripted input for Engine and returns a message, with an empty
 * string meaning success. Run splits the line into a command word and its arguments. It then sends
 * the work to Tap, Drag, Wait or Screen, and these drive Engine by pressing, moving, releasing and
 * stepping frames. Engine.LastFrame is the shared state that the readout works from: Find searches
 * it from the top down, and Screen lists it from bottom to top. Input commands end with a SETTLE
 * wait so that the app can react before the next command.
 */
using System;
using System.Globalization;
using System.Text;
using UnityEngine;

namespace AnagramHost
{
    // The commands of the start: a scripted touch screen and keyboard, the clock, and the
    // screen readout. Each input command runs frames for a short settle time afterwards.
    public static class Driver
    {
        public const float SETTLE = 0.5f;

        public static string Run(string line)
        {
            string[] w = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (w.Length == 0) { return ""; }
            // rest is everything after the command word, so "tap Start Quiz" searches for the
            // label "Start Quiz", spaces included.
            string rest = line.Trim().Substring(w[0].Length).Trim();
            switch (w[0])
            {
                case "tap":
                    // Exactly two numeric arguments tap that point. Anything else is treated as
                    // label text, so "tap 3" looks for a label reading "3".
                    if (w.Length == 3 && float.TryParse(w[1], NumberStyles.Float, CultureInfo.InvariantCulture, out float x) && float.TryParse(w[2], NumberStyles.Float, CultureInfo.InvariantCulture, out float y))
                    {
                        Tap(x, y);
                        return "";
                    }
                    Drawn label = Find(rest);
                    if (label == null) { return "no label \"" + rest + "\" on the screen"; }
                    // Taps the label's centre; a rect with x 100 and width 40 gives x 120.
                    Tap(label.rect.x + label.rect.width / 2, label.rect.y + label.rect.height / 2);
                    return "";
                case "drag":
                    if (w.Length < 5) { return "usage: drag X1 Y1 X2 Y2"; }
                    // Num uses float.Parse, so a non-numeric argument throws instead of returning
                    // the usage text.
                    Drag(Num(w[1]), Num(w[2]), Num(w[3]), Num(w[4]));
                    return "";
                case "type":
                    // The escape sequences \n and \b become real newline and backspace characters.
                    Engine.Type(rest.Replace("\\n", "\n").Replace("\\b", "\b"));
                    Wait(SETTLE);
                    // Typing still pending after the settle time means no field took it, so it is
                    // dropped and cannot reach a field focused later.
                    if (Engine.TypingPending) { Engine.DropTyping(); return "no focused field"; }
                    return "";
                case "wait":
                    if (w.Length < 2) { return "usage: wait SECONDS"; }
                    Wait(Num(w[1]));
                    return "";
                case "screen":
                    return Screen();
                case "quit":
                    return "";
                default:
                    return "unknown command: " + w[0];
            }
        }

        static float Num(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }

        public static void Tap(float x, float y)
        {
            Engine.Press(x, y);
            Engine.Step();
            Engine.Release();
            Engine.Step();
            Wait(SETTLE);
        }

        public static void Drag(float x1, float y1, float x2, float y2)
        {
            Engine.Press(x1, y1);
            Engine.Step();
            for (int i = 1; i <= 15; i++)
            {
                // Fifteen equal steps with the last one landing exactly on the end point; from 0
                // to 150 the pointer moves 10 per step.
                Engine.Move(x1 + (x2 - x1) * i / 15, y1 + (y2 - y1) * i / 15);
                Engine.Step();
            }
            Engine.Release();
            Engine.Step();
            Wait(SETTLE);
        }

        public static void Wait(float seconds)
        {
            // Advances by each frame's deltaTime. A zero or negative time runs no frames, and a
            // quit request stops the loop early.
            for (float t = 0; t < seconds && !Engine.QuitRequested; t += Time.deltaTime) { Engine.Step(); }
        }

        // The topmost visible label whose text is the given one.
        public static Drawn Find(string text)
        {
            // Later entries are drawn over earlier ones, so scanning from the end finds the
            // topmost label first.
            for (int i = Engine.LastFrame.Count - 1; i >= 0; i--)
            {
                Drawn d = Engine.LastFrame[i];
                if (d.kind == "label" && d.alpha > 0.01f && d.text == text) { return d; }
            }
            return null;
        }

        // Every label, field and text area of the last frame, topmost last.
        public static string Screen()
        {
            StringBuilder sb = new StringBuilder();
            foreach (Drawn d in Engine.LastFrame)
            {
                // Skips textures and anything nearly transparent, and skips empty labels while
                // keeping fields and areas even when their text is empty.
                if (d.kind != "texture" && d.alpha > 0.01f && (d.kind != "label" || !string.IsNullOrEmpty(d.text)))
                {
                    sb.AppendLine(d.ToString());
                }
            }
            return sb.ToString().TrimEnd('\n');
        }
    }
}
