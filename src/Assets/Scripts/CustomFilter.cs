/*
 * Draws and drives one word-list panel in the menu: a word-length slider and a stack of up to ten
 * filter rows, each with a type dropdown, AND/OR and NOT toggles and text fields. Update takes the
 * mouse position each frame to track presses, knob drags and the dropdown animation; OnGUI draws
 * the panel, and OnGUIDepth1 draws the open dropdown so it can sit over the rows. Row state lives
 * in five parallel lists that are always added to and removed from together at the same index.
 * Validate cleans the typed text in place and reports the first problem, and GenerateController
 * then turns the rows into a QuizFilterController, parsing range fields on the assumption that
 * Validate passed.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// Position (xpos, ypos) and size (width, height) come from UIObject; width and height are set in
/// CalcDimens, and every hit test and draw call adds xpos and ypos to the layout offsets.
/// </summary>
public class CustomFilter : UIObject
{

    /// <summary>
    /// True while the panel shows only the single "Add new word list" row; InitFilter clears it and
    /// Reset sets it back.
    /// </summary>
    public bool preadd = true;
    /// <summary>
    /// Pressed flag for the add-list row: 1 when idle, 0.9 while the button is held. Like knobS,
    /// numKnobS, minusS and filterS, it is only ever compared against 1.
    /// </summary>
    private float preaddS = 1f;

    /// <summary>
    /// Indexed by filter type code (CONTAINS_PATTERN 0 to NUM_VOWELS 9), so the order must match
    /// the constants below; its length also sets the dropdown row count.
    /// </summary>
    private string[] dropDownStrings = { "Has Pattern", "Has Letters", "Starts With", "Ends With", "Front Hooks", "Back Hooks", "Num. Anagrams", "Probability", "Playability", "Num Vowels" };
    /// <summary>
    /// Label shown beside the text field, indexed by the same type code; OnGUI only reads entries 0
    /// to 5.
    /// </summary>
    private string[] instructStrings = { "Contains Pattern : ", "Contains Letters : ", "Starts With : ", "Ends With : ", "Front Hooks : ", "Back Hooks : ", "Num. Anagrams : ", "Min Prob : ", "Min Play", "Num Vowels : " };

    /// <summary>
    /// Number of word-list panels in the menu; the minus button that removes this panel is only
    /// drawn and active when this is above 1.
    /// </summary>
    public int numFiltersMain = 2;

    /// <summary>
    /// Cap on rows, counting the trailing add row; once ten rows exist, no add row is appended.
    /// </summary>
    private int maxFilters = 10;

    public int filterType = -1;

    /// <summary>
    /// Range of numValue, the second slider used only on the first panel (filterIndex 0).
    /// </summary>
    private int numMin = 10;
    private int numMax = 250;

    private int numValue = 10;

    private int dropDownSelected = -1;
    /// <summary>
    /// Update handles ordinary clicks only while this is -1.
    /// </summary>
    private float dropDownPhase = -1f;    // -1 off , 0 rolling up, 1 rolling down

    private float knobS = 1f;
    private float numKnobS = 1f;
    private Vector3 anchor = Vector3.zero;
    public string title = "Word Length";
    /// <summary>
    /// Word length chosen with the slider, from 2 to 9; copied into
    /// QuizFilterController.wordLength.
    /// </summary>
    public int value = 2;
    public bool active = true;

    /// <summary>
    /// Row codes stored in filterCodes: ADDING marks the trailing "Add new filter" row and ADDED a
    /// live filter. ADDED also fills filterVars for a row whose type has not been chosen yet.
    /// </summary>
    public const int ADDING = -2;
    public const int ADDED = -1;
    /// <summary>
    /// Filter type codes kept in filterVars and passed on as QuizFilter.command; they index
    /// dropDownStrings and instructStrings.
    /// </summary>
    public const int CONTAINS_PATTERN = 0;
    public const int CONTAINS_LETTERS = 1;
    public const int STARTS_WITH = 2;
    public const int ENDS_WITH = 3;
    public const int FRONT_HOOK = 4;
    public const int BACK_HOOK = 5;
    public const int NUM_ANAG = 6;
    public const int PROB_RANGE = 7;
    public const int PLAY_RANGE = 8;
    public const int NUM_VOWELS = 9;

    /// <summary>
    /// Codes for the pending row press held in filterSCode; MINUS_BUTTON is the per-row remove
    /// button.
    /// </summary>
    public const int PLUS_BUTTON = 0;
    public const int CLOSE_BUTTON = 1;
    public const int DROPDOWN_BOX = 2;

    public const int MINUS_BUTTON = 3;

    /// <summary>
    /// Position of this panel among the word lists. It is passed to RemoveFilter, and the value 0
    /// enables the second slider and lets an empty panel still yield a controller.
    /// </summary>
    public int filterIndex;

    Texture2D background;
    Texture2D filterBackground;
    Texture2D plusBtn;
    Texture2D plusBtnPressed;
    Texture2D minusBtn;
    Texture2D minusBtnPressed;
    Texture2D knobBtn;
    Texture2D knobBtnPressed;
    Texture2D barLeft;
    Texture2D barMid;
    Texture2D barRight;
    Texture2D dropDownBox;
    Texture2D dropDownSel;

    Texture2D andOn;
    Texture2D andOff;
    Texture2D andInactive;

    Texture2D orOn;
    Texture2D orOff;
    Texture2D orInactive;

    Texture2D notOn;
    Texture2D notOff;
    Texture2D notInactive;

    Texture2D textField;
    Texture2D textFieldShort;

    Texture2D divider;

    Texture2D flipBody;
    Texture2D flipKnob;

    GUIStyle titleStyle;
    GUIStyle valueStyle;
    GUIStyle dropDownStyle;
    GUIStyle subtitleStyle;
    GUIStyle inputStyle;
    GUIStyle flipStyle;
    GUIStyle flipValueStyle;
    GUIStyle knobFootnoteStyle;

    /// <summary>
    /// The layout fields below are offsets from xpos and ypos, or from a row's top, all computed in
    /// CalcDimens.
    /// </summary>
    float minusX;
    float minusY;
    float minusW;
    float minusS;

    float titleX;
    float titleY;
    float titleW;
    float titleH;

    /// <summary>
    /// Left and right limits for the knob's x position, so the knob's centre travels from the bar's
    /// left end to its right end.
    /// </summary>
    float wskMinX;
    float wskMaxX;

    float wlsX;
    float wlsY;
    float wlsW;
    float wlsH;
    float wskX;
    float wskY;
    float wskW;
    float wskH;

    float numkX;

    float dropDownStartY;
    float dropDownTargHeight;
    int dropDownRows;
    int dropDownSelIndex;
    float dropDownPos;
    float knobPos;
    float numKnobPos;

    float filterH;

    float plusX;
    float plusY;
    float plusW;

    /// <summary>
    /// Parallel per-row lists holding the code (ADDING/ADDED), the filter type, the first text or
    /// range min, the range max, and a two-character flag string. In that string the first
    /// character is '1' for AND and '0' for OR, and the second is '1' for NOT.
    /// </summary>
    List<int> filterCodes;
    List<int> filterVars;
    List<string> filterStrings;
    List<string> filterStrings2;
    List<string> filterAndNot;

    float ddbX;
    float ddbY;
    float ddbW;
    float ddbH;

    float ddsH;
    float ddsW;
    float ddsX;

    float ddmW;
    float ddmX;
    float ddmY;

    float andW;
    float andH;
    float andX;
    float andY;

    float notX;
    float orX;
    int andStatus;
    int notStatus;
    int orStatus;

    float fbodyW;
    float fbodyH;
    float fknobW;
    float fknobH;
    float fknobMinX;
    float fknobX;
    float fknobMaxX;
    float fknobY;
    float fbodyX;
    float fbodyY;
    float knobPosition;
    int knobSliding;
    float knobTitleX;
    float knobTitleW;

    private Saver saver;

    /// <summary>
    /// Character sets for Strip; the letters must be uppercase because Strip uppercases its input
    /// first.
    /// </summary>
    private string validLetters = "ABCDEFGHIJKLMNOPQRSTUVWXYZ";
    private string validNumbers = "0123456789";
    private string validNumbersComp = "0123456789>=+<";

    private string knobTitle = "";
    private string yesFootnote = "";
    private string noFootnote = "";
    private string yesValue = "Yes";
    private string noValue = "No";

    public Color mainFontColor = Color.white;

    /// <summary>
    /// Starts with empty row lists and preadd true, so the panel shows only the add-list row until
    /// InitFilter runs. Init looks up the "Main Menu" object, which therefore must exist when this
    /// panel is constructed.
    /// </summary>
    public CustomFilter()
    {
        filterCodes = new List<int>();
        filterVars = new List<int>();
        filterStrings = new List<string>();
        filterStrings2 = new List<string>();
        filterAndNot = new List<string>();
        Init();
    }

    /// <summary>
    /// Turns the placeholder into a real list with one add row; the flags "10" start each new row
    /// as AND with NOT off.
    /// </summary>
    public void InitFilter()
    {
        filterCodes.Add(ADDING);
        filterVars.Add(ADDED);
        filterStrings.Add("");
        filterStrings2.Add("");
        filterAndNot.Add("10");
        preadd = false;
        preaddS = 1f;
    }

    /// <summary>
    /// Drops every row and returns to the placeholder state; the layout fields and the slider value
    /// are kept.
    /// </summary>
    public void Reset()
    {
        filterCodes = new List<int>();
        filterVars = new List<int>();
        filterStrings = new List<string>();
        filterStrings2 = new List<string>();
        filterAndNot = new List<string>();
        preadd = true;
    }

    /// <summary>
    /// Uppercases target and keeps only the characters found in valid, in their order. For example,
    /// Strip("a1b", validLetters) gives "AB", and an empty input gives "".
    /// </summary>
    public string Strip(string target, string valid)
    {
        string str = "";
        target = target.ToUpper();
        for (int i = 0; i < target.Length; i++)
        {
            if (valid.Contains(target[i] + ""))
            {
                str += target[i];
            }
        }
        return str;
    }

    /// <summary>
    /// Reads a comparison from a number typed with a prefix (&gt;=, &lt;=, &gt;, &lt;) or a suffix
    /// (- for at most, + for at least). For "&lt;=5" it stores the LESS_EQUALS code as text in
    /// filterStrings[index] and returns "5"; for "7+" it stores GREATER_EQUALS and returns "7".
    /// Plain digits give EQUALS. When no digits remain, it returns "" and leaves
    /// filterStrings[index] unchanged.
    /// </summary>
    public string ValidateFormula(string form, int index)
    {

        int type = QuizFilter.EQUALS;
        string formStr1 = "";
        // Two-character prefixes are checked before single ones so that ">=" is not read as ">".
        if (form.Length > 1)
        {
            formStr1 = form.Substring(0, 2);
        }
        string formChar1 = "";
        if (form.Length > 0) { formChar1 = form[0] + ""; }

        string formLastChar = "";
        if (form.Length > 0) { formLastChar = form[form.Length - 1] + ""; }

        string formString = "";

        if (formStr1.Equals(">=") || formStr1.Equals("<="))
        {
            formString = form.Substring(2);
            if (formStr1.Equals(">="))
            {
                type = QuizFilter.GREATER_EQUALS;
            }
            else
            {
                type = QuizFilter.LESS_EQUALS;
            }
        }
        else if (formChar1.Equals(">") || formChar1.Equals("<"))
        {
            formString = form.Substring(1);
            if (formChar1.Equals(">"))
            {
                type = QuizFilter.GREATER;
            }
            else
            {
                type = QuizFilter.LESS;
            }
        }
        else if (formLastChar.Equals("-") || formLastChar.Equals("+"))
        {
            formString = form.Substring(0, form.Length - 1);
            if (formLastChar.Equals("-"))
            {
                type = QuizFilter.LESS_EQUALS;
            }
            else
            {
                type = QuizFilter.GREATER_EQUALS;
            }
        }
        else
        {
            formString = form;
            type = QuizFilter.EQUALS;
        }
        // Any other characters, such as a second operator, are dropped here.
        formString = Strip(formString, validNumbers);
        if (formString.Length > 0)
        {
            filterStrings[index] = type + "";
            return formString;
        }
        else return "";
    }

    /// <summary>
    /// Checks every live row, cleaning its text fields in place, and returns the first error
    /// message, or "" when all rows pass; a placeholder panel always passes.
    /// </summary>
    public string Validate()
    {
        if (preadd)
        {
            return "";
        }
        string error = "Check no fields are left empty!";
        for (int i = 0; i < filterCodes.Count; i++)
        {
            if (filterCodes[i] == ADDED)
            {
                if (filterVars[i] == PROB_RANGE)
                {
                    // Range rows keep only digits in both fields; both must be non-empty and min
                    // must not exceed max. The range text fields accept at most five characters,
                    // so the parse stays within int.
                    filterStrings[i] = Strip(filterStrings[i], validNumbers);
                    filterStrings2[i] = Strip(filterStrings2[i], validNumbers);
                    if (filterStrings[i].Length <= 0 || filterStrings2[i].Length <= 0)
                    {
                        return error;
                    }
                    if (Int32.Parse(filterStrings[i]) > Int32.Parse(filterStrings2[i]))
                    {
                        return "Probability : Min cannot be more than Max!";
                    }
                } else if (filterVars[i] == PLAY_RANGE)
                {
                    filterStrings[i] = Strip(filterStrings[i], validNumbers);
                    filterStrings2[i] = Strip(filterStrings2[i], validNumbers);
                    if (filterStrings[i].Length <= 0 || filterStrings2[i].Length <= 0)
                    {
                        return error;
                    }
                    if (Int32.Parse(filterStrings[i]) > Int32.Parse(filterStrings2[i]))
                    {
                        return "Playability : Min cannot be more than Max!";
                    }
                }
                else if (filterVars[i] == NUM_VOWELS)
                {
                    filterStrings[i] = Strip(filterStrings[i], validNumbers);
                    filterStrings2[i] = Strip(filterStrings2[i], validNumbers);
                    if (filterStrings[i].Length <= 0 || filterStrings2[i].Length <= 0)
                    {
                        return error;
                    }
                    if (Int32.Parse(filterStrings[i]) > Int32.Parse(filterStrings2[i]))
                    {
                        return "Num Vowels : Min cannot be more than Max!";
                    }
                }
                else if (filterVars[i] == NUM_ANAG)
                {
                    // Anagram counts are clamped to 1..13 before they are compared. For example,
                    // min "20" and max "0" become "13" and "1" and then fail the min/max check.
                    filterStrings[i] = Strip(filterStrings[i], validNumbers);
                    filterStrings2[i] = Strip(filterStrings2[i], validNumbers);
                    if (filterStrings[i].Length <= 0 || filterStrings2[i].Length <= 0)
                    {
                        return error;
                    }
                    if (Int32.Parse(filterStrings[i]) > 13)
                    {
                        filterStrings[i] = "13";
                    }
                    if (Int32.Parse(filterStrings2[i]) > 13)
                    {
                        filterStrings2[i] = "13";
                    }
                    if (Int32.Parse(filterStrings[i]) < 1)
                    {
                        filterStrings[i] = "1";
                    }
                    if (Int32.Parse(filterStrings2[i]) < 1)
                    {
                        filterStrings2[i] = "1";
                    }
                    if (Int32.Parse(filterStrings[i]) > Int32.Parse(filterStrings2[i]))
                    {
                        return "Num Anags : Min cannot be more than Max!";
                    }
                }
                else
                {
                    // Letter rows, including rows with no type chosen, keep only A to Z. An empty
                    // result is an error except for hook filters, where empty text is allowed.
                    filterStrings[i] = Strip(filterStrings[i], validLetters);
                    if (filterStrings[i].Length <= 0 && filterVars[i] != BACK_HOOK && filterVars[i] != FRONT_HOOK)
                    {
                        return error;
                    }
                }
            }
        }
        return "";
    }

    /// <summary>
    /// Builds the quiz filter set from this panel. Each live row becomes one QuizFilter with its
    /// AND/NOT flags and either a numeric range or a match string, and the add row is skipped.
    /// Range fields go through Int32.Parse, which throws on empty text, so this relies on Validate
    /// having passed.
    /// </summary>
    public QuizFilterController GenerateController()
    {
        QuizFilterController con = new QuizFilterController();
        con.wordLength = value;
        // A panel with only the add row carries just the word length.
        if (filterCodes.Count == 1 && filterCodes[0] == ADDING)
        {
            return con;
        }
        else if (filterCodes.Count == 0)
        {
            // An empty list means the placeholder panel: the first panel still gives a controller
            // with only the word length, and any other panel gives null.
            if (filterIndex == 0)
            {
                return con;
            }
            return null;
        }
        QuizFilter qf;
        for (int i = 0; i < filterCodes.Count; i++)
        {
            if (filterCodes[i] == ADDED)
            {
                qf = new QuizFilter();
                qf.command = filterVars[i];
                // Flag character [0] '1' means AND and anything else means OR; character [1] '0'
                // means NOT is off.
                if (filterAndNot[i][0] == '1')
                {
                    qf.and = true;
                } else
                {
                    qf.and = false;
                }
                if (filterAndNot[i][1] == '0')
                {
                    qf.not = false;
                } else
                {
                    qf.not = true;
                }
                if (filterVars[i] == PROB_RANGE || filterVars[i] == PLAY_RANGE || filterVars[i] == NUM_VOWELS || filterVars[i] == NUM_ANAG)
                {
                    qf.lowerRange = Int32.Parse(filterStrings[i]);
                    qf.upperRange = Int32.Parse(filterStrings2[i]);
                }
                else
                {
                    qf.matchString = filterStrings[i];
                }
                con.AddFilter(qf);
            }
        }
        return con;
    }


    /// <summary>
    /// Pending press on a filter row: filterS is 0.9 while held, together with the row index and
    /// the control that was hit (PLUS_BUTTON, MINUS_BUTTON or DROPDOWN_BOX).
    /// </summary>
    float filterS = 1f;
    int filterSIndex = -1;
    int filterSCode = -1;

    /// <summary>
    /// Per-frame input handling. An opening or closing dropdown takes all clicks. Otherwise, while
    /// not scrolling, holding the button marks the control under the mouse and releasing fires it,
    /// so moving off a control before release cancels it. Scrolling resets every pressed flag.
    /// </summary>
    public void Update(Vector3 mpos, bool scrolling)
    {

        int i, j;

        // Filter rows start below the header, which is one height tall.
        float sch = height;


        // Opening: dropDownPos grows by 4 per second, so the list takes a quarter second to reach
        // full size.
        if (dropDownPhase == 1f)
        {
            if (dropDownPos < 1f)
            {
                dropDownPos += Time.deltaTime*4f;
                if (dropDownPos >= 1f)
                {
                    dropDownPos = 1f;
                }
            }
            // While the list is still opening, a release outside the box and list area starts
            // closing it.
            if (dropDownPos < 1f)
            {
                if (!scrolling && (Input.GetMouseButtonUp(0) && (mpos.x <= xpos + ddbX || mpos.x >= xpos+ddbX + ddbW || mpos.y <= ypos + sch + filterH*dropDownSelIndex + ddbY || mpos.y >=ypos + sch + filterH * dropDownSelIndex + ddbY +  dropDownTargHeight)))
                {
                    dropDownPhase = 0f;
                }
            } else
            {
                if (!scrolling && Input.GetMouseButtonUp(0))
                {
                    // Once the list is fully open, the accepted area covers the box itself plus
                    // the full list height.
                    if (mpos.x < xpos + ddbX || mpos.x > xpos + ddbX + ddbW || mpos.y < ypos+sch + filterH*dropDownSelIndex + ddbY || mpos.y > ypos + sch + filterH*dropDownSelIndex + ddbY + ddbH + dropDownTargHeight)
                    {
                        dropDownPhase = 0f;
                    } else
                    {
                        // Row under the mouse, counted from the list top just below the box. With
                        // ddsH at 27, a click 60 pixels below the list top gives floor(60/27) = 2,
                        // the "Starts With" type. A click on the box itself gives a negative row
                        // and just closes the list.
                        int df = Mathf.FloorToInt((mpos.y - (ypos + sch + filterH * dropDownSelIndex + ddbY + ddbH)) / ddsH);
                        if (df >= 0 && df < dropDownStrings.Length)
                        {
                            filterVars[dropDownSelIndex] = df;
                            dropDownPhase = 0f;
                        }
                        else
                        {
                            dropDownPhase = 0f;
                        }
                    }

                }
            }
        } else if (dropDownPhase == 0f)
        {
            // Closing: the list shrinks at the same rate, then the phase switches to off so normal
            // input resumes.
            if (dropDownPos > 0f)
            {
                dropDownPos -= Time.deltaTime*4f;
                if (dropDownPos <= 0f)
                {
                    dropDownPos = 0f;
                    dropDownPhase = -1f;
                }
            }
            
        }else if (!scrolling)
        {

            // Release: act on whatever was marked as pressed while the button was held.
            if (Input.GetMouseButtonUp(0))
            {
                // Adding the list also asks MainMenu to add another panel.
                if (preadd && preaddS < 1f)
                {
                    InitFilter();
                    GameObject.Find("Main Menu").GetComponent<MainMenu>().AddFilter();
                }
                if (numFiltersMain > 1 && minusS < 1f)
                {
                    GameObject.Find("Main Menu").GetComponent<MainMenu>().RemoveFilter(filterIndex);
                }

                // The AND hit box spans both the AND and OR images, so a click on either flips the
                // first flag; the NOT image flips the second flag.
                for (j = 0; j < filterCodes.Count; j++)
                {
                    float y = ypos + sch + filterH * j;
                    if (filterCodes[j] >= ADDED) 
                    {
                        if (mpos.x >= xpos + andX && mpos.x <= xpos + orX + andW * 5f/6f && mpos.y >= y + andY && mpos.y <= y + andY + andH)
                        {
                            if (filterAndNot[j][0] == '0')
                            {
                                filterAndNot[j] = "1" + filterAndNot[j][1];
                            } else
                            {
                                filterAndNot[j] = "0" + filterAndNot[j][1];
                            }
                        } else if (mpos.x >= xpos + notX && mpos.x <= xpos + notX + andW && mpos.y >= y + andY & mpos.y <= y + andY + andH){
                            if (filterAndNot[j][1] == '0')
                            {
                                filterAndNot[j] = filterAndNot[j][0] + "1";
                            }else
                            {
                                filterAndNot[j] = filterAndNot[j][0] + "0";
                            }
                        }
                    }
                }

                if (filterS < 1f)
                {
                    if (filterSCode == PLUS_BUTTON)
                    {
                        // The add row becomes a live filter with no type, and a fresh add row is
                        // appended unless ten rows now exist.
                        filterCodes[filterSIndex] = ADDED;
                        if (filterCodes.Count < maxFilters)
                        {
                            filterCodes.Add(ADDING);
                            filterVars.Add(ADDED);
                            filterStrings.Add("");
                            filterStrings2.Add("");
                            filterAndNot.Add("10");
                        }
                    } else if (filterSCode == MINUS_BUTTON)
                    {
                        // Removing a row that is not last: drop it from all five lists at once,
                        // then restore a trailing add row if the list had been full and had none.
                        if ((filterCodes.Count - 1) != (filterSIndex))
                        {
                            filterCodes.RemoveAt(filterSIndex);
                            filterVars.RemoveAt(filterSIndex);
                            filterStrings.RemoveAt(filterSIndex);
                            filterStrings2.RemoveAt(filterSIndex);
                            filterAndNot.RemoveAt(filterSIndex);
                            if (filterCodes[filterCodes.Count - 1] != ADDING)
                            {
                                filterCodes.Add(ADDING);
                                filterVars.Add(ADDED);
                                filterStrings.Add("");
                                filterStrings2.Add("");
                                filterAndNot.Add("10");
                            }
                        }
                        else
                        {
                            // The last row can only be removed when the list is full and has no
                            // add row, so that row is turned back into an add row.
                            filterCodes[filterCodes.Count - 1] = ADDING;
                            filterVars[filterCodes.Count - 1] = ADDED;
                            filterStrings[filterCodes.Count - 1] = "";
                            filterStrings2[filterCodes.Count - 1] = "";
                            filterAndNot[filterCodes.Count - 1] = "10";
                        }
                    }
                    else if (filterSCode == DROPDOWN_BOX)
                    {
                        // Opens the dropdown below the box of the pressed row; dropDownTargHeight
                        // is the list's full height of ten rows of ddsH.
                        dropDownRows = dropDownStrings.Length;
                        dropDownStartY = ypos + height + filterH * (filterSIndex) + ddbY + ddbH;
                        dropDownTargHeight = ddsH * dropDownRows;
                        dropDownPhase = 1f;
                        dropDownSelIndex = filterSIndex;
                    }
                }

                // Every pressed flag is cleared after a release, whether or not its action fired.
                knobS = 1f;
                numKnobS = 1f;
                filterS = 1f;
                filterSCode = -1;
                filterSIndex = -1;
                

            }
            else if (Input.GetMouseButton(0))
            {

                // Holding the button: each control is tested again every frame, so the pressed
                // state follows the mouse.
                if (preadd == true)
                {
                    // The add-list hit area runs from the panel's left edge to past the plus
                    // button, across the middle 80% of the header.
                    if (mpos.x >= xpos && mpos.x <= xpos + plusX + plusW * 2f && mpos.y >= ypos + height * 0.1f && mpos.y <= ypos + height * 0.9f)
                    {
                        preaddS = 0.9f;
                    } else
                    {
                        preaddS = 1f;
                    }
                } else
                {
                    preaddS = 1f;
                }

                if (numFiltersMain > 1)
                {
                    if (mpos.x >= xpos + minusX && mpos.x <= xpos + minusX + minusW && mpos.y >= ypos + minusY && mpos.y <= ypos + minusY + minusW)
                    {
                        minusS = 0.9f;
                    } else
                    {
                        minusS = 1f;
                    }
                } else
                {
                    minusS = 1f;
                }
                

                // Knob not yet grabbed: grab it if the mouse is within the header band and no more
                // than half a knob width to either side of the knob.
                if (knobS >= 1f)
                {
                    if (mpos.x >= xpos + wskX - wskW * 0.5f && mpos.x <= xpos + wskX + wskW * 1.5f && mpos.y >= ypos + height * 0.1f&& mpos.y <= ypos + height * 0.9f)
                    {
                        knobS = 0.9f;
                        anchor = mpos;
                    }
                }
                else
                {
                    // Dragging: the knob follows the mouse, clamped to the bar, and value maps
                    // linearly from 2 at wskMinX to 9 at wskMaxX. A quarter of the way along gives
                    // 2 + 1.75 = 3.75, which rounds to 4.
                    wskX = Mathf.Clamp(mpos.x - xpos - wskW / 2, wskMinX, wskMaxX);
                    anchor = mpos;
                    value = Mathf.RoundToInt(2 + 7 * (wskX - wskMinX) / (wskMaxX - wskMinX));
                }

                // The first panel has a second slider in the band just below the header. It maps
                // to numValue from 10 to 250, so halfway gives 130.
                if (filterIndex == 0)
                {
                    if (numKnobS >= 1f)
                    {
                        if (mpos.x >= xpos + numkX - wskW * 0.5f && mpos.x <= xpos + numkX + wskW * 1.5f && mpos.y >= ypos + height*1.1f && mpos.y <= ypos + height * 1.9f)
                        {
                            numKnobS = 0.9f;
                            anchor = mpos;
                        }
                    }
                    else
                    {
                        numkX = Mathf.Clamp(mpos.x - xpos - wskW / 2, wskMinX, wskMaxX);
                        anchor = mpos;
                        numValue = Mathf.RoundToInt(numMin + (numMax - numMin) * (numkX - wskMinX) / (wskMaxX - wskMinX));

                    }
                }

                bool ffind = false;
                // Row buttons are ignored while the knob is held; the first row whose control
                // contains the mouse wins.
                for (i = 0; i < filterCodes.Count; i++)
                {
                    float sy = ypos + sch + filterH * i;
                    if (filterCodes[i] == ADDING)
                    {
                        // The whole width of an add row acts as its button.
                        if (knobS >= 1f && mpos.x >= xpos + (width*0f) && mpos.x <= xpos + (width * 1f) && mpos.y >= sy + (filterH * 0.1f) && mpos.y <= sy + (filterH * 0.9f))
                        {
                                filterS = 0.9f;
                                filterSCode = PLUS_BUTTON;
                                filterSIndex = i;
                                ffind = true;
                                break;
                        }
                    } else if (filterCodes[i] >= ADDED)
                    {
                        if (knobS >= 1f && mpos.x >= xpos + ddmX && mpos.x <= xpos + ddmX + ddmW && mpos.y >= sy + ddmY && mpos.y <= sy + ddmY + ddmW)
                        {
                            filterS = 0.9f;
                            filterSCode = MINUS_BUTTON;
                            filterSIndex = i;
                            ffind = true;
                            break;
                        }
                        else if (knobS >= 1f && mpos.x >= xpos + ddbX && mpos.x <= xpos + ddbX + ddbW && mpos.y >= sy + ddbY && mpos.y <= sy + ddbY + ddbH)
                        {
                            filterS = 0.9f;
                            filterSCode = DROPDOWN_BOX;
                            filterSIndex = i;
                            ffind = true;
                            break;
                        }
                    }
                }
                // Nothing is under the mouse, so any row press is cleared and the release will do
                // nothing.
                if (!ffind)
                {
                    filterS = 1f;
                    filterSCode = -1;
                    filterSIndex = -1;
            }

            }

        } else
        {
            // Scrolling cancels every press so that a drag-scroll never fires a button.
            knobS = 1f;
            numKnobS = 1f;
            preaddS = 1f;
            filterS = 1f;
            filterSCode = -1;
            filterSIndex = -1;

        }
    }


    /// <summary>
    /// Pulls textures and styles from the MainMenu component on "Main Menu" and the font colour
    /// from the object tagged "Saver". Five styles are copied with new GUIStyle so that changes
    /// here do not touch the shared ones, while the flip textures and styles are shared references.
    /// </summary>
    public void Init()
    {

        MainMenu mm = GameObject.Find("Main Menu").GetComponent<MainMenu>();

        saver = GameObject.FindGameObjectWithTag("Saver").GetComponent<Saver>();

        background = mm.rangeScrollBackground;
        plusBtn = mm.rangeScrollPlusBtn;
        plusBtnPressed = mm.rangeScrolllPusBtnPressed;
        knobBtn = mm.rangeScrollKnob;
        knobBtnPressed = mm.rangeScrollKnobPressed;
        barLeft = mm.rangeScrollBarLeft;
        barMid = mm.rangeScrollBarMid;
        barRight = mm.rangeScrollBarRight;
        
        filterBackground = mm.filterBackground;
        textField = mm.filterTextField;
        textFieldShort = mm.filterTextFieldShort;
        dropDownBox = mm.dropDownBox;
        dropDownSel = mm.dropDownSel;
        divider = mm.filterDivider;
        minusBtn = mm.filterMinusBtn;
        minusBtnPressed = mm.filterMinusBtnPressed;

        andOn = mm.andOn;
        andOff = mm.andOff;
        andInactive = mm.andInactive;

        orOn = mm.orOn;
        orOff = mm.orOff;
        orInactive = mm.orInactive;

        notOn = mm.notOn;
        notOff = mm.notOff;
        notInactive = mm.notInactive;

        knobFootnoteStyle = mm.flipFootnoteStyle;
        flipBody = mm.flipBody;
        flipKnob = mm.flipKnob;
        flipStyle = mm.flipTitleStyle;

        titleStyle = new GUIStyle(mm.rangeScrollTitleStyle);
        valueStyle = new GUIStyle(mm.rangeScrollValueStyle);
        dropDownStyle = new GUIStyle(mm.dropDownStyle);
        subtitleStyle = new GUIStyle(mm.rangeScrollSubtitleStyle);
        inputStyle = new GUIStyle(mm.rangeScrollInputStyle);
        mainFontColor = saver.GetMainFontColor();
    }

    /// <summary>
    /// Panel height: the header, one filterH per entry in filterCodes, and a divider a quarter of
    /// height tall, matching what OnGUI draws.
    /// </summary>
    public float CalcHeight()
    {
        return height + filterH * filterCodes.Count + height/4f;
    }

    /// <summary>
    /// Sets all layout offsets from the screen width scwid; fractions like 34f/80 scale the parts
    /// from the texture art's proportions. For scwid 400: width is 360, height and filterH are 90,
    /// the knob is 36 wide, and the bar is 252 wide from x 36, so the knob runs from 18 to 270. The
    /// dropdown box is 38.25 tall and 180 wide, and each list row is 27 tall.
    /// </summary>
    public override void CalcDimens(float scwid, float schei, float scoff)
    {
        width = scwid * 0.9f;
        height = width / 4f;
        titleW = width * 0.5f;
        titleX = width * .02f;       //these dont depend on anything else
        titleH = height * 0.2f;
        titleY = height * 0.15f;
        wskW = width * .1f;
        wskH = wskW;
        wlsW = width * .7f;
        wlsH = wskH * 33f / 48f;
        wlsX = width * 0.1f;
        wlsY = height * 0.55f;

        // The knob limits are offset by half its width so that its centre sits on the bar ends.
        wskMinX = wlsX - wskW / 2;
        wskMaxX = wlsX + wlsW - wskW / 2;
        wskX = wskMinX;
        numkX = wskMinX;
        wskY = wlsY + wlsH / 2 - wskH / 2;

        filterH = height*(80f/80f);
        plusW = wskW;
        // plusX is the knob start minus xpos, so it depends on the xpos value at the time this
        // runs; each row's minus button sits at a quarter of it.
        plusX = wskX - xpos;
        plusY = (filterH - plusW) / 2;
        ddbH = filterH * (34f / 80);
        ddbW = ddbH * (160f / 34);
        ddbX = width * (317f / 320) - ddbW;
        ddbY = filterH * (3f / 80f);

        ddsH = ddbH * (24f / 34f);
        ddsW = ddbW * (134f / 160f);
        ddsX = ddbX + ddbW * (6f / 160f);

        ddmW = plusW;
        ddmX = plusX*.25f;
        ddmY = ddbY+ ddbH/2 - ddmW/2;
        andH = plusW;
        andW = andH * (60f / 48f);
        andY = ddmY;
        // The toggle images sit in a line: AND, then OR drawn at 5/6 of the width, then NOT.
        andX = ddmX + ddmW * 1.15f;
        orX = andX + andW;
        notX = orX + andW * (5f / 6f);
        minusW = plusW;
        minusX = width - plusW*1.2f;
        minusY = ddmY;

        fbodyW = scwid * 0.4f;
        fbodyH = fbodyW * (40f / 150f);
        fbodyX = width - fbodyW * 1.1f;
        fbodyY = (height - fbodyH) * .1f;
        knobTitleW = width - fbodyW;
        knobTitleX = fbodyW * 0.1f;
        fknobW = fbodyW * (72f / 150);
        fknobH = fbodyH * (37f / 40f);
        fknobMinX = fbodyW * (2f / 150);
        fknobX = fknobMinX;
        fknobMaxX = fbodyW - fknobMinX - fknobW;
        fknobY = fbodyH * (2f / 40f);
    }



    /// <summary>
    /// Draws the placeholder row when preadd is true; otherwise draws the header with title, slider
    /// and value, then each row, then a closing divider. Labels are drawn in mainFontColor, and
    /// GUI.color is set back to white afterwards so the textures are not tinted.
    /// </summary>
    public override void OnGUI()
    {
        //background
        if (preadd)
        {
            GUI.DrawTexture(new Rect(xpos, ypos, width, filterH), background);
            if (preaddS < 1f)
            {
                GUI.DrawTexture(new Rect(xpos + plusX, ypos + plusY, plusW, plusW), plusBtnPressed);
            } else
            {
                GUI.DrawTexture(new Rect(xpos + plusX, ypos + plusY, plusW, plusW), plusBtn);
            }
            GUI.color = mainFontColor;
            GUI.Label(new Rect(xpos + plusX + plusW, ypos, width - (plusX + plusW), filterH), "Add new word list", titleStyle);
            GUI.color = Color.white;
            GUI.DrawTexture(new Rect(xpos, ypos + height, width, height / 4f), divider);
        } else
        {
            GUI.DrawTexture(new Rect(xpos, ypos, width, height), background);

            GUI.color = mainFontColor;
            GUI.Label(new Rect(xpos + titleX, ypos  + titleY, titleW, titleH), title, titleStyle);
            GUI.color = Color.white;

            // The bar is three textures: square end caps of side wlsH and a stretched middle
            // section.
            GUI.DrawTexture(new Rect(xpos + wlsX, ypos + wlsY, wlsH, wlsH), barLeft);
            GUI.DrawTexture(new Rect(xpos + wlsX + wlsH, ypos + wlsY, wlsW - wlsH * 2f, wlsH), barMid);
            GUI.DrawTexture(new Rect(xpos + wlsX + wlsW - wlsH, ypos + wlsY, wlsH, wlsH), barRight);

            if (numFiltersMain > 1)
            {
                if (minusS < 1f) {
                    GUI.DrawTexture(new Rect(xpos + minusX, ypos + minusY, minusW, minusW), minusBtnPressed);
                } else
                {
                    GUI.DrawTexture(new Rect(xpos + minusX, ypos + minusY, minusW, minusW), minusBtn);
                }
            }

            if (knobS < 1f)
            {
                GUI.DrawTexture(new Rect(xpos + wskX, ypos + wskY, wskW, wskH), knobBtnPressed);
            } else
            {
                GUI.DrawTexture(new Rect(xpos + wskX, ypos + wskY, wskW, wskH), knobBtn);

            }
            GUI.color = mainFontColor;
            GUI.Label(new Rect(xpos+wlsX+wlsW+(wskW*0.8f), ypos + wskY, wskW, wskH), ""+value, valueStyle);
            GUI.color = Color.white;

            int i;
            float sch = height;
            float fy;

            //filter background:
            for (i = 0; i < filterCodes.Count; i++)
            {
                //filter background
                GUI.DrawTexture(new Rect(xpos, ypos + sch + filterH * i, width, filterH), background);

                fy = ypos + sch + filterH * i;

                if (filterCodes[i] == ADDING)
                {
                    if (filterS < 1f && filterSCode == PLUS_BUTTON && filterSIndex == i) {
                        GUI.DrawTexture(new Rect(xpos + plusX, fy + plusY, plusW, plusW), plusBtnPressed);
                    } else
                    {
                        GUI.DrawTexture(new Rect(xpos + plusX, fy + plusY, plusW, plusW), plusBtn);
                    }
                    GUI.color = mainFontColor;
                    GUI.Label(new Rect(xpos + plusX + plusW, fy, width - (plusX + plusW), filterH), "Add new filter", titleStyle);
                    GUI.color = Color.white;
                }else if (filterCodes[i] >= ADDED)
                {
                    if (filterS < 1f && filterSCode == MINUS_BUTTON && filterSIndex == i)
                    {
                        GUI.DrawTexture(new Rect(xpos+ddmX, fy+ddmY, ddmW, ddmW), minusBtnPressed);
                    } else
                    {
                        GUI.DrawTexture(new Rect(xpos + ddmX, fy + ddmY, ddmW, ddmW), minusBtn);
                    }
                    GUI.DrawTexture(new Rect(xpos + ddbX, ypos + sch + filterH * i + ddbY, ddbW, ddbH), dropDownBox);
                    // The toggles, type label and fields are drawn only once a type has been
                    // chosen; a new row shows just its minus button and an empty dropdown box.
                    if (filterVars[i] > -1)
                    {
                        //AND
                        Texture2D tx;
                        // A first flag of '1' lights AND and dims OR, and '0' does the reverse, so
                        // exactly one of the pair is lit; any other character shows both as
                        // inactive.
                        if (filterAndNot[i][0] == '0')
                        {
                            tx = andOff;
                        } else if (filterAndNot[i][0] == '1')
                        {
                            tx = andOn;
                        } else
                        {
                            tx = andInactive;
                        }
                        GUI.DrawTexture(new Rect(xpos +andX,ypos+sch+filterH*i + andY,andW,andH), tx);
                        //OR
                        if (filterAndNot[i][0] == '1')
                        {
                            tx = orOff;
                        }
                        else if (filterAndNot[i][0] == '0')
                        {
                            tx = orOn;
                        }
                        else
                        {
                            tx = orInactive;
                        }
                        GUI.DrawTexture(new Rect(xpos + orX, ypos + sch + filterH * i + andY, andW * 5f/6f, andH), tx);
                        //NOT
                        if (filterAndNot[i][1] == '0')
                        {
                            tx = notOff;
                        }
                        else if (filterAndNot[i][1] == '1')
                        {
                            tx = notOn;
                        }
                        else
                        {
                            tx = notInactive;
                        }
                        GUI.DrawTexture(new Rect(xpos + notX, ypos + sch + filterH * i + andY, andW, andH), tx);

                        GUI.Label(new Rect(xpos + ddbX, ypos + sch + filterH * i + ddbY, ddbW*0.9f, ddbH), dropDownStrings[filterVars[i]], dropDownStyle);

                        // Letter filters get one text field limited to 10 characters; range
                        // filters get min and max fields limited to 5.
                        if (filterVars[i] >= CONTAINS_PATTERN && filterVars[i] <= BACK_HOOK)
                        {
                            GUI.color = mainFontColor;
                            GUI.Label(new Rect(xpos + width * 0.05f, ypos + sch + filterH * i + filterH*0.6f, width * 0.45f, filterH * 0.35f), instructStrings[filterVars[i]], subtitleStyle);
                            GUI.color = Color.white;

                            GUI.DrawTexture(new Rect(xpos + width*0.55f, ypos + sch + filterH * i + filterH * 0.6f, width * 0.4f, width * 0.4f * 34f / 180f), textField);
                            // GUI.TextField returns the edited text each frame, so typing goes
                            // straight into the row list; Validate cleans it later.
                            filterStrings[i] = GUI.TextField(new Rect(xpos + width * 0.56f, ypos + height + filterH * i + filterH * 0.6f, width * 0.40f, width * 0.375f * 34f / 180f), filterStrings[i], 10, inputStyle);
                        }
                        else if (filterVars[i] >= NUM_ANAG && filterVars[i] <= NUM_VOWELS)
                        {
                            GUI.color = mainFontColor;
                            GUI.Label(new Rect(xpos + width * 0.05f, ypos + sch + filterH * i + filterH * 0.6f, width * 0.2f, filterH * 0.35f), "Min : ", subtitleStyle);
                            GUI.color = Color.white;

                            GUI.DrawTexture(new Rect(xpos + width * 0.25f, ypos + sch + filterH * i + filterH * 0.6f, width * 0.2f, width * 0.4f * 34f / 180f), textFieldShort);
                            filterStrings[i] = GUI.TextField(new Rect(xpos + width * 0.26f, ypos + sch + filterH * i + filterH * 0.6f, width * 0.2f, width * 0.375f * 34f / 180f), filterStrings[i], 5, inputStyle);

                            GUI.color = mainFontColor;
                            GUI.Label(new Rect(xpos + width * 0.5f, ypos + sch + filterH * i + filterH * 0.6f, width * 0.2f, filterH * 0.35f), "Max : ", subtitleStyle);
                            GUI.color = Color.white;

                            GUI.DrawTexture(new Rect(xpos + width * 0.75f, ypos + sch + filterH * i + filterH * 0.6f, width * 0.2f, width * 0.4f * 34f / 180f), textFieldShort);
                            filterStrings2[i] = GUI.TextField(new Rect(xpos + width * 0.76f, ypos + sch + filterH * i + filterH * 0.6f, width * 0.2f, width * 0.375f * 34f / 180f), filterStrings2[i], 5, inputStyle);
                        }
                    }
                }
            } //dropdown is drawn in OnGUIDepth1 so it sits on top of all other filter boxes
            
            // After the loop, i equals the row count, so the divider lands just below the last
            // row.
            GUI.DrawTexture(new Rect(xpos, ypos + sch + filterH * i, width, height / 4f), divider);
        }
    }

    /// <summary>
    /// Draws the dropdown list for the row at dropDownSelIndex after OnGUI so that it sits on top.
    /// Row heights scale with dropDownPos, so the list grows down from dropDownStartY, and labels
    /// appear only when it is fully open. dropDownRows stays 0 until the first open, so nothing is
    /// drawn before then.
    /// </summary>
    public void OnGUIDepth1()
    {
        int i;
        for (i = 0; i < filterCodes.Count; i++) {
            if (filterCodes[i] >= ADDED && dropDownSelIndex == i)
            {
                int j;

                for (j = 0; j < dropDownRows; j++)
                {
                    GUI.DrawTexture(new Rect(xpos + ddsX, dropDownStartY + ddsH*dropDownPos*j, ddsW, ddsH*dropDownPos), dropDownSel);
                    if (dropDownPos >= 1f)
                    {
                        GUI.Label(new Rect(xpos + ddsX, dropDownStartY + ddsH*dropDownPos*j, ddsW, ddsH*dropDownPos), dropDownStrings[j], dropDownStyle);
                    }
                }
            }
        }
    }
}
