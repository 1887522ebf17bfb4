/*
 * Runs one modal cardbox dialog drawn with Unity's immediate-mode GUI, and serves several screens
 * chosen by objectCode: one question's details, the word-list actions (add, remove, promote,
 * demote, sked), tier settings and quiz creation. Init builds parallel layout arrays for buttons,
 * header labels and input fields for the chosen mode. Update reads the mouse against those same
 * arrays each frame, and OnGUI draws from them. Update commits edited fields through VerifyInput
 * and sends button releases to Trigger, which either changes local state or calls MainMenu. A
 * second scroll view, built by ViewBank, can fade in over the dialog to list one bank's words.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class CardboxQnDialog : UIObjectGen {

    /// <summary>
    /// Set in Init from the screen's aspect ratio; of the three, only SCREEN_HEIGHT feeds the
    /// dialog's own size.
    /// </summary>
    private float SCREEN_WIDTH;
    private float SCREEN_HEIGHT;
    private float SCREEN_OFFSET;

    /// <summary>
    /// Mode codes stored in objectCode. Init uses them to pick the layout, and VerifyInput and
    /// Trigger use them to pick behaviour.
    /// </summary>
    public const int QUESTION_DISPLAY = 0;
    public const int ADD_WORDS = 1;
    public const int REMOVE_WORDS = 2;
    public const int PROMOTE_WORDS = 3;
    public const int DEMOTE_WORDS = 4;
    public const int SKED_WORDS = 5;
    public const int SETTINGS = 6;
    public const int CREATE_QUIZ = 7;
    public const int BACK = 8;

    /// <summary>
    /// These strings are both the button captions and the codes that Trigger switches on. Editing a
    /// caption therefore changes which Trigger case, if any, the button reaches.
    /// </summary>
    public const string ACTION_BACK = "Back";
    public const string ACTION_REMOVE = "Remove";
    public const string ACTION_DESTROY = "Destroy";
    public const string ACTION_SEARCH = "Search";
    public const string ACTION_SELECT = "Select";
    public const string ACTION_IMPORT = "Import";
    public const string ACTION_ADD = "Add";
    public const string ACITON_REMOVE = "Remove";
    public const string ACTION_PROMOTE = "Promote";
    public const string ACTION_DEMOTE = "Demote";
    public const string ACTION_SKED = "Sked";
    public const string ACTION_GO = "GO!";
    public const string ACTION_RETIER = "Auto Re-tier";
    public const string ACTION_DELETE = "Delete Cardbox";
    /// <summary>
    /// Caption sequence for deleting a cardbox: each press of button 0 advances one step, and only
    /// a press on "Confirm Delete" calls DeleteCardbox. That makes five presses in all.
    /// </summary>
    public const string ACTION_CONF1 = "Delete? (1)";
    public const string ACTION_CONF2 = "Delete? (2)";
    public const string ACTION_CONF3 = "Delete? (3)";
    public const string ACTION_CONF4 = "Confirm Delete";
    public const string ACTION_LIST = "List";
	public const string ACTION_UPDATE_CSW19 = "Update CSW19";
	public const string ACTION_UPDATE_TWL19 = "Update TWL19";
	/// <summary>
	/// Overwritten in Init by mm.GetCboxUpdateCode(). In SETTINGS, a value of 2015 adds the two
	/// update buttons.
	/// </summary>
	private int updateCode = 2015;

    public Texture2D bg;
    public Texture2D btnTex;
	public Texture2D btnSelected;
    public Texture2D inputFieldLong;
    public GUIStyle titleStyle;
    public GUIStyle subtitleStyle;
    public GUIStyle wordStyleLeft;
    public GUIStyle wordStyleRight;
    public GUIStyle inputStyle;
    public GUIStyle buttonStyle;

    /// <summary>
    /// 0 fades alpha up toward 1 and 1 fades it down; reaching 0 closes the dialog. bankFade does
    /// the same for the word-list overlay's bankAlpha.
    /// </summary>
    public int fade = 1;
    public int bankFade = 1;

    private float previousRescale = 1f;
    public float alpha;
    public float bankAlpha;

    /// <summary>
    /// btnStr, btnX and btnY are parallel arrays of length numButtons, with positions relative to
    /// xpos/ypos. btnS is the index of the button under a held mouse, or -1.
    /// </summary>
    public float btnW;
    public float btnH;
    public int numButtons = 1;
    public string[] btnStr = new string[0];
    public float[] btnX = new float[0];
    public float[] btnY = new float[0];
    public int btnS = -1;

    /// <summary>
    /// txtt* holds the header label rectangles and txt* holds the input field rectangles.
    /// inputStrings is the text being edited; inputValues keeps the last accepted number, so
    /// invalid text can be put back.
    /// </summary>
    public float txttW;
    public float txttH;
    public float[] txttX = new float[0];
    public float[] txttY = new float[0];
    public string[] headerStrings = new string[0];

    public float txtW;
    public float txtH;
    public float[] txtX = new float[0];
    public float[] txtY = new float[0];
    public string[] inputStrings = new string[0];
    public int[] inputValues = new int[0];

    /// <summary>
    /// Rows listing the question's anagrams with a per-word score, used only by QUESTION_DISPLAY.
    /// </summary>
    public string[] wordStrings = new string[0];
    public string[] scoreStrings = new string[0];
    public float wordH;
    public float wordW;
    public float[] wordX = new float[0];
    public float[] wordY = new float[0];

    CardboxQuestion question;
    CardboxPlus cboxplus;
    /// <summary>
    /// Snapshot of the question's tier and hours taken in Init. Trigger falls back to these when
    /// the edited fields are empty or out of range.
    /// </summary>
    public int oldTier;
    public int oldHours;

    /// <summary>
    /// Plain textures from MethodLib. They are tinted through GUI.color to draw the backdrop, the
    /// word rows and the scroll view background.
    /// </summary>
    Texture2D blackout;
    Texture2D whiteout;

    public string title = "";
    public string subtitle = "";

    /// <summary>
    /// sview hosts the bank rows plus the text area in the word-list modes. bankSview is the
    /// overlay listing one bank's words, and is null whenever that overlay is not shown.
    /// </summary>
    ScrollViewGen sview;
    ScrollViewGen bankSview;
    /// <summary>
    /// wordBankHolders is the list that SetBankLists lays out. wordBanks supplies the words that
    /// ViewBank shows and the row count used for the scroll height.
    /// </summary>
    public List<WordBank> wordBanks;
    public List<WordBankHolder> wordBankHolders;
    public List<CardboxQuestion> questions;

    TextArea tarea;
    MainMenu mm;

    /// <summary>
    /// Cell geometry for the overlay: two columns, each qnW wide, starting at qnX/qnY.
    /// </summary>
    public float qnW;
    public float qnX;
    public float qnY;
    public float qnH;

    /// <summary>
    /// Position of the overlay's Back button. qnBtnS is 0 while it is pressed and -1 otherwise.
    /// </summary>
    public float qnBtnX;
    public float qnBtnY;
    public int qnBtnS = -1;

    /// <summary>
    /// Index of the input field last clicked, or -1. VerifyInput runs on it at the next click.
    /// </summary>
    public int textFieldSelected = -1;
    /// <summary>
    /// Refreshed from mm in QuizAutoselectQuestions. Each slot of tieredQuestions holds one tier's
    /// questions, and a null slot counts as zero available.
    /// </summary>
    public List<CardboxQuestion> allQuestions;
    public List<CardboxQuestion>[] tieredQuestions;

    /// <summary>
    /// Set by Trigger after the text area's words are sent to CreateBank. The next SetBankLists
    /// empties the text area and resets the flag.
    /// </summary>
    public bool clearTarea;

    /// <summary>
    /// alpha starts at its default of 0, and fade = 0 makes Update raise it, so the dialog fades
    /// in.
    /// </summary>
    public CardboxQnDialog(MainMenu m) {
        Init(m);
        fade = 0;
    }

    /// <summary>
    /// objectCode and question must be set before Init, because Init switches on objectCode and
    /// QUESTION_DISPLAY reads the question's fields.
    /// </summary>
    public CardboxQnDialog(MainMenu m, int c, CardboxQuestion qn) {
        objectCode = c;
        question = qn;
        Init(m);
        fade = 0;
    }

    /// <summary>
    /// cboxplus must also be set before Init, because SETTINGS and CREATE_QUIZ fill their fields
    /// from cboxplus.tierHours.
    /// </summary>
    public CardboxQnDialog(MainMenu m, int c, CardboxQuestion qn, CardboxPlus cp) {
        objectCode = c;
        question = qn;
        cboxplus = cp;
        Init(m);
        fade = 0;
    }

    /// <summary>
    /// Called once per frame. It advances both fades, then handles clicks on fields and buttons,
    /// then handles the overlay's Back button.
    /// </summary>
    public override void Update(Vector3 mpos, bool mainAct) {

        if (fade == 1) {
            if (alpha > 0) {
                alpha -= MethodLib.FADE_SPEED;
                if (alpha <= 0) {
                    // On reaching 0 the dialog asks to be destroyed. In QUESTION_DISPLAY, Trigger
                    // sends this unknown code to its final else, which also calls DestroyQnDialog.
                    alpha = 0; Trigger(ACTION_DESTROY);
                }
            }
        }
        else {
            if (alpha < 1) {
                alpha += MethodLib.FADE_SPEED;
                if (alpha >= 1) {
                    alpha = 1;
                }
            }
        }

        // Overlay fade. At 0, bankSview is dropped, so OnGUI stops drawing the overlay and the
        // input fields become editable again.
        if (bankFade == 1) {
            if (bankAlpha > 0) {
                bankAlpha -= MethodLib.FADE_SPEED;
                if (bankAlpha <= 0) {
                    bankAlpha = 0;
                    bankSview = null;
                }
            }
        }
        else {
            if (bankAlpha < 1) {
                bankAlpha += MethodLib.FADE_SPEED;
                if (bankAlpha >= 1) {
                    bankAlpha = 1;
                }
            }
        }

        // The dialog takes input only when both active flags are set and the overlay has fully
        // faded out.
        if (mainAct && mainActive && bankAlpha <= 0) {
            if (sview != null) {
                sview.Update(true, true);
            }
            // Any fresh click first commits the field being edited, then selects the field under
            // the cursor. A click outside every field leaves textFieldSelected at -1.
            if (inputStrings.Length > 0) {
                if (Input.GetMouseButtonDown(0)) {
                    if (textFieldSelected > -1) {
                        VerifyInput(textFieldSelected);
                        textFieldSelected = -1;
                    }
                    for (int i = 0; i < inputStrings.Length; i++) {
                        if (mpos.x >= xpos + txtX[i] && mpos.x <= xpos + txtX[i] + txtW &&
                            mpos.y >= ypos + txtY[i] && mpos.y <= ypos + txtY[i] + txtH) {
                            textFieldSelected = i;
                            break;
                        }
                    }
                }
            }
            // While the mouse is held, btnS follows whichever button is under the cursor, and
            // dragging off clears it. Only a release with btnS still set fires Trigger, so a press
            // can be cancelled by moving away.
            if (Input.GetMouseButton(0)) {
                bool found = false;
                for (int i = 0; i < numButtons; i++) {
                    if (mpos.x >= xpos + btnX[i] && mpos.x <= xpos + btnX[i] + btnW &&
                        mpos.y >= ypos + btnY[i] && mpos.y <= ypos + btnY[i] + btnH) {
                        found = true;
                        btnS = i;
                        break;
                    }
                }
                if (!found) {
                    btnS = -1;
                }
            }
            else if (Input.GetMouseButtonUp(0)) {
                if (btnS > -1) {
                    Trigger(btnStr[btnS]);
                }
                btnS = -1;
            }
        }
        else {
            // When inactive, the scroll view still updates without input, and any highlighted
            // button is cleared.
            if (sview != null) {
                sview.Update(false, false);
            }
            btnS = -1;
        }

        //update if view list
        if (sview != null) {
            // Recomputed each frame because the text area grows as text is typed. Each bank row is
            // 5% of the height; for example, with 3 banks and height 1000 the total is 150 plus
            // the text height.
            if (wordBanks != null) {
                sview.totalHeight = wordBanks.Count * height * 0.05f + tarea.CalcHeight();
            }
            else {
                sview.totalHeight = tarea.CalcHeight();
            }
        }

        // In overlay mode the text area is turned off so typing cannot reach it. The Back button
        // counts as pressed only while bankSview.scrolling is 0, so dragging the list does not
        // press it.
        if (bankAlpha > 0 && bankSview != null) {
            //in word bank view mode
            if (tarea != null) {
                tarea.active = false;
            }
            if (Input.GetMouseButton(0)) {
                if (bankSview.scrolling == 0 && mpos.x >= xpos + qnBtnX && mpos.x <= xpos + qnBtnX + btnW &&
                    mpos.y >= ypos + qnBtnY && mpos.y <= ypos + qnBtnY + btnH) {
                    qnBtnS = 0;
                }
                else {
                    qnBtnS = -1;
                }
            }
            else if (Input.GetMouseButtonUp(0)) {
                if (qnBtnS != -1) {
                    // Releasing on the overlay's Back starts the overlay fade-out. bankSview is
                    // released when bankAlpha reaches 0.
                    bankFade = 1;
                }
                qnBtnS = -1;
            }
            //always update scrollview if viewing question list
            bankSview.Update(true, true);
        }
        else {
            // With no overlay, the text area accepts input again, and the overlay's button state
            // is reset.
            if (tarea != null) {
                tarea.active = true;
            }
            qnBtnS = -1;
        }
    }

    /// <summary>
    /// Commits field sel after it loses focus. The text is filtered through MethodLib.Strip with
    /// the digit set, then parsed; if nothing remains, the field shows the last accepted value
    /// again.
    /// </summary>
    public void VerifyInput(int sel) {
        switch (objectCode) {
            // Settings values are written straight into cboxplus.tierHours, so the change is
            // already in place when Back saves cboxplus.
            case CardboxQnDialog.SETTINGS: {
                    if (sel < 10) {
                        inputStrings[(sel)] = MethodLib.Strip(inputStrings[(sel)], "0123456789");
                        if (inputStrings[(sel)].Length > 0) {
                            inputValues[(sel)] = int.Parse(inputStrings[sel]);
                            cboxplus.tierHours[sel] = inputValues[sel];
                        } else {
                            inputStrings[(sel)] = inputValues[(sel)] + "";
                        }
                    }
                    break;
                }
            case CardboxQnDialog.ADD_WORDS:
            case CardboxQnDialog.SKED_WORDS:
            // Field 0 is the tier, and only a single character is accepted, so tiers stay within
            // 0–9 and the value indexes tierHours safely. Changing the tier resets field 1 to that
            // tier's hours; for example, going from tier 2 to tier 5 sets the time left to
            // tierHours[5].
            case CardboxQnDialog.QUESTION_DISPLAY: {
                    if (sel == 0) {
                        inputStrings[sel] = MethodLib.Strip(inputStrings[sel], "0123456789");
                        if (inputStrings[sel].Length == 1) {
                            if (int.Parse(inputStrings[sel]) != inputValues[sel]) {
                                inputValues[sel] = int.Parse(inputStrings[sel]);
                                inputValues[1] = cboxplus.tierHours[inputValues[0]];
                                inputStrings[1] = inputValues[1] + "";
                            }
                        }
                        else {
                            inputStrings[sel] = inputValues[sel] + "";
                        }
                    }
                    else {
                        inputStrings[sel] = MethodLib.Strip(inputStrings[sel], "0123456789");
                        if (inputStrings[sel].Length > 0) {
                            inputValues[sel] = int.Parse(inputStrings[sel]);
                        }
                        else {
                            inputStrings[sel] = inputValues[sel] + "";
                        }
                    }
                    break;
                }
            // Fields 0–9 are counts per tier and are balanced by FlushQuizQuestions. Field 10 is
            // the total: it is capped at the number of questions and spread across tiers again. A
            // total of 0 is passed on as 0, and QuizAutoselectQuestions treats that as asking for
            // its default total.
            case CardboxQnDialog.CREATE_QUIZ: {
                    inputStrings[sel] = MethodLib.Strip(inputStrings[sel], "0123456789");
                    if (inputStrings[sel].Length > 0) {
                        int v = int.Parse(inputStrings[sel]);
                        if (sel <= 9) {
                            FlushQuizQuestions(v, sel);
                        }
                        else {
                            if (v > allQuestions.Count) {
                                v = allQuestions.Count;
                            }
                            QuizAutoselectQuestions(v);
                        }
                    }
                    else {
                        inputStrings[sel] = inputValues[sel] + "";
                    }
                    break;
                }
        }
    }

    /// <summary>
    /// Caps newVal at the questions that tier actually has (0 for a null tier), then adds the other
    /// tiers' current values. If the sum exceeds all questions, the excess comes off this tier.
    /// Example: tier 3 has 40 questions and 50 is typed, giving 40; the others sum to 70 with 100
    /// questions overall, so total 110 becomes 100 and tier 3 gets 30.
    /// </summary>
    public void FlushQuizQuestions(int newVal, int ind) {
        //First, see if new value is currently allowed by totalling up all numbers
        int i;
        int total = 0;
        for (i = 0; i < 10; i++) {
            if (i == ind) {
                if (tieredQuestions[i] != null) {
                    if (newVal > tieredQuestions[i].Count) {
                        newVal = tieredQuestions[i].Count;
                    }
                }
                else {
                    newVal = 0;
                }
                total += newVal;
            }
            else {
                total += inputValues[i];
            }
        }
        if (total > allQuestions.Count) {
            newVal -= (total - allQuestions.Count);
            total = allQuestions.Count;
        }

        // Both the edited tier field and the total field (index 10) are rewritten, so the display
        // matches the clamped numbers.
        inputValues[ind] = newVal;
        inputStrings[ind] = inputValues[ind] + "";

        inputValues[10] = total;
        inputStrings[10] = total + "";
    }

    /// <summary>
    /// Stores the new lists, then rebuilds the scroll view contents from them.
    /// </summary>
    public void SetBankLists(List<WordBank> bankList, List<WordBankHolder> holderList) {
        wordBanks = bankList;
        wordBankHolders = holderList;
        SetBankLists();
    }

    /// <summary>
    /// Stacks each holder as a full-width row 5% of the height tall, with alternating blues, and
    /// gives each its position as bankIndex. The text area goes directly below the last row.
    /// Example: 4 holders at height 1000 sit at y 0, 50, 100 and 150, and the text area at 200.
    /// sview must already exist, so this only works in the word-list modes.
    /// </summary>
    public void SetBankLists() {
        List<UIObjectGen> temp = new List<UIObjectGen>();
        for (int i = 0; i < wordBankHolders.Count; i++) {
            wordBankHolders[i].bankIndex = i;
            wordBankHolders[i].xpos = 0;
            wordBankHolders[i].ypos = 0 + height * 0.05f * i;
            wordBankHolders[i].width = sview.width;
            wordBankHolders[i].height = height * 0.05f;
            wordBankHolders[i].ReInit();
            if (i % 2 == 0) {
                wordBankHolders[i].bgColor = MethodLib.SOFT_BLUE;
            }
            else {
                wordBankHolders[i].bgColor = MethodLib.DARK_SOFT_BLUE;
            }
            temp.Add(wordBankHolders[i]);
        }
        tarea.ypos = height * 0.05f * wordBankHolders.Count;

        if (clearTarea) {
            tarea.inputString = "";
            clearTarea = false;
        }

        // The text area is added last, so it scrolls below the bank rows, and the total height
        // covers the rows plus the text.
        temp.Add(tarea);
        sview.SetList(temp);
        sview.totalWidth = sview.width;
        sview.totalHeight = tarea.ypos + tarea.CalcHeight();
    }

    /// <summary>
    /// A scale of 1 leaves the copied font sizes as they are.
    /// </summary>
    public override void Init(MainMenu m) {
        Init(m, 1);
    }

    /// <summary>
    /// Builds styles and layout for the current objectCode. Each style is a new GUIStyle copied
    /// from one of MainMenu's, so size and alignment changes here leave the shared styles as they
    /// are.
    /// </summary>
    public override void Init(MainMenu m, float resc) {

        blackout = MethodLib.GenerateBlackout();
        whiteout = MethodLib.GenerateWhiteout();

        mm = m;
        updateCode = mm.GetCboxUpdateCode();

        titleStyle = new GUIStyle(mm.messageBoxStyle);
        titleStyle.fontSize = Mathf.RoundToInt(titleStyle.fontSize * 1.5f * resc);
        titleStyle.alignment = TextAnchor.UpperCenter;
        titleStyle.wordWrap = true;

        subtitleStyle = new GUIStyle(titleStyle);
        subtitleStyle.fontSize = Mathf.RoundToInt(subtitleStyle.fontSize * 0.8f * resc);

        inputStyle = new GUIStyle(mm.rangeScrollInputStyle);
        inputStyle.fontSize = Mathf.RoundToInt(inputStyle.fontSize * resc);

        wordStyleLeft = new GUIStyle(inputStyle);
        wordStyleLeft.fontSize = Mathf.RoundToInt(wordStyleLeft.fontSize * 1.2f * resc);
        wordStyleLeft.alignment = TextAnchor.MiddleLeft;

        wordStyleRight = new GUIStyle(wordStyleLeft);
        wordStyleRight.alignment = TextAnchor.MiddleRight;
        wordStyleRight.fontSize = Mathf.RoundToInt(wordStyleRight.fontSize * resc);

        buttonStyle = new GUIStyle(mm.tabStyle);
        buttonStyle.fontSize = Mathf.RoundToInt(buttonStyle.fontSize * resc);

        // If the screen is within 0.01 of 16:9, its full size is used. Otherwise a 9:16 column is
        // fitted to the screen height; if that column is wider than the screen, the height shrinks
        // by the ratio times 0.9. Example: on an 800×1920 screen the column would be 1080 wide, so
        // SCREEN_HEIGHT becomes 1920 × 0.741 × 0.9 ≈ 1280.
        if (Mathf.Abs(Screen.width / ((float)Screen.height) - 16f / 9f) < 0.01f) { //1920/1080 gives this

            SCREEN_HEIGHT = Screen.height;
            SCREEN_WIDTH = Screen.width;
            SCREEN_OFFSET = 0f;
        }
        else {

            SCREEN_HEIGHT = Screen.height;
            SCREEN_WIDTH = Screen.height * 9f / 16f;
            SCREEN_OFFSET = Screen.width / 2f - SCREEN_WIDTH / 2f;
            if (SCREEN_WIDTH > Screen.width) {
                SCREEN_HEIGHT *= (Screen.width / SCREEN_WIDTH) * 0.9f; //scale the screen to fit width
                SCREEN_WIDTH = Screen.height * 9f / 16f;
                SCREEN_OFFSET = Screen.width / 2f - SCREEN_WIDTH / 2f;
            }
        }

        // QUESTION_DISPLAY uses the short tab textures because its two buttons sit side by side.
        // Every other mode uses full tabs.
        if (objectCode == QUESTION_DISPLAY) {
            bg = mm.instCardBG;
            btnTex = mm.tabShort;
            btnSelected = mm.tabShortSelected;
            inputFieldLong = mm.filterTextField;
        }
        else {
            bg = mm.instCardBG;
            btnTex = mm.tab;
            btnSelected = mm.tabSelected;
            inputFieldLong = mm.filterTextField;
        }

        // The card is 95% of SCREEN_HEIGHT tall with a 360:640 shape, centred on the real screen.
        // For example, a height of 1080 gives a card of 1026 by about 577.
        height = SCREEN_HEIGHT * 0.95f;
        width = height * 360 / 640;
        xpos = Screen.width / 2f - width / 2f;
        ypos = Screen.height / 2f - height / 2f;

        // Question buttons are 40% of the width with a 150:40 shape. All other modes use buttons
        // 60% wide with a 5:1 shape, stacked vertically.
        if (objectCode == QUESTION_DISPLAY) {
            
            btnW = width * (0.4f);
            btnH = btnW * 40 / 150;

        }
        else {

            btnW = width * (0.6f);
            btnH = btnW / 5;

        }

        // 344/720 is half of the 344/360 inner width, so two overlay columns fill the area between
        // 8/360 margins.
        qnX = width * 8 / 360;
        qnW = width * 344 / 720; //half width, subtracted by margins
        qnH = height * 0.04f;
        qnY = height * 0.15f;

        qnBtnX = width * 0.2f;
        qnBtnY = height - btnH * 1.25f;

        int i;
        switch (objectCode) {
            case QUESTION_DISPLAY: {

                    // The title is the alphagram, and the subtitle shows the question's correct
                    // and wrong counts.
                    title = question.alphagram;
                    subtitle = question.correctCount + " - " + question.wrongCount;
                    wordStrings = question.anagrams.ToArray();
                    wordW = width * 344 / 360;
                    // Rows shrink as the anagram count grows: 0.05 of the height up to 10 words,
                    // 0.045 for 11, and 0.04 beyond. For example, 12 rows starting at 0.16 end at
                    // 0.64 of the height, above the fields and buttons.
                    if (wordStrings.Length > 11) {
                        wordH = height * 0.04f;
                    }
                    else if (wordStrings.Length > 10) {
                        wordH = height * 0.045f;
                    }
                    else {
                        wordH = height * 0.05f;
                    }
                    wordX = new float[wordStrings.Length];
                    wordY = new float[wordStrings.Length];
                    scoreStrings = new string[wordStrings.Length];

                    for (i = 0; i < wordStrings.Length; i++) {
                        wordX[i] = width * 8 / 360;
                        wordY[i] = height * 0.16f + wordH * i;
                        // Reads correctCounts and wrongCounts by the anagram's index, so those
                        // lists are expected to line up with anagrams.
                        scoreStrings[i] = question.correctCounts[i] + " - " + question.wrongCounts[i];
                    }

                    //buttons
                    numButtons = 2;
                    btnStr = new string[numButtons];
                    btnX = new float[numButtons];
                    btnY = new float[numButtons];
                    btnStr[0] = ACTION_BACK;
                    btnStr[1] = "Remove";

                    // With buttons at 40% of the width, three gaps of 0.2/3 of the width plus the
                    // two buttons add up to exactly the full width.
                    btnX[0] = width * 0.2f / 3.0f;
                    btnX[1] = btnX[0] * 2 + btnW;
                    btnY[0] = height - btnH * 1.4f;
                    btnY[1] = btnY[0];

                    headerStrings = new string[2];
                    headerStrings[0] = "Tier";
                    headerStrings[1] = "Time left";

                    inputStrings = new string[2];
                    inputStrings[0] = question.tier + "";
                    inputStrings[1] = question.hoursLeft + "";

                    inputValues = new int[2];
                    inputValues[0] = question.tier;
                    inputValues[1] = question.hoursLeft;

                    oldTier = question.tier;
                    oldHours = question.hoursLeft;

                    txtH = height * 0.06f;
                    txtW = width * 0.4f;
                    txttH = txtH;
                    txttW = width * 0.5f;

                    txtX = new float[2];
                    txtY = new float[2];
                    // The hours field sits 1.5 field heights above the buttons, and the tier field
                    // 1.5 heights above that. The labels share each field's y.
                    txtY[1] = btnY[0] - txtH * 1.5f;
                    txtY[0] = txtY[1] - txtH * 1.5f;
                    txtX[0] = width * 0.95f - txtW;
                    txtX[1] = txtX[0];

                    txttX = new float[2];
                    txttY = new float[2];
                    txttY[0] = txtY[0];
                    txttY[1] = txtY[1];
                    txttX[0] = width * 0.05f;
                    txttX[1] = txttX[0];

                    break;
                }
            // Both modes show ten tier fields laid out in two columns. CREATE_QUIZ adds an
            // eleventh field for the total.
            case SETTINGS:
            case CREATE_QUIZ: {

                    if(objectCode == CREATE_QUIZ) {
                        title = "Create Quiz";
                        subtitle = "Number of questions to quiz from each tier";
                    } else {
                        title = "Settings";
                        subtitle = "Number of hours words stay in each tier";
                    }
                    

                    if (objectCode == CREATE_QUIZ) {
                        headerStrings = new string[11];
                    }
                    else {
                        headerStrings = new string[10];
                    }
                    inputStrings = new string[headerStrings.Length];
                    inputValues = new int[headerStrings.Length];
                    txtX = new float[headerStrings.Length];
                    txtY = new float[headerStrings.Length];
                    txttX = new float[headerStrings.Length];
                    txttY = new float[headerStrings.Length];
                    txtW = width * 0.35f;
                    txttW = width * 0.1f;
                    txtH = height * 0.06f;
                    txttH = txtH;

                    //settings options
                    for (i = 0; i < 10; i++) {
                        headerStrings[i] = i + " :";
                        // Fields start with each tier's hours. For CREATE_QUIZ,
                        // QuizAutoselectQuestions below overwrites them with question counts.
                        inputValues[i] = cboxplus.tierHours[i];
                        inputStrings[i] = inputValues[i] + "";

                        // Even tiers go in the left column and odd tiers in the right; the row is
                        // i/2. For example, tier 5 is in the right column, row 2, at y = 0.25h +
                        // 2.2·txtH.
                        if (i % 2 == 0) {
                            txttX[i] = width * 12 / 360;
                            txtX[i] = txttX[i] + txttW;
                        }
                        else {
                            txtX[i] = width * 348 / 360 - txtW;
                            txttX[i] = txtX[i] - txttW;
                        }

                        txtY[i] = height * 0.25f + Mathf.FloorToInt(i / 2) * txtH * 1.1f;
                        txttY[i] = txtY[i];
                    }
                    if (objectCode == CREATE_QUIZ) {
                        // The total is the last index, 10. It sits 1.5 field heights below the
                        // last tier row and starts at 0 until autoselect fills it.
                        headerStrings[headerStrings.Length - 1] = "Total : ";
                        txttX[headerStrings.Length - 1] = width * 0.10f;
                        txtX[headerStrings.Length - 1] = width * 0.45f;
                        inputValues[headerStrings.Length - 1] = 0;
                        inputStrings[headerStrings.Length - 1] = "0";
                        txttY[headerStrings.Length - 1] = txttY[headerStrings.Length - 2] + txttH * 1.5f;
                        txtY[headerStrings.Length - 1] = txttY[headerStrings.Length - 1];
                    }

                    //BUTTONS

                    if (objectCode == CREATE_QUIZ) {
                        numButtons = 2;
                        btnStr = new string[numButtons];
                        btnX = new float[numButtons];
                        btnY = new float[numButtons];
                        btnStr[0] = ACTION_GO;
                        btnStr[1] = ACTION_BACK;

                        // Back is at the bottom, and GO sits one 1.1-button step above it, both
                        // centred.
                        btnY[1] = height - btnH * 1.25f - btnH * 1.1f * 0;
                        btnY[0] = btnY[1] - btnH * (1.1f);
                        btnX[0] = width / 2f - btnW / 2f;
                        btnX[1] = btnX[0];
                        QuizAutoselectQuestions(-1);
                    }
                    else {
                        // Buttons stack upward from Back at the bottom: Re-tier, then Delete,
                        // then, when the update code is 2015, the two update buttons above Delete.
                        if (updateCode == 2015) {
                            numButtons = 5;
                        } else {
                            numButtons = 3;
                        }

                        btnStr = new string[numButtons];
                        btnX = new float[numButtons];
                        btnY = new float[numButtons];
                        btnStr[0] = ACTION_DELETE;
                        btnStr[1] = ACTION_RETIER;
                        btnStr[2] = ACTION_BACK;
						if (numButtons > 3) {
							btnStr [3] = ACTION_UPDATE_CSW19;
							btnStr [4] = ACTION_UPDATE_TWL19;
						}

                        btnY[2] = height - btnH * 1.25f - btnH * 1.1f * 0;
                        btnY[1] = btnY[2] - btnH * 1.1f;
                        btnY[0] = btnY[1] - btnH * (1.1f);
						if (numButtons > 3) {
							btnY [3] = btnY [0] - btnH * 1.1f;
							btnY [4] = btnY [3] - btnH * 1.1f;
						}
                        btnX[0] = width / 2f - btnW / 2f;
                        btnX[1] = btnX[0];
                        btnX[2] = btnX[0];
						if(numButtons > 3) {
							btnX [3] = btnX [0];
							btnX [4] = btnX [0];
						}
                    }
                    break;
                }
            case ADD_WORDS:
            case REMOVE_WORDS:
            case PROMOTE_WORDS:
            case DEMOTE_WORDS:
            case SKED_WORDS: {
                    // Add and Sked use a shorter scroll area (30% against 45%) to leave room for
                    // their tier and time fields. The text area starts at the view's size, and
                    // minHeight stops it shrinking below that size.
                    if (objectCode == SKED_WORDS || objectCode == ADD_WORDS) {
                        sview = new ScrollViewGen(xpos + width * 8 / 360, ypos + height * 0.12f, width * 344 / 360, height * 0.3f, 0);
                        tarea = new TextArea(0, 0, 0, sview.width, sview.height);
                    }
                    else {
                        sview = new ScrollViewGen(xpos + width * 8 / 360, ypos + height * 0.12f, width * 344 / 360, height * 0.45f, 0);
                        tarea = new TextArea(0, 0, 0, sview.width, sview.height);
                    }
                    sview.totalWidth = sview.width;
                    //use a text area for viewing word banks
                    tarea.inputStyle = new GUIStyle(mm.messageBoxStyle);
                    tarea.inputStyle.alignment = TextAnchor.UpperLeft;
                    int tPadding = Mathf.RoundToInt(tarea.width * 0.04f);
                    tarea.inputStyle.padding = new RectOffset(tPadding, tPadding, tPadding, tPadding);
                    tarea.active = true;
                    tarea.minHeight = tarea.height;

                    // At first the view holds only the text area. SetBankLists later puts the bank
                    // rows above it.
                    List<UIObjectGen> temp = new List<UIObjectGen>();
                    temp.Add(tarea);
                    sview.SetList(temp);
                    sview.totalWidth = sview.width;
                    sview.totalHeight = tarea.CalcHeight();

                    // Button 0, the mode's own action, sits just under the scroll view. The rest
                    // stack up from the bottom in the order Back, List, Search and, for the modes
                    // other than Add, Select at index 1. Example with 5 buttons: i = 1 places
                    // btnY[4] (Back) lowest, and i = 4 places btnY[1] (Select) highest.
                    if (objectCode == ADD_WORDS) {
                        numButtons = 4;
                    }
                    else {
                        numButtons = 5;
                    }
                    btnStr = new string[numButtons];
                    btnStr[numButtons - 1] = ACTION_BACK;
                    btnStr[numButtons - 2] = ACTION_LIST;
                    btnStr[numButtons - 3] = ACTION_SEARCH;
                    if (objectCode != ADD_WORDS) {
                        btnStr[1] = ACTION_SELECT;
                    }
                    btnX = new float[numButtons];
                    btnY = new float[numButtons];
                    btnY[0] = sview.ypos + sview.height + btnH * 0.25f - ypos;
                    for (i = 1; i < numButtons; i++) {
                        btnY[numButtons - i] = height - btnH * 1.25f - btnH * 1.1f * (i - 1);
                    }
                    for (i = 0; i < numButtons; i++) {
                        btnX[i] = width / 2f - btnW / 2f;
                    }

                    if (objectCode == ADD_WORDS) {
                        title = "Add Words";
                        btnStr[0] = ACTION_ADD;

                        headerStrings = new string[2];
                        headerStrings[0] = "Tier";
                        headerStrings[1] = "Time left";

                        inputStrings = new string[2];
                        inputStrings[0] = "0";
                        inputStrings[1] = "0";

                        inputValues = new int[2];
                        inputValues[0] = 0;
                        inputValues[1] = 0;

                        txtH = height * 0.06f;
                        txtW = width * 0.4f;
                        txttH = txtH;
                        txttW = width * 0.5f;

                        txtX = new float[2];
                        txtY = new float[2];
                        // Add's fields are placed relative to button 1 (Search), leaving a gap of
                        // about one field above it.
                        txtY[1] = btnY[1] - txtH * 2.25f;
                        txtY[0] = txtY[1] - txtH * 1.25f;
                        txtX[0] = width * 0.95f - txtW;
                        txtX[1] = txtX[0];

                        txttX = new float[2];
                        txttY = new float[2];
                        txttY[0] = txtY[0];
                        txttY[1] = txtY[1];
                        txttX[0] = width * 0.05f;
                        txttX[1] = txttX[0];

                    }
                    else if (objectCode == REMOVE_WORDS) {
                        title = "Remove Words";
                        btnStr[0] = ACTION_REMOVE;
                    }
                    else if (objectCode == PROMOTE_WORDS) {
                        title = "Promote Words";
                        btnStr[0] = ACTION_PROMOTE;
                    }
                    else if (objectCode == DEMOTE_WORDS) {
                        title = "Demote Words";
                        btnStr[0] = ACTION_DEMOTE;
                    }
                    else if (objectCode == SKED_WORDS) {
                        title = "Sked Words";
                        btnStr[0] = ACTION_SKED;

                        headerStrings = new string[2];
                        headerStrings[0] = "Tier";
                        headerStrings[1] = "Time left";

                        inputStrings = new string[2];
                        inputStrings[0] = "0";
                        inputStrings[1] = "0";

                        inputValues = new int[2];
                        inputValues[0] = 0;
                        inputValues[1] = 1;

                        txtH = height * 0.06f;
                        txtW = width * 0.4f;
                        txttH = txtH;
                        txttW = width * 0.5f;

                        txtX = new float[2];
                        txtY = new float[2];
                        // Sked's fields are placed relative to button 1, which in this mode is
                        // Select.
                        txtY[1] = btnY[1] - txtH * (1.25f);
                        txtY[0] = txtY[1] - txtH * 1.25f;
                        txtX[0] = width * 0.95f - txtW;
                        txtX[1] = txtX[0];

                        txttX = new float[2];
                        txttY = new float[2];
                        txttY[0] = txtY[0];
                        txttY[1] = txtY[1];
                        txttX[0] = width * 0.05f;
                        txttX[1] = txttX[0];
                    }
                    subtitle = "";

                    break;
                }
        }
    }

    /// <summary>
    /// Picks a quiz size and divides it among the tiers. v &gt; 0 is used as the total as given.
    /// Otherwise the total is 100 when there are at least 1000 questions, a tenth rounded up when
    /// there are fewer, and 0 when there are none; for example, 235 questions give 24.
    /// </summary>
    public void QuizAutoselectQuestions(int v) {
        allQuestions = mm.GetAllQuestions();
        tieredQuestions = mm.GetTieredQuestions();
        int remaining = allQuestions.Count;

        if (v > 0) {
            inputValues[10] = v;
        }
        else if (remaining >= 1000) {
            inputValues[10] = 100;
        }
        else if (remaining > 0) {
            inputValues[10] = Mathf.CeilToInt(remaining / 10f);
        }
        else {
            inputValues[10] = 0;
        }
        inputStrings[10] = inputValues[10] + "";
        remaining = inputValues[10];

        // Each tier gets its share of the total rounded up, handed out in tier order and capped by
        // what remains, so the sum never passes the total. Example with a total of 24 and tiers
        // holding 100 and 135: tier 0 gets ceil(10.2) = 11, and tier 1 wants 14 but only 13
        // remain.
        for (int i = 0; i < tieredQuestions.Length; i++) {
            if (tieredQuestions[i] != null) {
                int val = Mathf.CeilToInt((((float)inputValues[10]) * tieredQuestions[i].Count) / allQuestions.Count);
                if (val <= remaining) {
                    inputValues[i] = val;
                    remaining -= val;
                }
                else {
                    inputValues[i] = remaining;
                    remaining = 0;
                }
            }
            else {
                inputValues[i] = 0;
            }
            inputStrings[i] = inputValues[i] + "";
        }
    }

    /// <summary>
    /// Builds a read-only grid of one bank's unique words and starts the overlay fading in. Each
    /// cell is a CardboxQuestion placed by index: two per row, with the row given by i/2.
    /// </summary>
    public void ViewBank(int ind) {
        questions = new List<CardboxQuestion>();
        List<UIObjectGen> temp = new List<UIObjectGen>();
        List<string> words = wordBanks[ind].uniques;

        for (int i = 0; i < words.Count; i++) {
            CardboxQuestion cq = new CardboxQuestion(mm, words[i], 0);
            cq.width = qnW;
            cq.height = qnH;
            cq.xpos = 0 + qnW * (i % 2);
            cq.ypos = 0 + qnH * Mathf.Floor(i / 2);
            cq.mainActive = false;
            cq.qnIndex = i;
            // The colour pattern checkers the grid so that neighbouring cells differ. Indices 0
            // and 3 are soft blue, 1 and 2 dark, so row 0 runs light-dark and row 1 runs
            // dark-light.
            if (i % 4 == 0 || i % 4 == 3) {
                cq.bgCol = MethodLib.SOFT_BLUE;
            }
            else {
                cq.bgCol = MethodLib.DARK_SOFT_BLUE;
            }
            questions.Add(cq);
            temp.Add(cq);
        }
        bankSview = new ScrollViewGen(xpos + qnX, ypos + qnY, width * 344 / 360, height * 0.6f, 0);
        bankSview.SetList(temp);
        // The content height covers every row, with an odd last word taking a full row. For
        // example, 7 words need 4 rows.
        bankSview.totalHeight = Mathf.Ceil(words.Count / 2f) * qnH;
        bankSview.totalWidth = bankSview.width;
        bankSview.clip = true;
        bankFade = 0;
    }

    /// <summary>
    /// Draws, in order, a dimmed full-screen backdrop, the card, the titles, the mode's rows and
    /// fields, the buttons, the scroll view and, last and therefore on top, the overlay. Everything
    /// uses alpha so the dialog fades as a whole.
    /// </summary>
    public override void OnGUI(float alp) {

        //background
        GUI.color = MethodLib.ColorWithAlpha(Color.white, alpha * 0.8f);
        GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), blackout);
        GUI.color = MethodLib.ColorWithAlpha(Color.white, alpha);
        GUI.DrawTexture(new Rect(xpos, ypos, width, height), bg);

        //labels
        GUI.Label(new Rect(xpos, ypos + height * 0.025f, width, height * 0.075f), title, titleStyle);
        GUI.Label(new Rect(xpos, ypos + height * 0.1f, width, height * 0.025f), subtitle, subtitleStyle);

        if (objectCode == QUESTION_DISPLAY) {
            for (int i = 0; i < wordX.Length; i++) {
                if (i % 2 == 0) {
                    GUI.color = MethodLib.ColorWithAlpha(MethodLib.SOFT_BLUE, alpha);
                }
                else {
                    GUI.color = MethodLib.ColorWithAlpha(MethodLib.DARK_SOFT_BLUE, alpha);
                }
                GUI.DrawTexture(new Rect(xpos + wordX[i], ypos + wordY[i], wordW, wordH), whiteout);
                GUI.color = MethodLib.ColorWithAlpha(Color.black, alpha);
                GUI.Label(new Rect(xpos + wordX[i] + wordW * 0.05f, ypos + wordY[i], wordW * 0.9f, wordH), wordStrings[i], wordStyleLeft);
                GUI.Label(new Rect(xpos + wordX[i] + wordW * 0.05f, ypos + wordY[i], wordW * 0.9f, wordH), scoreStrings[i], wordStyleRight);
            }
        }

        //input fields and header labels
        if (inputStrings != null) {
            for (int i = 0; i < inputStrings.Length; i++) {
                GUI.color = MethodLib.ColorWithAlpha(Color.white, alpha);
                GUI.DrawTexture(new Rect(xpos + txtX[i], ypos + txtY[i], txtW, txtH), inputFieldLong);
                GUI.color = MethodLib.ColorWithAlpha(Color.black, alpha);
                GUI.Label(new Rect(xpos + txttX[i], ypos + txttY[i], txttW, txttH), headerStrings[i], wordStyleLeft);

                // While the overlay exists, fields are drawn as plain labels so they cannot be
                // edited underneath it. Otherwise GUI.TextField writes each keystroke back into
                // inputStrings, unchecked until VerifyInput runs.
                if (bankSview != null) {
                    GUI.Label(new Rect(xpos + txtX[i] + txtW * 0.025f, ypos + txtY[i], txtW * 0.95f, txtH), inputStrings[i], wordStyleRight);
                }
                else {
                    inputStrings[i] = GUI.TextField(new Rect(xpos + txtX[i] + txtW * 0.025f, ypos + txtY[i], txtW * 0.95f, txtH), inputStrings[i], wordStyleRight);
                }
            }
        }

        //buttons and button label
        for (int i = 0; i < numButtons; i++) {
            // A pressed button draws the selected texture with its caption in the current white
            // tint. Other buttons draw their caption in black.
            if (btnS == i) {
                GUI.color = MethodLib.ColorWithAlpha(Color.white, alpha);
                GUI.DrawTexture(new Rect(xpos + btnX[i], ypos + btnY[i], btnW, btnH), btnSelected);
                GUI.Label(new Rect(xpos + btnX[i], ypos + btnY[i], btnW, btnH), btnStr[i], buttonStyle);
            }
            else {
                GUI.color = MethodLib.ColorWithAlpha(Color.white, alpha);
                GUI.DrawTexture(new Rect(xpos + btnX[i], ypos + btnY[i], btnW, btnH), btnTex);
                GUI.color = MethodLib.ColorWithAlpha(Color.black, alpha);
                GUI.Label(new Rect(xpos + btnX[i], ypos + btnY[i], btnW, btnH), btnStr[i], buttonStyle);
                GUI.color = MethodLib.ColorWithAlpha(Color.white, alpha);
            }
        }

        GUI.color = Color.white;
        // The scroll view gets a backdrop in the text area's colour first, so the bank rows and
        // text appear on a solid panel.
        if (sview != null) {
            //text
            GUI.color = MethodLib.ColorWithAlpha(tarea.bgColor, alpha);
            GUI.DrawTexture(new Rect(sview.xpos, sview.ypos, sview.width, sview.height), whiteout);
            GUI.color = Color.white;
            sview.OnGUI(alpha);
        }

        if (bankSview != null) {
            //now draw question view overlayed
            GUI.color = MethodLib.ColorWithAlpha(Color.white, bankAlpha * alpha);
            GUI.DrawTexture(new Rect(xpos, ypos, width, height), bg);

            if (qnBtnS == -1) {
                GUI.color = MethodLib.ColorWithAlpha(Color.white, bankAlpha * alpha);
                GUI.DrawTexture(new Rect(xpos + qnBtnX, ypos + qnBtnY, btnW, btnH), btnTex);
                GUI.color = MethodLib.ColorWithAlpha(Color.black, bankAlpha * alpha);
                GUI.Label(new Rect(xpos + qnBtnX, ypos + qnBtnY, btnW, btnH), ACTION_BACK, buttonStyle);
            }
            else {
                GUI.color = MethodLib.ColorWithAlpha(Color.white, bankAlpha * alpha);
                GUI.DrawTexture(new Rect(xpos + qnBtnX, ypos + qnBtnY, btnW, btnH), btnSelected);
                GUI.Label(new Rect(xpos + qnBtnX, ypos + qnBtnY, btnW, btnH), ACTION_BACK, buttonStyle);
            }

            GUI.color = MethodLib.ColorWithAlpha(Color.white, bankAlpha * alpha);
            GUI.Label(new Rect(xpos, ypos + height * 0.03f, width, height * 0.1f), "Viewing Words", titleStyle);

            GUI.color = Color.white;
            bankSview.OnGUI(bankAlpha);
        }
    }

    /// <summary>
    /// Carries out a button's action. QUESTION_DISPLAY has its own branch. In the other modes, each
    /// caption either changes local state or calls the matching MainMenu method.
    /// </summary>
    public void Trigger(string code) {
        if (objectCode == CardboxQnDialog.QUESTION_DISPLAY) {
            // Back saves any edits: a tier outside 0–9 or hours below 0 fall back to the snapshot,
            // and the cleaned values are passed to UpdateQuestion. Closing this mode is left to
            // MainMenu; fade is not changed here.
            if (code.Equals(ACTION_BACK)) {
                int newTier = oldTier;
                int newHours = oldHours;
                inputStrings[0] = MethodLib.Strip(inputStrings[0], "0123456789");
                if (inputStrings[0].Length > 0) {
                    newTier = int.Parse(inputStrings[0]);
                    if (newTier < 0 || newTier > 9) {
                        newTier = oldTier;
                    }
                }
                if (inputStrings[1].Length > 0) {
                    newHours = int.Parse(inputStrings[1]);
                    if (newHours < 0) {
                        newHours = oldHours;
                    }
                }
                inputStrings[0] = newTier + "";
                inputStrings[1] = newHours + "";
                mm.UpdateQuestion(question, newTier, newHours);
            }
            else if (code.Equals("Remove")) {
                mm.RemoveQuestion(question);
            }
            else {
                mm.DestroyQnDialog();
            }
            return;
        }

        switch (code) {
            case ACTION_BACK: {
                    // Starts the fade-out that ends in ACTION_DESTROY. In SETTINGS it first saves
                    // cboxplus through the Saver component found on the scene object named
                    // "Saver".
                    fade = 1;
                    if (objectCode == SETTINGS) {
                        GameObject.Find("Saver").GetComponent<Saver>().SaveCardboxPlus(cboxplus);
                    }
                    break;
                }
            case ACTION_UPDATE_CSW19: {
                    mm.UpdateCardbox(Saver.DICT_CSW2019);
                    break;
                }
            case ACTION_UPDATE_TWL19: {
                    mm.UpdateCardbox(Saver.DICT_TWL2019);
                    break;
                }
            case ACTION_ADD:
            case ACTION_REMOVE:
            case ACTION_PROMOTE:
            case ACTION_DEMOTE:
            case ACTION_SKED: {
                    // If the text area holds anything other than spaces, its words become a new
                    // bank; only Add passes true to CreateBank. clearTarea then empties the text
                    // the next time the rows are rebuilt.
                    if (tarea.inputString.Replace(" ", "").Length > 0) {
                        List<string> wordList = tarea.GetWords();
                        clearTarea = true;
                        if (code.Equals(ACTION_ADD)) {
                            mm.CreateBank(wordList, true);
                        }
                        else {
                            mm.CreateBank(wordList, false);
                        }
                    }
                    else if (code.Equals(ACTION_ADD)) {
                        inputStrings[0] = MethodLib.Strip(inputStrings[0], "0123456789");
                        int tier = 0;
                        int hoursLeft = 0;
                        if (inputStrings[0].Length > 0) {
                            tier = int.Parse(inputStrings[0]);
                        }

                        inputStrings[1] = MethodLib.Strip(inputStrings[1], "0123456789");
                        if (inputStrings[1].Length > 0) {
                            hoursLeft = int.Parse(inputStrings[1]);
                        }
                        mainActive = false;
                        mm.CardboxAddWords(tier, hoursLeft);
                    }
                    else if (code.Equals(ACTION_REMOVE)) {
                        mainActive = false;
                        mm.CardboxRemoveWords();
                    }
                    else if (code.Equals(ACTION_PROMOTE)) {
                        mainActive = false;
                        mm.CardboxPromoteWords();
                    }
                    else if (code.Equals(ACTION_DEMOTE)) {
                        mainActive = false;
                        mm.CardboxDemoteWords();
                    }
                    else if (code.Equals(ACTION_SKED)) {
                        // For Sked, -1 marks a tier field that is empty or outside 0–9, or an
                        // hours field that is negative. The call is made only if at least one of
                        // the two is valid.
                        int newTier = -1;
                        int hoursLeft = -1;
                        inputStrings[0] = MethodLib.Strip(inputStrings[0], "0123456789");
                        if (inputStrings[0].Length > 0) {
                            newTier = int.Parse(inputStrings[0]);
                            if (newTier < 0 || newTier > 9) {
                                newTier = -1;
                            }
                        }
                        if (inputStrings[1].Length > 0) {
                            hoursLeft = int.Parse(inputStrings[1]);
                            if (hoursLeft < 0) {
                                hoursLeft = -1;
                            }
                        }
                        if (newTier >= 0 || hoursLeft >= 0) {
                            mainActive = false;
                            mm.CardboxSkedWords(newTier, hoursLeft);
                        }
                    }
                    break;
                }
            // Search and List hand over to other MainMenu pages, and Select switches MainMenu into
            // select mode 1.
            case ACTION_SEARCH: {
                    mm.TransitToCustomPage();
                    break;
                }
            case ACTION_SELECT: {
                    mm.SetSelectMode(1);
                    break;
                }
            case ACTION_DESTROY: {
                    mm.DestroyQnDialog();
                    break;
                }
            case ACTION_GO: {
                    // Only the ten tier counts are passed on; the total in slot 10 is left out.
                    int[] quizVals = new int[10];
                    for (int i = 0; i < 10; i++) {
                        quizVals[i] = inputValues[i];
                    }
                    mm.GenerateCardboxPlusQuiz(quizVals);
                    break;
                }
            case ACTION_RETIER: {
                    mm.RetierCardbox();
                    break;
                }
            case ACTION_DELETE: {
                    // Each Delete press only changes button 0's caption. The next release then
                    // matches the following case, so the cardbox is deleted only on Confirm
                    // Delete.
                    btnStr[0] = ACTION_CONF1;
                    break;
                }
            case ACTION_CONF1: {
                    btnStr[0] = ACTION_CONF2;
                    break;
                }
            case ACTION_CONF2: {
                    btnStr[0] = ACTION_CONF3;
                    break;
                }
            case ACTION_CONF3: {
                    btnStr[0] = ACTION_CONF4;
                    break;
                }
            case ACTION_CONF4: {
                    mm.DeleteCardbox();
                    break;
                }
            case ACTION_LIST: {
                    mm.TransitToListsPage();
                    break;
                }
        }
    }
}
