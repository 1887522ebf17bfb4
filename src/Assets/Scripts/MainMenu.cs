/*
 * Runs the app's main menu as a Unity component that draws everything with immediate-mode GUI in
 * OnGUI and reads all input by polling the mouse in Update. The page on screen is chosen by
 * menuSelected (empty for the top menu) together with the drawSettings, drawCustom, drawSaves,
 * drawCardbox and drawScrollView flags. After any of these change, UpdateGUI must run, because it
 * rebuilds the layout and the tab arrays that OnGUI and Update both read. Input works in two
 * phases: while the button is held, a press scale below 1 marks the control under the pointer, and
 * on release the marked control acts. A Saver component, found by name in Start, holds persisted
 * settings and does all loading and saving. Cardbox-plus batch edits run as coroutines that handle
 * one word bank per frame, and while processRunning is set, input is blocked and a progress box is
 * shown.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Random = UnityEngine.Random;
using GoogleMobileAds.Api;
using UnityEngine.Purchasing;

public class MainMenu : MonoBehaviour
{
    /// <summary>
    /// Shared message text with embedded line breaks so it wraps into three lines inside a message
    /// box.
    /// </summary>
    public const string QUIZ_EMPTY = "Oops, a quiz could\nnot be generated\nwith the given filters.";
    /// <summary>
    /// These label strings are drawn on the main-menu tabs and are also the case labels of the tab
    /// switch in Update, so editing one changes both what is shown and what it matches.
    /// </summary>
    public const string QUICKPLAY = "Quick Play";
    public const string WORDLIST = "Word List";
    public const string CUSTOM = "Custom Quiz";
    public const string SETTINGS = "Settings";
    public const string SAVES = "Saved Quizzes";
    public const string CARDBOX = "Cardbox";
    public const string CARDBOXPLUS = "Cardbox +";
    public const string EXIT = "Exit";
    /// <summary>
    /// One-pixel textures built in Start and stretched across a row: light and dark shade alternate
    /// rows on the saves page, and the translucent green one is laid over the selected row.
    /// </summary>
    private Texture2D saveFileLight, saveFileDark, saveFileSelectedTex;
    public Texture2D tab;
    public Texture2D tabSelected;
    public Texture2D banner;
    public Texture2D tabShort;
    public Texture2D tabShortSelected;
    /// <summary>
    /// Public textures and styles are assigned in the Unity Inspector; every size this class
    /// computes keeps the pixel proportions of these images, such as 150:40 for the short buttons.
    /// </summary>
    public Texture2D tabCustom, tabCustomSelected, flipBody, flipKnob, rangeScrollBackground, filterBackground, rangeScrollPlusBtn, rangeScrolllPusBtnPressed,
        rangeScrollKnob, rangeScrollKnobPressed, rangeScrollBarLeft, rangeScrollBarMid, rangeScrollBarRight;

    public Texture2D dropDownBox, dropDownSel;

    public Texture2D filterMinusBtn, filterMinusBtnPressed, andOn, andOff, andInactive, orOn, orOff, orInactive, notOn, notOff, notInactive, filterTextField, filterTextFieldShort, filterDivider;
    public Texture2D instCardBG, instCard1, instCard2, instCard3;
    public Texture2D instCardBGSquare, instLeftBtn, instLeftBtnSelected, instLeftBtnInactive, instRightBtn, instRightBtnSelected, instRightBtnInactive;
    public Texture2D deleteBtn, deleteBtnSel, deleteSureBtn, deleteSureBtnSel, customDeleteBtn, customDeleteBtnSel, customDeleteSureBtn, customDeleteSureBtnSel; 
    public Texture2D qnBtn, qnBtnSelected, adBanner, adBannerSelected, adBannerTick, cbBanner, cbBannerSelected, cbBannerTick, cbBannerPlus, cbBannerPlusSelected;
    public Texture2D textFieldInactive, textFieldInactiveSelected, passSlanted, colorPicker;

    public Texture2D cardboxPlusGlow;
    public Texture2D cardboxHeader, cardboxHeaderMinus, cardboxHeaderPlus, cardboxHeaderSelectAll, cardboxHeaderDeselectAll;
    public Texture2D magnifyingGlass,  magnifyingGlassSelected;

    /// <summary>
    /// The length of cardboxQnArrows sets how many scroll arrows are laid out on the cardbox
    /// question page; OnGUI indexes cardboxQnArrowsSelected with the same index, so both arrays
    /// need the same length, and Update gives meaning to indices 0 through 5.
    /// </summary>
    public Texture2D[] cardboxQnArrows, cardboxQnArrowsSelected;
    public Texture2D[] wordBankButtons, wordBankButtonsSelected;

    /// <summary>
    /// ScreenInit scales the font sizes of these styles in place when the screen scale changes, so
    /// their Inspector values act as sizes for the standard screen.
    /// </summary>
    public GUIStyle tabStyle;
    public GUIStyle tabStyleSmall, tabStyleMedium, flipTitleStyle, flipValueStyle, flipFootnoteStyle, flipTitleStyleSmall, settingsTitleStyle, rangeScrollTitleStyle, rangeScrollValueStyle;
    public GUIStyle rangeScrollSubtitleStyle, rangeScrollInputStyle, dropDownStyle, saveFileNameStyle, saveFileTimestampStyle, messageBoxStyle, tooltipStyle;
    public GUIStyle colorPickerTitleStyle, colorPickerNumberStyle, cardboxTitleStyle;
    /// <summary>
    /// Derived styles that ScreenInit rebuilds from their base styles each time it runs, so they
    /// follow the current font scale.
    /// </summary>
    GUIStyle saveFileNameStyleSmall, messageBoxStyleCentered;

    /// <summary>
    /// Copies of rangeScrollInputStyle with centre or left alignment, rebuilt in ScreenInit and
    /// hidden from the Inspector because they are generated.
    /// </summary>
    [HideInInspector]
    public GUIStyle rangeScrollCboxQuestionStyle, rangeScrollCboxQuestionStyleLeft;
    /// <summary>
    /// Non-null while a naming dialog is open; this blocks main-page input through overallActive,
    /// and DestroyNameDialog sets it back to null once the dialog reports that it has faded.
    /// </summary>
    NameDialog nameDialog;

    private float debugtimer = 0f;
    public string debug = "";
    /// <summary>
    /// True until PrepareCardboxQuestionPage runs after a reset; on that first pass each question
    /// also gets its mm back-reference, and ResetCardboxPlusPage sets the flag to true again.
    /// </summary>
    private bool cboxQnInitLite = true;

    /// <summary>
    /// -1 when idle; otherwise holds a process code, and while it is 0 or more Update skips all
    /// input handling and OnGUI draws a blocking box showing processString.
    /// </summary>
    private int processRunning = -1;
    private string processString = "";

    string toastString;
    /// <summary>
    /// The live ad banner, or null when none is shown; RequestBanner creates it and DestroyBanner
    /// releases it.
    /// </summary>
    BannerView bannerView;

    /// <summary>
    /// Number of entries in the tab arrays: 8 on the top menu, the list-name count on the list
    /// page, and 0 on other pages so the tab loops in OnGUI and Update do nothing there.
    /// </summary>
    int numTabs = 6;
    /// <summary>
    /// Tab labels; on the top menu the label text is what the release switch matches on.
    /// </summary>
    string[] tabNames;
    /// <summary>
    /// Tooltip texts, indexed in parallel with tabNames on the word list page.
    /// </summary>
    string[] tooltips;
    /// <summary>
    /// Per-tab position and press scale; a scale of 1 is normal and 0.9 is pressed, and FilterLists
    /// sets tabX to -1 to mark a hidden tab that OnGUI skips.
    /// </summary>
    float[] tabX, tabY, tabS;
    Color[] tabC;
    /// <summary>
    /// A false entry grays the tab; on the list page it also makes the tab ignore presses.
    /// </summary>
    bool[] tabActive;

    float tabW, tabH;

    /// <summary>
    /// Empty string means the top menu; otherwise it holds one of the label constants and chooses
    /// titles and behaviour on shared pages such as saves/cardbox and list/cardbox-plus.
    /// </summary>
    string menuSelected = "";

    float bannerW, bannerH;
    float bannerX;
    float bannerY;
    /// <summary>
    /// Count of presses inside the banner rectangle; the fifth press calls saver.KillAds and resets
    /// the count to 0.
    /// </summary>
    int bannerClicked = 0;
    float bannerTimer = 0f;

    /// <summary>
    /// Content height of the list scroll view, set by FilterLists to the bottom of the last visible
    /// tab row.
    /// </summary>
    float totalHeight;

    /// <summary>
    /// Page flags; UpdateGUI tests them in the order settings, custom, cardbox, saves, so if
    /// several are set the first one decides the layout.
    /// </summary>
    bool drawSettings;
    bool drawCustom;
    bool drawSaves;
    bool drawCardbox;

    /// <summary>
    /// Scroll offset of the list page; Update changes it by dragging, and OnGUI passes it to
    /// GUI.BeginScrollView.
    /// </summary>
    Vector2 scrollPos = Vector2.zero;

    /// <summary>
    /// Settings objects of whichever settings page was built last; both PrepareSettingsPage and
    /// PrepareCustomizationPage replace it, and the timed-mode code finds its fields by counting
    /// from the end of this list.
    /// </summary>
    List<SettingsObject> settingsPage;

    float landscapeRescale = 1f, portraitRescale = 1f;

    /// <summary>
    /// Index window of custom-list rows near the visible area, recomputed at the end of each
    /// Update; OnGUI draws only rows inside it.
    /// </summary>
    int customListMinIndex, customListMaxIndex;
    /// <summary>
    /// The same window for rows on the saves page; both are -1 when the list is empty, so OnGUI
    /// draws no rows.
    /// </summary>
    int saveFilesMinIndex, saveFilesMaxIndex;

    /// <summary>
    /// Size choice under the pointer; a release copies it into szbSelected.
    /// </summary>
    int szbMouseOver = -1;
    float szbs = 1f;
    string[] szbTexts = new string[] { "Small", "Medium", "A lot" };
   

    /// <summary>
    /// Press scales for the back, proceed and new buttons; a value below 1 marks the button as
    /// held, and the matching action runs on the following mouse release.
    /// </summary>
    float bbs = 1f;
    float pbs = 1f;
    float nbs = 1f;

    /// <summary>
    /// Filter rows of the custom quiz page, drawn inside the custom scroll view and stacked by
    /// Update.
    /// </summary>
    List<CustomFilter> customPage;

    /// <summary>
    /// Buttons of the add-cardbox panel; Update acts on index 0 (list page), 1 (custom search page)
    /// and 2 (empty cardbox), and any release on a button, Back included, fades the panel out.
    /// </summary>
    string[] cboxBtnStrings = new string[] { "Choose List", "Perform Search", "Create Empty", "Back" };
    /// <summary>
    /// Panel button under the pointer, or -1 for none.
    /// </summary>
    int cboxBtnS = -1;
    /// <summary>
    /// cboxQnStrings and cboxQnCodes are parallel: a release on button i opens a dialog with
    /// cboxQnCodes[i], except BACK, which returns to the cardbox grid.
    /// </summary>
    string[] cboxQnStrings = new string[] { "Add", "Remove", "Promote", "Demote", "Sked", "Settings", "Quiz", "Back" };
    int[] cboxQnCodes = new int[] { CardboxQnDialog.ADD_WORDS, CardboxQnDialog.REMOVE_WORDS, CardboxQnDialog.PROMOTE_WORDS, CardboxQnDialog.DEMOTE_WORDS, CardboxQnDialog.SKED_WORDS, CardboxQnDialog.SETTINGS, CardboxQnDialog.CREATE_QUIZ, CardboxQnDialog.BACK };

    /// <summary>
    /// 1 for the ad-supported tier and 0 once ads are removed; this gates the saves and cardbox
    /// tabs, the quiz-name field and the ad banner.
    /// </summary>
    int adsEnabled = 1;
    /// <summary>
    /// 1 unlocks the Cardbox + tab; any other value makes it show a purchase prompt.
    /// </summary>
    int cboxEnabled;
    /// <summary>
    /// List index kept while the naming dialog asks for a new cardbox-plus name; DestroyNameDialog
    /// loads this list on OK and sets it back to -1.
    /// </summary>
    int cardboxLoadLevel = -1;

    // Custom Page vars
    float customsvX, customsvY, customsvW, customsvH;
    /// <summary>
    /// Drag state shared by the saves and custom pages: 0 idle, 1 pressed but not yet moved far
    /// enough, 2 dragging; while it is 2, releases do not count as taps.
    /// </summary>
    int customScrollSelected;
    /// <summary>
    /// Content height of the saves, custom or cardbox scroll view, compared with customsvH to
    /// decide whether dragging is allowed.
    /// </summary>
    float customScrollTotalHeight;
    Vector3 customScrollAnchor;
    Vector2 customScrollPoint = Vector2.zero;
    /// <summary>
    /// Upper limit on filter rows that AddFilter accepts.
    /// </summary>
    int customMaxLists = 5;
    /// <summary>
    /// AddFilter and RemoveFilter only set these requests; Update applies them at the start of the
    /// custom-page pass, before the rows are stacked again.
    /// </summary>
    bool addingFilter;
    int removingFilter = -1;
    float saveDelX, saveDelW;
    /// <summary>
    /// Two-tap delete: the first press selects a row with status 0, its release arms it with status
    /// 1 and starts saveDelTimer, a second press sets status 2, and the release at status 2
    /// deletes; the timer running out disarms it.
    /// </summary>
    int saveDelSelected = -1;
    int saveDelStatus;
    float saveDelTimer;
    /// <summary>
    /// Selected row on the saves page, or -1; tapping the selected row again clears it.
    /// </summary>
    int saveFileSelected = -1;

    /// <summary>
    /// Parallel lists filled by PrepareSavesPage for the Saved Quizzes view; row i uses entry i of
    /// each.
    /// </summary>
    List<string> saveFileNames, saveFileTimestamps;
    /// <summary>
    /// Cardboxes for the Active Cardboxes view, which shares the saves page with saved quizzes.
    /// </summary>
    List<Cardbox> cardboxes;

    /// <summary>
    /// Saver component found in Start; nearly every load, save and setting goes through it.
    /// </summary>
    Saver saver;

    /// <summary>
    /// Colours used for titles and for the camera background; RelayColors swaps them between the
    /// main and custom sets.
    /// </summary>
    Color mainFontColor = Color.white;
    Color mainBGColor;

    string flipTitle = "Include all\nAnagrams";
    string yesFootnote = "All anagrams of applicable words are included";
    string noFootnote = "Only applicable words are included";
    /// <summary>
    /// Labels drawn on the left and right halves of the include-anagrams switch.
    /// </summary>
    string yesValue = "Yes";
    string noValue = "No";

    /// <summary>
    /// Geometry of the switch, the text fields and their labels; fknobX slides between fknobMinX
    /// and fknobMaxX relative to flipX.
    /// </summary>
    float flipX, flipY, flipW, flipH, fknobX, fknobY, fknobW, fknobH, fknobMinX, fknobMaxX, flipTitleX, flipTitleW, tfX, tfY, tfW, tfH, tftX, tftY, tftW, tftH;

    /// <summary>
    /// Press scale of the locked quiz-name field shown on the ad tier; a release while it is
    /// pressed opens the premium prompt.
    /// </summary>
    float tfS = 1f;

    /// <summary>
    /// knobSliding is the switch target (1 yes, 0 no) and knobPosition eases toward it at 4 units
    /// per second; CheckFilters reads the target, while Proceed reads the animated value.
    /// </summary>
    float knobPosition = 1f;
    int knobSliding = 1;

    // Settings Page Vars
    string quizname = "";
    /// <summary>
    /// Raw text of the question-count fields; ValidateNum turns an empty or zero entry into 50.
    /// </summary>
    string quizQns = "50";
    string listQns = "50";
    float svx, svy, svw, svh;
    bool drawScrollView;
    /// <summary>
    /// List-page drag state: 0 idle, 1 pressed on empty space and measuring movement, 2 scrolling.
    /// </summary>
    int svScrolling = 0;
    float svScrollPerc;
    float svAnchorPerc;
    /// <summary>
    /// Movement thresholds in pixels, both scaled from tabH in FilterLists; svThreshTimer adds up
    /// movement until it passes svScrollThreshold.
    /// </summary>
    float svScrollThreshold;
    float svMinScrollThreshold;
    float svThreshTimer;
    float svScrollMax = 0f;

    /// <summary>
    /// Rectangle of the page title, shared by every sub-page.
    /// </summary>
    float titleX, titleY, titleW, titleH;
    Vector3 svScrollAnchor;

    /// <summary>
    /// Ten slider entries; lsselected indexes this array, entries 0 to 7 pick word-list groups in
    /// ListIsIncluded, 8 shows all, and the last one, 9, switches the list page to the user's
    /// custom lists.
    /// </summary>
    string[] lengthSliderStrings = new string[] { "Threes", "Fours", "Fives",
            "Sixes", "Sevens", "Eights", "Nines", "Popular", "All",
            "Custom"};

    /// <summary>
    /// 0 for the Settings page and 1 for the Customize page; Proceed toggles between them.
    /// </summary>
    int settingsPageNum = 0;

    float szbx, szby, szbh, szbw, szbo;
    int szbSelected;

    /// <summary>
    /// Back, proceed and new button rectangles; each page sets them in UpdateGUI before OnGUI and
    /// Update use them.
    /// </summary>
    float bbx, bby, bbw, bbh, pbx, pby, pbw, pbh, nbx, nby, nbw, nbh;

    /// <summary>
    /// Length slider geometry: the knob's left edge runs from lskminx to lskmaxx, half a knob
    /// outside each end of the bar, so the knob centre can reach both ends.
    /// </summary>
    float lsx, lsy, lsh, lsw, lskx, lsky, lskw, lskh, lskminx, lskmaxx, lskpos, lstx, lsty, lstw, lsth;
    int lsselected;
    /// <summary>
    /// Press scale of the slider knob; below 1 it is being dragged, which also stops tab presses.
    /// </summary>
    float lsks = 1f;
    Vector3 anchor = Vector3.zero;

    /// <summary>
    /// Prompt overlay: ppphase is the target (1 shown), ppalpha fades toward it, pptype 0 shows a
    /// single Back button and pptype 1 shows Get Pass and Back.
    /// </summary>
    float ppalpha = 0f;
    int ppphase = 0; //0 not drawn, 1 active
    int pptype;
    float ppx, ppy, ppw, pph, ppbw, ppbh; // OK Button
    float pplbx, pplby, pprbx; //Buy Button, Exit Button
    float ppcbx; //Return Button
    /// <summary>
    /// Press scales of the prompt's left, right and centre buttons.
    /// </summary>
    float pplbs = 1f, pprbs = 1f, ppcbs = 1f;
    string ppmessage = "";

    /// <summary>
    /// Cardbox search: magS is 0 while the search icon is held, magText holds at most 9 characters,
    /// and magActive makes the field editable.
    /// </summary>
    int magS = 1;
    string magText = "";
    /// <summary>
    /// Rectangle of the help button on the custom page.
    /// </summary>
    float qmx, qmy, qmh, qmw;
    float magX, magY, magW, magtX, magtY, magtW, magtH;
    bool magActive;

    /// <summary>
    /// Instruction overlay: instphase is the target, instalpha fades toward it, and instpage runs
    /// from 0 to instmaxpage.
    /// </summary>
    float instalpha;
    int instphase, instpage, instmaxpage = 2;
    float instx, insty, instw, insth;
    float leftx, lefty, leftw, lefth;
    float rightx, righty, rightw, righth;
    float centerx, centery, centerw, centerh;
    float qms = 1f;
    float lefts = 1f, rights = 1f, centers = 1f;
    float passx, passy, passw, passh;

    /// <summary>
    /// Question-count field and label on the list page; the Active Cardboxes view draws the same
    /// field 1.5 tab heights higher.
    /// </summary>
    float listtfx, listtfy, listtfw, listtfh;
    float listtftx, listtfty, listtftw, listtfth;

    /// <summary>
    /// While a list tab stays held, tooltipTimer counts up; after tooltipThresh seconds that tab's
    /// tooltip is chosen, and tooltipFade 0 fades it in while 1 fades it out.
    /// </summary>
    float tooltipTimer;
    float tooltipAlpha;
    int tooltipSelected = -1;
    int tooltipFade = 1;
    float tooltipThresh = 0.4f;
    float ttipx, ttipy, ttipw, ttiph;

    float bannerAltY;

    /// <summary>
    /// Layout area: a column of height SCREEN_HEIGHT and width SCREEN_WIDTH, shifted right by
    /// SCREEN_OFFSET; all layout and hit tests use coordinates inside this column.
    /// </summary>
    float SCREEN_WIDTH, SCREEN_HEIGHT, SCREEN_OFFSET;


    float screenChangeTimer;
    /// <summary>
    /// Gates all drawing and input handling until Start has set it.
    /// </summary>
    bool init;
    private bool landscape;
    /// <summary>
    /// Orientation seen at the last poll; ScreenChecker compares the screen against it.
    /// </summary>
    ScreenOrientation lastOrientation = ScreenOrientation.Portrait;

    /// <summary>
    /// sview serves the Customize page and settingsView the Settings page.
    /// </summary>
    ScrollView sview;
    ScrollView settingsView;

    //Cardbox Plus variables
    [HideInInspector]
    public Texture2D whiteout, blackout;
    /// <summary>
    /// Null while the cardbox-plus grid is shown; set to the chosen cardbox while its question page
    /// is shown.
    /// </summary>
    CardboxPlus cardboxPlusSelected;
    /// <summary>
    /// Ten tier headers, created once and then reused; each can open or close its tier's question
    /// list.
    /// </summary>
    CardboxHeader[] headerList;
    /// <summary>
    /// The same list object as cardboxPlusSelected.questions, so writes through qnIndex change the
    /// cardbox itself.
    /// </summary>
    List<CardboxQuestion> allQuestions;
    /// <summary>
    /// Questions grouped by tier into ten lists, rebuilt on each PrepareCardboxQuestionPage.
    /// </summary>
    List<CardboxQuestion>[] cardboxQuestions;
    /// <summary>
    /// Scroll view shared by the cardbox grid and the question page; it is created once and only
    /// moved or refilled after that.
    /// </summary>
    ScrollViewGen cboxplusSV;
    List<UIObjectGen> svMainList;
    List<CardboxPlus> cardboxesPlus;
    /// <summary>
    /// Parallel lists of banks picked for a cardbox operation and their display holders; index i of
    /// one always goes with index i of the other.
    /// </summary>
    List<WordBank> dialogWordBanks;
    List<WordBankHolder> wordBankHolders;

    /// <summary>
    /// cboxPanelFade is the target of the add-cardbox panel (0 shows it, 1 hides it), and
    /// cboxPanelAlp steps toward it.
    /// </summary>
    int cboxPanelFade = 1;
    float cboxplusW, cboxPanelW, cboxPanelH, cboxPanelX, cboxPanelY, cboxPanelAlp;
    float cboxBtnW, cboxBtnH, cboxBtnX, cboxBtnY;

    /// <summary>
    /// Top-left corners of the eight question-page buttons, set in UpdateGUI.
    /// </summary>
    float[] cboxQnBtnX, cboxQnBtnY;
    float cboxQnArrowY, cboxQnArrowW, cboxQnArrowH;
    float[] cboxQnArrowX;
    /// <summary>
    /// Question button or scroll arrow under the pointer, or -1 for none.
    /// </summary>
    int cboxQnBtnSelected = -1;
    int cboxQnArrowSelected = -1;
    /// <summary>
    /// 0 means a tap on a question opens its dialog; 1 means taps toggle group selection and the
    /// Confirm and Cancel buttons replace the usual eight.
    /// </summary>
    public int selectMode = 0;

    float selBtnX, selbtnY;
    int selBtnS = -1;


    /// <summary>
    /// Absolute font scale applied last time; ScreenInit divides the new scale by it so fonts that
    /// have already been scaled receive only the change.
    /// </summary>
    float previousRescale = 1f;

    /// <summary>
    /// Open cardbox-plus dialog, or null; it blocks the main page only while the cardbox page is
    /// shown and selectMode is 0.
    /// </summary>
    CardboxQnDialog questionDialog;
    /// <summary>
    /// Countdown before the next ad check; Start sets 2 seconds on Android only, and after each
    /// check it is set to 1 second.
    /// </summary>
    float adTimer = 0f;
    /// <summary>
    /// Position in settingsPage of the purchase object, recorded in PrepareSettingsPage and written
    /// to by the PingPrice methods.
    /// </summary>
    int settings_purchaseBtnIndex;
    /// <summary>
    /// Short screen side divided by long side, for example 1080 by 1920 gives 0.5625.
    /// </summary>
    float screenRatio = 1f;
    /// <summary>
    /// Delay before relayout after a rotation; when it runs out, Update calls ScreenInit.
    /// </summary>
    float screenShiftTimer = 0f;


    /// <summary>
    /// Runs once before the first Update: builds the generated textures, works out the layout area,
    /// reads persisted settings from the Saver object and starts orientation polling. A GameObject
    /// named "Saver" must exist in the scene.
    /// </summary>
    private void Start()
    {
        whiteout = MethodLib.GenerateWhiteout();
        blackout = MethodLib.GenerateBlackout();

        Debug.Log(Screen.width);
        Debug.Log(Screen.height);

        // Sets the starting orientation so ScreenChecker reacts only to later rotations.
        if (Screen.width > Screen.height) { lastOrientation = ScreenOrientation.Landscape; }
        else { lastOrientation = ScreenOrientation.Portrait; }

        init = true;




        // When the ratio test passes, the whole screen is the layout area; otherwise a 9:16 column
        // of full height is centred. For 1920 by 1080 landscape, the width is 1080·9/16 = 607.5
        // and the offset is 960 − 303.75 = 656.25; for 1080 by 1920 portrait, the width is 1080
        // and the offset 0.
        if (Mathf.Abs(Screen.width / Screen.height - 16f / 9f) < 0.01f)
        {
            SCREEN_HEIGHT = Screen.height;
            SCREEN_WIDTH = Screen.width;
            SCREEN_OFFSET = 0f;
        }
        else
        {
            SCREEN_HEIGHT = Screen.height;
            SCREEN_WIDTH = Screen.height * 9f / 16f;
            SCREEN_OFFSET = Screen.width / 2f - (SCREEN_WIDTH) / 2f;

            // If the 9:16 column would be wider than the screen, as on a 600 by 1200 screen
            // (1200·9/16 = 675), it is clamped to the screen width with no offset.
            if (SCREEN_WIDTH > Screen.width)
            {
                SCREEN_WIDTH = Screen.width;
                SCREEN_OFFSET = 0f;
            }
        }

        if (Screen.height < Screen.width) { screenRatio = Screen.height / (float)Screen.width; }
        else { screenRatio = Screen.width / (float)Screen.height; }

        // Apply uploads the pixel set by SetPixel; without it the texture would draw with its
        // initial contents.
        saveFileLight = new Texture2D(1, 1);
        saveFileLight.SetPixel(0, 0, new Color(.7529412f, .7529412f, 1f));
        saveFileLight.Apply();
        saveFileDark = new Texture2D(1, 1);
        saveFileDark.SetPixel(0, 0, new Color(.5f, .5f, 1f));
        saveFileDark.Apply();
        saveFileSelectedTex = new Texture2D(1, 1);
        saveFileSelectedTex.SetPixel(0, 0, new Color(0.2509804f, 1f, .2509804f, 0.6f));
        saveFileSelectedTex.Apply();

        // Found by object name, so renaming that GameObject breaks this lookup and every later use
        // of saver.
        saver = GameObject.Find("Saver").GetComponent<Saver>();
        mainBGColor = saver.GetMainBGColor();
        mainFontColor = saver.GetMainFontColor();

        // The camera colour fills the area behind the GUI, including the letterbox margins beside
        // the column.
        Camera.main.backgroundColor = mainBGColor;
        adsEnabled = saver.GetAdsEnabledSetting();
        cboxEnabled = saver.IsCardboxEnabled();

        // Only Android gets a running ad timer, so banner requests start only there.
        if (Application.platform == RuntimePlatform.Android)
        {
            adTimer = 2f;
        }

        // ScreenInit computes every layout value and ends in UpdateGUI; ScreenChecker then loops
        // for the life of this component.
        if (init) { ScreenInit(); }
        StartCoroutine(ScreenChecker());
    }

    /// <summary>
    /// Recomputes the layout area, the page geometry and the font scale, then calls UpdateGUI so
    /// the current page follows. Start calls it, and Update calls it again half a second after
    /// ScreenChecker detects a rotation.
    /// </summary>
    void ScreenInit()
    {

        if (Mathf.Abs(Screen.width / Screen.height - 16f / 9f) < 0.01f)
        {
            SCREEN_HEIGHT = Screen.height;
            SCREEN_WIDTH = Screen.width;
            SCREEN_OFFSET = 0f;
        }
        else
        {
            SCREEN_HEIGHT = Screen.height;
            SCREEN_WIDTH = Screen.height * 9f / 16f;
            SCREEN_OFFSET = Screen.width / 2f - (SCREEN_WIDTH) / 2f;

            if (SCREEN_WIDTH > Screen.width)
            {
                SCREEN_WIDTH = Screen.width;
                SCREEN_OFFSET = 0f;
            }
        }


        // The banner keeps the 737:236 proportions of its image; a 1080-wide column gives 972 by
        // about 311.25, placed half its own height from the top.
        bannerW = SCREEN_WIDTH * .9f;
        bannerX = SCREEN_WIDTH * .05f;
        bannerH = bannerW * 236 / 737;
        bannerY = bannerH / 2;


        // The title strip sits 5% of the height down and is a quarter of the banner's height.
        titleX = bannerX;
        titleY = SCREEN_HEIGHT * .05f;
        titleW = bannerW;
        titleH = bannerH * .25f;


        customsvX = bannerX;
        customsvW = bannerW;
        customsvH = SCREEN_HEIGHT * .55f;
        customsvY = titleY + titleH + SCREEN_HEIGHT * .05f;

        // The switch body is 150:40. The knob is 72/150 of its width, with a 2/150 margin on each
        // side, so it slides from fknobMinX to flipW − margin − knob width; for flipW 432 that is
        // 5.76 to 218.88.
        flipW = SCREEN_WIDTH * .4f;
        flipH = flipW * 40 / 150;
        flipX = SCREEN_WIDTH * .55f;

        fknobW = flipW * 72 / 150;
        fknobH = flipH * 37 / 40;

        fknobMinX = flipW * 2 / 150;
        fknobX = fknobMinX;
        fknobMaxX = flipW - fknobMinX - fknobW;
        fknobY = flipH * 2 / 40;

        flipTitleW = SCREEN_WIDTH * .4f;
        flipTitleX = SCREEN_WIDTH * .05f;

        // Text fields use 180:34 proportions and are right-aligned at 95% of the width; their
        // labels start at 5%.
        tfW = SCREEN_WIDTH * .4f;
        tfH = tfW * 34 / 180;
        tfX = SCREEN_WIDTH * .95f - tfW;

        tftW = SCREEN_WIDTH * .4f;
        tftX = SCREEN_WIDTH * .05f;
        tftH = tfH;








        // The instruction card is 360:640 and centred vertically. Its arrow buttons are 45 by 36
        // card units, inset 8 units from the bottom corners.
        instw = SCREEN_WIDTH * .8f;
        insth = instw * 640 / 360;

        instx = SCREEN_WIDTH * .1f;
        insty = SCREEN_HEIGHT * .5f - insth * .5f;

        leftw = instw * 45 / 360;
        lefth = leftw * 36 / 45;

        leftx = instx + instw * 8 / 360;
        lefty = insty + insth - lefth - instw * 8 / 360;

        rightw = leftw;
        righth = lefth;

        rightx = instx + instw - rightw - instw * 8 / 360;
        righty = lefty;


        // A square help button 8% of the width wide, placed near the top-right corner.
        qmw = SCREEN_WIDTH * .08f;
        qmh = qmw;
        qmx = SCREEN_WIDTH - qmw * 1.2f;
        qmy = qmw * .2f;


        // The prompt box is a 90%-wide square, centred. Two 150:40 buttons sit at +3.3% and +43.6%
        // of the width, and the single Back button at +25%, which centres a 40% button at 30%–70%
        // of the width.
        ppw = SCREEN_WIDTH * .9f;
        pph = ppw;
        ppx = SCREEN_WIDTH * .05f;
        ppy = SCREEN_HEIGHT * .5f - pph * .5f;

        ppbw = SCREEN_WIDTH * .4f;
        ppbh = ppbw * 40 / 150;
        pplby = ppy + pph - ppbh * 1.5f;
        pplbx = ppx + SCREEN_WIDTH * .033f;
        pprbx = pplbx + SCREEN_WIDTH * .433f;
        ppcbx = ppx + SCREEN_WIDTH * .25f;


        // The card's Back button has the same height as the arrows and a 150:40 shape, centred
        // horizontally in the card.
        centerh = righth;
        centerw = centerh * 150 / 40;
        centerx = instx + instw * .5f - centerw * .5f;
        centery = righty;

        // The list-page question field is half a text field wide with 90:34 proportions, 3.15 of
        // its heights above the bottom.
        listtfw = tfW / 2;
        listtfh = listtfw * 34 / 90;
        listtfx = SCREEN_WIDTH * .9f - listtfw;
        listtfy = SCREEN_HEIGHT - listtfh * 3.15f;

        listtfty = listtfy;
        listtftw = SCREEN_WIDTH - listtfw;
        listtftx = SCREEN_WIDTH * .1f;
        listtfth = listtfh;

        ttipw = SCREEN_WIDTH * 0.9f;
        ttipx = SCREEN_WIDTH * 0.05f;



        // Scale is the smaller of the width and height ratios to Saver's standard screen. Dividing
        // by previousRescale gives only the change: if the first call finds 0.5, fonts are halved;
        // if a later call finds 0.75, they are multiplied by 1.5, ending at 0.75 of the Inspector
        // sizes.
        float newScale = Mathf.Min(SCREEN_WIDTH / Saver.STANDARD_SCREEN_WIDTH, SCREEN_HEIGHT / Saver.STANDARD_SCREEN_HEIGHT);
        float prevScale = newScale;
        newScale /= previousRescale;
        previousRescale = prevScale;

        // A relative change between 0.95 and 1.05 leaves the font sizes as they are.
        if (newScale <= 0.95f || newScale >= 1.05f)
        {
            tabStyle.fontSize = Mathf.RoundToInt(tabStyle.fontSize * newScale);
            tabStyleSmall.fontSize = Mathf.RoundToInt(tabStyleSmall.fontSize * newScale);
            flipTitleStyle.fontSize = Mathf.RoundToInt(flipTitleStyle.fontSize * newScale);
            flipValueStyle.fontSize = Mathf.RoundToInt(flipValueStyle.fontSize * newScale);
            flipFootnoteStyle.fontSize = Mathf.RoundToInt(flipFootnoteStyle.fontSize * newScale);
            flipTitleStyleSmall.fontSize = Mathf.RoundToInt(flipTitleStyleSmall.fontSize * newScale);
            settingsTitleStyle.fontSize = Mathf.RoundToInt(settingsTitleStyle.fontSize * newScale);
            rangeScrollTitleStyle.fontSize = Mathf.RoundToInt(rangeScrollTitleStyle.fontSize * newScale);
            rangeScrollValueStyle.fontSize = Mathf.RoundToInt(rangeScrollValueStyle.fontSize * newScale);
            rangeScrollSubtitleStyle.fontSize = Mathf.RoundToInt(rangeScrollSubtitleStyle.fontSize * newScale);
            rangeScrollInputStyle.fontSize = Mathf.RoundToInt(rangeScrollInputStyle.fontSize * newScale);
            dropDownStyle.fontSize = Mathf.RoundToInt(dropDownStyle.fontSize * newScale);
            tabStyleMedium.fontSize = Mathf.RoundToInt(tabStyleMedium.fontSize * newScale);
            saveFileNameStyle.fontSize = Mathf.RoundToInt(saveFileNameStyle.fontSize * newScale);
            saveFileTimestampStyle.fontSize = Mathf.RoundToInt(saveFileTimestampStyle.fontSize * newScale);
            messageBoxStyle.fontSize = Mathf.RoundToInt(messageBoxStyle.fontSize * newScale);

            tooltipStyle.fontSize = Mathf.RoundToInt(tooltipStyle.fontSize * newScale);

            colorPickerNumberStyle.fontSize = Mathf.RoundToInt(colorPickerNumberStyle.fontSize * newScale);
            colorPickerTitleStyle.fontSize = Mathf.RoundToInt(colorPickerTitleStyle.fontSize * newScale);

            cardboxTitleStyle.fontSize = Mathf.RoundToInt(cardboxTitleStyle.fontSize * newScale);
        }

        // These copies are made after the rescale, so they start from the current base sizes. The
        // small name style is 75% of the base for long names; the centred message style is 150%
        // for the progress box.
        rangeScrollCboxQuestionStyle = new GUIStyle(rangeScrollInputStyle);
        rangeScrollCboxQuestionStyle.alignment = TextAnchor.MiddleCenter;

        rangeScrollCboxQuestionStyleLeft = new GUIStyle(rangeScrollInputStyle);
        rangeScrollCboxQuestionStyleLeft.alignment = TextAnchor.MiddleLeft;

        saveFileNameStyleSmall = new GUIStyle(saveFileNameStyle);
        saveFileNameStyleSmall.fontSize = Mathf.RoundToInt(saveFileNameStyleSmall.fontSize * 0.75f);

        messageBoxStyleCentered = new GUIStyle(messageBoxStyle);
        messageBoxStyleCentered.alignment = TextAnchor.MiddleCenter;
        messageBoxStyleCentered.wordWrap = true;
        messageBoxStyleCentered.fontSize = Mathf.RoundToInt(messageBoxStyleCentered.fontSize * 1.5f);


        init = true;

        UpdateGUI();
    }

    /// <summary>
    /// Passes the persistent data path and the cardbox index to Saver, which starts loading that
    /// cardbox plus.
    /// </summary>
    public void LoadCardboxPlus(int ind)
    {
        saver.ProcessStartLoadCardboxPlus(Application.persistentDataPath, ind);
    }

    /// <summary>
    /// Rebuilds layout for the page chosen by menuSelected and the draw flags: the top menu,
    /// settings, custom, cardbox plus, saves, or else the list page. It also resets the tab arrays,
    /// and at the end it re-initialises any open dialog so it picks up the new geometry.
    /// </summary>
    public void UpdateGUI()
    {
        if (menuSelected == "")
        {
            // Going back to the top menu clears any active cardbox and cardbox plus in Saver.
            saver.SetActiveCardbox(-1);
            saver.NullifyCardboxPlus();

            // Tabs are 5:1 and 60% of the column wide. If that would exceed 8% of the screen
            // height, the height is capped and the width becomes five heights, at most 80% of the
            // screen width; a 1080-wide column gives 648 by 129.6.
            tabW = (SCREEN_WIDTH) * .6f;
            tabH = tabW / 5;

            if (tabH > Screen.height * .08f)
            {
                tabH = Screen.height * .08f;
                tabW = Mathf.Clamp(tabH * 5, 0, Screen.width * .8f);
            }


            // Array order is not screen order: index 2 (Exit) is pinned near the bottom, while 0,
            // 1, 3, 4, 5, 6 and 7 stack downward from 27.5% of the height with 5% gaps.
            numTabs = 8;
            tabNames = new string[numTabs];
            tabX = new float[numTabs];
            tabY = new float[numTabs];
            tabS = new float[numTabs];
            tabC = new Color[numTabs];
            tabActive = new bool[numTabs];
            tabNames[0] = QUICKPLAY;
            tabNames[1] = WORDLIST;
            tabNames[2] = EXIT;
            tabNames[3] = CUSTOM;
            tabNames[4] = SETTINGS;
            tabNames[5] = SAVES;
            tabNames[6] = CARDBOX;
            tabNames[7] = CARDBOXPLUS;
            for (int i = 0; i < numTabs; i++)
            {
                tabS[i] = 1f;
                tabX[i] = (SCREEN_WIDTH) * .2f;
            }

            float yDiff = 1.05f;

            tabY[0] = SCREEN_HEIGHT * .275f;
            tabY[1] = tabY[0] + tabH * yDiff;

            tabY[2] = SCREEN_HEIGHT - tabH * 1.5f;

            // With ads on, Exit is raised to three tab heights above the bottom, leaving room at
            // the bottom of the screen.
            if (adsEnabled == 1)
            {
                tabY[2] = SCREEN_HEIGHT - tabH * 3;
            }

            tabY[3] = tabY[1] + tabH * yDiff;
            tabY[4] = tabY[3] + tabH * yDiff;
            tabY[5] = tabY[4] + tabH * yDiff;
            tabY[6] = tabY[5] + tabH * yDiff;
            tabY[7] = tabY[6] + tabH * yDiff;


            // A 175:126 image, 1.2 tab heights tall, centred on the Saved Quizzes tab.
            passh = tabH * 1.2f;
            passw = passh * 175 / 126;

            passy = tabY[5] + tabH / 2 - passh / 2;
            passx = tabX[5] + tabW / 2 - passw / 2;




            // A tint for each tab, applied through GUI.color when it is drawn.
            tabC[0] = new Color(0.79607844f, 0.62352943f, 0.8f, 1);
            tabC[1] = new Color(0.6509804f, 0.8392157f, 0.9764706f, 1);
            tabC[2] = new Color(0.9882353f, 0.11372549f, 0.11372549f, 1);
            tabC[3] = new Color(0.6313726f, 1, 0.6313726f, 1);
            tabC[4] = new Color(1, 1, 0.5f);
            tabC[5] = new Color(1, 0.6627451f, 0);
            tabC[6] = new Color(0.8588235f, 0.7764706f, 0.4980392f);
            tabC[7] = new Color(1, 0.8431373f, 0);

            tabActive[0] = true;
            tabActive[1] = true;
            tabActive[2] = true;
            tabActive[3] = true;
            tabActive[4] = true;
            // On the ad tier, tabs 5 to 7 are drawn gray, but Update still accepts presses on them
            // on the top menu, and their release shows the purchase prompt instead of opening the
            // page.
            if (adsEnabled == 1)
            {
                tabActive[5] = false;
                tabActive[6] = false;
                tabActive[7] = false;
            }
            else
            {
                tabActive[5] = true;
                tabActive[6] = true;
                if (cboxEnabled == 1) { tabActive[7] = true; }
                else { tabActive[7] = false; }
            }

            drawScrollView = false;
        }
        else if (drawSettings)
        {
            // On Settings, Back sits at the right and Proceed at the left, both 40% wide and
            // 150:40; the scroll view reaches from below the title to half a button above them.
            tabW = (SCREEN_WIDTH) * .6f;
            tabH = tabW / 5;
            numTabs = 0;

            bbw = SCREEN_WIDTH * .4f;
            bbh = bbw * 40 / 150;
            bbx = SCREEN_WIDTH * .533f;
            bby = SCREEN_HEIGHT - bbh * 1.3f;
            pbw = bbw;
            pbh = bbh;
            pbx = SCREEN_WIDTH * .067f;
            pby = bby;



            customsvX = bannerX;
            customsvW = bannerW;
            customsvY = titleY + titleH + SCREEN_HEIGHT * .05f;
            customsvH = bby - bbh * 0.5f - customsvY;

            if (settingsPageNum == 0)
            {
                PrepareSettingsPage();
            }
            else
            {
                PrepareCustomizationPage();
            }
        }
        else if (drawCustom)
        {


            // On the custom page, the switch sits 1.5 switch heights above Proceed and the
            // question field one switch height above that; OnGUI draws the name field 1.4 field
            // heights higher still.
            customsvX = bannerX;
            customsvW = bannerW;
            customsvY = titleY + titleH + SCREEN_HEIGHT * .05f;
            customsvH = SCREEN_HEIGHT * .55f;

            tabW = (SCREEN_WIDTH) * .6f;
            tabH = tabW / 5;
            numTabs = 0;




            bbw = SCREEN_WIDTH * .4f;
            bbh = bbw * 40 / 150;
            bbx = SCREEN_WIDTH * .533f;
            bby = SCREEN_HEIGHT - bbh * 1.3f;
            pbw = bbw;
            pbh = bbh;
            pbx = SCREEN_WIDTH * .067f;
            pby = bby;
            flipY = pby - flipH * 1.5f;
            tfY = flipY - flipH;
            tftY = tfY;

            PrepareCustomPage();
        }
        else if (drawCardbox)
        {
            numTabs = 0;
            bbw = SCREEN_WIDTH * .4f;
            bbh = bbw * 40 / 150;
            bbx = SCREEN_WIDTH * .533f;
            bby = SCREEN_HEIGHT - bbh * 1.3f;
            pbw = bbw;
            pbh = bbh;
            pbx = SCREEN_WIDTH * .067f;
            pby = bby;

            // Place the scroll view
            customsvW = SCREEN_WIDTH * .9f;
            customsvX = SCREEN_WIDTH * .05f;
            customsvY = titleY + titleH * 1.5f;
            customsvH = bby - bbh * .2f - customsvY;
            // The cardbox grid shows two square cells per row, each half the view width.
            cboxplusW = customsvW / 2;

            // Add cardbox + panel
            cboxPanelW = SCREEN_WIDTH * .8f;
            cboxPanelH = cboxPanelW * 640 / 360;
            cboxPanelX = SCREEN_WIDTH * .1f;
            cboxPanelY = SCREEN_HEIGHT * .5f - cboxPanelH / 2;
            cboxBtnW = cboxPanelW * .8f;
            cboxBtnH = cboxBtnW / 5;
            cboxBtnX = cboxPanelW * .1f;
            cboxBtnY = cboxPanelH * .5f;

            // Eight question buttons fill two columns: even indices on the left at pbx and odd on
            // the right at bbx. Rows sit at −3.3, −2.2, −1.1 and 0 button heights from bby, from
            // floor(i/2).
            cboxQnBtnX = new float[cboxQnStrings.Length];
            cboxQnBtnY = new float[cboxQnStrings.Length];
            for (int i = 0; i < cboxQnStrings.Length; i++)
            {
                if (i % 2 == 0) { cboxQnBtnX[i] = pbx; }
                else { cboxQnBtnX[i] = bbx; }

                cboxQnBtnY[i] = bby - 3.3f * bbh + bbh * 1.1f * Mathf.Floor(i / 2f);
            }

            // Confirm takes the row of index 5 (−1.1 button heights) and OnGUI puts Cancel 1.1
            // below it, so the pair fills the last two rows, centred.
            selbtnY = cboxQnBtnY[cboxQnStrings.Length - 3];
            selBtnX = SCREEN_WIDTH / 2f - pbw / 2f;

            // Square arrows spread across the view width: the spare width is split into (count −
            // 1) equal gaps, so the first arrow touches the left edge and the last the right edge.
            cboxQnArrowH = bbh * .8f;
            cboxQnArrowW = cboxQnArrowH;
            cboxQnArrowY = customsvY + titleH * 1.5f - cboxQnArrowH * 0.75f;
            cboxQnArrowX = new float[cardboxQnArrows.Length];
            float spare = customsvW - cboxQnArrowW * cardboxQnArrows.Length;
            float cboxQnJump = spare / (cardboxQnArrows.Length - 1);
            for (int i = 0; i < cardboxQnArrows.Length; i++)
            {
                cboxQnArrowX[i] = customsvX + (cboxQnArrowW + cboxQnJump) * i;
            }

            // The search field is half the width, with the icon 1.5 icon widths to its left, and
            // the pair is centred; it sits 3.8 button heights plus one field height above bby.
            magtH = bbh * 0.75f;
            magtW = SCREEN_WIDTH * .5f;
            magW = magtH * .9f;
            magX = SCREEN_WIDTH / 2f - (magtW + magW * 1.5f) / 2f;
            magtX = magX + magW * 1.5f;
            magtY = bby - bbh * 3.8f - magtH * 1;
            magY = magtY + magtH * .05f;


            if (cardboxPlusSelected == null) { PrepareCardboxPlusPage(); }
            else { PrepareCardboxQuestionPage(); }

        }
        else if (drawSaves)
        {
            // Save rows are 5% of the height; the delete button at the right end of each row keeps
            // 59:32 proportions.
            tabW = (SCREEN_WIDTH) * .9f;
            tabH = SCREEN_HEIGHT * .05f;
            saveDelW = tabH * 59 / 32;
            saveDelX = tabW - saveDelW;
            numTabs = 0;

            bbw = SCREEN_WIDTH * .4f;
            bbh = bbw * 40 / 150;
            bbx = SCREEN_WIDTH * .533f;
            bby = SCREEN_HEIGHT - bbh * 1.3f;
            pbw = bbw;
            pbh = bbh;
            pbx = SCREEN_WIDTH * .067f;
            pby = bby;


            // The New Cardbox button is 5:1, centred, just above the Back/Proceed row.
            nbh = bbh;
            nbw = nbh * 5f;
            nbx = SCREEN_WIDTH / 2f - nbw / 2f;
            nby = bby - nbh * 1.1f;

            customsvW = SCREEN_WIDTH * .9f;
            customsvX = SCREEN_WIDTH * .05f;
            customsvY = titleY + titleH * 2f;

            // The Active Cardboxes view is shorter than Saved Quizzes to make room for the New
            // Cardbox button and the question field above the bottom buttons.
            if (menuSelected == SAVES) { customsvH = bby - bbh * .2f - customsvY; }
            else { customsvH = nby - nbh * .2f - customsvY - tabH * 1.5f; }

            PrepareSavesPage();
        }
        else
        {
            // List page, shared by Word List, New Cardbox and New Cardbox +; it reads the size
            // setting, list names and tooltips from Saver again.
            Saver s = GameObject.Find("Saver").GetComponent<Saver>();
            szbSelected = s.GetSizeSetting();
            tabNames = s.GetWordListNames();
            tooltips = s.GetTooltipNames();
            drawScrollView = true;

            svw = SCREEN_WIDTH;
            svx = 0;
            svy = bannerY + bannerH;

            // The knob is a square 10% of the width; the bar is 80% wide and 33/48 of the knob's
            // height, and lsy sits 1.5 bar heights above the list view.
            lskw = SCREEN_WIDTH * .1f;
            lskh = lskw;
            lsw = SCREEN_WIDTH * .8f;
            lsh = lskh * 33f / 48f;
            lsx = SCREEN_WIDTH * .1f;
            lsy = svy - lsh * 1.5f;
            lskminx = lsx - lskw * .5f;
            lskmaxx = lsx + lsw - lskw * .5f;

            // A knob position from before a resize is kept if it is still inside the new range;
            // otherwise the knob goes back to the left end.
            if ((lskx < lskminx) || (lskx > lskmaxx))
            {
                lskx = lskminx;
            }

            lsky = lsy + lsh * .5f - lskh * .5f;

            lstw = lsw;
            lsth = lsh;
            lstx = lsx;
            lsty = lsy - lsh * 1.5f;


            tabW = (SCREEN_WIDTH) * .4f;
            tabH = tabW / 5;

            // Custom-list rows use the wider 250/200 tab followed by a delete button; the pair is
            // centred, so saveDelX = centre − (row + delete)/2 + row.
            saveDelW = tabW * 75 / 200;
            saveDelX = SCREEN_WIDTH * .5f - (tabW * 250 / 200 + saveDelW) * .5f + tabW * 250 / 200;

            // The list view runs from below the banner to 3.5 tab heights above the bottom,
            // leaving room for the question field and Back.
            svh = SCREEN_HEIGHT - svy - tabH * 3.5f;


            // The tab arrays are sized to the word-list count here, before FilterLists fills them.
            numTabs = tabNames.Length;

            tabX = new float[numTabs];
            tabY = new float[numTabs];
            tabS = new float[numTabs];
            tabC = new Color[numTabs];
            tabActive = new bool[numTabs];

            szbw = SCREEN_WIDTH * .3f;
            szbh = tabH;
            szbo = SCREEN_WIDTH * .025f;
            szby = svy + svh + szbh * .5f;
            szbx = szbo;

            // Back is a single centred button on this page, the size of one tab.
            bbw = tabW;
            bbh = tabH;
            bbx = SCREEN_WIDTH * .5f - bbw * .5f;
            bby = SCREEN_HEIGHT - bbh * 1.5f;

            FilterLists();
        }

        if (nameDialog != null)
        {
            nameDialog.Init(this);
        }

        if (questionDialog != null)
        {
            questionDialog.Init(this);
        }

        if (cboxplusSV != null)
        {
            cboxplusSV.screenOffset = SCREEN_OFFSET;
        }
    }


    /// <summary>
    /// Forwards to the open question dialog, which must exist.
    /// </summary>
    public void ViewBank(int ind)
    {
        questionDialog.ViewBank(ind);
    }

    /// <summary>
    /// Removes the same index from both parallel lists, then hands the lists back to the dialog so
    /// its display matches.
    /// </summary>
    public void DeleteBank(int ind)
    {
        dialogWordBanks.RemoveAt(ind);
        wordBankHolders.RemoveAt(ind);
        questionDialog.SetBankLists(dialogWordBanks, wordBankHolders);
    }

    /// <summary>
    /// Only records a request when under customMaxLists rows; Update adds the row on the next
    /// custom-page pass.
    /// </summary>
    public void AddFilter()
    {
        if (customPage.Count < customMaxLists)
        {
            addingFilter = true;
        }
    }

    /// <summary>
    /// Records which row to remove; Update applies it on the next custom-page pass.
    /// </summary>
    public void RemoveFilter(int index)
    {
        removingFilter = index;
    }

    /// <summary>
    /// Checks each filter in turn, and the first one that returns a message is shown as a prompt,
    /// which stops the checks. Only when every filter passes are their controllers sent to Saver,
    /// followed by a quiz load or, for a new cardbox plus, the naming dialog.
    /// </summary>
    public void CheckFilters()
    {
        string validate = "";
        for (int i = 0; i < customPage.Count; i++)
        {
            validate = customPage[i].Validate();
            if (validate != "")
            {
                DisplayPrompt(validate);
                break;
            }
        }
        // Saver's filters are cleared even when validation failed, so a failed attempt leaves none
        // behind.
        saver.NullifyFilters();

        if (validate == "")
        {
            for (int i = 0; i < customPage.Count; i++)
            {
                QuizFilterController qfc = customPage[i].GenerateController();
                // A row that produces no controller is skipped; each one that does takes its
                // include-all flag from the switch target.
                if (qfc != null)
                {
                    if (knobSliding == 1)
                    {
                        qfc.includeAll = true;
                    }
                    else
                    {
                        qfc.includeAll = false;
                    }

                    saver.AddFilter(qfc);
                }
            }

            // In cardbox-plus mode without an active cardbox, a name must be chosen first;
            // DestroyNameDialog loads the level when the dialog is confirmed.
            if (saver.IsCardboxPlus())
            {
                if (saver.GetActiveCardboxPlus() == null)
                {
                    nameDialog = new NameDialog(this, NameDialog.CARDBOXPLUS_NAME);
                }
                else
                {
                    saver.LoadLevel();
                }
            }
            else
            {
                saver.SetCardboxPlus(false);
                saver.LoadLevel();
            }
        }
    }

    /// <summary>
    /// Fills the list-page tab arrays for the current slider entry. Names come from the user's
    /// custom lists when the slider is at its last entry, and from the word lists otherwise; each
    /// hidden tab gets −1 coordinates, and visible ones are packed in order of appearance.
    /// </summary>
    public void FilterLists()
    {
        if (lsselected == lengthSliderStrings.Length - 1)
        {
            tabNames = saver.GetCustomNames().ToArray();
            numTabs = tabNames.Length;
        }
        else
        {
            tabNames = saver.GetWordListNames();
            numTabs = tabNames.Length;
        }

        int shown = 0;
        for (int i = 0; i < numTabs; i++)
        {
            tabActive[i] = true;
            tabS[i] = 1f;
            tabC[i] = Color.white;

            // A tab is hidden when its name is empty or ListIsIncluded rejects it for the current
            // mode and slider entry.
            if (tabNames[i] == "" || !ListIsIncluded(i))
            {
                tabActive[i] = false;
                tabX[i] = -1f;
                tabY[i] = -1f;
            }
            else if (lsselected == lengthSliderStrings.Length - 1)
            {
                // Custom lists form one centred column with rows 1.1 tab heights apart.
                tabX[i] = SCREEN_WIDTH / 2f - (tabW * 250 / 200 + saveDelW) / 2f;
                tabY[i] = tabH * 1.1f * shown;
                totalHeight = tabY[i] + tabH * 1.1f;
                shown++;
            }
            else
            {
                // Word lists form two columns with three equal gaps of (W − 2·tabW)/3; for W 1080
                // and tabW 432, the gap is 72, so the columns start at 72 and 576, and the row is
                // floor(shown/2).
                if (shown % 2 == 0) { tabX[i] = (SCREEN_WIDTH - tabW * 2f) / 3f; }
                else { tabX[i] = tabW + 2f * (SCREEN_WIDTH - tabW * 2f) / 3f; }

                tabY[i] = tabH * 1.1f * Mathf.FloorToInt(shown / 2f);
                totalHeight = tabY[i] + tabH * 1.1f;
                shown++;
            }
        }

        // The drag thresholds scale with tab height: movement below 4% of a tab is ignored, and a
        // total above half a tab starts scrolling.
        svScrollMax = SCREEN_HEIGHT * 1.6f;
        svMinScrollThreshold = tabH * .04f;
        svScrollThreshold = tabH * .5f;
    }

    /// <summary>
    /// Writes the new tier and hours through qnIndex into the shared question list, fades out the
    /// dialog, rebuilds the tier lists and saves the cardbox.
    /// </summary>
    public void UpdateQuestion(CardboxQuestion qn, int newTier, int newHours)
    {
        allQuestions[qn.qnIndex].tier = newTier;
        allQuestions[qn.qnIndex].hoursLeft = newHours;
        questionDialog.fade = 1;
        PrepareCardboxQuestionPage();
        saver.SaveCardboxPlus(cardboxPlusSelected);
    }

    /// <summary>
    /// Removes from the cardbox's own list, then rebuilds and saves as UpdateQuestion does; the
    /// qnIndex values are renumbered by that rebuild.
    /// </summary>
    public void RemoveQuestion(CardboxQuestion qn)
    {
        cardboxPlusSelected.questions.Remove(qn);
        questionDialog.fade = 1;
        PrepareCardboxQuestionPage();
        saver.SaveCardboxPlus(cardboxPlusSelected);
    }

    /// <summary>
    /// Called by the dialog when it is finished, so Update and OnGUI stop driving it.
    /// </summary>
    public void DestroyQnDialog()
    {
        Debug.Log("DestroyDialog");
        questionDialog = null;
    }

    /// <summary>
    /// Draws the current frame; later draws land on top, so the order is banner, tabs and list
    /// view, tooltip, page content, then overlays (instructions, cardbox panel, prompt), dialogs
    /// and finally the progress box. Unity may call this several times per frame, for layout and
    /// repaint.
    /// </summary>
    private void OnGUI()
    {
        if (init)
        {
            if (SCREEN_OFFSET > 0f)
            {
                // The group moves the origin to SCREEN_OFFSET and clips to the column, so all the
                // layout coordinates start at 0.
                GUI.BeginGroup(new Rect(SCREEN_OFFSET, 0f, SCREEN_WIDTH, SCREEN_HEIGHT));
            }

            // The banner image appears only on the top menu, when no page flag is set.
            if (!drawCustom && !drawScrollView && !drawSettings && !drawSaves && !drawCardbox)
            {
                GUI.DrawTexture(new Rect(bannerX, bannerY, bannerW, bannerH), banner);
            }

            if (drawScrollView)
            {
                // Scrollbars are hidden with GUIStyle.none; the content is the full column width
                // and totalHeight tall.
                scrollPos = GUI.BeginScrollView(new Rect(svx, svy, svw, svh), scrollPos, new Rect(0f, 0f, svw, totalHeight), GUIStyle.none, GUIStyle.none);
            }
            for (int i = 0; i < numTabs; i++)
            {
                // Negative x marks a tab that FilterLists hid.
                if (tabX[i] >= 0)
                {
                    // Custom lists are drawn only inside the visible index window, using the wider
                    // tab plus a delete button whose image follows the two-tap delete status.
                    if (drawScrollView && (lsselected == lengthSliderStrings.Length - 1))
                    {
                        if (i >= customListMinIndex && i <= customListMaxIndex)
                        {
                            GUI.color = tabC[i];

                            if (tabS[i] < 1)
                            {
                                GUI.DrawTexture(new Rect(tabX[i], tabY[i], tabW * 250 / 200, tabH), tabCustomSelected);
                                GUI.color = Color.white;
                                GUI.Label(new Rect(tabX[i], tabY[i], tabW * 250 / 200, tabH), tabNames[i], tabStyleSmall);
                            }
                            else
                            {
                                GUI.DrawTexture(new Rect(tabX[i], tabY[i], tabW * 250 / 200, tabH), tabCustom);
                                GUI.color = Color.black;
                                GUI.Label(new Rect(tabX[i], tabY[i], tabW * 250 / 200, tabH), tabNames[i], tabStyleSmall);
                            }


                            Texture2D deleteTex;
                            if (saveDelSelected == i)
                            {
                                if (saveDelStatus == 0) { deleteTex = customDeleteBtnSel; }
                                else if (saveDelStatus == 1) { deleteTex = customDeleteSureBtn; }
                                else { deleteTex = customDeleteSureBtnSel; }
                            }
                            else { deleteTex = customDeleteBtn; }

                            GUI.color = Color.white;
                            GUI.DrawTexture(new Rect(saveDelX, tabY[i], saveDelW, tabH), deleteTex);
                        }
                    }
                    else
                    {
                        GUI.color = tabC[i];

                        // A pressed tab uses the selected image with white text; a normal one uses
                        // the plain image with black text. Inactive tabs are tinted gray.
                        if (tabS[i] < 1f)
                        {
                            if (!tabActive[i])
                            {
                                GUI.color = Color.gray;
                            }
                            GUI.DrawTexture(new Rect(tabX[i], tabY[i], tabW, tabH), tabSelected);
                            GUI.color = Color.white;
                            if (drawScrollView) { GUI.Label(new Rect(tabX[i], tabY[i], tabW, tabH), tabNames[i], tabStyleSmall); }
                            else { GUI.Label(new Rect(tabX[i], tabY[i], tabW, tabH), tabNames[i], tabStyle); }
                        }
                        else
                        {
                            if (!tabActive[i])
                            {
                                GUI.color = Color.gray;
                            }
                            GUI.DrawTexture(new Rect(tabX[i], tabY[i], tabW, tabH), tab);
                            GUI.color = Color.black;
                            if (drawScrollView) { GUI.Label(new Rect(tabX[i], tabY[i], tabW, tabH), tabNames[i], tabStyleSmall); }
                            else { GUI.Label(new Rect(tabX[i], tabY[i], tabW, tabH), tabNames[i], tabStyle); }
                        }
                    }

                }
                GUI.color = Color.white;
            }

            if (drawScrollView)
            {
                // Everything after EndScrollView is outside the list's scrolling content.
                GUI.EndScrollView();

                GUI.color = mainFontColor;
                if (menuSelected == CARDBOX) { GUI.Label(new Rect(titleX, titleY, titleW, titleH), "New Cardbox", settingsTitleStyle); }
                else if (menuSelected == CARDBOXPLUS) { GUI.Label(new Rect(titleX, titleY, titleW, titleH), "New Cardbox +", settingsTitleStyle); }
                else { GUI.Label(new Rect(titleX, titleY, titleW, titleH), "Word Lists", settingsTitleStyle); }
                GUI.Label(new Rect(lstx, lsty, lstw, lsth), lengthSliderStrings[lsselected], rangeScrollTitleStyle);

                GUI.color = Color.white;
                // The bar is drawn in three pieces: square end caps the height of the bar, and a
                // middle piece stretched between them.
                GUI.DrawTexture(new Rect(lsx, lsy, lsh, lsh), rangeScrollBarLeft);
                GUI.DrawTexture(new Rect(lsx + lsh, lsy, lsw - lsh * 2, lsh), rangeScrollBarMid);
                GUI.DrawTexture(new Rect(lsx + lsw - lsh, lsy, lsh, lsh), rangeScrollBarRight);
                if (lsks < 1f)
                {
                    GUI.DrawTexture(new Rect(lskx, lsky, lskw, lskh), rangeScrollKnobPressed);
                }
                else
                {
                    GUI.DrawTexture(new Rect(lskx, lsky, lskw, lskh), rangeScrollKnob);
                }

                if (bbs < 1f)
                {
                    GUI.DrawTexture(new Rect(bbx, bby, bbw, bbh), tabSelected);
                    GUI.Label(new Rect(bbx, bby, bbw, bbh), "Back", tabStyleSmall);
                }
                else
                {
                    GUI.DrawTexture(new Rect(bbx, bby, bbw, bbh), tab);
                    GUI.color = Color.black;
                    GUI.Label(new Rect(bbx, bby, bbw, bbh), "Back", tabStyleSmall);
                }

                GUI.color = mainFontColor;
                GUI.Label(new Rect(listtftx, listtfty, listtftw, listtfh), "Number of Questions : ", rangeScrollSubtitleStyle);
                GUI.color = Color.white;
                GUI.DrawTexture(new Rect(listtfx, listtfy, listtfw, listtfh), filterTextFieldShort);
                // The field keeps at most 6 characters; the text is read back each call into
                // listQns.
                listQns = GUI.TextField(new Rect(listtfx + listtfw * .05f, listtfy, listtfw * .9f, listtfh), listQns, 6, rangeScrollInputStyle);
            }

            // The tooltip is drawn in column coordinates over a dimmed strip; Update has already
            // worked out its height and its y above the held tab, allowing for scroll.
            if (tooltipAlpha > 0f)
            {
                GUI.color = new Color(1f, 1f, 1f, tooltipAlpha * 0.9f);
                GUI.DrawTexture(new Rect(ttipx, ttipy - ttiph * 0.1f, ttipw, ttiph * 1.1f), blackout);
                GUI.Label(new Rect(ttipx + ttipw * 0.025f, ttipy - ttiph * 0.05f, ttipw * 0.95f, ttiph), tooltips[tooltipSelected], tooltipStyle);
            }

            GUI.color = Color.white;
            if (drawSettings)
            {
                if (settingsPageNum == 0)
                {
                    GUI.color = mainFontColor;
                    GUI.Label(new Rect(titleX, titleY, titleW, titleH), SETTINGS, settingsTitleStyle);
                    GUI.color = Color.white;
                    // settingsView is null until PrepareSettingsPage has run.
                    if (settingsView != null) { settingsView.OnGUI(); }
                }
                else
                {
                    GUI.color = mainFontColor;
                    GUI.Label(new Rect(titleX, titleY, titleW, titleH), "Customize", settingsTitleStyle);
                    GUI.color = Color.white;
                    sview.OnGUI();
                }

                if (bbs < 1)
                {
                    GUI.DrawTexture(new Rect(bbx, bby, bbw, bbh), tabSelected);
                    GUI.Label(new Rect(bbx, bby, bbw, bbh), "Back", tabStyle);
                }
                else
                {
                    GUI.DrawTexture(new Rect(bbx, bby, bbw, bbh), tab);
                    GUI.color = Color.black;
                    GUI.Label(new Rect(bbx, bby, bbw, bbh), "Back", tabStyle);
                }
                GUI.color = Color.white;

                // The toggle button is labelled with the page it leads to: Customize from
                // Settings, and Settings from Customize.
                if (pbs < 1)
                {
                    GUI.DrawTexture(new Rect(pbx, pby, pbw, pbh), tabShortSelected);
                    if (settingsPageNum == 0) { GUI.Label(new Rect(pbx, pby, pbw, pbh), "Customize", tabStyle); }
                    else { GUI.Label(new Rect(pbx, pby, pbw, pbh), SETTINGS, tabStyle); }
                }
                else
                {
                    GUI.DrawTexture(new Rect(pbx, pby, pbw, pbh), tabShort);
                    GUI.color = Color.black;
                    if (settingsPageNum == 0) { GUI.Label(new Rect(pbx, pby, pbw, pbh), "Customize", tabStyle); }

                    else { GUI.Label(new Rect(pbx, pby, pbw, pbh), SETTINGS, tabStyle); }
                }
            }

            if (drawSaves)
            {
                GUI.color = mainFontColor;

                if (menuSelected == SAVES)
                {
                    GUI.Label(new Rect(titleX, titleY, titleW, titleH), SAVES, settingsTitleStyle);
                }
                else
                {
                    GUI.Label(new Rect(titleX, titleY, titleW, titleH), "Active Cardboxes", settingsTitleStyle);
                }
                GUI.color = Color.white;

                // Rows are tabH apart in content space, shaded by even and odd index, and only the
                // window from saveFilesMinIndex to saveFilesMaxIndex is drawn.
                customScrollPoint = GUI.BeginScrollView(new Rect(customsvX, customsvY, customsvW, customsvH), customScrollPoint, new Rect(0, 0, customsvW, customScrollTotalHeight), GUIStyle.none, GUIStyle.none);
                if (saveFilesMinIndex > -1)
                {
                    for (int i = saveFilesMinIndex; i <= saveFilesMaxIndex; i++)
                    {
                        if (i % 2 == 0) { GUI.DrawTexture(new Rect(0, i * tabH, customsvW - saveDelW, tabH), saveFileLight); }
                        else { GUI.DrawTexture(new Rect(0, i * tabH, customsvW - saveDelW, tabH), saveFileDark); }

                        if (i == saveFileSelected)
                        {
                            GUI.color = new Color(1f, 1f, 1f, .75f);
                            GUI.DrawTexture(new Rect(0, i * tabH, customsvW - saveDelW, tabH), saveFileSelectedTex);
                            GUI.color = Color.white;
                        }

                        if (menuSelected == SAVES)
                        {
                            // Names of 18 characters or more use the 75% style so they fit beside
                            // the timestamp.
                            if (saveFileNames[i].Length < 18) { GUI.Label(new Rect(tabW * .025f, i * tabH, customsvW - saveDelW, tabH), saveFileNames[i], saveFileNameStyle); }
                            else { GUI.Label(new Rect(tabW * .025f, i * tabH, customsvW - saveDelW, tabH), saveFileNames[i], saveFileNameStyleSmall); }
                            GUI.Label(new Rect(0, i * tabH, customsvW * .975f - saveDelW, tabH), saveFileTimestamps[i], saveFileTimestampStyle);
                        }
                        else
                        {
                            if (cardboxes[i].quizName.Length < 18) { GUI.Label(new Rect(tabW * .025f, i * tabH, customsvW - saveDelW, tabH), cardboxes[i].quizName, saveFileNameStyle); }
                            else { GUI.Label(new Rect(tabW * .025f, i * tabH, customsvW - saveDelW, tabH), cardboxes[i].quizName, saveFileNameStyleSmall); }
                            GUI.Label(new Rect(0, i * tabH, customsvW * .975f - saveDelW, tabH), cardboxes[i].timestamp, saveFileTimestampStyle);
                        }

                        // The delete image shows each row's delete status: plain, pressed, armed,
                        // or armed and pressed.
                        if (i != saveDelSelected)
                        {
                            GUI.DrawTexture(new Rect(saveDelX, i * tabH, saveDelW, tabH), deleteBtn);
                        }
                        else if (saveDelStatus == 0)
                        {
                            GUI.DrawTexture(new Rect(saveDelX, i * tabH, saveDelW, tabH), deleteBtnSel);
                        }
                        else if (saveDelStatus == 1)
                        {
                            GUI.DrawTexture(new Rect(saveDelX, i * tabH, saveDelW, tabH), deleteSureBtn);
                        }
                        else
                        {
                            GUI.DrawTexture(new Rect(saveDelX, i * tabH, saveDelW, tabH), deleteSureBtnSel);
                        }
                    }
                }
                GUI.EndScrollView();

                if (bbs < 1)
                {
                    GUI.DrawTexture(new Rect(bbx, bby, bbw, bbh), tabShortSelected);
                    GUI.Label(new Rect(bbx, bby, bbw, bbh), "Back", tabStyle);
                }
                else
                {
                    GUI.DrawTexture(new Rect(bbx, bby, bbw, bbh), tabShort);
                    GUI.color = Color.black;
                    GUI.Label(new Rect(bbx, bby, bbw, bbh), "Back", tabStyle);
                }
                GUI.color = Color.white;

                if (pbs < 1)
                {
                    GUI.DrawTexture(new Rect(pbx, pby, pbw, pbh), tabShortSelected);
                    GUI.Label(new Rect(pbx, pby, pbw, pbh), "Proceed", tabStyle);
                }
                else
                {
                    GUI.DrawTexture(new Rect(pbx, pby, pbw, pbh), tabShort);
                    GUI.color = Color.black;
                    GUI.Label(new Rect(pbx, pby, pbw, pbh), "Proceed", tabStyle);
                }

                // The Active Cardboxes view adds the New Cardbox button and a question field,
                // raised 1.5 tab heights above their list-page position.
                if (menuSelected == CARDBOX)
                {
                    GUI.color = Color.white;
                    if (nbs < 1)
                    {
                        GUI.DrawTexture(new Rect(nbx, nby, nbw, nbh), tabSelected);
                        GUI.Label(new Rect(nbx, nby, nbw, nbh), "New Cardbox", tabStyle);
                    }
                    else
                    {
                        GUI.DrawTexture(new Rect(nbx, nby, nbw, nbh), tab);
                        GUI.color = Color.black;
                        GUI.Label(new Rect(nbx, nby, nbw, nbh), "New Cardbox", tabStyle);
                    }
                    GUI.color = mainFontColor;
                    GUI.Label(new Rect(listtftx, listtfty - tabH * 1.5f, listtftw, listtfh), "Number of Questions : ", rangeScrollSubtitleStyle);
                    GUI.color = Color.white;
                    GUI.DrawTexture(new Rect(listtfx, listtfy - tabH * 1.5f, listtfw, listtfh), filterTextFieldShort);
                    listQns = GUI.TextField(new Rect(listtfx + listtfw * .05f, listtfy - tabH * 1.5f, listtfw * .9f, listtfh), listQns, 6, rangeScrollInputStyle);
                }
            }

            if (drawCardbox)
            {
                GUI.color = mainFontColor;
                // The grid shows the Cardbox + title; the question page shows the cardbox name
                // with a search field beneath.
                if (cardboxPlusSelected == null)
                {
                    GUI.Label(new Rect(titleX, titleY, titleW, titleH), CARDBOXPLUS, settingsTitleStyle);
                }
                else
                {
                    GUI.Label(new Rect(titleX, titleY, titleW, titleH), cardboxPlusSelected.name, settingsTitleStyle);

                    GUI.color = Color.white;
                    GUI.DrawTexture(new Rect(magtX, magtY, magtW, magtH), filterTextField);

                    if (magS < 1) { GUI.DrawTexture(new Rect(magX, magY, magW, magW), magnifyingGlassSelected); }
                    else { GUI.DrawTexture(new Rect(magX, magY, magW, magW), magnifyingGlass); }

                    // The field is editable only while magActive, which Update sets when nothing
                    // covers the page and the view is not scrolling; otherwise the text is shown
                    // as a plain label.
                    if (magActive)
                    {
                        magText = GUI.TextField(new Rect(magtX + magtW * .1f, magtY, magtW * 0.8f, magtH), magText, 9, rangeScrollInputStyle);
                    }
                    else
                    {
                        GUI.Label(new Rect(magtX + magtW * .1f, magtY, magtW * 0.8f, magtH), magText, rangeScrollInputStyle);
                    }
                }
                GUI.color = Color.white;
                if (cboxplusSV != null) { cboxplusSV.OnGUI(1); }

                if (cardboxPlusSelected == null)
                {
                    if (bbs < 1)
                    {
                        GUI.DrawTexture(new Rect(bbx, bby, bbw, bbh), tabShortSelected);
                        GUI.Label(new Rect(bbx, bby, bbw, bbh), "Back", tabStyle);
                    }
                    else
                    {
                        GUI.DrawTexture(new Rect(bbx, bby, bbw, bbh), tabShort);
                        GUI.color = Color.black;
                        GUI.Label(new Rect(bbx, bby, bbw, bbh), "Back", tabStyle);
                    }
                    GUI.color = Color.white;

                    if (pbs < 1)
                    {
                        GUI.DrawTexture(new Rect(pbx, pby, pbw, pbh), tabShortSelected);
                        GUI.Label(new Rect(pbx, pby, pbw, pbh), "Add New", tabStyle);
                    }
                    else
                    {
                        GUI.DrawTexture(new Rect(pbx, pby, pbw, pbh), tabShort);
                        GUI.color = Color.black;
                        GUI.Label(new Rect(pbx, pby, pbw, pbh), "Add New", tabStyle);
                    }
                }
                else
                {
                    GUI.color = Color.white;
                    // In select mode, Confirm and Cancel replace the eight question buttons.
                    if (selectMode == 1)
                    {
                        if (selBtnS == 0)
                        {
                            GUI.DrawTexture(new Rect(selBtnX, selbtnY, pbw, pbh), tabShortSelected);
                            GUI.Label(new Rect(selBtnX, selbtnY, pbw, pbh), "Confirm", tabStyle);
                        }
                        else
                        {
                            GUI.DrawTexture(new Rect(selBtnX, selbtnY, pbw, pbh), tabShort);
                            GUI.color = Color.black;
                            GUI.Label(new Rect(selBtnX, selbtnY, pbw, pbh), "Confirm", tabStyle);
                            GUI.color = Color.white;
                        }

                        if (selBtnS == 1)
                        {
                            GUI.DrawTexture(new Rect(selBtnX, selbtnY + pbh * 1.1f, pbw, pbh), tabShortSelected);
                            GUI.Label(new Rect(selBtnX, selbtnY + pbh * 1.1f, pbw, pbh), "Cancel", tabStyle);
                        }
                        else
                        {
                            GUI.DrawTexture(new Rect(selBtnX, selbtnY + pbh * 1.1f, pbw, pbh), tabShort);
                            GUI.color = Color.black;
                            GUI.Label(new Rect(selBtnX, selbtnY + pbh * 1.1f, pbw, pbh), "Cancel", tabStyle);
                            GUI.color = Color.white;
                        }
                    }
                    else
                    {


                        for (int i = 0; i < cboxQnBtnX.Length; i++)
                        {
                            if (cboxQnBtnSelected == i)
                            {
                                GUI.DrawTexture(new Rect(cboxQnBtnX[i], cboxQnBtnY[i], pbw, pbh), tabShortSelected);
                                GUI.Label(new Rect(cboxQnBtnX[i], cboxQnBtnY[i], pbw, pbh), cboxQnStrings[i], tabStyle);
                            }
                            else
                            {
                                GUI.DrawTexture(new Rect(cboxQnBtnX[i], cboxQnBtnY[i], pbw, pbh), tabShort);
                                GUI.color = Color.black;
                                GUI.Label(new Rect(cboxQnBtnX[i], cboxQnBtnY[i], pbw, pbh), cboxQnStrings[i], tabStyle);
                                GUI.color = Color.white;
                            }
                        }
                    }

                    for (int i = 0; i < cboxQnArrowX.Length; i++)
                    {
                        if (cboxQnArrowSelected == i)
                        {
                            GUI.DrawTexture(new Rect(cboxQnArrowX[i], cboxQnArrowY, cboxQnArrowW, cboxQnArrowH), cardboxQnArrowsSelected[i]);
                        }
                        else
                        {
                            GUI.DrawTexture(new Rect(cboxQnArrowX[i], cboxQnArrowY, cboxQnArrowW, cboxQnArrowH), cardboxQnArrows[i]);
                        }

                    }

                }
                GUI.color = Color.white;
            }

            if (drawCustom)
            {
                GUI.color = mainFontColor;
                if (menuSelected.Equals(CUSTOM))
                {
                    GUI.Label(new Rect(titleX, titleY, titleW, titleH), CUSTOM, settingsTitleStyle);
                }
                else
                {
                    GUI.Label(new Rect(titleX, titleY, titleW, titleH), "New Cardbox +", settingsTitleStyle);

                }

                GUI.color = Color.white;
                if (qms < 1)
                {
                    GUI.DrawTexture(new Rect(qmx, qmy, qmw, qmh), qnBtnSelected);
                }
                else
                {
                    GUI.DrawTexture(new Rect(qmx, qmy, qmw, qmh), qnBtn);
                }

                // Filters are drawn in two passes, so every row's OnGUIDepth1 content paints above
                // the base content of all rows.
                customScrollPoint = GUI.BeginScrollView(new Rect(customsvX, customsvY, customsvW, customsvH), customScrollPoint, new Rect(0, 0, customsvW, customScrollTotalHeight), GUIStyle.none, GUIStyle.none);
                if (customPage != null)
                {
                    for (int i = 0; i < customPage.Count; i++)
                    {
                        customPage[i].OnGUI();
                    }
                    for (int i = 0; i < customPage.Count; i++)
                    {
                        customPage[i].OnGUIDepth1();
                    }
                }
                GUI.EndScrollView();

                if (bbs < 1)
                {
                    GUI.DrawTexture(new Rect(bbx, bby, bbw, bbh), tabShortSelected);
                    GUI.Label(new Rect(bbx, bby, bbw, bbh), "Back", tabStyle);
                }
                else
                {
                    GUI.DrawTexture(new Rect(bbx, bby, bbw, bbh), tabShort);
                    GUI.color = Color.black;
                    GUI.Label(new Rect(bbx, bby, bbw, bbh), "Back", tabStyle);
                }
                GUI.color = Color.white;

                if (pbs < 1)
                {
                    GUI.DrawTexture(new Rect(pbx, pby, pbw, pbh), tabShortSelected);
                    GUI.Label(new Rect(pbx, pby, pbw, pbh), "Proceed", tabStyle);
                }
                else
                {
                    GUI.DrawTexture(new Rect(pbx, pby, pbw, pbh), tabShort);
                    GUI.color = Color.black;
                    GUI.Label(new Rect(pbx, pby, pbw, pbh), "Proceed", tabStyle);
                }
                // The switch body is tinted from red (1, 0, 0.3) at knob position 0 to green (0,
                // 1, 0.3) at 1, blending while the knob moves.
                GUI.color = new Color(1f - knobPosition, knobPosition, 0.3f);
                GUI.DrawTexture(new Rect(flipX, flipY, flipW, flipH), flipBody);
                GUI.color = Color.black;
                GUI.Label(new Rect(flipX, flipY, flipW / 2, flipH), yesValue, flipValueStyle);
                GUI.Label(new Rect(flipX + flipW / 2, flipY, flipW / 2, flipH), noValue, flipValueStyle);
                GUI.color = mainFontColor;
                GUI.Label(new Rect(flipTitleX, flipY, flipTitleW, flipH), "Include All Anagrams", rangeScrollSubtitleStyle);
                GUI.color = Color.white;
                GUI.DrawTexture(new Rect(flipX + fknobX, flipY + fknobY, fknobW, fknobH), flipKnob);

                GUI.color = mainFontColor;
                GUI.Label(new Rect(tftX, tftY, tftW, tftH), "Number of Questions", rangeScrollSubtitleStyle);
                GUI.color = Color.white;
                GUI.DrawTexture(new Rect(tfX + tfW / 2, tfY, tfW / 2, tfH), filterTextFieldShort);
                quizQns = GUI.TextField(new Rect(tfX + tfW * .55f, tfY, tfW * .4f, tfH), quizQns, 6, rangeScrollInputStyle);

                GUI.color = mainFontColor;
                GUI.Label(new Rect(tftX, tftY - tftH * 1.4f, tftW, tftH), "Quiz Name", rangeScrollSubtitleStyle);
                GUI.color = Color.white;

                // The quiz-name field is editable only without ads; on the ad tier a locked image
                // is drawn, and a release on it opens the purchase prompt.
                if (adsEnabled == 0)
                {
                    GUI.DrawTexture(new Rect(tfX - tfW / 2, tfY - tfH * 1.4f, tfW * 1.5f, tfH), filterTextField);
                    quizname = GUI.TextField(new Rect(tfX - tfW * .45f, tfY - tfH * 1.4f, tfW * 1.4f, tfH), quizname, 18, rangeScrollInputStyle);
                }
                else
                {
                    if (tfS < 1f)
                    {
                        GUI.DrawTexture(new Rect(tfX - tfW / 2, tfY - tfH * 1.4f, tfW * 1.5f, tfH), textFieldInactiveSelected);
                    }
                    else
                    {
                        GUI.DrawTexture(new Rect(tfX - tfW / 2, tfY - tfH * 1.4f, tfW * 1.5f, tfH), textFieldInactive);
                    }
                }







                // The group is ended so the dimming covers the whole screen, margins included, and
                // then reopened so the card lines up with the column.
                if (instalpha > 0)
                {
                    if (SCREEN_OFFSET > 0f)
                    {
                        GUI.EndGroup();
                    }

                    GUI.color = new Color(1, 1, 1, instalpha * .8f);
                    GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), blackout);


                    GUI.color = new Color(1, 1, 1, instalpha);
                    if (SCREEN_OFFSET > 0f)
                    {
                        GUI.BeginGroup(new Rect(SCREEN_OFFSET, 0f, SCREEN_WIDTH, SCREEN_HEIGHT));
                    }
                    GUI.DrawTexture(new Rect(instx, insty, instw, insth), instCardBG);
                    Texture2D tex;
                    // Pages 0 and 1 have their own image, and any later page uses the third.
                    if (instpage == 0) { tex = instCard1; }
                    else if (instpage == 1) { tex = instCard2; }
                    else { tex = instCard3; }
                    GUI.DrawTexture(new Rect(instx, insty, instw, insth), tex);

                    // At the first page the left arrow shows inactive; at instmaxpage the right
                    // arrow does.
                    if (instpage == 0) { tex = instLeftBtnInactive; }
                    else if (lefts < 1) { tex = instLeftBtnSelected; }
                    else { tex = instLeftBtn; }
                    GUI.DrawTexture(new Rect(leftx, lefty, leftw, lefth), tex);

                    if (instpage == instmaxpage) { tex = instRightBtnInactive; }
                    else if (rights < 1) { tex = instRightBtnSelected; }
                    else { tex = instRightBtn; }
                    GUI.DrawTexture(new Rect(rightx, righty, rightw, righth), tex);

                    if (centers >= 1)
                    {
                        GUI.DrawTexture(new Rect(centerx, centery, centerw, centerh), tab);
                        GUI.color = new Color(0, 0, 0, instalpha);
                        GUI.Label(new Rect(centerx, centery, centerw, centerh), "Back", tabStyleMedium);
                        GUI.color = new Color(1, 1, 1, instalpha);
                    }
                    else
                    {
                        GUI.DrawTexture(new Rect(centerx, centery, centerw, centerh), tabSelected);
                        GUI.Label(new Rect(centerx, centery, centerw, centerh), "Back", tabStyleMedium);
                    }
                }
            }

            // The add-cardbox panel uses the same end-group, dim and reopen sequence as the
            // instruction card.
            if (cboxPanelAlp > 0)
            {
                if (SCREEN_OFFSET > 0f)
                {
                    GUI.EndGroup();
                }

                GUI.color = new Color(1, 1, 1, cboxPanelAlp * .8f);
                GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), blackout);

                GUI.color = new Color(1, 1, 1, cboxPanelAlp);
                if (SCREEN_OFFSET > 0f)
                {
                    GUI.BeginGroup(new Rect(SCREEN_OFFSET, 0f, SCREEN_WIDTH, SCREEN_HEIGHT));
                }

                GUI.DrawTexture(new Rect(cboxPanelX, cboxPanelY, cboxPanelW, cboxPanelH), instCardBG);
                GUI.Label(new Rect(cboxPanelX + cboxPanelW * 0.1f, cboxPanelY + cboxPanelH * 0.05f, cboxPanelW * 0.8f, cboxPanelH * 0.4f), "Add New\nCardbox", settingsTitleStyle);

                for (int i = 0; i < cboxBtnStrings.Length; i++)
                {
                    if (cboxBtnS == i)
                    {
                        GUI.color = new Color(1f, 1f, 1f, cboxPanelAlp);
                        GUI.DrawTexture(new Rect(cboxPanelX + cboxBtnX, cboxPanelY + cboxBtnY + cboxBtnH * 1.1f * i, cboxBtnW, cboxBtnH), tabSelected);
                        GUI.Label(new Rect(cboxPanelX + cboxBtnX, cboxPanelY + cboxBtnY + cboxBtnH * 1.1f * i, cboxBtnW, cboxBtnH), cboxBtnStrings[i], tabStyle);
                    }
                    else
                    {
                        GUI.color = new Color(1f, 1f, 1f, cboxPanelAlp);
                        GUI.DrawTexture(new Rect(cboxPanelX + cboxBtnX, cboxPanelY + cboxBtnY + cboxBtnH * 1.1f * i, cboxBtnW, cboxBtnH), tab);
                        GUI.color = new Color(0f, 0f, 0f, cboxPanelAlp);
                        GUI.Label(new Rect(cboxPanelX + cboxBtnX, cboxPanelY + cboxBtnY + cboxBtnH * 1.1f * i, cboxBtnW, cboxBtnH), cboxBtnStrings[i], tabStyle);

                    }
                }
                GUI.color = Color.white;
            }

            // The prompt overlay is drawn last among page overlays so it sits above the panel and
            // the instructions.
            if (ppalpha > 0f)
            {
                if (SCREEN_OFFSET > 0f)
                {
                    GUI.EndGroup();
                }

                GUI.color = new Color(1, 1, 1, ppalpha * .8f);
                GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), blackout);
                GUI.color = new Color(1, 1, 1, ppalpha);

                if (SCREEN_OFFSET > 0f)
                {
                    GUI.BeginGroup(new Rect(SCREEN_OFFSET, 0f, SCREEN_WIDTH, SCREEN_HEIGHT));
                }
                GUI.DrawTexture(new Rect(ppx, ppy, ppw, pph), saver.messageBox);
                GUI.Label(new Rect(ppx, ppy + pph * 0.05f, ppw, pph), ppmessage, messageBoxStyle);

                // Type 0 has a single centred Back button; type 1 has Get Pass on the left and
                // Back on the right.
                if (pptype == 0)
                {
                    if (ppcbs >= 1)
                    {
                        GUI.DrawTexture(new Rect(ppcbx, pplby, ppbw, ppbh), tab);
                        GUI.color = new Color(0, 0, 0, ppalpha);
                        GUI.Label(new Rect(ppcbx, pplby, ppbw, ppbh), "Back", tabStyle);
                        GUI.color = new Color(1, 1, 1, ppalpha);
                    }
                    else
                    {
                        GUI.DrawTexture(new Rect(ppcbx, pplby, ppbw, ppbh), tabSelected);
                        GUI.Label(new Rect(ppcbx, pplby, ppbw, ppbh), "Back", tabStyle);
                    }
                }
                else if (pptype == 1)
                {
                    if (pplbs >= 1)
                    {
                        GUI.DrawTexture(new Rect(pplbx, pplby, ppbw, ppbh), tab);
                        GUI.color = new Color(0, 0, 0, ppalpha);
                        GUI.Label(new Rect(pplbx, pplby, ppbw, ppbh), "Get Pass", tabStyle);
                        GUI.color = new Color(1, 1, 1, ppalpha);
                    }
                    else
                    {
                        GUI.DrawTexture(new Rect(pplbx, pplby, ppbw, ppbh), tabSelected);
                        GUI.Label(new Rect(pplbx, pplby, ppbw, ppbh), "Get Pass", tabStyle);
                    }

                    if (pprbs >= 1)
                    {
                        GUI.DrawTexture(new Rect(pprbx, pplby, ppbw, ppbh), tab);
                        GUI.color = new Color(0, 0, 0, ppalpha);
                        GUI.Label(new Rect(pprbx, pplby, ppbw, ppbh), "Back", tabStyle);
                        GUI.color = new Color(1, 1, 1, ppalpha);
                    }
                    else
                    {
                        GUI.DrawTexture(new Rect(pprbx, pplby, ppbw, ppbh), tabSelected);
                        GUI.Label(new Rect(pprbx, pplby, ppbw, ppbh), "Back", tabStyle);
                    }
                }
            }

            // Closes the group opened at the start of the frame.
            if (SCREEN_OFFSET > 0f)
            {
                GUI.EndGroup();
            }
        }

        // Dialogs are drawn after the group is closed, so they work in full-screen coordinates.
        if (nameDialog != null)
        {
            GUI.color = Color.white;
            nameDialog.OnGUI(1);
        }

        // The question dialog draws only on the cardbox page and only outside select mode,
        // matching the conditions under which Update drives it.
        if (questionDialog != null && drawCardbox && selectMode == 0)
        {
            GUI.color = Color.white;
            questionDialog.OnGUI(1);
        }

        // The progress box covers everything drawn before it; SCREEN_OFFSET is added by hand
        // because no group is open here.
        if (processRunning > -1)
        {
            GUI.color = new Color(1f, 1f, 1f, 0.8f);
            GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), blackout);
            GUI.color = Color.white;
            GUI.DrawTexture(new Rect(SCREEN_OFFSET + ppx, ppy, ppw, pph), saver.messageBox);
            GUI.Label(new Rect(SCREEN_OFFSET + ppx + ppw * 0.1f, ppy, ppw * 0.8f, pph), processString, messageBoxStyleCentered);
        }



        GUI.color = Color.white;
    }

    /// <summary>
    /// The saves page serves saved quizzes and cardboxes, so the delete target follows
    /// menuSelected.
    /// </summary>
    public void DeleteSavedQuiz(int i)
    {
        if (menuSelected == SAVES) { saver.DeleteSavedQuiz(i); }
        else { saver.DeleteCardbox(i); }
    }

    /// <summary>
    /// Deleting a custom list changes the tab count, so the layout is rebuilt.
    /// </summary>
    public void DeleteCustomQuiz(int i)
    {
        saver.DeleteCustomQuiz(i);
        UpdateGUI();
    }

    /// <summary>
    /// Decides whether list index i appears for the current slider entry. Mode exclusions come
    /// first: New Cardbox hides the EVEN lists, New Cardbox + hides more groups, and with Custom
    /// selected New Cardbox + also requires saver.CustomListAnagramsIncluded. Then the slider entry
    /// picks its groups.
    /// </summary>
    public bool ListIsIncluded(int i)
    {
        if (menuSelected == CARDBOX)
        {
            // 9 is the index of "Custom" in lengthSliderStrings.
            if (lsselected != 9)
            {
                if (i == Saver.SEVENS_EVEN || i == Saver.EIGHTS_EVEN || i == Saver.NINES_EVEN || i == Saver.SIXES_EVEN || i == Saver.FIVES_EVEN || i == Saver.FOURS_EVEN)
                {
                    return false;
                }
            }
        }
        else if (menuSelected == CARDBOXPLUS)
        {
            if (lsselected != 9)
            {
                if (i == Saver.FOURS_EVEN || i == Saver.FIVES_EVEN || i == Saver.SIXES_EVEN || i == Saver.SEVENS_EVEN || i == Saver.EIGHTS_EVEN || i == Saver.NINES_EVEN || i == Saver.SEVENS_STARTSWITH || i == Saver.EIGHTS_STARTSWITH || i == Saver.NINES_STARTSWITH || i == Saver.SEVENS_ENDSWITH || i == Saver.EIGHTS_ENDSWITH || i == Saver.NINES_ENDSWITH || i == Saver.FOURS_BLOCKERS || i == Saver.FIVES_BLOCKERS || i == Saver.SIXES_BLOCKERS)
                {
                    return false;
                }
            }
            else if (!saver.CustomListAnagramsIncluded(i))
            {
                return false;
            }
        }

        // The combined NEW_2019_All list is never offered here.
        if (i == Saver.NEW_2019_All)
        {
            return false;
        }

        // The index ranges depend on Saver numbering each length's lists contiguously; for
        // example, Fours (1) accepts FOURS_1000 through FOURS_5625 inclusive, five named extras
        // and NEW_2019_4s.
        switch (lsselected)
        {
            case 0:
                return i == Saver.THREES || i == Saver.TWOS || i == Saver.NEW_2019_2s || i == Saver.NEW_2019_3s;
            case 1:
                if (i >= Saver.FOURS_1000 && i <= Saver.FOURS_5625) { return true; }
                if (i == Saver.FOURS_BLOCKERS || i == Saver.FOURS_ESSLESS || i == Saver.FOURS_EVEN || i == Saver.FOURS_KJQXZ || i == Saver.FOURS_RANDOM) { return true; }
                return i == Saver.NEW_2019_4s;
            case 2:
                if (i >= Saver.FIVES_1000 && i <= Saver.FIVES_12917) { return true; }
                if (i == Saver.FIVES_BLOCKERS || i == Saver.FIVES_ESSLESS || i == Saver.FIVES_EVEN || i == Saver.FIVES_KJQXZ || i == Saver.FIVES_RANDOM) { return true; }
                return i == Saver.NEW_2019_5s;
            case 3:
                if (i >= Saver.SIXES_1000 && i <= Saver.SIXES_22938) { return true; }
                if (i == Saver.SIXES_BLOCKERS || i == Saver.SIXES_ESSLESS || i == Saver.SIXES_EVEN || i == Saver.SIXES_KJQXZ || i == Saver.SIXES_RANDOM) { return true; }
                return i == Saver.NEW_2019_6s;
            case 4:
                if (i >= Saver.SEVENS_1000 && i <= Saver.SEVENS_34171) { return true; }
                if (i == Saver.SEVENS_ANAG_1 || i == Saver.SEVENS_ANAG_2 || i == Saver.SEVENS_ANAG_MULTI || i == Saver.SEVENS_ENDSWITH || i == Saver.SEVENS_ESSLESS) { return true; }
                if (i == Saver.SEVENS_EVEN || i == Saver.SEVENS_KJQXZ || i == Saver.SEVENS_RANDOM || i == Saver.SEVENS_STARTSWITH) { return true; }
                return i == Saver.NEW_2019_7s;
            case 5:
                if (i >= Saver.EIGHTS_1000 && i <= Saver.EIGHTS_41883) { return true; }
                if (i == Saver.EIGHTS_ANAG_1 || i == Saver.EIGHTS_ANAG_2 || i == Saver.EIGHTS_ANAG_MULTI || i == Saver.EIGHTS_ENDSWITH || i == Saver.EIGHTS_ESSLESS) { return true; }
                if (i == Saver.EIGHTS_EVEN || i == Saver.EIGHTS_KJQXZ || i == Saver.EIGHTS_RANDOM || i == Saver.EIGHTS_STARTSWITH) { return true; }
                return i == Saver.NEW_2019_8s;
            case 6:
                if (i >= Saver.NINES_1000 && i <= Saver.NINES_42294) { return true; }
                if (i == Saver.NINES_ANAG_1 || i == Saver.NINES_ANAG_2 || i == Saver.NINES_ANAG_MULTI || i == Saver.NINES_ENDSWITH || i == Saver.NINES_ESSLESS) { return true; }
                if (i == Saver.NINES_EVEN || i == Saver.NINES_KJQXZ || i == Saver.NINES_RANDOM || i == Saver.NINES_STARTSWITH) { return true; }
                return i == Saver.NEW_2019_9s;
            case 7:
                // Popular (7) accepts every index from SEVENS_EVEN to THREES inclusive, plus the
                // NEW_2019 lists numbered below NEW_2019_All.
                if (i >= Saver.SEVENS_EVEN && i <= Saver.THREES) { return true; }
                return i >= Saver.NEW_2019_2s && i < Saver.NEW_2019_All;
            // All (8) and Custom (9) accept everything the mode checks above did not reject.
            default:
                return true;
        }
    }

    /// <summary>
    /// Polls the orientation once per second for as long as the component runs. On a change it
    /// starts the half-second relayout timer, so the layout follows a rotation within about 0.5 to
    /// 1.5 seconds.
    /// </summary>
    public IEnumerator ScreenChecker()
    {
        while (true)
        {
            if (lastOrientation == ScreenOrientation.Landscape)
            {
                if (Screen.height > Screen.width)
                {
                    screenShiftTimer = 0.5f;
                    lastOrientation = ScreenOrientation.Portrait;
                }
            }
            else
            {
                if (Screen.width > Screen.height)
                {
                    screenShiftTimer = 0.5f;
                    lastOrientation = ScreenOrientation.Landscape;
                }
            }

            yield return new WaitForSeconds(1f);
        }

    }

    /// <summary>
    /// Per-frame logic. Timers run first; then, when no process is running, scroll views, fades,
    /// overlays, page input and the two-phase tab handling run. Visible row windows are computed
    /// last, even while a process runs.
    /// </summary>
    private void Update()
    {


        // Each time the timer runs out, the banner is removed if Saver forces ads off or the top
        // menu is not showing; otherwise a banner is requested if ads are on and none exists. The
        // check then repeats every second.
        if (adTimer > 0f)
        {
            adTimer -= Time.deltaTime;
            if (adTimer <= 0f)
            {
                if (saver.killAdsOverride)
                {
                    DestroyBanner();
                }
                else
                {
                    if (menuSelected.Length <= 0)
                    {
                        if (adsEnabled > 0 && bannerView == null)
                        {
                            UpdateGUI();
                            RequestBanner();
                        }
                    }
                    else
                    {
                        DestroyBanner();
                    }
                }


                adTimer = 1f;
            }
        }

        if (screenShiftTimer > 0f)
        {
            screenShiftTimer -= Time.deltaTime;
            if (screenShiftTimer <= 0f)
            {
                ScreenInit();
            }
        }

        // With a process running, all of the input handling below is skipped.
        if (init && processRunning < 0)
        {
            bool overallActive = true;

            //Settings Page scrolling
            if (drawSettings)
            {
                if (settingsPageNum == 0)
                {
                    if (settingsView != null) { settingsView.Update(true); }
                }
                else
                {
                    sview.Update(true);
                }
            }

            //CardboxPage scrolling
            if (drawCardbox && cboxplusSV != null)
            {
                // While the panel or a question dialog covers the cardbox page, the view ignores
                // input and the search field is locked.
                if (cboxPanelAlp > 0 || (questionDialog != null && selectMode == 0))
                {
                    magActive = false;
                    cboxplusSV.Update(false, false);
                }
                else
                {
                    cboxplusSV.Update(true, true);

                    if (cboxplusSV.scrolling == 0)
                    {
                        magActive = true;
                        if (Input.GetMouseButton(0))
                        {
                            Vector3 point;
                            // Unity mouse y counts up from the bottom, while GUI y counts down
                            // from the top, so it is flipped, and the column offset is removed to
                            // reach layout coordinates.
                            point = new Vector3(Input.mousePosition.x - SCREEN_OFFSET, SCREEN_HEIGHT - Input.mousePosition.y, 0f);

                            // The icon's hit area reaches half an icon further left and is as tall
                            // as the field.
                            if (point.x >= magX - magW * .5f && point.x <= magX + magW && point.y >= magY && point.y <= magY + magtH)
                            {
                                magS = 0;
                            }
                            else
                            {
                                magS = 1;
                            }
                        }
                        else if (Input.GetMouseButtonUp(0))
                        {
                            // The search runs on the release only if the icon was still held when
                            // the mouse came up.
                            if (magS < 1) { CardboxPlusFindWord(magText); }
                            magS = 1;
                        }
                    }
                    else
                    {
                        magActive = false;
                        magS = 1;
                    }

                }
            }



            if (instphase == 1)
            {
                // The instruction card and the prompt fade at 4 units per second, so a full fade
                // takes a quarter second.
                if (instalpha < 1)
                {
                    instalpha += Time.deltaTime * 4;
                    if (instalpha >= 1)
                    {
                        instalpha = 1;
                    }
                }
            }
            else
            {
                if (instalpha > 0)
                {
                    instalpha -= Time.deltaTime * 4;
                    if (instalpha <= 0)
                    {
                        instalpha = 0;
                    }
                }
            }

            if (ppphase == 1)
            {
                if (ppalpha < 1)
                {
                    ppalpha += Time.deltaTime * 4;
                    if (ppalpha >= 1)
                    {
                        ppalpha = 1;
                    }
                }
            }
            else
            {
                if (ppalpha > 0)
                {
                    ppalpha -= Time.deltaTime * 4;
                    if (ppalpha <= 0)
                    {
                        ppalpha = 0;
                    }
                }
            }

            // The panel changes by a fixed MethodLib.FADE_SPEED per frame, not by elapsed time.
            if (drawCardbox && cboxPanelFade == 0)
            {
                if (cboxPanelAlp < 1)
                {
                    cboxPanelAlp += MethodLib.FADE_SPEED;
                    if (cboxPanelAlp >= 1)
                    {
                        cboxPanelAlp = 1;
                    }
                }
            }
            else
            {
                if (cboxPanelAlp > 0)
                {
                    cboxPanelAlp -= MethodLib.FADE_SPEED;
                    if (cboxPanelAlp <= 0)
                    {
                        cboxPanelAlp = 0;
                    }
                }
            }

            if (nameDialog != null)
            {
                // Dialogs receive the flipped mouse position without the column offset removed,
                // matching the full-screen coordinates they are drawn in.
                nameDialog.Update(new Vector3(Input.mousePosition.x, Screen.height - Input.mousePosition.y, 0f), true);
            }

            if (questionDialog != null && drawCardbox && selectMode == 0)
            {
                questionDialog.Update(new Vector3(Input.mousePosition.x, Screen.height - Input.mousePosition.y, 0f), true);
            }

            // The panel buttons respond only when the panel is fully shown and no dialog is open;
            // in every other case the selection is cleared.
            if (drawCardbox && cboxPanelAlp >= 1 && nameDialog == null && questionDialog == null)
            {
                if (Input.GetMouseButton(0))
                {
                    bool overButton = false;
                    Vector3 point;

                    point = new Vector3(Input.mousePosition.x - SCREEN_OFFSET, SCREEN_HEIGHT - Input.mousePosition.y, 0f);

                    if (point.x >= cboxPanelX + cboxBtnX && point.x <= cboxPanelX + cboxBtnX + cboxBtnW)
                    {
                        for (int i = 0; i < cboxBtnStrings.Length; i++)
                        {
                            if (point.y >= cboxPanelY + cboxBtnY + cboxBtnH * 1.1f * i && point.y <= cboxPanelY + cboxBtnY + cboxBtnH * 1.1f * i + cboxBtnH)
                            {
                                overButton = true;
                                cboxBtnS = i;
                                break;
                            }
                        }

                        if (!overButton)
                        {
                            cboxBtnS = -1;
                        }
                    }
                }
                else if (Input.GetMouseButtonUp(0))
                {
                    if (cboxBtnS > -1)
                    {

                        // Button 0 opens the list page and 1 the custom search page, both leaving
                        // the cardbox page; button 2 opens the naming dialog for an empty cardbox.
                        // Any release on a button fades the panel out.
                        if (cboxBtnS == 0)
                        {
                            drawScrollView = true;
                            drawCardbox = false;
                            UpdateGUI();
                        }
                        else if (cboxBtnS == 1)
                        {
                            drawCustom = true;
                            drawCardbox = false;
                            UpdateGUI();
                        }
                        else if (cboxBtnS == 2)
                        {
                            nameDialog = new NameDialog(this, NameDialog.CARDBOXPLUS_NAME_EMPTY);
                        }
                        cboxPanelFade = 1;
                    }
                    cboxBtnS = -1;
                }
            }
            else
            {
                cboxBtnS = -1;
            }


            // Not only is overallActive false if the question is occuring
            // But also no question overtop
            if (ppalpha > 0 || instalpha > 0 || saver.MainActive() == false || cboxPanelAlp > 0 || nameDialog != null || (questionDialog != null && drawCardbox && selectMode == 0))
            {
                overallActive = false;
            }

            // Settings objects receive overallActive so they ignore presses while an overlay, a
            // dialog or Saver's inactive state covers them.
            if (drawSettings)
            {
                for (int i = 0; i < settingsPage.Count; i++)
                {
                    settingsPage[i].mainActive = overallActive;
                }
            }

            // For a type 0 prompt, releasing on Back closes it; a release elsewhere only clears
            // the pressed state.
            if (ppalpha >= 1 && (pptype == 0))
            {
                if (Input.GetMouseButton(0))
                {
                    Vector3 point;

                    point = new Vector3(Input.mousePosition.x - SCREEN_OFFSET, SCREEN_HEIGHT - Input.mousePosition.y, 0f);

                    if (point.x >= ppcbx && point.x <= ppcbx + ppbw && point.y >= pplby && point.y <= pplby + ppbh)
                    {
                        ppcbs = .9f;
                    }
                    else
                    {
                        ppcbs = 1;
                    }
                }
                else if (Input.GetMouseButtonUp(0))
                {
                    if (ppcbs < 1)
                    {
                        ppphase = 0;
                    }

                    ppcbs = 1;
                }
            }

            // For a type 1 prompt, Get Pass opens Settings page 0, where the purchase entry sits,
            // and Back just closes the prompt.
            if (ppalpha >= 1 && (pptype == 1))
            {
                if (Input.GetMouseButton(0))
                {
                    Vector3 point;

                    point = new Vector3(Input.mousePosition.x - SCREEN_OFFSET, SCREEN_HEIGHT - Input.mousePosition.y, 0f);

                    if (point.x >= pplbx && point.x <= pplbx + ppbw && point.y >= pplby && point.y <= pplby + ppbh)
                    {
                        pplbs = .9f;
                        pprbs = 1f;
                    }
                    else if (point.x >= pprbx && point.x <= pprbx + ppbw && point.y >= pplby && point.y <= pplby + ppbh)
                    {
                        pplbs = 1f;
                        pprbs = .9f;
                    }
                    else
                    {
                        pplbs = 1f;
                        pprbs = 1f;
                    }
                }
                else if (Input.GetMouseButtonUp(0))
                {
                    if (pprbs < 1)
                    {
                        ppphase = 0;
                    }
                    else if (pplbs < 1)
                    {
                        drawSettings = true;
                        drawCustom = false;
                        menuSelected = SETTINGS;
                        settingsPageNum = 0;
                        UpdateGUI();
                        ppphase = 0;
                    }

                    pprbs = 1f;
                    pplbs = 1f;
                }
            }

            if (instalpha >= 1)
            {
                if (Input.GetMouseButton(0))
                {
                    Vector3 point;

                    point = new Vector3(Input.mousePosition.x - SCREEN_OFFSET, SCREEN_HEIGHT - Input.mousePosition.y, 0f);

                    // An arrow is tracked only when its page move is possible, so presses on an
                    // inactive arrow do nothing.
                    if (instpage > 0)
                    {
                        if (point.x >= leftx && point.x <= leftx + leftw && point.y >= lefty && point.y <= lefty + lefth)
                        {
                            lefts = .9f;
                        }
                        else
                        {
                            lefts = 1;
                        }
                    }

                    if (instpage < instmaxpage)
                    {
                        if (point.x >= rightx && point.x <= rightx + rightw && point.y >= righty && point.y <= righty + righth)
                        {
                            rights = .9f;
                        }
                        else
                        {
                            rights = 1;
                        }
                    }

                    if (point.x >= centerx && point.x <= centerx + centerw && point.y >= centery && point.y <= centery + centerh)
                    {
                        centers = .9f;
                    }
                    else
                    {
                        centers = 1;
                    }

                }
                else if (Input.GetMouseButtonUp(0))
                {
                    // Back takes priority, then next, then previous, in case more than one scale
                    // is pressed.
                    if (centers < 1)
                    {
                        instphase = 0;
                    }
                    else if (rights < 1)
                    {
                        instpage += 1;
                    }
                    else if (lefts < 1)
                    {
                        instpage -= 1;
                    }

                    centers = 1;
                    rights = 1;
                    lefts = 1;
                }
            }

            if (drawSaves && overallActive)
            {

                Vector3 point;
                Vector3 contentPoint;

                point = new Vector3(Input.mousePosition.x - SCREEN_OFFSET, SCREEN_HEIGHT - Input.mousePosition.y, 0f);
                // contentPoint is the pointer inside the scroll content: the view origin is
                // subtracted and the scroll offset added.
                contentPoint = new Vector3(Input.mousePosition.x - customsvX - SCREEN_OFFSET, SCREEN_HEIGHT - Input.mousePosition.y - customsvY + customScrollPoint.y, 0f);
                if (menuSelected == SAVES) { customScrollTotalHeight = saveFileNames.Count * tabH; }
                else { customScrollTotalHeight = cardboxes.Count * tabH; }
                bool keepScroll = false;
                // Read before this frame updates the drag state, so the release that ends a drag
                // is not also taken as a tap.
                if (customScrollSelected == 2) { keepScroll = true; }
                // Dragging is allowed only when the content is taller than the view. A press
                // anchors at state 1, vertical movement beyond 8% of the height switches to state
                // 2 (153.6 px on a 1920-high screen), and in state 2 the view follows the pointer
                // by the change since the last frame.
                if (customScrollTotalHeight > customsvH)
                {
                    if (customScrollSelected == 0)
                    {
                        if (Input.GetMouseButtonDown(0))
                        {
                            customScrollAnchor = point;
                            customScrollSelected = 1;
                        }
                    }
                    else if (customScrollSelected == 1)
                    {
                        if (Mathf.Abs(point.y - customScrollAnchor.y) > SCREEN_HEIGHT * .08f)
                        {
                            customScrollAnchor = point;
                            customScrollSelected = 2;
                        }
                    }
                    else if (customScrollSelected == 2)
                    {
                        float scrollDelta = customScrollAnchor.y - point.y;

                        customScrollPoint = new Vector2(0, customScrollPoint.y + scrollDelta);
                        customScrollAnchor = point;
                    }
                }
                else
                {
                    customScrollSelected = 0;
                }

                if ((Input.GetMouseButtonUp(0)))
                {

                    if (!keepScroll && overallActive)
                    {
                        // A tap left of the delete column selects row floor(y / tabH); with tabH
                        // 96, y 250 gives row 2. Tapping the selected row clears the selection,
                        // and indices outside the list are ignored.
                        if ((contentPoint.x >= 0) && (contentPoint.x < saveDelX))
                        {
                            int ind = Mathf.FloorToInt(contentPoint.y / tabH);
                            if (menuSelected == SAVES)
                            {
                                if (ind >= 0 && ind < saveFileNames.Count)
                                {
                                    if (ind == saveFileSelected) { saveFileSelected = -1; }
                                    else { saveFileSelected = ind; }
                                }
                            }
                            else
                            {
                                if (ind >= 0 && ind < cardboxes.Count)
                                {
                                    if (ind == saveFileSelected) { saveFileSelected = -1; }
                                    else { saveFileSelected = ind; }
                                }
                            }
                        }
                    }
                    customScrollSelected = 0;
                }

                if (!keepScroll && overallActive)
                {
                    if (Input.GetMouseButton(0))
                    {
                        // A press counts on a delete button only inside the column, inside the
                        // view's visible height and inside the content; a press on a new row
                        // restarts at status 0, and a press on an armed row moves it to 2.
                        if ((contentPoint.x >= saveDelX) && (contentPoint.x <= (saveDelX + saveDelW)) && point.y >= customsvY && point.y <= customsvY + customsvH && contentPoint.y >= 0 && contentPoint.y < customScrollTotalHeight)
                        {
                            int row = Mathf.FloorToInt(contentPoint.y / tabH);
                            if (saveDelSelected != row)
                            {
                                saveDelSelected = row;
                                saveDelStatus = 0;
                            }
                            else
                            {
                                if (saveDelStatus == 1) { saveDelStatus = 2; }
                            }
                        }
                    }
                    else if (Input.GetMouseButtonUp(0))
                    {
                        if (saveDelSelected > -1)
                        {
                            // Releasing a first press arms the row and sets saveDelTimer to 1.5,
                            // which counts down each frame; releasing a second press deletes it;
                            // any other status disarms it.
                            if (saveDelStatus == 0)
                            {
                                saveDelStatus = 1;
                                saveDelTimer = 1.5f;
                            }
                            else if (saveDelStatus == 2)
                            {
                                DeleteSavedQuiz(saveDelSelected);

                                saveDelSelected = -1;
                                saveDelStatus = 0;
                                saveFileSelected = -1;
                            }
                            else
                            {
                                saveDelStatus = 0;
                                saveDelSelected = -1;
                            }
                        }
                    }

                    if (saveDelTimer > 0)
                    {
                        saveDelTimer -= Time.deltaTime;
                        if (saveDelTimer <= 0f)
                        {
                            saveDelStatus = 0;
                            saveDelSelected = -1;
                        }
                    }
                }
                else
                {
                    // When a drag is under way or the page is covered, any delete in progress is
                    // cancelled.
                    saveDelSelected = -1;
                    saveDelStatus = 0;
                }
            }

            if (drawCustom && overallActive)
            {

                Vector3 point;
                Vector3 contentPoint;
                point = new Vector3(Input.mousePosition.x - SCREEN_OFFSET, SCREEN_HEIGHT - Input.mousePosition.y, 0f);
                contentPoint = new Vector3(Input.mousePosition.x - customsvX - SCREEN_OFFSET, SCREEN_HEIGHT - Input.mousePosition.y - customsvY + customScrollPoint.y, 0f);

                float cusscrollheight = 0f;

                bool keepScroll = false;
                if (customScrollSelected == 2) { keepScroll = true; }


                if (customPage != null)
                {
                    // The new row is placed at the top for now; the stacking loop below gives it
                    // its real position in the same pass.
                    if (addingFilter)
                    {
                        CustomFilter cf = new CustomFilter();
                        cf.ypos = 0f;
                        cf.xpos = SCREEN_WIDTH * .05f - customsvX;
                        cf.CalcDimens(SCREEN_WIDTH, SCREEN_HEIGHT, SCREEN_OFFSET);
                        customPage.Add(cf);


                        addingFilter = false;
                    }

                    if (removingFilter >= 0)
                    {
                        // Removing the last row resets it instead, so the list keeps that row; any
                        // other row is taken out.
                        if (removingFilter == customPage.Count - 1)
                        {
                            customPage[removingFilter].Reset();
                        }
                        else
                        {
                            customPage.RemoveAt(removingFilter);
                        }
                        removingFilter = -1;
                    }


                    // Each row's y is the sum of the heights of the rows above it. A row is told
                    // to ignore input while dragging or when the pointer is above or below the
                    // view, and filterCount, the rows not marked preadd, is given to every row.
                    int filterCount = 0;
                    for (int i = 0; i < customPage.Count; i++)
                    {
                        if (i != 0)
                        {
                            customPage[i].ypos = cusscrollheight;
                        }
                        else
                        {
                            customPage[i].ypos = 0f;
                        }
                        customPage[i].Update(contentPoint, keepScroll || point.y < customsvY || point.y > customsvY + customsvH);
                        customPage[i].filterIndex = i;
                        cusscrollheight += customPage[i].CalcHeight();
                        if (!customPage[i].preadd) { filterCount++; }
                    }
                    for (int i = 0; i < customPage.Count; i++)
                    {
                        customPage[i].numFiltersMain = filterCount;
                    }
                }

                // The total height is updated only when it changes by more than a pixel.
                if (Mathf.Abs(cusscrollheight - customScrollTotalHeight) > 1)
                {
                    customScrollTotalHeight = cusscrollheight;
                }

                if (customScrollTotalHeight > customsvH)
                {
                    if (customScrollSelected == 0)
                    {
                        if (Input.GetMouseButtonDown(0))
                        {
                            customScrollAnchor = point;
                            customScrollSelected = 1;
                        }
                    }
                    else if (customScrollSelected == 1)
                    {
                        if (Mathf.Abs(point.y - customScrollAnchor.y) > SCREEN_HEIGHT * .08f)
                        {
                            customScrollAnchor = point;
                            customScrollSelected = 2;
                        }
                    }
                    else if (customScrollSelected == 2)
                    {
                        float scrollDelta = customScrollAnchor.y - point.y;

                        customScrollPoint = new Vector2(0, customScrollPoint.y + scrollDelta);
                        customScrollAnchor = point;
                    }
                }
                else
                {
                    customScrollSelected = 0;
                }



                if ((Input.GetMouseButtonUp(0)))
                {
                    customScrollSelected = 0;
                }

                // The include-anagrams switch flips on the press itself and is locked in
                // cardbox-plus mode.
                if (Input.GetMouseButtonDown(0) && (point.x >= flipX) && (point.x <= (flipX + flipW)) && (point.y >= flipY) && (point.y <= (flipY + flipH)) && !saver.IsCardboxPlus())
                {
                    knobSliding = 1 - knobSliding;
                }

                if (Input.GetMouseButton(0))
                {
                    // The help button's hit area reaches half a button beyond each edge.
                    if (point.x >= qmx - qmw * .5f && point.x <= qmx + qmw * 1.5f && point.y >= qmy - qmh * .5f && point.y <= qmy + qmh * 1.5f)
                    {
                        qms = .9f;
                    }
                    else
                    {
                        qms = 1f;
                    }
                }
                else if (Input.GetMouseButtonUp(0))
                {
                    if (qms < 1)
                    {
                        instphase = 1;
                    }
                    qms = 1;
                }

                if (knobSliding == 0)
                {
                    if (knobPosition > 0)
                    {
                        knobPosition -= Time.deltaTime * 4;
                        if (knobPosition <= 0)
                        {
                            knobPosition = 0f;
                        }
                    }
                }
                else
                {
                    if (knobPosition < 1)
                    {
                        knobPosition += Time.deltaTime * 4;
                        if (knobPosition >= 1)
                        {
                            knobPosition = 1f;
                        }
                    }
                }

                // The knob's x follows the animated position; with a 5.76–218.88 range, position
                // 0.5 gives 112.32.
                fknobX = fknobMinX + (fknobMaxX - fknobMinX) * knobPosition;
            }

            if (Input.GetMouseButtonDown(0) && overallActive && !saver.killAdsOverride)
            {
                Vector3 point = Input.mousePosition;
                point = new Vector3(point.x - SCREEN_OFFSET, SCREEN_HEIGHT - point.y, point.z);

                // Each press inside the banner rectangle counts; the fifth calls saver.KillAds and
                // resets the counter.
                if (point.x >= bannerX && point.x <= bannerX + bannerW && point.y >= bannerY && point.y <= bannerY + bannerH)
                {
                    bannerClicked++;
                    bannerTimer = 2f;
                    if (bannerClicked >= 5)
                    {
                        bannerClicked = 0;
                        bannerTimer = 0f;
                        saver.KillAds();
                    }
                }
            }

            // Held-button phase: only highlights and drag state change here, and the actions run
            // in the release branch below on whatever is still highlighted.
            if (Input.GetMouseButton(0) && overallActive)
            {
                bool keepScroll = false;

                if (drawCustom || drawSaves)
                {
                    if (customScrollSelected == 2) { keepScroll = true; }
                }

                bool buttonSelected = false;
                Vector3 point;
                point = Input.mousePosition;
                point = new Vector3(point.x - SCREEN_OFFSET, SCREEN_HEIGHT - point.y, point.z);

                // List drag: movement stops at the top and bottom ends. In state 1, movement above
                // the minimum adds twice its size to svThreshTimer, which otherwise decays, and
                // passing the threshold switches to state 2 and releases every tab; in state 2 the
                // list moves 1.5 times the pointer's movement.
                if (svScrolling > 0)
                {
                    float change = svScrollAnchor.y - point.y;

                    if ((scrollPos.y == 0) && (change < 0))
                    {
                        change = 0;
                    }

                    if ((scrollPos.y == (totalHeight - svh)) && (change > 0))
                    {
                        change = 0;
                    }

                    if (svScrolling == 1)
                    {
                        if (Mathf.Abs(change) > svMinScrollThreshold)
                        {
                            svThreshTimer += Mathf.Abs(change) * 2f;
                        }

                        if (svThreshTimer > svScrollThreshold)
                        {
                            svScrolling = 2;
                            for (int i = 0; i < numTabs; i++)
                            {
                                tabS[i] = 1f;
                            }
                        }
                        else if (svThreshTimer > Time.deltaTime * svMinScrollThreshold)
                        {
                            svThreshTimer -= Time.deltaTime * svMinScrollThreshold;
                        }
                        else { svThreshTimer = 0f; }

                        svScrollAnchor = point;
                    }
                    else
                    {
                        scrollPos = new Vector2(scrollPos.x, scrollPos.y + change * 1.5f);
                        svScrollAnchor = point;
                    }
                }

                if (svScrolling <= 1)
                {
                    // A press inside the list area while the slider is idle is converted to
                    // content coordinates and flagged for the tab hit test further down.
                    if (drawScrollView && (lsks >= 1f) && point.x >= svx && point.x <= svx + svw && point.y >= svy && point.y <= svy + svh)
                    {
                        point = new Vector3(point.x - svx, point.y + scrollPos.y - svy, point.z);
                        buttonSelected = true;
                    }
                    else if (drawSettings)
                    {
                        if (point.x >= bbx && point.x <= bbx + bbw && point.y >= bby && point.y <= bby + bbh)
                        {
                            bbs = .9f;
                        }
                        else
                        {
                            bbs = 1f;
                        }

                        if (point.x >= pbx && point.x <= pbx + pbw && point.y >= pby && point.y <= pby + pbh)
                        {
                            pbs = .9f;
                        }
                        else
                        {
                            pbs = 1;
                        }
                    }
                    else
                    {
                        // Back, Proceed, New and the locked name field are hit-tested on the
                        // custom, saves and cardbox-grid pages, but not during a drag or while the
                        // grid is scrolling.
                        if ((drawCustom || drawSaves || (drawCardbox && cardboxPlusSelected == null && cboxplusSV != null && cboxplusSV.scrolling == 0)) && !keepScroll)
                        {
                            if (point.x >= bbx && point.x <= bbx + bbw && point.y >= bby && point.y <= bby + bbh)
                            {
                                bbs = .9f;
                            }
                            else
                            {
                                bbs = 1f;
                            }

                            if (point.x >= pbx && point.x <= pbx + pbw && point.y >= pby && point.y <= pby + pbh)
                            {
                                pbs = .9f;
                            }
                            else
                            {
                                pbs = 1;
                            }

                            if (menuSelected == CARDBOX)
                            {
                                if (point.x >= nbx && point.x <= nbx + nbw && point.y >= nby && point.y <= nby + nbh)
                                {
                                    nbs = .9f;
                                }
                                else
                                {
                                    nbs = 1;
                                }
                            }

                            if (drawCustom && adsEnabled == 1)
                            {
                                if ((point.x >= tfX - tfW / 2f) && (point.x <= (tfX - tfW / 2f + tfW * 1.5f)) && (point.y >= (tfY - tfH * 1.4f)) && (point.y <= (tfY - tfH * 1.4f + tfH)))
                                {
                                    tfS = .9f;
                                }
                                else
                                {
                                    tfS = 1f;
                                }
                            }
                        }
                        else if (drawCardbox && cardboxPlusSelected != null && cboxplusSV != null && cboxplusSV.scrolling == 0)
                        {
                            bool btnUpdated = false;
                            if (selectMode == 0)
                            {
                                for (int i = 0; i < cboxQnBtnX.Length; i++)
                                {
                                    if (point.x >= cboxQnBtnX[i] && point.x <= cboxQnBtnX[i] + pbw && point.y >= cboxQnBtnY[i] && point.y <= cboxQnBtnY[i] + pbh)
                                    {
                                        btnUpdated = true;
                                        cboxQnBtnSelected = i;
                                        break;
                                    }
                                }
                                selBtnS = -1;
                            }
                            else
                            {
                                cboxQnBtnSelected = -1;
                                if (point.x >= selBtnX && point.x <= selBtnX + pbw && point.y >= selbtnY && point.y <= selbtnY + pbh)
                                {
                                    btnUpdated = true;
                                    selBtnS = 0;
                                }
                                else if (point.x >= selBtnX && point.x <= selBtnX + pbw && point.y >= selbtnY + pbh * 1.1f && point.y <= selbtnY + pbh * 2.1f)
                                {
                                    btnUpdated = true;
                                    selBtnS = 1;
                                }
                                else
                                {
                                    selBtnS = -1;
                                }
                            }

                            if (!btnUpdated)
                            {
                                selBtnS = -1;
                                cboxQnBtnSelected = -1;
                                for (int i = 0; i < cboxQnArrowX.Length; i++)
                                {
                                    if (point.x >= cboxQnArrowX[i] && point.x <= cboxQnArrowX[i] + cboxQnArrowW && point.y >= cboxQnArrowY && point.y <= cboxQnArrowY + cboxQnArrowH)
                                    {
                                        btnUpdated = true;
                                        cboxQnArrowSelected = i;
                                        break;
                                    }
                                }

                                if (!btnUpdated)
                                {
                                    cboxQnArrowSelected = -1;
                                }
                            }
                        }
                        else if (drawScrollView) // Draw Scroll View
                        {
                            if (point.x >= bbx && point.x <= bbx + bbw && point.y >= bby && point.y <= bby + bbh)
                            {
                                bbs = .9f;
                            }
                            else
                            {
                                bbs = 1f;
                            }


                            if (lsks >= 1f)
                            {
                                // Length Slider
                                if (!buttonSelected)
                                {
                                    // The knob can be grabbed within half a knob to either side
                                    // and a quarter knob above or below, but not when the press is
                                    // inside the list.
                                    if (point.x >= lskx - lskw * .5f && point.x <= lskx + lskw * 1.5f && point.y >= lsky - lskh * .25f && point.y <= lsky + lskh * 1.25f)
                                    {
                                        lsks = .9f;
                                        anchor = point;
                                    }
                                }
                            }
                            else
                            {

                                // While dragged, the knob centres on the pointer within its range.
                                // Each tenth of the travel selects one entry: at 35% of the
                                // travel, round(−0.5 + 10·0.35) = 3 selects Sixes. A change of
                                // entry refilters the lists.
                                lskx = Mathf.Clamp(point.x - lskw / 2, lskminx, lskmaxx);
                                anchor = point;

                                int val = Mathf.Clamp(Mathf.RoundToInt(-0.5f + lengthSliderStrings.Length * (lskx - lskminx) / (lskmaxx - lskminx)), 0, lengthSliderStrings.Length - 1);
                                if (val != lsselected)
                                {
                                    lsselected = val;
                                    FilterLists();
                                }
                            }
                        }
                        else
                        {
                            bbs = 1f;
                        }
                    }

                    // Tabs are hit-tested on pages without the list view, or on the list page when
                    // the press is inside the list or a drag has not started yet.
                    if ((!drawScrollView) || (drawScrollView && (buttonSelected || svScrolling == 1)))
                    {
                        int scrollSelected = -1;
                        for (int i = 0; i < numTabs; i++)
                        {
                            if (lsks >= 1f && !keepScroll)
                            {
                                // On the top menu, tabs 5 to 7 accept presses even when grayed, so
                                // their release can show the purchase prompt; elsewhere only
                                // active tabs respond.
                                if (!drawScrollView && ((i == 5) || i == 6 || i == 7) || tabActive[i])
                                {
                                    if ((point.x >= tabX[i]) && (point.x <= (tabX[i] + tabW)) && (point.y >= tabY[i]) && (point.y <= (tabY[i] + tabH)))
                                    {
                                        tabS[i] = .9f;
                                        scrollSelected = i;
                                    }
                                    else
                                    {
                                        tabS[i] = 1;
                                    }
                                }
                                else
                                {
                                    tabS[i] = 1;
                                }
                            }
                            else
                            {
                                tabS[i] = 1;
                            }
                        }
                        // Tooltips are for word lists only. Holding the same tab for tooltipThresh
                        // seconds fixes its tooltip: its height comes from the style at 95% of the
                        // tooltip width, and it is placed just above the tab, allowing for scroll.
                        if (scrollSelected > -1 && drawScrollView && lsselected != (lengthSliderStrings.Length - 1))
                        {
                            if (tooltipSelected != scrollSelected)
                            {
                                tooltipTimer += Time.deltaTime;
                                if (tooltipTimer >= tooltipThresh)
                                {
                                    ttiph = tooltipStyle.CalcHeight(new GUIContent(tooltips[scrollSelected]), ttipw * 0.95f);
                                    ttipy = svy + tabY[scrollSelected] - scrollPos.y - ttiph;
                                    tooltipSelected = scrollSelected;
                                    tooltipFade = 0;
                                }
                            }
                            else
                            {
                                tooltipTimer = 0f;
                            }
                        }
                        else { tooltipTimer = 0f; tooltipFade = 1; }

                        // A press on empty list space starts measuring a possible drag, but only
                        // when the list is taller than its view.
                        if (drawScrollView && scrollSelected < 0)
                        {
                            if (totalHeight > svh)
                            {
                                if (svScrolling == 0)
                                {
                                    svScrolling = 1;
                                    svScrollAnchor = new Vector3((Input.mousePosition.x - SCREEN_OFFSET), SCREEN_HEIGHT - Input.mousePosition.y, 0f);
                                    svAnchorPerc = svScrollPerc;
                                }
                            }
                        }
                    }
                    else
                    {


                        for (int i = 0; i < numTabs; i++)
                        {
                            tabS[i] = 1f;
                        }
                    }
                    svThreshTimer = 0f;
                }
            }
            else if (Input.GetMouseButtonUp(0))
            {
                // When the page is covered, a release only clears the pressed states, so no hidden
                // control acts.
                if (!overallActive)
                {
                    szbMouseOver = -1;
                    lsks = 1f;
                    bbs = 1f;
                    pbs = 1f;
                    nbs = 1f;
                    tfS = 1f;
                    for (int i = 0; i < numTabs; i++)
                    {
                        tabS[i] = 1f;
                    }
                }
                else
                {
                    // A pending size choice is committed on release.
                    if (szbMouseOver > -1)
                    {
                        szbSelected = szbMouseOver;
                    }
                    szbMouseOver = -1;

                    if (svScrolling > 0)
                    {
                        svScrolling = 0;
                    }

                    lsks = 1f;

                    // A release on the locked name field opens the type 1 prompt pointing to the
                    // purchase.
                    if (tfS < 1f)
                    {
                        ppphase = 1;
                        pptype = 1;
                        ppmessage = "Sorry, this feature\nrequires a premium\npass!";
                    }
                    tfS = 1f;

                    // Back from Settings page 0 first checks the timed-mode inputs and stays on
                    // the page if they fail. From a list or custom page reached inside Cardbox +,
                    // it returns to the cardbox page; otherwise it resets to the top menu, saving
                    // the main file when leaving Settings.
                    if (bbs < 1)
                    {
                        bool navBack = true;

                        if (drawSettings)
                        {
                            if (settingsPageNum == 0)
                            {
                                navBack = ValidateTimedMode();
                            }
                        }

                        if (navBack)
                        {
                            if (menuSelected == CARDBOXPLUS && !drawCardbox)
                            {
                                drawCustom = false;
                                drawScrollView = false;
                                drawCardbox = true;
                                saver.NullifyCardboxPlus();
                                saver.SetCardboxPlus(true);
                            }
                            else
                            {
                                if (menuSelected.Equals(SETTINGS))
                                {
                                    saver.SaveMainFile();
                                }
                                menuSelected = "";
                                drawSettings = false;
                                drawScrollView = false;
                                drawCustom = false;
                                drawSaves = false;
                                drawCardbox = false;
                                saver.SetCardboxPlus(false);
                                saver.SetCardboxPlusName("");
                                ResetCardboxPlusPage();



                                saveDelSelected = -1;
                                saveFileSelected = -1;
                                settingsPageNum = 0;
                            }

                            // Restores the main colours, which matters when leaving the Customize
                            // page's preview colours.
                            RelayColors();
                            UpdateGUI();
                        }


                        bbs = 1f;
                    }

                    if (pbs < 1)
                    {
                        if (drawCustom)
                        {
                            // Proceed on the custom page stores the quiz name and the include-all
                            // setting; the setting is false only when the knob has fully reached
                            // 0. It then hands the filters to CheckFilters, and any input error
                            // becomes a prompt.
                            string s = VerifyInputCustoms();
                            if (s == "")
                            {
                                saver.SetCustomName(quizname);

                                if (knobPosition == 0f)
                                {
                                    saver.SetIncludeAllSetting(false);
                                }
                                else
                                {
                                    saver.SetIncludeAllSetting(true);
                                }

                                CheckFilters();
                            }
                            else
                            {
                                DisplayPrompt(s);
                            }
                        }
                        else if (drawSaves)
                        {
                            // With a row selected, a saved quiz loads by name, while a cardbox
                            // first sets the question count from the field and loads by its index.
                            if (saveFileSelected > -1)
                            {
                                if (menuSelected == SAVES)
                                {
                                    saver.LoadLevel(saveFileNames[saveFileSelected]);
                                }
                                else
                                {
                                    saver.SetCustomQuizNumQns(ValidateNum(listQns));
                                    saver.LoadLevel(cardboxes[saveFileSelected], saveFileSelected);
                                }
                            }
                        }
                        else if (drawCardbox)
                        {
                            // On the cardbox grid, Proceed is labelled Add New and fades in the
                            // add-cardbox panel.
                            cboxPanelFade = 0;
                        }
                        else if (drawSettings)
                        {
                            // Moving from Settings to Customize requires valid timed-mode inputs;
                            // going back from Customize needs no check.
                            if (settingsPageNum == 1 || ValidateTimedMode())
                            {
                                settingsPageNum = 1 - settingsPageNum;
                                RelayColors();
                                UpdateGUI();
                            }
                        }

                        pbs = 1f;
                    }
                    if (nbs < 1) { StartNewCardbox(); }
                    nbs = 1f;
                    bbs = 1f;

                    if (drawCardbox)
                    {
                        if (selectMode == 1)
                        {
                            // Confirm collects the alphagrams of the group-selected questions and
                            // clears their selection. CreateBank with addSel false keeps only
                            // alphagrams already in the cardbox.
                            if (selBtnS == 0)
                            {
                                List<string> words = new List<string>();
                                for (int i = 0; i < allQuestions.Count; i++)
                                {
                                    if (allQuestions[i].groupSelected)
                                    {
                                        words.Add(allQuestions[i].alphagram);
                                        allQuestions[i].groupSelected = false;
                                    }
                                }
                                SetSelectMode(0);
                                CreateBank(words, false);
                            }
                            else if (selBtnS == 1)
                            {
                                for (int i = 0; i < allQuestions.Count; i++)
                                {
                                    allQuestions[i].groupSelected = false;
                                }
                                SetSelectMode(0);
                            }
                        }
                    }

                    selBtnS = -1;

                    if (drawCardbox && cardboxPlusSelected != null)
                    {
                        // BACK clears the selection, which returns to the grid on the next layout;
                        // any other code opens a CardboxQnDialog with fresh, empty bank lists.
                        if (cboxQnBtnSelected > -1)
                        {
                            if (cboxQnCodes[cboxQnBtnSelected] == CardboxQnDialog.BACK)
                            {
                                cardboxPlusSelected = null;
                                UpdateGUI();
                            }
                            else
                            {
                                dialogWordBanks = new List<WordBank>();
                                wordBankHolders = new List<WordBankHolder>();

                                questionDialog = new CardboxQnDialog(this, cboxQnCodes[cboxQnBtnSelected], null, cardboxPlusSelected);
                            }
                        }

                        if (cboxQnArrowSelected > -1)
                        {
                            // Arrows 0 and 5 call ScrollVert with −1 and 1, arrows 1 and 4 with
                            // −0.1 and 0.1, and arrows 2 and 3 move by one view height through
                            // ScrollVertAbs.
                            if (cboxQnArrowSelected == 0) { cboxplusSV.ScrollVert(-1f); }
                            else if (cboxQnArrowSelected == 1) { cboxplusSV.ScrollVert(-0.1f); }
                            else if (cboxQnArrowSelected == 2) { cboxplusSV.ScrollVertAbs(-cboxplusSV.height); }
                            else if (cboxQnArrowSelected == 3) { cboxplusSV.ScrollVertAbs(cboxplusSV.height); }
                            else if (cboxQnArrowSelected == 4) { cboxplusSV.ScrollVert(0.1f); }
                            else if (cboxQnArrowSelected == 5) { cboxplusSV.ScrollVert(1f); }
                        }
                        cboxQnBtnSelected = -1;
                        cboxQnArrowSelected = -1;
                    }

                    // Any tab still pressed on release acts: on the top menu by its label, on the
                    // list page by starting a quiz or cardbox from that list.
                    for (int i = 0; i < numTabs; i++)
                    {
                        if (tabS[i] < 1)
                        {
                            if (drawScrollView == false)
                            {
                                switch (tabNames[i])
                                {
                                    case QUICKPLAY:
                                        {
                                            // Quick Play picks a random list code and a random
                                            // size from 0 to 2; the integer form of Random.Range
                                            // excludes the upper bound 3.
                                            Saver s = GameObject.Find("Saver").GetComponent<Saver>();
                                            int code = s.RandomCode();
                                            s.SetSizeSetting(Random.Range(0, 3));
                                            s.DisplayQuickPlay(code);
                                            s.LoadLevel(code);
                                        }
                                        break;
                                    // Exit writes the main file, quizzes, cardbox list and
                                    // cardbox-plus data before quitting.
                                    case EXIT:
                                        saver.SaveMainFile();
                                        saver.SaveQuizzes();
                                        saver.SaveCardboxList();
                                        saver.SaveCardboxesPlus(false);
                                        Application.Quit();

                                        break;
                                    case WORDLIST:
                                        menuSelected = WORDLIST;
                                        UpdateGUI();
                                        break;
                                    case SETTINGS:

                                        drawSettings = true;
                                        menuSelected = SETTINGS;
                                        settingsPageNum = 0;
                                        UpdateGUI();

                                        break;
                                    case CUSTOM:
                                        drawCustom = true;
                                        menuSelected = CUSTOM;
                                        UpdateGUI();

                                        break;
                                    case SAVES:
                                    case CARDBOX:

                                        // Saved Quizzes and Cardbox share the saves page, but both
                                        // need the ad-free tier.
                                        if (adsEnabled == 1)
                                        {
                                            ppphase = 1;
                                            ppmessage = "Sorry, this feature\nrequires a premium\npass!";
                                            pptype = 1;
                                        }
                                        else
                                        {
                                            drawSaves = true;
                                            menuSelected = tabNames[i];
                                            UpdateGUI();
                                        }

                                        break;
                                    case CARDBOXPLUS:

                                        // Cardbox + needs its own unlock, checked through
                                        // cboxEnabled.
                                        if (cboxEnabled == 0)
                                        {
                                            ppphase = 1;
                                            ppmessage = "Sorry, this feature\nrequires a cardbox plus\npass!";
                                            pptype = 1;
                                        }
                                        else
                                        {
                                            drawCardbox = true;
                                            saver.SetCardboxPlus(true);
                                            menuSelected = tabNames[i];
                                            UpdateGUI();
                                        }

                                        break;

                                }
                            }
                            else
                            {
                                Saver s = GameObject.Find("Saver").GetComponent<Saver>();
                                // Custom lists: the first Cardbox argument is 1 here and 0 for
                                // word lists below. AddCardbox returns false when a cardbox for
                                // this list is already active, and that is reported in a prompt.
                                if (lsselected == lengthSliderStrings.Length - 1)
                                {
                                    //Custom List
                                    s.SetCustomQuizNumQns(ValidateNum(listQns));
                                    if (menuSelected == CARDBOX)
                                    {
                                        Cardbox c = new Cardbox(1, i, tabNames[i], s.GetTimeStamp(), s.GetDictionary());
                                        if (s.AddCardbox(c))
                                        {
                                            s.SetActiveCardbox();
                                            s.LoadCustomController(tabNames[i], ValidateNum(listQns));
                                        }
                                        else
                                        {
                                            DisplayPrompt("Oops, you already have\nan active cardbox\nwith this list!");
                                        }
                                    }
                                    else if (menuSelected == CARDBOXPLUS)
                                    {
                                        // Without an active cardbox plus, the list name is stored
                                        // in Saver and a name is asked for first;
                                        // DestroyNameDialog continues the load.
                                        if (s.GetActiveCardboxPlus() == null)
                                        {
                                            s.SetCardboxCustomLoadLevel(tabNames[i]);
                                            nameDialog = new NameDialog(this, NameDialog.CARDBOXPLUS_NAME);
                                        }
                                        else
                                        {
                                            s.LoadCustomController(tabNames[i], ValidateNum(listQns));
                                        }

                                    }
                                    else
                                    {
                                        s.LoadCustomController(tabNames[i], ValidateNum(listQns));
                                    }
                                }
                                else
                                {
                                    //WordList
                                    s.SetCustomQuizNumQns(ValidateNum(listQns));
                                    // Word lists: if Saver already has an active cardbox plus, the
                                    // list loads straight into it; otherwise the index is kept in
                                    // cardboxLoadLevel and a naming dialog opens.
                                    s.SetCardboxPlus(false);
                                    if (menuSelected == CARDBOX)
                                    {
                                        Cardbox c = new Cardbox(0, i, tabNames[i], s.GetTimeStamp(), s.GetDictionary());
                                        if (s.AddCardbox(c))
                                        {
                                            s.SetActiveCardbox();
                                            s.DisplayQuickPlay(i);
                                            s.LoadLevel(i);
                                        }
                                        else
                                        {
                                            DisplayPrompt("Oops, you already have\nan active cardbox\nwith this list!");
                                        }
                                    }
                                    else if (menuSelected == CARDBOXPLUS)
                                    {
                                        //Needs to select an existing cardbox or create it
                                        cardboxLoadLevel = i;
                                        if (s.GetActiveCardboxPlus() == null)
                                        {
                                            nameDialog = new NameDialog(this, NameDialog.CARDBOXPLUS_NAME);
                                        }
                                        else
                                        {
                                            s.LoadLevel(i);
                                        }

                                    }
                                    else
                                    {

                                        s.DisplayQuickPlay(i);
                                        s.LoadLevel(i);
                                    }
                                }
                            }
                        }
                        // Each tab's pressed state is cleared once its release has been handled.
                        tabS[i] = 1f;
                    }

                }
            }
            else
            {
                // With no button held or released this frame, the drag measure resets and the
                // tooltip starts fading out.
                svThreshTimer = 0f;
                tooltipFade = 1;
            }

            // Tooltips fade at 4 units per second; when fully faded the selection is cleared, so
            // the same tab can show its tooltip again.
            if (tooltipFade == 0)
            {
                if (tooltipAlpha < 1f)
                {
                    tooltipAlpha += 4f * Time.deltaTime;
                    if (tooltipAlpha >= 1f)
                    {
                        tooltipAlpha = 1f;
                    }
                }
            }
            else if (tooltipAlpha > 0)
            {
                tooltipAlpha -= 4f * Time.deltaTime;
                if (tooltipAlpha <= 0f)
                {
                    tooltipSelected = -1;
                    tooltipAlpha = 0f;
                }
            }

            if (overallActive && drawScrollView && (lsselected == lengthSliderStrings.Length - 1) && numTabs > 0)
            {
                Vector3 point = new Vector3(Input.mousePosition.x - SCREEN_OFFSET, SCREEN_HEIGHT - Input.mousePosition.y, 0f);

                // Delete buttons for custom lists on the list page; a press counts only in the
                // delete column and inside the list's visible height.
                if (point.x >= saveDelX && point.x <= saveDelX + saveDelW && point.y >= svy && point.y <= svy + svh)
                {
                    Vector3 contentPoint = new Vector3(point.x, point.y + scrollPos.y - svy, 0f);

                    if (Input.GetMouseButton(0))
                    {
                        if ((contentPoint.x > saveDelX) && (contentPoint.x < (saveDelX + saveDelW)))
                        {
                            // The row is estimated from y, then checked against the real tab
                            // positions of that row and its two neighbours; with no match it
                            // becomes −1. With tabY[0] 0 and tabH 100, y 230 gives floor(230/110)
                            // = 2, inside row 2's span of 220–320. y 215 gives row 1 (110–210),
                            // misses it and both neighbours, and falls in a gap.
                            int row = Mathf.Clamp(Mathf.FloorToInt((contentPoint.y + tabY[0]) / (tabH * 1.1f)), 0, numTabs - 1);
                            bool rowFound = false;
                            if (!((contentPoint.y > tabY[row]) && (contentPoint.y < (tabY[row] + (tabH)))))
                            {
                                if ((row < numTabs - 1) && (contentPoint.y > tabY[row + 1]) && (contentPoint.y < (tabY[row + 1] + tabH)))
                                {
                                    row++;
                                    rowFound = true;
                                }

                                if (!rowFound)
                                {
                                    if ((row > 0) && (contentPoint.y > tabY[row - 1]) && (contentPoint.y < (tabY[row - 1] + tabH)))
                                    {
                                        row--;
                                        rowFound = true;
                                    }
                                }

                                if (!rowFound)
                                {
                                    row = -1;
                                }
                            }

                            if (saveDelSelected != row)
                            {
                                saveDelSelected = row;
                                saveDelStatus = 0;
                            }
                            else
                            {
                                if (saveDelStatus == 1) { saveDelStatus = 2; }
                            }
                        }
                    }
                    else if (Input.GetMouseButtonUp(0))
                    {
                        if (saveDelSelected > -1)
                        {
                            // The first release arms the delete for 2.5 seconds; a release after a
                            // second press deletes the list and refreshes the layout through
                            // DeleteCustomQuiz.
                            if (saveDelStatus == 0)
                            {
                                saveDelStatus = 1;
                                saveDelTimer = 2.5f;
                            }
                            else if (saveDelStatus == 2)
                            {
                                DeleteCustomQuiz(saveDelSelected);
                                saveDelSelected = -1;
                                saveDelStatus = 0;
                                saveFileSelected = -1;
                            }
                            else
                            {
                                saveDelStatus = 0;
                                saveDelSelected = -1;
                            }
                        }
                    }
                }
                else { saveDelSelected = -1; }
            }

            // Shared disarm timer for delete confirmations on any page.
            if (saveDelTimer > 0)
            {
                saveDelTimer -= Time.deltaTime;
                if (saveDelTimer <= 0f)
                {
                    saveDelSelected = -1;
                    saveDelStatus = 0;
                }
            }
        }

        if (drawScrollView && (lsselected == lengthSliderStrings.Length - 1))
        {

            if (numTabs > 0)
            {
                // Custom-list window, with two rows of margin on each side: scroll 520, tabH 100
                // and a view 800 tall give round(5.2) − 2 = 3 up to round(5.2 + 8 + 2) = 15,
                // clamped to the list.
                customListMinIndex = Mathf.Clamp(Mathf.RoundToInt(scrollPos.y / tabH) - 2, 0, numTabs - 1);
                customListMaxIndex = Mathf.Clamp(Mathf.RoundToInt((scrollPos.y / tabH) + (svh / tabH) + 2f), 0, numTabs - 1);
            }
            else
            {
                customListMinIndex = -1;
                customListMaxIndex = -1;
            }
        }

        if (drawSaves)
        {
            if (menuSelected.Equals(SAVES))
            {
                if (saveFileNames.Count > 0)
                {
                    // The same windowing for save rows, using the scroll offset of the saves view.
                    saveFilesMinIndex = Mathf.Clamp(Mathf.RoundToInt(customScrollPoint.y / tabH) - 2, 0, saveFileNames.Count - 1);
                    saveFilesMaxIndex = Mathf.Clamp(Mathf.RoundToInt((customScrollPoint.y / tabH) + (customsvH / tabH) + 2f), 0, saveFileNames.Count - 1);
                }
                else
                {
                    saveFilesMinIndex = -1;
                    saveFilesMaxIndex = -1;
                }
            }
            else if (menuSelected.Equals(CARDBOX))
            {
                if (cardboxes.Count > 0)
                {
                    saveFilesMinIndex = Mathf.Clamp(Mathf.RoundToInt(customScrollPoint.y / tabH) - 2, 0, cardboxes.Count - 1);
                    saveFilesMaxIndex = Mathf.Clamp(Mathf.RoundToInt((customScrollPoint.y / tabH) + (customsvH / tabH) + 2f), 0, cardboxes.Count - 1);
                }
                else
                {
                    saveFilesMinIndex = -1;
                    saveFilesMaxIndex = -1;
                }
            }

        }
    }

    /// <summary>
    /// Header select-all states go back to 0 so no header keeps its previous selection state into
    /// the new mode.
    /// </summary>
    public void SetSelectMode(int s)
    {
        selectMode = s;
        for (int i = 0; i < headerList.Length; i++)
        {
            headerList[i].selectMode = s;
            headerList[i].selectAllStatus = 0;
        }
    }

    public int ValidateNum(string str)
    {
        // Strip is given the digit set, and its result is parsed as an integer.
        str = MethodLib.Strip(str, "0123456789");

        if (str.Length > 0)
        {
            int value = Int32.Parse(str);

            // An empty result or a parsed 0 both give the default 50; "25" gives 25. The text
            // fields that feed this hold at most 6 characters, so the largest value reaching the
            // parse from them is 999999.
            if (value > 0)
            {
                return value;
            }
            else
            {
                return 50;
            }
        }
        else
        {
            return 50;
        }
    }

    void RequestBanner()
    {
        // Only on the ad tier and only on Android; any existing banner is destroyed first so at
        // most one is shown, at the bottom of the screen and of standard banner size.
        if (adsEnabled == 1)
        {
            string adUnitId = "";

            if (Application.platform == RuntimePlatform.Android) //Real Ad
            {
                DestroyBanner();
                adUnitId = "YOUR_ADMOB_BANNER_AD_UNIT_ID";
                bannerView = new BannerView(adUnitId, AdSize.Banner, AdPosition.Bottom);
                AdRequest request = new AdRequest.Builder().Build();
                bannerView.LoadAd(request);
            }
        }
        else { Debug.Log("Not requesting banner ads disabled " + Random.Range(0, 1000)); }
    }

    void DestroyBanner()
    {
        // Does nothing if there is no banner or the platform is not Android.
        if (Application.platform == RuntimePlatform.Android && bannerView != null)
        {
            bannerView.Destroy();
            bannerView = null;
        }
    }

    public string VerifyInputCustoms()
    {
        // Returns an empty string when the input is acceptable, or an error message otherwise. The
        // question count is stored in Saver as soon as it parses, before the name is checked, and
        // an empty name passes without a uniqueness check.
        quizQns = MethodLib.Strip(quizQns, "0123456789");
        if (quizQns.Length > 0)
        {
            saver.SetCustomQuizNumQns(int.Parse(quizQns));
            if (quizname != "" && quizname.Length > 0)
            {
                if (saver.CheckCustomName(quizname))
                {
                    return "";
                }
                else
                {
                    return "Quizname already in use.";
                }
            }
            return "";
        }
        return "Invalid input for number of questions.";
    }

    /// <summary>
    /// Setting the selection makes UpdateGUI build the question page instead of the grid.
    /// </summary>
    public void SelectCardbox(int ind)
    {
        cardboxPlusSelected = cardboxesPlus[ind];
        UpdateGUI();
    }

    /// <summary>
    /// Lays out, top to bottom, the ten tier headers and the questions of each open tier in three
    /// columns, each row 1.25 header heights tall. A tier with 7 questions takes ceil(7/3) = 3
    /// rows. TriggerHeader calls this alone, without rebuilding the tier lists.
    /// </summary>
    public void PrepareCardboxQuestionPageLite()
    {
        cboxplusSV.clip = true;
        svMainList = new List<UIObjectGen>();
        int ct;
        float thirdW = customsvW / 3f;


        float headerH;
        headerH = customsvH * 0.05f;

        float qnHeight = headerH * 1.25f;


        float x; float y;
        x = 0f;
        y = 0f;

        // Exactly ten tiers are laid out, so headerList and cardboxQuestions need at least ten
        // entries.
        for (ct = 0; ct < 10; ct++)
        {

            headerList[ct].xpos = x;
            headerList[ct].ypos = y;

            y += headerH;

            svMainList.Add(headerList[ct]);
            if (headerList[ct].open == 1)
            {
                for (int i = 0; i < cardboxQuestions[ct].Count; i++)
                {
                    CardboxQuestion cq = cardboxQuestions[ct][i];
                    cq.width = thirdW;
                    cq.height = qnHeight;
                    // Question i goes to column i % 3 and row floor(i / 3) beneath its header; its
                    // shading alternates with index parity.
                    cq.xpos = (i % 3) * thirdW;
                    cq.ypos = y + Mathf.Floor(i / 3f) * qnHeight;

                    if (i % 2 == 0) { cq.bgCol = MethodLib.SOFT_BLUE; }
                    else { cq.bgCol = MethodLib.DARK_SOFT_BLUE; }

                    svMainList.Add(cq);
                }

                y += Mathf.Ceil(cardboxQuestions[ct].Count / 3f) * qnHeight;
            }
        }

        // The view starts 3.5 title heights below the title's top and ends above the eight
        // question buttons and the search field.
        cboxplusSV.ypos = titleY + titleH * 3f + titleH * .5f;
        cboxplusSV.height = bby - bbh * 6.5f - customsvY;
        cboxplusSV.SetList(svMainList);
        cboxplusSV.totalHeight = y;
        cboxplusSV.totalWidth = cboxplusSV.width;
    }

    /// <summary>
    /// Groups the selected cardbox's questions by tier, gives each its index into the shared list,
    /// refreshes header counts and titles, and then lays out the page. Tiers must be 0–9, because
    /// they index the ten lists.
    /// </summary>
    public void PrepareCardboxQuestionPage()
    {
        cboxplusSV.clip = true;
        //Only bother if we selected a cardbox
        if (cardboxPlusSelected != null)
        {
            int ct; float listw = customsvW;
            float headerH = customsvH * 0.05f;
            // Headers are created only once and reused across cardboxes.
            if (headerList == null)
            {
                headerList = new CardboxHeader[10];
                cardboxQuestions = new List<CardboxQuestion>[10];

                for (ct = 0; ct < 10; ct++)
                {
                    headerList[ct] = new CardboxHeader(this, ct, 0);
                    headerList[ct].width = listw;
                    headerList[ct].height = headerH;
                }
            }

            for (ct = 0; ct < 10; ct++) { cardboxQuestions[ct] = new List<CardboxQuestion>(); }

            allQuestions = new List<CardboxQuestion>();
            allQuestions = cardboxPlusSelected.questions;

            CardboxQuestion q;
            // The first build after a reset also sets each question's mm back-reference; later
            // builds re-initialise the questions without it.
            if (cboxQnInitLite)
            {
                // Initial Properties only
                for (ct = 0; ct < allQuestions.Count; ct++)
                {
                    q = allQuestions[ct];
                    q.qnIndex = ct;
                    q.Init(this);
                    q.mm = this;
                    cardboxQuestions[q.tier].Add(q);
                }
            }
            else
            {
                for (ct = 0; ct < allQuestions.Count; ct++)
                {
                    q = allQuestions[ct];
                    q.qnIndex = ct;
                    q.Init(this);

                    cardboxQuestions[q.tier].Add(q);
                }
            }
            cboxQnInitLite = false;

            for (ct = 0; ct < 10; ct++)
            {
                headerList[ct].width = listw;
                headerList[ct].height = headerH;
                headerList[ct].Init(this);
                headerList[ct].count = cardboxQuestions[ct].Count;
                headerList[ct].InitTitle();
            }

            PrepareCardboxQuestionPageLite();
        }
        else
        {
            // With no cardbox selected, the grid is shown instead.
            PrepareCardboxPlusPage();
        }
    }

    /// <summary>
    /// Lays out the user's cardboxes as square cells, two per row, and fills the shared scroll
    /// view, creating it only the first time.
    /// </summary>
    public void PrepareCardboxPlusPage()
    {
        cardboxesPlus = saver.GetCardboxesPlus();

        svMainList = new List<UIObjectGen>();
        for (int i = 0; i < cardboxesPlus.Count; i++)
        {
            cardboxesPlus[i].cardboxIndex = i;

            // Colouring by i % 4 in {0, 3} makes a checkerboard: row 0 is soft then dark, row 1
            // dark then soft.
            if (i % 4 == 0 || i % 4 == 3) { cardboxesPlus[i].bgColor = MethodLib.SOFT_BLUE; }
            else { cardboxesPlus[i].bgColor = MethodLib.DARK_SOFT_BLUE; }

            svMainList.Add(cardboxesPlus[i]);
            svMainList[i].xpos = (i % 2) * cboxplusW;
            svMainList[i].ypos = Mathf.FloorToInt(i / 2) * cboxplusW;
            svMainList[i].width = cboxplusW;
            svMainList[i].height = cboxplusW;
            svMainList[i].Init(this);
        }

        // The content height is the top of the last cell plus one cell.
        if (svMainList.Count > 0)
        {
            customScrollTotalHeight = svMainList[svMainList.Count - 1].ypos + cboxplusW;
        }
        else
        {
            customScrollTotalHeight = 0f;
        }

        if (cboxplusSV != null)
        {
            cboxplusSV.xpos = customsvX;
            cboxplusSV.ypos = customsvY;
            cboxplusSV.screenOffset = SCREEN_OFFSET;
            cboxplusSV.height = customsvH;
            cboxplusSV.ypos = customsvY;
        }
        else
        {
            cboxplusSV = new ScrollViewGen(customsvX, customsvY, customsvW, customsvH, SCREEN_OFFSET);
        }


        cboxplusSV.SetList(svMainList);
        cboxplusSV.totalHeight = customScrollTotalHeight;
        cboxplusSV.totalWidth = customsvW; // Force no width scroll
    }

    /// <summary>
    /// Loads the lists for whichever view the saves page shows: saved quiz names and timestamps, or
    /// cardboxes.
    /// </summary>
    public void PrepareSavesPage()
    {
        if (menuSelected == SAVES)
        {
            saveFileNames = saver.GetSavedQuizzes();
            saveFileTimestamps = saver.GetSavedQuizTimestamps();
        }
        else
        {
            cardboxes = saver.GetCardboxes();
        }
    }

    public void CongrueWordBanks()
    {
        // Merges every later bank into bank 0 through SafeCongrue; with zero banks or one bank
        // nothing happens.
        if (dialogWordBanks.Count > 0 && dialogWordBanks.Count > 1)
        {
            for (int i = 1; i < dialogWordBanks.Count; i++)
            {
                dialogWordBanks[0].SafeCongrue(dialogWordBanks[i]);
            }
        }
    }

    /// <summary>
    /// Shared finish for every cardbox batch operation. It clears the process state, empties the
    /// bank lists, fades out the dialog, syncs the cardbox, rebuilds the page and saves. The
    /// coroutines set processRunning to −1 before calling this, so its own reset serves other
    /// callers.
    /// </summary>
    public void CardboxCompleteTransaction()
    {
        if (processRunning >= Saver.PROCESS_MAINMENU_CBOX_ADD) { processRunning = -1; processStep = 0; Debug.Log("Process Running = -1"); }
        else { Debug.Log("Process Running : " + processRunning); }

        dialogWordBanks = new List<WordBank>();
        wordBankHolders = new List<WordBankHolder>();

        questionDialog.fade = 1;
        Debug.Log("Question Dialog fade");
        cardboxPlusSelected.Sync();
        UpdateGUI();
        saver.SaveCardboxPlus(cardboxPlusSelected);
    }

    //Sked
    public void CardboxSkedWords(int tier, int hours)
    {
        // With banks selected, the edit runs one bank per frame in a coroutine; with none, the
        // dialog is made active again so the user can keep working.
        if (dialogWordBanks.Count > 0)
        {
            processRunning = Saver.PROCESS_MAINMENU_CBOX_SKED;
            processTier = tier;
            processTLeft = hours;
            processStep = 0;

            StartCoroutine(CardboxSkedWordsProcess(processTier, processTLeft));
        }
        else
        {
            questionDialog.mainActive = true;
        }
    }

    /// <summary>
    /// For each unique alphagram found in the cardbox, sets the tier if the given value is 0–9 and
    /// the hours if they are 0 or more, so −1 leaves either one unchanged. After the last bank, the
    /// process ends and the changes are committed.
    /// </summary>
    public IEnumerator CardboxSkedWordsProcess(int tier, int hours)
    {
        while (processRunning >= 0)
        {
            WordBank wb = dialogWordBanks[processStep];
            processString = "Skedding...\n" + (processStep + 1) + "/" + dialogWordBanks.Count;
            for (int i = 0; i < wb.uniques.Count; i++)
            {
                CardboxQuestion cq = cardboxPlusSelected.FindQuestion(wb.uniques[i]);
                if (cq != null)
                {
                    if (tier > -1 && tier <= 9)
                    {
                        cq.tier = tier;
                    }

                    if (hours > -1)
                    {
                        cq.hoursLeft = hours;
                    }
                }
            }

            // The loop ends once processRunning has been set to −1 here, one frame after the last
            // bank.
            if (processStep < dialogWordBanks.Count - 1) { processStep++; }
            else { processRunning = -1; CardboxCompleteTransaction(); }

            yield return null;
        }
    }

    /// <summary>
    /// Hands the dictionary code to the cardbox, then commits as the batch operations do.
    /// </summary>
    public void UpdateCardbox(int dcode)
    {
        cardboxPlusSelected.UpdateQuestionsDict(dcode);
        CardboxCompleteTransaction();
    }

    //Remove
    public void CardboxRemoveWords()
    {
        if (dialogWordBanks.Count > 0)
        {
            processRunning = Saver.PROCESS_MAINMENU_CBOX_REMOVE;
            processStep = 0;
            StartCoroutine(CardboxRemoveWordsProcess());
        }
        else
        {
            questionDialog.mainActive = true;
        }

    }

    /// <summary>
    /// Removes every unique alphagram of each bank from the cardbox, one bank per frame.
    /// </summary>
    public IEnumerator CardboxRemoveWordsProcess()
    {
        while (processRunning >= 0)
        {
            WordBank wb = dialogWordBanks[processStep];
            processString = "Removing...\n" + (processStep + 1) + "/" + dialogWordBanks.Count;
            for (int i = 0; i < wb.uniques.Count; i++)
            {
                cardboxPlusSelected.RemoveQuestion(wb.uniques[i]);
            }

            if (processStep < dialogWordBanks.Count - 1) { processStep++; }
            else { processRunning = -1; CardboxCompleteTransaction(); }

            yield return null;
        }
    }

    //Promote
    public void CardboxPromoteWords()
    {
        if (dialogWordBanks.Count > 0)
        {
            processRunning = Saver.PROCESS_MAINMENU_CBOX_PROMOTE;
            processStep = 0;
            StartCoroutine(CardboxPromoteWordsProcess());
        }
        else
        {
            questionDialog.mainActive = true;
        }
    }

    /// <summary>
    /// Raises each found question one tier, up to tier 8, and resets its hours to the new tier's
    /// tierHours entry; tier 2 becomes 3 with hoursLeft = tierHours[3].
    /// </summary>
    public IEnumerator CardboxPromoteWordsProcess()
    {
        while (processRunning >= 0)
        {
            WordBank wb = dialogWordBanks[processStep];
            processString = "Promoting...\n" + (processStep + 1) + "/" + dialogWordBanks.Count;
            for (int i = 0; i < wb.uniques.Count; i++)
            {
                CardboxQuestion cq = cardboxPlusSelected.FindQuestion(wb.uniques[i]);
                if (cq != null)
                {
                    if (cq.tier < 8) { cq.tier++; cq.hoursLeft = cardboxPlusSelected.tierHours[cq.tier]; }
                }
            }

            if (processStep < dialogWordBanks.Count - 1) { processStep++; }
            else { processRunning = -1; CardboxCompleteTransaction(); }

            yield return null;
        }
    }

    //Demote
    public void CardboxDemoteWords()
    {
        if (dialogWordBanks.Count > 0)
        {
            processRunning = Saver.PROCESS_MAINMENU_CBOX_DEMOTE;
            processStep = 0;
            StartCoroutine(CardboxDemoteWordsProcess());
        }
        else
        {
            questionDialog.mainActive = true;
        }
    }

    /// <summary>
    /// Lowers each found question one tier, down to tier 0, resetting its hours the same way.
    /// </summary>
    public IEnumerator CardboxDemoteWordsProcess()
    {
        while (processRunning >= 0)
        {
            WordBank wb = dialogWordBanks[processStep];
            processString = "Demoting...\n" + (processStep + 1) + "/" + dialogWordBanks.Count;
            for (int i = 0; i < wb.uniques.Count; i++)
            {
                CardboxQuestion cq = cardboxPlusSelected.FindQuestion(wb.uniques[i]);
                if (cq != null)
                {
                    if (cq.tier > 0) { cq.tier--; cq.hoursLeft = cardboxPlusSelected.tierHours[cq.tier]; }
                }
            }

            if (processStep < dialogWordBanks.Count - 1) { processStep++; }
            else { processRunning = -1; CardboxCompleteTransaction(); }

            yield return null;
        }
    }



    //Add
    public void CardboxAddWords(int tier, int tleft)
    {
        if (dialogWordBanks.Count > 0)
        {
            processRunning = Saver.PROCESS_MAINMENU_CBOX_ADD;
            processStep = 0;
            processTier = tier;
            processTLeft = tleft;
            StartCoroutine(CardboxAddWordsProcess(processTier, processTLeft));
        }
        else
        {
            questionDialog.mainActive = true;
        }
    }

    /// <summary>
    /// Adds a question for each unique alphagram not yet in the cardbox. Its anagram and hook data
    /// are copied from the bank's parallel lists, starting at the alphagram's first index and
    /// taking uniqueCounts[i] entries, so those entries must be adjacent in the bank. All right and
    /// wrong counters start at zero.
    /// </summary>
    public IEnumerator CardboxAddWordsProcess(int tier, int tleft)
    {
        while (processRunning >= 0)
        {
            WordBank wb = dialogWordBanks[processStep];
            processString = "Adding...\n" + (processStep + 1) + "/" + dialogWordBanks.Count;
            for (int i = 0; i < wb.uniques.Count; i++)
            {
                //Only add the alphagram if it is unique
                if (!cardboxPlusSelected.ContainsAlphagram(wb.uniques[i]))
                {
                    CardboxQuestion cq = new CardboxQuestion(this, wb.uniques[i], tier);
                    cq.hoursLeft = tleft;
                    int start = wb.alphagrams.IndexOf(wb.uniques[i]);
                    for (int a = start; a < start + wb.uniqueCounts[i]; a++)
                    {
                        cq.anagrams.Add(wb.anagrams[a]);
                        cq.backHooks.Add(wb.backHooks[a]);
                        cq.frontHooks.Add(wb.frontHooks[a]);
                        cq.innerBacks.Add(wb.innerBacks[a]);
                        cq.innerFronts.Add(wb.innerFronts[a]);

                        cq.wrongCounts.Add(0);
                        cq.correctCounts.Add(0);
                    }
                    cardboxPlusSelected.questions.Add(cq);
                }
            }

            if (processStep < dialogWordBanks.Count - 1) { processStep++; }
            else { processRunning = -1; CardboxCompleteTransaction(); }

            yield return null;
        }
    }

    /// <summary>
    /// State of the running batch: processStep is the index of the bank being processed, and
    /// processTier and processTLeft hold the arguments given at start.
    /// </summary>
    int processTier;
    int processTLeft;
    int processStep;

    /// <summary>
    /// Reassigns tiers through the cardbox, then fades out the dialog, rebuilds the page and saves.
    /// </summary>
    public void RetierCardbox()
    {
        if (cardboxPlusSelected != null)
        {
            cardboxPlusSelected.Retier();
            questionDialog.fade = 1;
            UpdateGUI();
            saver.SaveCardboxPlus(cardboxPlusSelected);
        }
    }

    /// <summary>
    /// Closes both dialogs, hides the panel, leaves select mode and arranges for the next
    /// question-page build to reset the back-references.
    /// </summary>
    public void ResetCardboxPlusPage()
    {
        nameDialog = null;
        questionDialog = null;
        cboxPanelAlp = 0f;
        cboxPanelFade = 1;
        selectMode = 0;
        cboxQnInitLite = true;
    }


    /// <summary>
    /// Converts words to unique alphagrams, keeping those not yet in the cardbox when addSel is
    /// true and those already in it when false. The distinct values of alphagram length − 2 go to
    /// Saver with them; with no alphagrams left, no bank is requested.
    /// </summary>
    public void CreateBank(List<string> words, bool addSel)
    {
        List<string> uniqueAlphagrams = new List<string>();

        if (addSel)
        {
            for (int i = 0; i < words.Count; i++)
            {
                string alpha = WordBank.Alphagram(words[i]);
                if (!uniqueAlphagrams.Contains(alpha) && !cardboxPlusSelected.ContainsAlphagram(alpha))
                {
                    uniqueAlphagrams.Add(alpha);
                }
            }
        }
        else
        {
            for (int i = 0; i < words.Count; i++)
            {
                string alpha = WordBank.Alphagram(words[i]);
                if (!uniqueAlphagrams.Contains(alpha) && cardboxPlusSelected.ContainsAlphagram(alpha))
                {
                    uniqueAlphagrams.Add(alpha);
                }
            }
        }

        List<int> lens = new List<int>();
        for (int i = 0; i < uniqueAlphagrams.Count; i++)
        {
            if (!lens.Contains(uniqueAlphagrams[i].Length - 2))
            {
                lens.Add(uniqueAlphagrams[i].Length - 2);
            }
        }

        if (uniqueAlphagrams.Count > 0)
        {
            saver.CreateBank(uniqueAlphagrams, lens);
        }
    }

    /// <summary>
    /// When a bank arrives from the list or custom page, the cardbox page is shown again and
    /// Saver's active cardbox plus is cleared. The bank and a holder for it are appended and passed
    /// to the open dialog, which must exist.
    /// </summary>
    public void PingBank(WordBank bank)
    {
        if (!drawCardbox)
        {
            drawScrollView = false;
            drawCardbox = true;
            drawCustom = false;
            saver.SetActiveCardboxPlus(null);
            UpdateGUI();
        }
        dialogWordBanks.Add(bank);
        wordBankHolders.Add(new WordBankHolder(this, bank, 0f, 0f, 0f, 0f));
        questionDialog.SetBankLists(dialogWordBanks, wordBankHolders);
    }

    /// <summary>
    /// Same as the single-bank form, for several banks at once.
    /// </summary>
    public void PingBank(List<WordBank> banks)
    {
        if (!drawCardbox)
        {
            drawScrollView = false;
            drawCardbox = true;
            drawCustom = false;
            saver.SetActiveCardboxPlus(null);
            UpdateGUI();
        }

        for (int i = 0; i < banks.Count; i++)
        {
            dialogWordBanks.Add(banks[i]);
            wordBankHolders.Add(new WordBankHolder(this, banks[i], 0f, 0f, 0f, 0f));
        }
        questionDialog.SetBankLists(dialogWordBanks, wordBankHolders);
    }

    /// <summary>
    /// Status 0 selects every question in the tier and marks the header as all-selected if there
    /// are any; any other status deselects them all and resets the header.
    /// </summary>
    public void SelectAll(int tier, int selectAllStatus)
    {
        int ct;

        if (selectAllStatus == 0)
        {
            for (ct = 0; ct < cardboxQuestions[tier].Count; ct++)
            {
                cardboxQuestions[tier][ct].groupSelected = true;
            }

            if (cardboxQuestions[tier].Count > 0) { headerList[tier].selectAllStatus = 1; }
        }
        else
        {
            for (ct = 0; ct < cardboxQuestions[tier].Count; ct++)
            {
                cardboxQuestions[tier][ct].groupSelected = false;
            }
            headerList[tier].selectAllStatus = 0;
        }
    }

    /// <summary>
    /// Empty tiers cannot be opened; for others, the open flag flips and the page is laid out
    /// again.
    /// </summary>
    public void TriggerHeader(int ind)
    {
        if (cardboxQuestions[ind].Count > 0)
        {
            headerList[ind].open = 1 - headerList[ind].open;
            PrepareCardboxQuestionPageLite();
        }
    }

    /// <summary>
    /// Re-reads the purchase state after a purchase and refreshes the layout; price strings are
    /// cleared for items that are now owned.
    /// </summary>
    public void PingPurchase()
    {
        adsEnabled = saver.GetAdsEnabledSetting();
        cboxEnabled = saver.IsCardboxEnabled();

        if (adsEnabled == 0)
        {
            UpdateGUI();
            PingPrice("");

            if (cboxEnabled == 1)
            {
                PingPriceBund("");
                PingPriceCbox("");
            }
        }
        else
        {
            UpdateGUI();
        }
    }

    //Purchasing methods (mobile)
    public void PingPrice(string str)
    {
        // Acts only once the settings list has at least two entries, writing to the purchase
        // object recorded by PrepareSettingsPage; an owned item gets an empty price.
        if (settingsPage != null && settingsPage.Count >= 2)
        {
            if (adsEnabled == 0)
            {
                settingsPage[settings_purchaseBtnIndex].priceString = "";
            }
            else
            {
                settingsPage[settings_purchaseBtnIndex].priceString = str;
            }
        }
    }

    public void PingPriceCbox(string str)
    {
        // Clears the extra price once Cardbox + is unlocked; otherwise shows the given price.
        if (settingsPage != null && settingsPage.Count >= 2)
        {
            if (cboxEnabled == 1)
            {
                settingsPage[settings_purchaseBtnIndex].priceStringExtra = "";
            }
            else
            {
                settingsPage[settings_purchaseBtnIndex].priceStringExtra = str;
            }
        }
    }

    public void PingPriceBund(string str)
    {
        // The combined price is cleared only when both unlocks are owned.
        if (settingsPage != null && settingsPage.Count >= 2)
        {
            if (adsEnabled == 0 && cboxEnabled == 1)
            {
                settingsPage[settings_purchaseBtnIndex].priceStringCombined = "";
            }
            else
            {
                settingsPage[settings_purchaseBtnIndex].priceStringCombined = str;
            }
        }
    }



    /// <summary>
    /// Shows the cardbox-plus page directly, with cardbox-plus mode on in Saver.
    /// </summary>
    public void ReturnToCardboxPlus()
    {
        drawScrollView = false;
        drawCustom = false;
        drawCardbox = true;
        saver.SetCardboxPlus(true);
        menuSelected = CARDBOXPLUS;
        UpdateGUI();
    }

    public void ActivateTimedMode()
    {
        if (drawSettings)
        {
            // The last five settings objects are the timed-mode fields (total time, per word,
            // increment, hint penalty, skip penalty), so their active state follows saver.timed.
            // This needs PrepareSettingsPage to keep them at the end.
            int ct = settingsPage.Count - 1;
            for (; ct >= settingsPage.Count - 5; ct--)
            {
                settingsPage[ct].active = saver.timed;
            }

            //If the mode is turned on, fill in defaults for empty inputs

            if (saver.timed)
            {
                ct = settingsPage.Count - 5;//Total time ind
                if (MethodLib.ValidateFloat(settingsPage[ct].inputString).Length == 0)
                {
                    settingsPage[ct].inputString = "500";
                }

                ct++; //Per Word
                if (MethodLib.ValidateFloat(settingsPage[ct].inputString).Length == 0)
                {
                    settingsPage[ct].inputString = "0";
                }

                ct++; //Increment
                if (MethodLib.ValidateFloat(settingsPage[ct].inputString).Length == 0)
                {
                    settingsPage[ct].inputString = "0";
                }

                ct++; //Hint Penalty
                if (MethodLib.ValidateFloat(settingsPage[ct].inputString).Length == 0)
                {
                    settingsPage[ct].inputString = "1";
                }

                ct++; //Skip Penalty
                if (MethodLib.ValidateFloat(settingsPage[ct].inputString).Length == 0)
                {
                    settingsPage[ct].inputString = "10";
                }
            }
        }
    }

    /// <summary>
    /// On fade-out the dialog is dropped. On OK, an empty cardbox is created or the cardbox-plus
    /// name is stored and the pending custom search or list is loaded. On Back, the pending custom
    /// list name is cleared.
    /// </summary>
    public void DestroyNameDialog(int code)
    {
        if (code == NameDialog.DIALOG_FADED)
        {
            nameDialog = null;
        }
        else if (code == NameDialog.DIALOG_OK_CLICKED)
        {
            if (nameDialog.objectCode == NameDialog.CARDBOXPLUS_NAME_EMPTY)
            {
                saver.CreateEmptyCardbox(nameDialog.inputString);
                UpdateGUI();
                nameDialog.fade = 1;
            }
            else
            {
                saver.SetCardboxPlusName(nameDialog.inputString);
                nameDialog.fade = 1;
                saver.SetCardboxPlus(true);

                if (drawCustom)
                {
                    saver.LoadLevel();
                }
                else if (drawScrollView)
                {
                    saver.LoadLevel(cardboxLoadLevel);
                    cardboxLoadLevel = -1;
                }
            }
        }
        else if (code == NameDialog.DIALOG_BACK_CLICKED)
        {
            nameDialog.fade = 1;
            saver.SetCardboxPlus(true);
            saver.SetCardboxCustomLoadLevel("");
        }
    }

    /// <summary>
    /// Reduces the text to uppercase letters, needs at least two, and searches every tier for the
    /// matching alphagram. A match opens its tier if closed, flashes, and scrolls so the question
    /// sits 85% down the view, clamped to the content; ypos 1000 in a 400-tall view gives 660.
    /// </summary>
    public void CardboxPlusFindWord(string txt)
    {
        txt = txt.ToUpper();
        txt = MethodLib.Strip(txt, "ABCDEFGHIJKLMNOPQRSTUVWXYZ");
        if (txt.Length >= 2)
        {
            txt = WordBank.Alphagram(txt);
            for (int i = 0; i < cardboxQuestions.Length; i++)
            {
                for (int j = 0; j < cardboxQuestions[i].Count; j++)
                {
                    if (cardboxQuestions[i][j].alphagram.Equals(txt))
                    {
                        // TriggerHeader lays the page out again before ypos is read, so the scroll
                        // uses the new position.
                        if (headerList[i].open == 0) { TriggerHeader(i); }
                        cardboxQuestions[i][j].Flash();
                        cboxplusSV.scrollPosY = Mathf.Clamp(cardboxQuestions[i][j].ypos - cboxplusSV.height * .85f, 0f, cboxplusSV.totalHeight - cboxplusSV.height);
                        cboxplusSV.scrollPosition = new Vector2(0f, cboxplusSV.scrollPosY);
                        break;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Deletes the selected cardbox through Saver, closes the dialog and returns to a refreshed
    /// grid.
    /// </summary>
    public void DeleteCardbox()
    {
        saver.DeleteCardboxPlus(cardboxPlusSelected);
        questionDialog.fade = 1;
        cardboxPlusSelected = null;
        cardboxesPlus = saver.GetCardboxesPlus();
        UpdateGUI();
    }

    public int GetCboxUpdateCode()
    {
        if (cardboxPlusSelected != null) { return cardboxPlusSelected.updateCode; }
        else { return 2015; }
    }

    /// <summary>
    /// Validates the hang time and timed-mode fields and copies them into Saver. Positions count
    /// from the end of settingsPage: hang time is 7th from last, and the last five are total time,
    /// per word, increment, hint penalty and skip penalty. It returns false, after showing a
    /// prompt, when any field was rejected or adjusted.
    /// </summary>
    public bool ValidateTimedMode()
    {
        string holder;
        int hi;

        if (!saver.timed)
        {
            //Hangtime is verified every time, even if we are not in the mode.
            hi = settingsPage.Count - 7;

            holder = settingsPage[hi].inputString;
            saver.SetHangtimeSetting(holder);
            settingsPage[hi].inputString = saver.GetHangtimeSetting().ToString();

            hi = settingsPage.Count - 5;

            holder = MethodLib.ValidateFloat(settingsPage[hi].inputString);
            if (holder.Length <= 0) { holder = "0"; }
            saver.totalTime = System.Single.Parse(holder);
            settingsPage[hi].inputString = holder;
            hi++;

            holder = MethodLib.ValidateFloat(settingsPage[hi].inputString);
            if (holder.Length <= 0) { holder = "0"; }
            saver.timePerWord = System.Single.Parse(holder);
            settingsPage[hi].inputString = holder;
            hi++;

            holder = MethodLib.ValidateFloat(settingsPage[hi].inputString);
            if (holder.Length <= 0) { holder = "0"; }
            saver.timeIncrement = System.Single.Parse(holder);
            settingsPage[hi].inputString = holder;
            hi++;

            holder = MethodLib.ValidateFloat(settingsPage[hi].inputString);
            if (holder.Length <= 0) { holder = "0"; }
            saver.timePenaltyHint = System.Single.Parse(holder);
            settingsPage[hi].inputString = holder;
            hi++;

            holder = MethodLib.ValidateFloat(settingsPage[hi].inputString);
            if (holder.Length <= 0) { holder = "0"; }
            saver.timePenaltySkip = System.Single.Parse(holder);
            settingsPage[hi].inputString = holder;

            return true;
        }
        else
        {
            string prompt = "";
            hi = settingsPage.Count - 5;//Total time ind

            holder = settingsPage[settingsPage.Count - 7].inputString;
            saver.SetHangtimeSetting(holder);
            settingsPage[settingsPage.Count - 7].inputString = saver.GetHangtimeSetting().ToString();

            holder = MethodLib.ValidateFloat(settingsPage[hi].inputString);
            settingsPage[hi].inputString = holder;
            string holderTwo = MethodLib.ValidateFloat(settingsPage[hi + 1].inputString);
            settingsPage[hi + 1].inputString = holderTwo;

            // In timed mode, total time and time per word cannot both be empty or both zero. A
            // positive total is clamped to 5–3600 and a positive per-word time to 1–300; entering
            // 2 for the total stores 5 and still returns false, so the next check passes.
            if (holder.Length <= 0 && holderTwo.Length <= 0)
            {
                prompt += "\'Total Time\' and \'Time Per\nWord\' can\'t both be empty\n";
            }
            else
            {
                if (holder.Length <= 0) { holder = "0"; }
                if (holderTwo.Length <= 0) { holderTwo = "0"; }
                saver.totalTime = float.Parse(holder);
                saver.timePerWord = float.Parse(holderTwo);

                if (saver.totalTime == 0f && saver.timePerWord == 0f)
                {
                    prompt += "\'Total Time\' and \'Time Per\nWord\' can\'t both be zero\n";
                }
                else
                {
                    if (saver.totalTime > 0f)
                    {
                        if (saver.totalTime < 5f)
                        {
                            saver.totalTime = 5f;
                            settingsPage[hi].inputString = saver.totalTime.ToString();
                            prompt += "\'Total Time\' was set to\nthe min value of 5.\n";
                        }
                        else if (saver.totalTime > 3600)
                        {
                            saver.totalTime = 3600f;
                            settingsPage[hi].inputString = saver.totalTime.ToString();
                            prompt += "\'Total Time\' was set to\nthe max value of 3600.\n";
                        }
                    }

                    if (saver.timePerWord > 0f)
                    {
                        if (saver.timePerWord < 1)
                        {
                            saver.timePerWord = 1f;
                            settingsPage[hi + 1].inputString = saver.timePerWord.ToString();
                            prompt += "\'Time Per Word\' was set to\nthe min value of 1.\n";
                        }
                        else if (saver.timePerWord > 300f)
                        {
                            saver.timePerWord = 300f;
                            settingsPage[hi + 1].inputString = saver.timePerWord.ToString();
                            prompt += "\'Time Per Word\' was set to\nthe max value of 300.\n";
                        }
                    }
                }
            }

            //Need all these padding values to be zero if each case arises.
            hi = hi + 2;
            // With a total time, the increment is capped at 100, and both penalties must be
            // present and positive, the hint penalty clamped to 1–10 and the skip penalty to
            // 10–100.
            if (saver.totalTime > 0f)
            {
                holder = MethodLib.ValidateFloat(settingsPage[hi].inputString);
                settingsPage[hi].inputString = holder;
                if (holder.Length > 0)
                {
                    saver.timeIncrement = float.Parse(holder);

                    if (saver.timeIncrement > 100f)
                    {
                        saver.timeIncrement = 100f;
                        settingsPage[hi].inputString = saver.timeIncrement.ToString();
                        prompt += "\'Time Increment\' was set to\nthe max value of 100.\n";
                    }
                }

                hi = hi + 1;
                holder = MethodLib.ValidateFloat(settingsPage[hi].inputString);
                settingsPage[hi].inputString = holder;
                holderTwo = MethodLib.ValidateFloat(settingsPage[hi + 1].inputString);
                settingsPage[hi + 1].inputString = holderTwo;
                if (holder.Length <= 0 || holderTwo.Length <= 0)
                {
                    prompt += "Neither penalty\nshould be empty.\n";
                }
                else
                {
                    saver.timePenaltyHint = float.Parse(holder);
                    saver.timePenaltySkip = float.Parse(holderTwo);
                    if (saver.timePenaltyHint <= 0f || saver.timePenaltySkip <= 0f)
                    {
                        prompt += "Neither penalty\nshould be zero.\n";
                    }
                    else
                    {
                        if (saver.timePenaltyHint < 1f)
                        {
                            saver.timePenaltyHint = 1f;
                            settingsPage[hi].inputString = saver.timePenaltyHint.ToString();
                            prompt += "\'Hint Penalty\' was set to\nthe min value of 1.\n";
                        }
                        else if (saver.timePenaltyHint > 10f)
                        {
                            saver.timePenaltyHint = 10f;
                            settingsPage[hi].inputString = saver.timePenaltyHint.ToString();
                            prompt += "\'Hint Penalty\' was set to\nthe max value of 10.\n";
                        }

                        if (saver.timePenaltySkip < 10f)
                        {
                            saver.timePenaltySkip = 10f;
                            settingsPage[hi + 1].inputString = saver.timePenaltySkip.ToString();
                            prompt += "\'Skip Penalty\' was set to\nthe min value of 10.\n";
                        }
                        else if (saver.timePenaltySkip > 100f)
                        {
                            saver.timePenaltySkip = 100f;
                            settingsPage[hi + 1].inputString = saver.timePenaltySkip.ToString();
                            prompt += "\'Skip Penalty\' was set to\nthe max value of 100.\n";
                        }
                    }
                }
            }
            else
            {
                // Without a total time, only a positive hint penalty is clamped to 1–10, while the
                // increment and skip penalty are forced to 0 and written back to their fields.
                hi = settingsPage.Count - 2;
                holder = MethodLib.ValidateFloat(settingsPage[hi].inputString);
                settingsPage[hi].inputString = holder;
                if (holder.Length > 0)
                {
                    saver.timePenaltyHint = float.Parse(holder);

                    if (saver.timePenaltyHint > 0f)
                    {
                        if (saver.timePenaltyHint < 1f)
                        {
                            saver.timePenaltyHint = 1f;
                            settingsPage[hi].inputString = saver.timePenaltyHint.ToString();
                            prompt += "\'Hint Penalty\' was set to\nthe min value of 1.\n";
                        }
                        else if (saver.timePenaltyHint > 10f)
                        {
                            saver.timePenaltyHint = 10f;
                            settingsPage[hi].inputString = saver.timePenaltyHint.ToString();
                            prompt += "\'Hint Penalty\' was set to\nthe max value of 10.\n";
                        }
                    }
                }
                saver.timeIncrement = 0f;
                saver.timePenaltySkip = 0f;

                hi = settingsPage.Count - 3;
                settingsPage[hi].inputString = saver.timeIncrement.ToString();
                settingsPage[hi + 2].inputString = saver.timePenaltySkip.ToString();
            }

            if (prompt.Length > 0)
            {
                DisplayPrompt(prompt);
                return false;
            }
            return true;
        }
    }

    public void PrepareCustomizationPage()
    {



        // Builds the Customize page: a colour switch, pickers for background, font, tile and tile
        // font colours, and a tile preview. Each object sits 1.15 of its height below the one
        // before.
        sview = new ScrollView(SCREEN_WIDTH * .1f, titleY + titleH * 1.5f, SCREEN_WIDTH * 0.8f, bby - bbh * .5f - (titleY + titleH * 1.5f), SCREEN_OFFSET);

        float adjustedH = 0f;


        settingsPage = new List<SettingsObject>();


        SettingsObject sob = new SettingsObject(SettingsObject.FLIPSWITCH, SettingsObject.SETTINGS_USECOLORS);
        sob.CalcDimens(SCREEN_WIDTH, SCREEN_HEIGHT, SCREEN_OFFSET);
        sob.ypos = sob.height * .5f;
        sob.xpos = SCREEN_WIDTH * .4f;
        sob.titleX = 0;
        sob.titleW = sob.width;

        adjustedH = sob.ypos + sob.height * 1.15f;
        settingsPage.Add(sob);



        sob = new SettingsObject(SettingsObject.COLORPICKER, SettingsObject.SETTINGS_BGCOLOR);
        sob.CalcDimens(SCREEN_WIDTH, SCREEN_HEIGHT, SCREEN_OFFSET);
        sob.ypos = adjustedH;
        sob.xpos = 0;
        adjustedH = sob.ypos + sob.height * 1.15f;
        settingsPage.Add(sob);


        sob = new SettingsObject(SettingsObject.COLORPICKER, SettingsObject.SETTINGS_FONTCOLOR);
        sob.CalcDimens(SCREEN_WIDTH, SCREEN_HEIGHT, SCREEN_OFFSET);
        sob.ypos = adjustedH;
        sob.xpos = 0;
        adjustedH = sob.ypos + sob.height * 1.15f;


        settingsPage.Add(sob);
        sob = new SettingsObject(SettingsObject.COLORPICKER, SettingsObject.SETTINGS_TILECOLOR);
        sob.CalcDimens(SCREEN_WIDTH, SCREEN_HEIGHT, SCREEN_OFFSET);
        sob.ypos = adjustedH;
        sob.xpos = 0;
        SettingsObject ulcol = sob;
        adjustedH = sob.ypos + sob.height * 1.15f;
        settingsPage.Add(sob);



        sob = new SettingsObject(SettingsObject.OTHER, SettingsObject.SETTINGS_TILECOLORDISPLAY);
        sob.CalcDimens(SCREEN_WIDTH, SCREEN_HEIGHT, SCREEN_OFFSET);
        sob.ypos = adjustedH;
        sob.xpos = sview.width / 2f - sob.width / 2f;
        SettingsObject rescol = sob;
        adjustedH = sob.ypos + sob.height * 1.15f;
        settingsPage.Add(sob);


        sob = new SettingsObject(SettingsObject.COLORPICKER, SettingsObject.SETTINGS_TILEFONTCOLOR);
        sob.CalcDimens(SCREEN_WIDTH, SCREEN_HEIGHT, SCREEN_OFFSET);
        sob.ypos = adjustedH;
        sob.xpos = 0;
        SettingsObject ultxt = sob;
        adjustedH = sob.ypos + sob.height * 1.15f;
        settingsPage.Add(sob);


        // The preview is tethered to the tile colour and tile font pickers so it can reflect their
        // current values.
        rescol.tileColorTether = ulcol;
        rescol.tileFontTether = ultxt;

        sview.SetList(settingsPage);
        sview.totalHeight = adjustedH;
    }

    public int GetCardboxSize()
    {
        if (cardboxPlusSelected != null)
        {
            return cardboxPlusSelected.questions.Count;
        }
        return 0;
    }

    public List<CardboxQuestion> GetAllQuestions()
    {
        return allQuestions;
    }

    public List<CardboxQuestion>[] GetTieredQuestions()
    {
        return cardboxQuestions;
    }

    /// <summary>
    /// Builds the Settings page top to bottom, adding each object's height and spacing to
    /// adjustedH. Order matters: the purchase object's index is recorded, and the hang time and
    /// timed-mode fields must stay as the last eight entries (autosave, hang time, switch, then
    /// five fields).
    /// </summary>
    public void PrepareSettingsPage()
    {
        float adjustedH = 0f;

        settingsView = new ScrollView(SCREEN_WIDTH * .1f, titleY + titleH * 1.5f, SCREEN_WIDTH * 0.8f, bby - bbh * .5f - (titleY + titleH * 1.5f), SCREEN_OFFSET);


        settingsPage = new List<SettingsObject>();
        SettingsObject sob;
        sob = new SettingsObject(SettingsObject.BUTTON, SettingsObject.SETTINGS_PRIVACY_POLICY);
        sob.CalcDimens(SCREEN_WIDTH, SCREEN_HEIGHT, SCREEN_OFFSET);
        sob.ypos = 0f;
        sob.width = SCREEN_WIDTH * 0.5066f;
        sob.height = sob.width * 40 / 200;
        sob.xpos = settingsView.width / 2f - sob.width / 2;
        sob.btnTex = tab;
        sob.btnSelectedTex = tabSelected;
        sob.btnInactiveTex = tab;
        sob.activeColor = MethodLib.DULL_GREEN;
        sob.title = "Privacy Policy";
        adjustedH = sob.ypos + sob.height * 1.4f;

        settingsPage.Add(sob);

        sob = new SettingsObject(SettingsObject.FLIPSWITCH, SettingsObject.SETTINGS_TILESIZE);
        sob.CalcDimens(SCREEN_WIDTH, SCREEN_HEIGHT, SCREEN_OFFSET);
        sob.ypos = adjustedH;
        sob.xpos = SCREEN_WIDTH * .4f;
        sob.titleX = 0;
        sob.titleW = sob.width;
        adjustedH += sob.height * 2f;
        settingsPage.Add(sob);

        sob = new SettingsObject(SettingsObject.FLIPSWITCH, SettingsObject.SETTINGS_DICT);
        sob.CalcDimens(SCREEN_WIDTH, SCREEN_HEIGHT, SCREEN_OFFSET);
        sob.ypos = adjustedH;
        sob.xpos = SCREEN_WIDTH * .4f;
        sob.titleX = 0;
        sob.titleW = sob.width;
        adjustedH = sob.ypos + sob.height * 1.4f;
        settingsPage.Add(sob);

        settings_purchaseBtnIndex = settingsPage.Count;
        // Purchase object, created with raw type and id values and given its banner textures; the
        // PingPrice methods find it through settings_purchaseBtnIndex.
        sob = new SettingsObject(2, 1);
        sob.CalcDimens(SCREEN_WIDTH, SCREEN_HEIGHT, SCREEN_OFFSET);
        sob.ypos = adjustedH;
        sob.width = SCREEN_WIDTH * .8f;
        sob.height = sob.width * 90 / 340;
        sob.xpos = SCREEN_WIDTH * .0f;
        sob.adBanner = adBanner;
        sob.adBannerSelected = adBannerSelected;
        sob.adBannerTick = adBannerTick;
        sob.cbBanner = cbBanner;
        sob.cbBannerSelected = cbBannerSelected;
        sob.cbBannerTick = cbBannerTick;
        sob.cbBannerPlus = cbBannerPlus;
        sob.cbBannerPlusSelected = cbBannerPlusSelected;
        adjustedH = sob.ypos + sob.height * 1.6f;
        settingsPage.Add(sob);

        // Backup and Restore share one row on Android; only the second one moves adjustedH down.
        if (Application.platform == RuntimePlatform.Android)
        {

            sob = new SettingsObject(SettingsObject.BUTTON, SettingsObject.SETTINGS_BACKUP);
            sob.CalcDimens(SCREEN_WIDTH, SCREEN_HEIGHT, SCREEN_OFFSET);
            sob.ypos = adjustedH;
            sob.width = SCREEN_WIDTH * 0.38f;
            sob.height = sob.width * 40 / 150;
            sob.xpos = SCREEN_WIDTH * .0f;
            sob.btnTex = tabShort;
            sob.btnSelectedTex = tabShortSelected;
            sob.btnInactiveTex = tabShort;
            sob.activeColor = new Color(.6f, 1f, .6f);
            sob.title = "Backup Data";
            settingsPage.Add(sob);


            sob = new SettingsObject(SettingsObject.BUTTON, SettingsObject.SETTINGS_RESTORE_BACKUP);
            sob.CalcDimens(SCREEN_WIDTH, SCREEN_HEIGHT, SCREEN_OFFSET);
            sob.ypos = adjustedH;
            sob.width = SCREEN_WIDTH * 0.38f;
            sob.height = sob.width * 40 / 150;
            sob.xpos = SCREEN_WIDTH * 0.42f;
            sob.btnTex = tabShort;
            sob.btnSelectedTex = tabShortSelected;
            sob.btnInactiveTex = tabShort;
            sob.activeColor = new Color(.6f, .6f, 1f);
            sob.title = "Restore Data";
            adjustedH = sob.ypos + sob.height * 1.4f;
            settingsPage.Add(sob);
        }

        sob = new SettingsObject(SettingsObject.BUTTON, SettingsObject.SETTINGS_SYNC);
        sob.CalcDimens(SCREEN_WIDTH, SCREEN_HEIGHT, SCREEN_OFFSET);
        sob.ypos = adjustedH;
        sob.width = SCREEN_WIDTH * 0.5066f;
        sob.height = sob.width * 40 / 200;
        sob.xpos = settingsView.width / 2f - sob.width / 2;
        sob.btnTex = tab;
        sob.btnSelectedTex = tabSelected;
        sob.btnInactiveTex = tab;
        sob.activeColor = MethodLib.LIGHT_YELLOW;
        sob.title = "Synchronize";

        adjustedH = sob.ypos + sob.height * 1.4f;
        settingsPage.Add(sob);

        sob = new SettingsObject(SettingsObject.FLIPSWITCH, SettingsObject.SETTINGS_DRAG);
        sob.CalcDimens(SCREEN_WIDTH, SCREEN_HEIGHT, SCREEN_OFFSET);
        sob.ypos = adjustedH;
        sob.xpos = SCREEN_WIDTH * .4f;
        sob.titleX = 0;
        sob.titleW = sob.width;
        adjustedH = sob.ypos + sob.height * 1.4f;
        settingsPage.Add(sob);

        if (Application.platform == RuntimePlatform.Android)
        {
            sob = new SettingsObject(SettingsObject.FLIPSWITCH, SettingsObject.SETTINGS_ROTATE);
            sob.CalcDimens(SCREEN_WIDTH, SCREEN_HEIGHT, SCREEN_OFFSET);
            sob.ypos = adjustedH;
            sob.xpos = SCREEN_WIDTH * .4f;
            sob.titleX = 0;
            sob.titleW = sob.width;
            adjustedH = sob.ypos + sob.height * 1.4f;
            settingsPage.Add(sob);
        }

        sob = new SettingsObject(SettingsObject.FLIPSWITCH, SettingsObject.SETTINGS_DELETE);
        sob.CalcDimens(SCREEN_WIDTH, SCREEN_HEIGHT, SCREEN_OFFSET);
        sob.ypos = adjustedH;
        sob.xpos = SCREEN_WIDTH * .4f;
        sob.titleX = 0;
        sob.titleW = sob.width;
        adjustedH = sob.ypos + sob.height * 1.4f;
        settingsPage.Add(sob);

        sob = new SettingsObject(SettingsObject.RADIO, SettingsObject.SETTINGS_ORDER);
        sob.CalcDimens(SCREEN_WIDTH, SCREEN_HEIGHT, SCREEN_OFFSET);
        sob.ypos = adjustedH;
        sob.xpos = 0;
        adjustedH = sob.ypos + sob.height * 1.4f;
        settingsPage.Add(sob);

        sob = new SettingsObject(SettingsObject.TEXTFIELD, SettingsObject.SETTINGS_AUTOSAVE);
        sob.CalcDimens(SCREEN_WIDTH, SCREEN_HEIGHT, SCREEN_OFFSET);
        sob.width = SCREEN_WIDTH * 0.3f;
        sob.btnTex = filterTextFieldShort;
        sob.btnInactiveTex = textFieldInactive;
        sob.height = sob.width * 44 / 180;
        sob.xpos = SCREEN_WIDTH * .5f;
        sob.ypos = adjustedH;
        sob.titleX = SCREEN_WIDTH * 0f;
        sob.titleW = SCREEN_WIDTH * 0.4f;
        sob.active = true;
        adjustedH = sob.ypos + sob.height * 1.75f;
        settingsPage.Add(sob);


        sob = new SettingsObject(SettingsObject.TEXTFIELD, SettingsObject.SETTINGS_HANGTIME);
        sob.CalcDimens(SCREEN_WIDTH, SCREEN_HEIGHT, SCREEN_OFFSET);
        sob.width = SCREEN_WIDTH * 0.3f;
        sob.btnTex = filterTextFieldShort;
        sob.btnInactiveTex = textFieldInactive;
        sob.height = sob.width * 44 / 180;
        sob.xpos = SCREEN_WIDTH * .5f;
        sob.ypos = adjustedH;
        sob.titleX = SCREEN_WIDTH * 0f;
        sob.titleW = SCREEN_WIDTH * 0.4f;
        sob.active = true;
        adjustedH = sob.ypos + sob.height * 1.75f;
        settingsPage.Add(sob);

        sob = new SettingsObject(SettingsObject.FLIPSWITCH, SettingsObject.SETTINGS_TIMED_MODE);
        sob.CalcDimens(SCREEN_WIDTH, SCREEN_HEIGHT, SCREEN_OFFSET);
        sob.ypos = adjustedH;
        sob.xpos = SCREEN_WIDTH * .4f;
        sob.titleX = SCREEN_WIDTH * 0f;
        sob.titleW = sob.width;
        adjustedH = sob.ypos + sob.height * 1.4f;
        settingsPage.Add(sob);

        sob = new SettingsObject(SettingsObject.TEXTFIELD, SettingsObject.SETTINGS_TOTAL_TIME);
        sob.CalcDimens(SCREEN_WIDTH, SCREEN_HEIGHT, SCREEN_OFFSET);
        sob.width = SCREEN_WIDTH * 0.3f;
        sob.btnTex = filterTextFieldShort;
        sob.btnInactiveTex = textFieldInactive;
        sob.height = sob.width * 44 / 180;
        sob.xpos = SCREEN_WIDTH * .5f;
        sob.ypos = adjustedH;
        sob.titleX = SCREEN_WIDTH * 0f;
        sob.titleW = SCREEN_WIDTH * 0.4f;
        // Timed fields start active only when timed mode is on; ActivateTimedMode changes this
        // later.
        sob.active = saver.timed;
        adjustedH = sob.ypos + sob.height * 1.25f;
        settingsPage.Add(sob);

        sob = new SettingsObject(SettingsObject.TEXTFIELD, SettingsObject.SETTINGS_TIME_PER_WORD);
        sob.CalcDimens(SCREEN_WIDTH, SCREEN_HEIGHT, SCREEN_OFFSET);
        sob.width = SCREEN_WIDTH * 0.3f;
        sob.btnTex = filterTextFieldShort;
        sob.btnInactiveTex = textFieldInactive;
        sob.height = sob.width * 44 / 180;
        sob.xpos = SCREEN_WIDTH * .5f;
        sob.ypos = adjustedH;
        sob.titleX = SCREEN_WIDTH * 0f;
        sob.titleW = SCREEN_WIDTH * 0.4f;
        sob.active = saver.timed;
        adjustedH = sob.ypos + sob.height * 1.25f;
        settingsPage.Add(sob);
        sob = new SettingsObject(SettingsObject.TEXTFIELD, SettingsObject.SETTINGS_TIME_INCREMENT);
        sob.CalcDimens(SCREEN_WIDTH, SCREEN_HEIGHT, SCREEN_OFFSET);
        sob.width = SCREEN_WIDTH * 0.3f;
        sob.btnTex = filterTextFieldShort;
        sob.btnInactiveTex = textFieldInactive;
        sob.height = sob.width * 44 / 180;
        sob.xpos = SCREEN_WIDTH * .5f;
        sob.ypos = adjustedH;
        sob.titleX = SCREEN_WIDTH * 0f;
        sob.titleW = SCREEN_WIDTH * 0.4f;
        sob.active = saver.timed;
        adjustedH = sob.ypos + sob.height * 1.25f;
        settingsPage.Add(sob);

        sob = new SettingsObject(SettingsObject.TEXTFIELD, SettingsObject.SETTINGS_TIME_PENALTY_HINT);
        sob.CalcDimens(SCREEN_WIDTH, SCREEN_HEIGHT, SCREEN_OFFSET);
        sob.width = SCREEN_WIDTH * 0.3f;
        sob.btnTex = filterTextFieldShort;
        sob.btnInactiveTex = textFieldInactive;
        sob.height = sob.width * 44 / 180;
        sob.xpos = SCREEN_WIDTH * .5f;
        sob.ypos = adjustedH;
        sob.titleX = SCREEN_WIDTH * 0f;
        sob.titleW = SCREEN_WIDTH * 0.4f;
        sob.active = saver.timed;
        adjustedH = sob.ypos + sob.height * 1.25f;
        settingsPage.Add(sob);
        sob = new SettingsObject(SettingsObject.TEXTFIELD, SettingsObject.SETTINGS_TIME_PENALTY_SKIP);
        sob.CalcDimens(SCREEN_WIDTH, SCREEN_HEIGHT, SCREEN_OFFSET);
        sob.width = SCREEN_WIDTH * 0.3f;
        sob.btnTex = filterTextFieldShort;
        sob.btnInactiveTex = textFieldInactive;
        sob.height = sob.width * 44 / 180;
        sob.xpos = SCREEN_WIDTH * .5f;
        sob.ypos = adjustedH;
        sob.titleX = SCREEN_WIDTH * 0f;
        sob.titleW = SCREEN_WIDTH * 0.4f;
        sob.active = saver.timed;
        adjustedH = sob.ypos + sob.height * 1.25f;
        settingsPage.Add(sob);
        settingsView.SetList(settingsPage);
        settingsView.totalHeight = adjustedH;
    }

    /// <summary>
    /// The Customize page previews the custom colours and gives its first object the font colour;
    /// every other page uses the main colours. The camera background follows either way.
    /// </summary>
    public void RelayColors()
    {
        if (settingsPageNum == 1)
        {
            mainBGColor = saver.GetCustomBGColor();
            mainFontColor = saver.GetCustomFontColor();
            settingsPage[0].mainFontColor = mainFontColor;
        }
        else
        {
            mainBGColor = saver.GetMainBGColor();
            mainFontColor = saver.GetMainFontColor();
        }

        Camera.main.backgroundColor = mainBGColor;

    }

    //Select a question.
    public void QuestionSelected(int ind)
    {
        // Outside select mode a tap opens the question's dialog; in select mode it toggles the
        // question's group selection.
        if (selectMode == 0)
        {
            questionDialog = new CardboxQnDialog(this, CardboxQnDialog.QUESTION_DISPLAY, allQuestions[ind], cardboxPlusSelected);
        }
        else
        {
            allQuestions[ind].groupSelected = !allQuestions[ind].groupSelected;
        }
    }

    /// <summary>
    /// Starts the custom page with two filter rows; only the first is set up with InitFilter.
    /// </summary>
    public void PrepareCustomPage()
    {
        customPage = new List<CustomFilter>();

        CustomFilter cf = new CustomFilter();
        cf.InitFilter();

        cf.ypos = 0f;
        cf.xpos = SCREEN_WIDTH * .05f - customsvX;
        cf.CalcDimens(SCREEN_WIDTH, SCREEN_HEIGHT, SCREEN_OFFSET);

        customPage.Add(cf);

        cf = new CustomFilter();
        cf.ypos = 0f;
        cf.xpos = SCREEN_WIDTH * .05f - customsvX;
        cf.CalcDimens(SCREEN_WIDTH, SCREEN_HEIGHT, SCREEN_OFFSET);

        customPage.Add(cf);
    }

    public void StartNewCardbox()
    {
        // Leaves the Active Cardboxes view for the list page, keeping menuSelected so the page
        // works in New Cardbox mode.
        drawSaves = false;
        drawScrollView = true;
        UpdateGUI();
    }


    /// <summary>
    /// Shows a type 0 prompt with a single Back button.
    /// </summary>
    public void DisplayPrompt(string message)
    {
        ppmessage = message;
        pptype = 0;
        ppphase = 1;
    }

    public void TransitToCustomPage()
    {
        // Marks the selected cardbox as Saver's active cardbox plus before switching, so
        // CheckFilters and the list-tap handling load straight into it without asking for a name.
        drawCardbox = false;
        drawCustom = true;
        saver.SetActiveCardboxPlus(cardboxPlusSelected);
        UpdateGUI();
    }

    public void TransitToListsPage()
    {
        drawCardbox = false;
        drawScrollView = true;
        saver.SetActiveCardboxPlus(cardboxPlusSelected);
        UpdateGUI();
    }

    public void GenerateCardboxPlusQuiz(int[] counts)
    {

        // Hands the cardbox, its questions, the tier lists and per-tier counts to Saver, starts
        // the transition to the Main scene and resets this page's state.
        saver.PreparePoolsPrep(cardboxPlusSelected, allQuestions, cardboxQuestions, counts);
        saver.SmoothTransit("Main");
        ResetCardboxPlusPage();
    }

    /// <summary>
    /// Lets other code drive the progress overlay; while processRunning is 0 or more, Update
    /// handles no input, and ProcessEnd releases it.
    /// </summary>
    public void ProcessStart(int proc, string message)
    {
        processRunning = proc;
        processString = message;
    }

    public void ProcessUpdate(string message)
    {
        processString = message;
    }

    public void ProcessEnd()
    {
        processRunning = -1;
        processString = "";
    }
}
