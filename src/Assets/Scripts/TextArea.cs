/*
 * A letter-only, multi-line text box. Each Update while active checks whether the text length has
 * changed and, if so, runs VerifyInput, which strips every non-letter and cuts each line to nine
 * letters. OnGUI draws a translucent background, then either an editable area or a read-only
 * label. GetWords turns the cleaned text into one uppercase entry per line.
 */
using System.Collections.Generic;
using UnityEngine;

public class TextArea : UIObjectGen {
    public Color bgColor = Color.white;
    public int maxLength = 15 ;
    public int maxLines = 10 ;
    public bool active = true ;
    public Color inputColor = Color.black ;
    public GUIStyle inputStyle ;
    public bool fixedHeight;
    public float minHeight;
    public string inputString = "" ;
    float lengthCheckTimer ;
    /// <summary>
    /// Text length at the last verification, so VerifyInput runs only when the length changes.
    /// </summary>
    int lastLength ;
    /// <summary>
    /// Plain texture drawn behind the text and tinted with bgColor.
    /// </summary>
    Texture2D whiteout ;
    
    public TextArea() {
        whiteout = MethodLib.GenerateWhiteout();
    }
    
    public TextArea(int c, float x, float y, float w, float h) {
        objectCode = c;
        xpos = x;
        ypos = y;
        width = w;
        height = h;
        whiteout = MethodLib.GenerateWhiteout();
    }
    
    public override float CalcHeight() {
        if (fixedHeight) {
            return height;
        } else {
            // Measures the wrapped text at the current width with inputStyle, then raises it to
            // minHeight if needed: a measured 18 with minHeight 40 returns 40.
            float h = inputStyle.CalcHeight(new GUIContent(inputString), width);
            if(h<minHeight)
            {
                return minHeight;
            }
            else
            {
                return h;
            }
        }
    }
    
    /// <summary>
    /// Yields one uppercase entry per line that still has two or more letters after stripping, so
    /// "ab1c\nx\n" gives just "ABC".
    /// </summary>
    public List<string> GetWords() {
        List<string> outs = new List<string>();
        string[] lines = inputString.Split('\n');
        int i;
        string curLine;
        //Strip each line into letters, and clear out all characters besides A-Z. Then add each line's letters
        //to the String List.
        if(lines.Length>0)
        {
            for(i=0;i<lines.Length;i++)
            {
                curLine = MethodLib.Strip(lines[i],"ABCDEFGHIJKLMNOPQRSTUVWXYZabcdefghijklmnopqrstuvwxyz");
                // Empty and single-letter lines are dropped here.
                if(curLine.Length>1)
                {
                    curLine = curLine.ToUpper();
                    outs.Add(curLine);
                }
            }
        }
        return outs;
    }
    
    public override void Update(Vector3 mpos, bool mainAct) {
        if (active == true) {
            if (inputString.Length != lastLength) {
                VerifyInput();
                // Stores the length after VerifyInput has trimmed the text, so the trimmed text
                // does not trigger a second pass.
                lastLength = inputString.Length;
            }
        }
    }
    
    /// <summary>
    /// Rebuilds the text line by line, keeping its line breaks: "hello world123" becomes
    /// "helloworl" (letters only, first nine kept).
    /// </summary>
    public void VerifyInput() {
        //Go through each line, remove all non-letter characters, and verify the length of each line.
        string[] lines = inputString.Split('\n');
        int i;
        string final = "";
        for(i=0;i<lines.Length;i++)
        {
            lines[i] = MethodLib.Strip(lines[i],"ABCDEFGHIJKLMNOPQRSTUVWXYZabcdefghijklmnopqrstuvwxyz");
            if(lines[i].Length>9)
            {
                final+=lines[i].Substring(0,9);
            }
            else
            {
                final+=lines[i];
            }
            // No break is added after the last line, so the rebuilt text has the same number of
            // lines as the input.
            if(i!=lines.Length-1)
            {
                final+="\n";
            }
        }
        //Set the inputString to final
        inputString = final;
    }
    
    public override void OnGUI(float alp) {
        // Background is drawn at 80% of the passed alpha, so it stays slightly see-through.
        GUI.color = MethodLib.ColorWithAlpha(bgColor, alp * 0.8f);
        GUI.DrawTexture(new Rect(xpos, ypos, width, height), whiteout);
        //Set color to text color
        GUI.color = MethodLib.ColorWithAlpha(inputColor, alp);
        if (active == true) {
            // GUI.TextArea returns the edited text. Assigning it back keeps the typing, and
            // cleaning happens on the next Update.
            inputString = GUI.TextArea(new Rect(xpos, ypos, width, height), inputString, inputStyle);
        } else {
            GUI.Label(new Rect(xpos, ypos, width, height), inputString, inputStyle);
        }
        // Resets the tint so later GUI calls are not coloured.
        GUI.color = Color.white;
    }
}
