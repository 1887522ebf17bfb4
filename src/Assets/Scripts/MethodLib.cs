/*
 * Shared helpers for the menu UI: a palette of fixed colours, a fade step, sets of allowed
 * characters, and static routines that filter text, compare colours loosely and build one-pixel
 * textures. ValidateFloat runs its input through Strip with VALID_FLOAT first, so any change to
 * Strip's dot handling changes what ValidateFloat receives.
 */
using UnityEngine;

public class MethodLib
{
    /// <summary>
    /// Channels written as n / 255.0f are byte values scaled into Unity's 0..1 float range; alpha
    /// is left at its default of 1.
    /// </summary>
    public static Color SOFT_BLUE = new Color(182 / 255.0f, 1.0f, 1.0f);
    public static Color DARK_SOFT_BLUE = new Color(210 / 255.0f, 210 / 255.0f, 1.0f);
    public static Color DARK_GREY = new Color(0.25f, 0.25f, 0.25f);
    public static Color DARK_GREEN = new Color(0.0f, 0.5f, 0.0f);
    public static Color LIGHT_YELLOW = new Color(1.0f, 1.0f, 0.4f);
    public static Color LIGHT_GREY = new Color(0.8f, 0.8f, 0.8f);
    public static Color ULTRA_LIGHT_GREY = new Color(240 / 255.0f, 240 / 255.0f, 240 / 255.0f);
    public static Color LIGHT_PINK = new Color(203 / 255.0f, 159 / 255.0f, 204 / 255.0f);
    public static Color LIGHT_BLUE = new Color(166 / 255.0f, 214 / 255.0f, 249 / 255.0f);
    public static Color DULL_RED = new Color(252 / 255.0f, 29 / 255.0f, 29 / 255.0f);
    public static Color LIME = new Color(161 / 255.0f, 1.0f, 161 / 255.0f);
    public static Color ORANGE = new Color(1.0f, 169/255.0f, 0.0f);
    public static Color TAN = new Color(219 / 255.0f, 198 / 255.0f, 127 / 255.0f);
    public static Color UNITY_BLUE = new Color(49 / 255.0f, 77 / 255.0f, 121 / 255.0f);
    public static Color DULL_GREEN = new Color(0.0f, 0.8f, 0.0f);
    public static Color MINT = new Color(192 / 255.0f, 1.0f, 192 / 255.0f);
    public static Color PINK = new Color(1.0f, 0.5f, 1.0f);

    /// <summary>
    /// Alpha step applied once per Update by faders such as NameDialog, so a full 0-to-1 fade takes
    /// about 13 calls (1 / 0.08 = 12.5).
    /// </summary>
    public const float FADE_SPEED = 0.08f;

    /*STRING FUNCTION CONSTANT KEYS*/
    public const string VALID_LETTERS = "ABCDEFGHIJKLMNOPQRSTUVWXYZ";
    /// <summary>
    /// Only sets that contain '.' (this one, VALID_FLOAT, VALID_NUMBERS_FORMULAIC and
    /// VALID_WORDINPUT) bring Strip's dot rules into play.
    /// </summary>
    public const string VALID_LETTERS_INNER = "ABCDEFGHIJKLMNOPQRSTUVWXYZ.-";
    public const string VALID_LETTERS_LOWERCASE = "abcdefghijklmnopqrstuvwxyz";
    public const string VALID_LETTERS_ALL = "ABCDEFGHIJKLMNOPQRSTUVWXYZabcdefghijklmnopqrstuvwxyz";
    public const string VALID_NUMBERS = "0123456789";
    public const string VALID_FLOAT = "0123456789.";
    public const string VALID_NUMBERS_FORMULAIC = "0123456789<>=+-.";
    public const string VALID_ALPHANUMERIC = "ABCDEFGHIJKLMNOPQRSTUVWXYZabcdefghijklmnopqrstuvwxyz0123456789";
    public const string VALID_WORDINPUT = "ABCDEFGHIJKLMNOPQRSTUVWXYZabcdefghijklmnopqrstuvwxyz0123456789.";


    //Strips non-wanted characters from a given string
    public static string Strip(string target, string valid)
    {
        string newtar = "";
        // dotState is 0 before any dot, 1 right after a kept dot with nothing after it yet, and 2
        // or more once a non-dot follows. It reaches exactly 3 only when a second dot arrives
        // while it is 1; that dot is dropped and the state goes back to 1.
        int dotState = 0;
        // Uppercasing happens only when valid is exactly VALID_LETTERS, so lowercase letters come
        // back as capitals instead of being removed; every other set keeps the case as given.
        if (valid.Equals(VALID_LETTERS))
        {
            target = target.ToUpper();
        }

        for(int i=0; i<target.Length; i++)
        {
            // Characters missing from valid are skipped silently.
            if (valid.Contains(target[i].ToString()))
            {
                if (target[i].ToString().Equals("."))
                {
                    if (dotState == 0)
                    {
                        dotState = 1;
                    }
                    else
                    {
                        dotState += 2;
                    }
                }
                else if (dotState == 1)
                {
                    dotState = 2;
                }

                // Trace for "1..2": '1' is kept; the first '.' sets 1 and is kept; the second '.'
                // makes 3, is dropped and returns the state to 1; '2' sets 2. The result is "1.2".
                if (dotState != 3)
                {
                    newtar += target[i].ToString();
                }
                else
                {
                    dotState -= 2;
                }
            }
        }

        // A final state of 1 means the last kept dot had nothing after it, as in "5." or ".";
        // every dot is then removed, giving "5" or "".
        if (dotState == 1 && newtar.Length > 0)
        {
            newtar = newtar.Replace(".", "");
        }

        return newtar;
    }

    //Check if two colors are approximately the same color
    public static bool ApproxColors(Color col1, Color col2)
    {
        float dr;
        float dg;
        float db;
        dr = Mathf.Abs(col1.r - col2.r);
        db = Mathf.Abs(col1.b - col2.b);
        dg = Mathf.Abs(col1.g - col2.g);

        // Colours count as different when any one channel differs by 0.9 or more, any two by 0.75
        // or more, or all three by 0.6 or more; alpha is ignored. For example, (1,0,0) against
        // (0.2,0,0) differs only in red, by 0.8, and returns true, while black against white fails
        // the first test.
        if (dr >= 0.9f || dg >= 0.9f || db >= 0.9f)
        {
            return false;
        }
        else if ((dr >= 0.75f && dg >= 0.75f) || (dr >= 0.75f && db >= 0.75f) || (db >= 0.75f && dg >= 0.75f))
        {
            return false;
        }
        else if (dr >= 0.6f && dg >= 0.6f && db >= 0.6f)
        {
            return false;
        }

        return true;
    }

    /// <summary>
    /// Returns a new colour with only the alpha replaced; this is how a fade level is applied to
    /// GUI.color.
    /// </summary>
    public static Color ColorWithAlpha(Color col, float alp)
    {
        return new Color(col.r, col.g, col.b, alp);
    }

    public static Texture2D GenerateBlackout()
    {
        // Each call creates a new 1x1 texture. Apply uploads the SetPixel change, and
        // GUI.DrawTexture stretches the pixel over any rect, such as a full-screen dimmer.
        Texture2D tex = new Texture2D(1, 1);
        tex.SetPixel(0, 0, Color.black);
        tex.Apply();
        return tex;
    }

    public static Texture2D GenerateWhiteout()
    {
        Texture2D tex = new Texture2D(1, 1);
        tex.SetPixel(0, 0, Color.white);
        tex.Apply();
        return tex;
    }

    public static string ValidateFloat(string input)
    {

        string ret = "";

        // Reduces the input to at most one decimal point. The first non-empty piece is kept, the
        // second follows a '.', and any later pieces are joined on with no dot, so "1.2.3" gives
        // "1.23" and ".5" gives "0.5".
        int partsTaken = 0;
        input = MethodLib.Strip(input, MethodLib.VALID_FLOAT);
        // Without a dot the stripped text is digits only and is returned as is, including "" for
        // empty input.
        if (!input.Contains("."))
        {
            return input;
        }
        if (input.StartsWith("."))
        {
            input = "0" + input;
        }

        if (input.Length > 0)
        {
            string[] retList = input.Split('.');
            for (int i=0; i<retList.Length; i++)
            {
                // Empty pieces from a leading dot or doubled dots are skipped, so they never add a
                // dot.
                if (retList[i].Length > 0)
                {
                    if(partsTaken == 0)
                    {
                        ret += retList[i];
                        partsTaken += 1;
                    }
                    else if(partsTaken == 1)
                    {
                        ret += ".";
                        ret += retList[i];
                        partsTaken += 1;
                    }
                    else
                    {
                        ret += retList[i];
                    }
                }
            }
        }
        return ret;
    }
}
