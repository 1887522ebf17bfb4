/*
 * A settings widget for the main menu, with one class drawing and handling any of several kinds of
 * control: a flip switch, a button, a numeric text field, an RGB color picker, a group of radio
 * boxes, or a preview tile. objType picks the kind of control and settingsCode picks the setting
 * it is bound to. Init reads the current value from the Saver and takes styles and textures from
 * the MainMenu. CalcDimens must run before the first Update or OnGUI so that hit areas and layout
 * exist. Update turns mouse input into state changes and calls Activate or RelayColors, which
 * write back to the Saver. OnGUI draws from that same state.
 */
using UnityEngine;

public class SettingsObject : UIObject {
    public const string FOCUS_TEXTFIELD = "TF";
    /// <summary>
    /// Set when a click lands inside a TEXTFIELD. The next click anywhere checks the entered text
    /// through ValidateInput before focus is taken again or dropped.
    /// </summary>
    bool giveFocus = false;
    // All settings which have a box that needs to be checked => type = flipswitch
    public const int FLIPSWITCH = 0;
    /// <summary>
    /// The values 0 to 6 below are the control kinds stored in objType; Init, Update, CalcDimens
    /// and OnGUI each branch on them.
    /// </summary>
    public const int SLIDER = 1;
    public const int BUTTON = 2;
    public const int TEXTFIELD = 3;
    public const int COLORPICKER = 4;
    public const int OTHER = 5;
    public const int RADIO = 6;

    /// <summary>
    /// The setting codes stored in settingsCode; Init, Activate, ValidateInput and RelayColors each
    /// branch on these to choose the Saver getter or setter.
    /// </summary>
    public const int SETTINGS_TILESIZE = 0;
    public const int SETTINGS_REMOVEADS = 1;
    public const int SETTINGS_BACKUP = 2;
    public const int SETTINGS_RESTORE_BACKUP = 3;
    public const int SETTINGS_TIMED_MODE = 4;
    public const int SETTINGS_TOTAL_TIME = 5;
    public const int SETTINGS_TIME_PER_WORD = 6;
    public const int SETTINGS_TIME_INCREMENT = 7;
    public const int SETTINGS_TIME_PENALTY_HINT = 8;
    public const int SETTINGS_TIME_PENALTY_SKIP = 9;
    public const int SETTINGS_DICT = 10;
    public const int SETTINGS_BGCOLOR = 11;
    public const int SETTINGS_TILECOLOR = 12;
    public const int SETTINGS_TILEFONTCOLOR = 13;
    public const int SETTINGS_USECOLORS = 14;
    public const int SETTINGS_FONTCOLOR = 15;
    public const int SETTINGS_TILECOLORDISPLAY = 16;
    public const int SETTINGS_DRAG = 17;
    public const int SETTINGS_ORDER = 18;
    public const int SETTINGS_HANGTIME = 19;
    public const int SETTINGS_ROTATE = 20;
    public const int SETTINGS_DELETE = 21;
    public const int SETTINGS_AUTOSAVE = 22;
    public const int SETTINGS_SYNC = 23;
    public const int SETTINGS_PRIVACY_POLICY = 24;

    public int objType;
    public int settingsCode;

    /// <summary>
    /// Default price labels; Init replaces them on iPhone builds, and for REMOVEADS it replaces
    /// them again with strings from the Saver.
    /// </summary>
    public string priceString = "SGD1.99";
    public string priceStringExtra = "SGD1.49";
    public string priceStringCombined = "SGD3.48";
    /// <summary>
    /// Maximum character count passed to GUI.TextField for TEXTFIELD controls.
    /// </summary>
    public int maxLength = 8;
    /// <summary>
    /// When false, Update ignores input and a TEXTFIELD is drawn as a plain label, though the knob
    /// animation keeps running.
    /// </summary>
    public bool mainActive = true;

    public string title = "";
    public string inputString = "";
    public string yesFootnote = "";
    public string noFootnote = "";
    public string yesValue = "";
    public string noValue = "";

    /// <summary>
    /// Button press state: 0.9 while the pointer is held down over an active button, otherwise 1.0.
    /// A value below 1.0 on mouse release triggers Activate.
    /// </summary>
    private float selected = 1.0f;
    public Color activeColor;
    /// <summary>
    /// Mirrors saver.GetAdsEnabledSetting(); 1 enables the ad purchase and disables the backup,
    /// restore and sync buttons, and any other value does the reverse.
    /// </summary>
    public int adsEnabled = 1;
    /// <summary>
    /// Whether the control reacts to input; a disabled control is drawn in its inactive look.
    /// </summary>
    public bool active = true;
    Texture2D flipBody;
    Texture2D flipKnob;
    public Texture2D adBanner;
    public Texture2D adBannerSelected;
    public Texture2D adBannerTick;
    public Texture2D cbBanner;
    public Texture2D cbBannerSelected;
    public Texture2D cbBannerTick;
    public Texture2D cbBannerPlus;
    public Texture2D cbBannerPlusSelected;
    public Texture2D btnTex;
    public Texture2D btnSelectedTex;
    public Texture2D btnInactiveTex;
    /// <summary>
    /// Same pressed flag as selected, but for the second strip under the REMOVEADS banner, which
    /// starts the extra purchase.
    /// </summary>
    private float cbSelected = 1.0f;

    GUIStyle titleStyle;
    GUIStyle valueStyle;
    GUIStyle footnoteStyle;
    float knobH;
    float knobW;
    float knobX;
    float knobY;
    float knobMinX;
    float knobMaxX;
    /// <summary>
    /// Animated knob position from 0 to 1; Update moves it toward knobSliding, so the knob and body
    /// tint slide instead of jumping.
    /// </summary>
    float knobPosition;
    /// <summary>
    /// Target state of a flip switch, 0 or 1; this is the value Activate passes to the Saver.
    /// </summary>
    int knobSliding;

    /// <summary>
    /// Horizontal placement of the title label beside a flip switch or text field; it is set from
    /// outside, since nothing here assigns it.
    /// </summary>
    public float titleX;
    public float titleW;

    Saver saver;
    /// <summary>
    /// Top of the color channel range; channels are kept from 0 to colMaxVal and divided by it to
    /// get Unity's 0 to 1 color components.
    /// </summary>
    public float colMaxVal = 255f;
    /// <summary>
    /// Horizontal offset stored by CalcDimens and subtracted from the mouse x, so hit tests use the
    /// same coordinates as xpos.
    /// </summary>
    float SCREEN_OFFSET;

    public bool cbActive;
    /// <summary>
    /// Set from saver.IsCardboxEnabled(); 1 turns the cardbox strip into its ticked, non-clickable
    /// state by clearing cbActive.
    /// </summary>
    public int cbEnabled;

    Texture2D whiteout;
    public Texture2D colorPicker;
    /// <summary>
    /// Indices 0, 1 and 2 are red, green and blue. colorValues holds the numeric channel, and
    /// colorStrings holds the text shown and edited in each field.
    /// </summary>
    public float[] colorValues;
    public string[] colorStrings;
    Color[] colorColors;
    /// <summary>
    /// Color picker layout in pixels relative to the widget: bar origin, size and vertical step
    /// between bars (baro), text field origin, size and step (txto), and the preview swatch
    /// position and size. RADIO reuses txt* for its title area.
    /// </summary>
    public float barx;
    public float bary;
    public float barw;
    public float barh;
    public float baro;
    public float txtx;
    public float txty;
    public float txtw;
    public float txth;
    public float txto;
    public float dispx;
    public float dispy;
    public float dispw;
    /// <summary>
    /// Index of the color picker text field being edited, or -1 if none; while it is set, slider
    /// dragging is not started.
    /// </summary>
    public int textFieldSelected = -1;
    /// <summary>
    /// Index of the color bar being dragged, or -1; set on press and cleared on release or by
    /// DisconnectMouse.
    /// </summary>
    public int barSelected = -1;

    public int numRadios;
    public float radioW;
    public float radioH;
    public float[] radioX;
    public float[] radioY;
    /// <summary>
    /// Index of the chosen radio box; for SETTINGS_ORDER it holds a Saver question-order value.
    /// </summary>
    public int radioSelected;
    /// <summary>
    /// Radio box under a held pointer, or -1; it becomes the selection only on mouse release.
    /// </summary>
    public int radioMouseover = -1;
    public string[] radioStrings;

    public bool useFixedMpos;
    /// <summary>
    /// If useFixedMpos is set, Update uses fixedMpos as the pointer instead of reading the mouse.
    /// </summary>
    public Vector3 fixedMpos = Vector3.zero;
    /// <summary>
    /// Other SettingsObject pickers that the tile preview reads with GetColor for its background
    /// and letter color; both must be assigned before OnGUI draws a SETTINGS_TILECOLORDISPLAY
    /// object.
    /// </summary>
    public SettingsObject tileColorTether;
    public SettingsObject tileFontTether;
    public Color mainFontColor = Color.white;
    MainMenu mm;
	
	public SettingsObject(){
		Init();
	}
    public SettingsObject(int type, int setCode){
        objType = type;
        settingsCode = setCode;
        Init();
    }

	/// <summary>
	/// Needs scene objects named "Main Menu" and tagged "Saver"; the lookups fail if either is
	/// missing. The first part of Init builds styles for the control kind, and the closing switch
	/// loads the setting's stored state and labels.
	/// </summary>
	public void Init () {
        if(Application.platform == RuntimePlatform.IPhonePlayer){
            priceString         = "SGD 2.98";
            priceStringCombined = "SGD 4.48";
        }

        mm = GameObject.Find("Main Menu").GetComponent<MainMenu>();
        saver = GameObject.FindGameObjectWithTag("Saver").GetComponent<Saver>();
        mainFontColor = saver.GetMainFontColor();
        // FLIPSWITCH INIT
        if(objType == FLIPSWITCH){
            flipBody = mm.flipBody;
            flipKnob = mm.flipKnob;
            // These switches take the wrapping subtitle style, so longer titles fit; the others
            // use the flip-title style scaled to 85% of its size.
            if(   settingsCode == SETTINGS_TIMED_MODE 
               || settingsCode == SETTINGS_USECOLORS 
               || settingsCode == SETTINGS_DELETE
               || settingsCode == SETTINGS_ROTATE
            ){
                titleStyle = new GUIStyle(mm.rangeScrollSubtitleStyle);
                titleStyle.alignment = TextAnchor.MiddleLeft;
                titleStyle.wordWrap = true;
            }else{
                titleStyle = new GUIStyle(mm.flipTitleStyle);
                titleStyle.fontSize = Mathf.RoundToInt(titleStyle.fontSize * 0.85f);
            }
            valueStyle = new GUIStyle(mm.flipValueStyle);
            footnoteStyle = new GUIStyle(mm.flipFootnoteStyle);

        // BUTTON INIT
        }else if(objType == BUTTON){
            valueStyle = new GUIStyle(mm.tabStyleSmall);
            titleStyle = new GUIStyle(mm.tabStyle);
            // Backup and restore buttons shrink both fonts to 75%, rounding up; REMOVEADS shrinks
            // only the price font to 80%.
            if(settingsCode == SETTINGS_RESTORE_BACKUP || settingsCode == SETTINGS_BACKUP){
                valueStyle.fontSize = Mathf.CeilToInt(valueStyle.fontSize * 0.75f);
                titleStyle.fontSize = Mathf.CeilToInt(titleStyle.fontSize * 0.75f);
            }else if(settingsCode == SETTINGS_REMOVEADS){
                valueStyle.fontSize = Mathf.CeilToInt(valueStyle.fontSize * 0.8f);
            }
        // OTHER INIT
        }else if(objType == OTHER){
            // The tile preview copies the tile letter and number styles, enlarged by 1.8 and 1.2,
            // with white text so GUI.color can tint them in OnGUI.
            if(settingsCode == SETTINGS_TILECOLORDISPLAY){
                saver = GameObject.FindGameObjectWithTag("Saver").GetComponent<Saver>();
                titleStyle = new GUIStyle(saver.tileLetterStyle);
                titleStyle.fontSize = Mathf.RoundToInt(titleStyle.fontSize * 1.8f);
                titleStyle.normal.textColor = Color.white;
                valueStyle = new GUIStyle(saver.tileNumberStyle);
                valueStyle.fontSize = Mathf.RoundToInt(valueStyle.fontSize * 1.2f);
                valueStyle.alignment = TextAnchor.LowerRight;
                valueStyle.normal.textColor = Color.white;
                btnTex = saver.tileBGWhite;
            }

        // COLOR PICKER INIT
        }else if(objType == COLORPICKER){
            saver = GameObject.FindGameObjectWithTag("Saver").GetComponent<Saver>();
            colorStrings = new string[3];
            colorColors = new Color[3];
            colorValues = new float[3];
            colorStrings[0] = "0"; colorStrings[1] = "0"; colorStrings[2] = "0";
            colorColors[0] = Color.red; colorColors[1] = Color.green; colorColors[2] = Color.blue;
            colorValues[0] = 0f; colorValues[1] = 0f; colorValues[2] = 0f; 

            titleStyle = new GUIStyle(mm.colorPickerTitleStyle);
            valueStyle = new GUIStyle(mm.colorPickerNumberStyle);
            colorPicker = mm.colorPicker;

            // A 1x1 white texture; OnGUI stretches and tints it to draw the bars and the swatch.
            whiteout = new Texture2D (1, 1);
            whiteout.SetPixel(0, 0, Color.white);
            whiteout.Apply();

            // Starts from white, so a color picker with any other settingsCode shows 255 in every
            // channel and keeps an empty title.
            Color temp = Color.white;
            if(settingsCode == SETTINGS_BGCOLOR){
                title = "Background Color";
                temp = saver.GetCustomBGColor();
            }else if(settingsCode == SETTINGS_TILECOLOR){
                title = "Tile Color";
                temp = saver.GetCustomTileColor();
            }else if(settingsCode == SETTINGS_TILEFONTCOLOR){
                title = "Tile Font Color";
                temp = saver.GetCustomTileFontColor();
            }else if(settingsCode == SETTINGS_FONTCOLOR){
                title = "Font Color";
                temp = saver.GetCustomFontColor();
            }
            // Converts the stored 0 to 1 components to the 0 to 255 range; a red of 0.2 becomes 51
            // and shows as "51".
            colorValues[0] = colMaxVal * temp.r;
            colorValues[1] = colMaxVal * temp.g;
            colorValues[2] = colMaxVal * temp.b;
            colorStrings[0] = Mathf.RoundToInt(colorValues[0]).ToString();
            colorStrings[1] = Mathf.RoundToInt(colorValues[1]).ToString();
            colorStrings[2] = Mathf.RoundToInt(colorValues[2]).ToString();

        // TEXTFIELD INIT
        }else if(objType == TEXTFIELD){
            valueStyle = new GUIStyle(mm.rangeScrollInputStyle);
            titleStyle = new GUIStyle(mm.rangeScrollSubtitleStyle);
            // Each timing field takes its title and starting text from the matching Saver value; a
            // code not listed keeps an empty title and input.
            if(settingsCode == SETTINGS_TIME_INCREMENT){
                title = "Time Increment";
                inputString = saver.timeIncrement.ToString();

            }else if(settingsCode == SETTINGS_TIME_PENALTY_HINT){
                title = "Time Penalty Hint";
                inputString = saver.timePenaltyHint.ToString();

            }else if(settingsCode == SETTINGS_TIME_PER_WORD){
                title = "Time Per Word";
                inputString = saver.timePerWord.ToString();

            }else if(settingsCode == SETTINGS_TIME_PENALTY_SKIP){
                title = "Time Penalty Skip";
                inputString = saver.timePenaltySkip.ToString();

            }else if(settingsCode == SETTINGS_TOTAL_TIME){
                title = "Total Time (100 wds)";
                inputString = saver.totalTime.ToString();
                
            }else if(settingsCode == SETTINGS_HANGTIME){
                title = "Word Hang Time";
                inputString = saver.GetHangtimeSetting().ToString();
            
            }else if(settingsCode == SETTINGS_AUTOSAVE){
                title = "Autosave Freq (Num words)";
                inputString = saver.GetAutosaveSetting().ToString();
                titleStyle.wordWrap = true;
            }

        // RADIO BUTTONS INIT
        }else if(objType == RADIO){
            whiteout = MethodLib.GenerateWhiteout();
            valueStyle = new GUIStyle(mm.rangeScrollInputStyle);
            valueStyle.alignment = TextAnchor.MiddleCenter;
            titleStyle = new GUIStyle(mm.rangeScrollSubtitleStyle);
            titleStyle.fontSize = Mathf.RoundToInt(titleStyle.fontSize * 1.5f);
            titleStyle.alignment = TextAnchor.MiddleLeft;
            if(settingsCode == SETTINGS_ORDER){
                title = "Qn Order";
                // The saved order is used as the index into the four radio boxes that CalcDimens
                // lays out.
                radioSelected = saver.GetQuestionOrder();
            }
        }

        saver = GameObject.FindGameObjectWithTag("Saver").GetComponent<Saver>();
        // Sets knobPosition equal to knobSliding, so a switch opens already at its saved side
        // instead of animating there on the first frame.
        switch(settingsCode){
            case SETTINGS_TILESIZE:
                knobSliding = saver.GetTileSizeSetting();
                knobPosition = knobSliding;
                title = "Tile Size";
                yesValue = "BIG"; 
                noValue = "SMALL";
                yesFootnote = "Tiles will occupy up to 3 rows.";
                noFootnote = "Tiles will only occupy 1 row.";
            break;

            case SETTINGS_TIMED_MODE:
                if(saver.timed){
                    knobSliding = 1;
                    knobPosition = 1.0f;
                }else{
                    knobSliding = 0;
                    knobPosition = 0.0f;
                }
                title = "Timed Quizzes"; 
                yesValue = "ON"; 
                noValue = "OFF";
                yesFootnote = "";
                noFootnote = "";               
            break;

            case SETTINGS_DICT:
                // The knob is on (1, the left "CSW" label) only for that dictionary constant; any
                // other dictionary shows the right side.
                if(saver.GetDictionary() == Saver.DICT_CSW2015){
                    knobSliding = 1;
                    knobPosition = 1.0f;
                }else{
                    knobSliding = 0;
                    knobPosition = 0.0f;
                }
                title = "Lexicon"; 
                yesValue = "CSW"; 
                noValue = "TWL";
                yesFootnote = "";
                noFootnote = "";
            break;

            case SETTINGS_USECOLORS:
                knobSliding = saver.GetColorUsage();
                knobPosition = knobSliding;
                title = "Custom Colors";
                yesValue = "ON"; 
                noValue = "OFF";
                yesFootnote = "";
                noFootnote = "";
            break;

            case SETTINGS_DRAG:
                knobSliding = saver.GetTileDragSetting();
                knobPosition = knobSliding;
                title = "Drag Tiles";
                yesValue = "ON"; 
                noValue = "OFF";
                yesFootnote = "";
                noFootnote = "";
            break;

            case SETTINGS_ROTATE:
                knobSliding = saver.GetScreenRotateSetting();
                knobPosition = knobSliding;
                title = "Screen Rotate";
                yesValue = "ON"; 
                noValue = "OFF";
                yesFootnote = "";
                noFootnote = "";
            break;

            case SETTINGS_DELETE:
                knobSliding = saver.GetDeleteSetting();
                knobPosition = knobSliding;
                title = "Delete files from disk";
                yesValue = "YES"; 
                noValue = "NO";
                yesFootnote = "";
                noFootnote = "";
            break;

            // The ad purchase is active only while ads are enabled (1). The cardbox strip is
            // active only while the cardbox is not yet enabled, and it shows the extra price or
            // the bundle price in that case.
            case SETTINGS_REMOVEADS:
                adsEnabled = saver.GetAdsEnabledSetting();
                if(adsEnabled == 1){
                    active = true;
                    priceString = saver.GetPurchaseString();
                }else{
                    active = false;
                    priceString = "";
                }
                cbEnabled = saver.IsCardboxEnabled();
                if(cbEnabled == 1){
                    cbActive = false;
                    priceStringCombined = "";
                    priceStringExtra = "";
                }else{
                    cbActive = true;
                    priceStringExtra = saver.GetCardboxString();
                    priceStringCombined = saver.GetBundleString();
                }
            break;

            // These buttons are the reverse of the ad purchase: they are enabled only once
            // adsEnabled is no longer 1.
            case SETTINGS_BACKUP:
            case SETTINGS_RESTORE_BACKUP:
            case SETTINGS_SYNC:
                adsEnabled = saver.GetAdsEnabledSetting();
                if(adsEnabled == 1){
                    active = false;
                }else{
                    active = true;
                }
            break;
        }
    }

    public void ActivateExtraPurchase(){
        saver.MakePurchaseExtra();
    }
    /// <summary>
    /// Applies the control's current state to the Saver by settingsCode. Codes without a case here,
    /// such as the text fields and color pickers, do nothing.
    /// </summary>
    public void Activate(){
        switch(settingsCode){
            case SETTINGS_TILESIZE:
                saver.SetTileSizeSetting(knobSliding);
            break;

            case SETTINGS_DRAG:
                saver.SetTileDragSetting(knobSliding);
            break;

            case SETTINGS_REMOVEADS:
                saver.MakePurchase();
            break;

            case SETTINGS_BACKUP:
                saver.AttemptBackup();
            break;

            case SETTINGS_RESTORE_BACKUP:
                saver.AttemptRestore();
            break;

            case SETTINGS_DICT:
                // Reverses the knob before storing, so knob 1 is saved as 0 and knob 0 as 1.
                saver.SetDictionary(1 - knobSliding);
            break;

            case SETTINGS_USECOLORS:
                saver.SetColorUsage(knobSliding);
            break;

            // Writes the flag straight onto the Saver and then tells the MainMenu, which is looked
            // up again here.
            case SETTINGS_TIMED_MODE:
                if(knobSliding == 0){
                    saver.timed = false;
                }else{
                    saver.timed = true;
                }
                GameObject.Find("Main Menu").GetComponent<MainMenu>().ActivateTimedMode();
            break;

            case SETTINGS_ORDER:
                saver.SetQuestionOrder(radioSelected);
            break;

            case SETTINGS_ROTATE:
                saver.SetScreenRotateSetting(knobSliding);
            break;

            case SETTINGS_DELETE:
                saver.SetDeleteSetting(knobSliding);
            break;

            case SETTINGS_SYNC:
                saver.Synchronize();
            break;

            // Opens the privacy policy page in the system browser.
            case SETTINGS_PRIVACY_POLICY:
                Application.OpenURL ("https://privacy.example/anagram-quizzer-privacy-policy.html");
            break;
        }
    }

    /// <summary>
    /// Commits the text field's contents. Hangtime and autosave are handed to the Saver as raw
    /// strings and then read back, so the field shows whatever value the Saver kept. Other codes
    /// only clean the string with MethodLib.ValidateFloat, fall back to "0" if it comes back empty,
    /// and leave it in inputString without calling the Saver.
    /// </summary>
    public void ValidateInput(){
        if(settingsCode == SETTINGS_HANGTIME){
            saver.SetHangtimeSetting(inputString);
            inputString = saver.GetHangtimeSetting().ToString();
        }else if(settingsCode == SETTINGS_AUTOSAVE){
            saver.SetAutosaveSetting(inputString);
            inputString = saver.GetAutosaveSetting().ToString();
        }else{
            inputString = MethodLib.ValidateFloat(inputString);
            if(inputString.Length <= 0){
                inputString = "0";
            }
        }
    }

	public override void Update () {
        Vector3 mpos;
        if(mainActive){
            if(active || cbActive){
                if(useFixedMpos){mpos = fixedMpos;}
                else{mpos = new Vector3(Input.mousePosition.x - SCREEN_OFFSET, Screen.height - Input.mousePosition.y, Input.mousePosition.z);}
                if(objType == FLIPSWITCH){
                    // A switch toggles and saves on the press itself, not on release.
                    if(Input.GetMouseButtonDown(0)){
                        if(mpos.x >= xpos && mpos.x <= xpos + width && mpos.y >= ypos && mpos.y <= ypos + height){
                            knobSliding = 1 - knobSliding;
                            Activate();
                        }
                    }
                }
                // START COLORPICKER UPDATE !!
                else if(objType == COLORPICKER){
                    //Do sliders if selected
                    if(Input.GetMouseButtonDown(0)){
                        // A new press first commits any field being edited. Non-digits are
                        // stripped and the number is clamped to 0 to 255, so "300" becomes 255. If
                        // nothing is left, the old value is restored. The color is then sent on
                        // and the field deselected.
                        if(textFieldSelected > -1){
                            colorStrings[textFieldSelected] = MethodLib.Strip(colorStrings[textFieldSelected], "0123456789");
                            if(colorStrings[textFieldSelected].Length > 0){
                                colorValues[textFieldSelected] = Mathf.Clamp(float.Parse(colorStrings[textFieldSelected]), 0f, colMaxVal);
                                colorStrings[textFieldSelected] = Mathf.RoundToInt(colorValues[textFieldSelected]).ToString();
                            }else{
                                colorStrings[textFieldSelected] = Mathf.RoundToInt(colorValues[textFieldSelected]).ToString();
                            }
                            RelayColors();
                            textFieldSelected = -1;
                        }
                        // Field i sits txto lower than field i-1; the first field whose rect holds
                        // the pointer takes focus.
                        for(int i = 0; i < 3; i++){
                            if(mpos.x >= xpos + txtx && mpos.x <= xpos + txtx + txtw
                            && mpos.y >= ypos + txty + txto * i && mpos.y <= ypos + txty + txto * i + txth){
                                textFieldSelected = i;
                                break;
                            }
                        }
                        // Else, try and select a slider
                        if(textFieldSelected < 0){
                            // Bars are hit-tested with extra height of 10% of barh above and below
                            // them, so thin bars are easier to grab.
                            for(int i = 0; i < 3; i++){
                                if(mpos.x >= xpos + barx && mpos.x <= xpos + barx + barw
                                && mpos.y >= ypos + bary + baro * i - barh * 0.1f && mpos.y <= ypos + bary + baro * i + barh * 1.1f){
                                    barSelected = i;
                                    break;
                                }
                            }
                        }
                    }else if(Input.GetMouseButton(0)){
                        if(barSelected >= 0){
                            // Maps the pointer's x within the bar to a channel value. With barw
                            // 200 and the pointer 50 px in, that gives 0.25 times 255, which is
                            // 63.75 and shows as "64". Positions past either end clamp to 0 or
                            // 255.
                            colorValues[barSelected] = colMaxVal * Mathf.Clamp01((mpos.x -(xpos + barx)) / barw);
                            colorStrings[barSelected] = Mathf.RoundToInt(colorValues[barSelected]).ToString();
                            RelayColors();
                        }
                    }else if(Input.GetMouseButtonUp(0)){
                        barSelected = -1;
                    }

                // START BUTTON UPDATE !!
                }else if(objType == BUTTON){
                    // Pressed state follows the pointer while held, so sliding off before release
                    // cancels the click; the press test also requires active.
                    if(Input.GetMouseButton(0)){
                        if(active && mpos.x >= xpos && mpos.x <= xpos + width && mpos.y >= ypos && mpos.y <= ypos + height){
                            selected = 0.9f;
                        }else{
                            selected = 1.0f;
                        }
                    }else if(Input.GetMouseButtonUp(0)){
                        if(selected < 1.0f){
                            Activate();
                        }
                        selected = 1.0f;
                    }

                    if(settingsCode == SETTINGS_REMOVEADS){
                        if(Input.GetMouseButton(0)){
                            // The cardbox strip is the band from height to 1.4 times height, right
                            // below the banner, as drawn in OnGUI.
                            if(cbActive && mpos.x >= xpos && mpos.x <= xpos + width && mpos.y > ypos + height && mpos.y <= ypos + height*1.4f){
                                cbSelected = 0.9f;
                            }else{
                                cbSelected = 1.0f;
                            }
                        }else if(Input.GetMouseButtonUp(0)){
                            if(cbSelected < 1.0f){
                                ActivateExtraPurchase();
                            }
                            cbSelected = 1.0f;
                        }
                    }
                    
                }else if(objType == TEXTFIELD){
                    // Any press first checks a pending edit, then gives focus again only if the
                    // press is inside this field.
                    if(active && Input.GetMouseButtonDown(0)){
                        if(giveFocus){
                            ValidateInput();
                            giveFocus = false;
                        }
                        if(mpos.x >= xpos && mpos.x <= xpos + width && mpos.y >= ypos && mpos.y <= ypos + height){
                            giveFocus = true;
                        }
                    }
                }else if(objType == RADIO){
                    if(active && Input.GetMouseButton(0)){
                        bool found = false;
                        for(int i = 0; i < numRadios; i++){
                            // Uses strict bounds, so a pointer exactly on a box edge hits no box.
                            if (mpos.x > xpos + radioX[i] && mpos.x < xpos + radioX[i] + radioW && mpos.y > ypos + radioY[i] && mpos.y < ypos + radioY[i] + radioH){
                                radioMouseover = i;
                                found = true;
                                break;
                            }
                        }
                        if(!found){
                            radioMouseover = -1;
                        }
                    }else if(active && Input.GetMouseButtonUp(0)){
                        if(radioMouseover > -1){
                            radioSelected = radioMouseover;
                            Activate();
                        }
                        radioMouseover = -1;
                    }else{
                        radioMouseover = -1;
                    }
                }
            }
        }

        // Runs every frame for every kind of control, even when input is disabled. It moves 4
        // units per second, so a full slide takes 0.25 s; at 60 fps that is about 0.067 per frame,
        // roughly 15 frames.
        if(knobSliding == 0){
            if(knobPosition > 0f){
                knobPosition -= (Time.deltaTime * 4f);
                if(knobPosition <= 0f){
                    knobPosition = 0f;
                }
            }
        }else{
            if(knobPosition < 1f){
                knobPosition += (Time.deltaTime * 4f);
                if(knobPosition >= 1f){
                    knobPosition = 1f;
                }
            }
        }
        // Converts the 0 to 1 position into a pixel offset between the knob's two stops.
        knobX = knobMinX + (knobMaxX - knobMinX) * knobPosition;
	}

    public override void CalcDimens(float scwid, float schei, float scoff){
        // Scales the switch from 150x40 artwork at 40% of screen width. For scwid 1000: width 400,
        // height about 106.7, knobW 192, knobMinX about 5.3 and knobMaxX about 202.7.
        if(objType == FLIPSWITCH){
            width = scwid * 0.4f;
            height = width * 40f/150f;
            knobW = width * 72f/150f;
            knobH = height * 37f/40f;
            knobMinX = width * 2f/150f;
            // Places the knob at its left stop; Update moves it to the stored side on the next
            // frame.
            knobX = knobMinX;
            knobMaxX = width - knobMinX - knobW;
            knobY = height * 2f/40f;
        }else if(objType == OTHER){
            if(settingsCode == SETTINGS_TILECOLORDISPLAY){
                width = scwid * 0.32f;
                height = width;
            }
        }else if(objType == COLORPICKER){
            // Layout taken from 320x129 artwork; bars and fields share one top offset and one
            // vertical step, so row i of each lines up.
            width = scwid * 0.8f;
            height = width * 129f/320f;
            bary = height * 10f/129f;
            barx = bary;
            barw = width * 244f/320f;
            barh = height * 16f/129f;
            baro = height * 25f/129f;
            txtx = width * 276f/320f;
            txty = bary;
            txto = baro;
            txth = barh;
            txtw = width * 34f/320f;
            dispx = width * 276f/320f;
            dispy = height * 85f/129f;
            dispw = txtw;
        }else if(objType == RADIO){
            // A 2x2 grid in the right half: boxes 0 and 1 on the top row, 2 and 3 below, each a
            // quarter of the width wide; the title fills the left half.
            xpos = 0;
            width = scwid * 0.8f;
            radioW = width * 0.25f;
            radioH = schei * 0.04f;
            height = radioH * 2f;
            numRadios = 4;
            radioStrings = new string[numRadios];
            radioX = new float[numRadios];
            radioY = new float[numRadios];
            txtx = 0;
            txty = 0;
            txth = height;
            txtw = width * 0.5f;
            radioX[0] = width * 0.5f; radioX[2] = radioX[0]; radioX[1] = width * 0.75f; radioX[3] = radioX[1];
            radioY[0] = 0f; radioY[1] = radioY[0]; radioY[2] = radioH; radioY[3] = radioY[2];

            if(settingsCode == SETTINGS_ORDER){
                // Labels are placed by the Saver order constants, so box i shows the label of the
                // order value that radioSelected i means.
                radioStrings[Saver.ORDER_RANDOM] = "Random";
                radioStrings[Saver.ORDER_PROB] = "Prob";
                radioStrings[Saver.ORDER_PLAY] = "Play";
                radioStrings[Saver.ORDER_ALPHA] = "Alpha";
            }
        }

        SCREEN_OFFSET = scoff;
    }

    /// <summary>
    /// Returns the picker's color in the 0 to 1 range; any other kind of control returns white,
    /// which is what a tether that isn't a picker produces.
    /// </summary>
    public Color GetColor(){
        if(objType == COLORPICKER){
            return new Color(colorValues[0] / colMaxVal, colorValues[1] / colMaxVal, colorValues[2] / colMaxVal);
        }
        return Color.white;
    }

    public override void OnGUI(){
        if(objType == FLIPSWITCH){
            // Tints the body from red (knob 0) to green (knob 1), following the animated position
            // rather than the target.
            GUI.color = new Color(1-knobPosition, knobPosition, 0.3f);
            GUI.DrawTexture(new Rect(xpos, ypos, width, height), flipBody);
            GUI.color = Color.black;
            GUI.Label(new Rect(xpos, ypos, width/2, height), yesValue, valueStyle);
            GUI.Label(new Rect(xpos + width/2, ypos, width/2, height), noValue, valueStyle);
            GUI.color = mainFontColor;
            GUI.Label(new Rect(titleX, ypos, titleW, height), title, titleStyle);
            GUI.color = Color.white;
            GUI.DrawTexture(new Rect(xpos + knobX, ypos + knobY, knobW, knobH), flipKnob);
            // Only the footnote for the current target state is drawn, just below the switch.
            if(knobSliding == 0 && noFootnote != ""){
                GUI.Label(new Rect(titleX, ypos + height*1.2f, width, height*0.2f), noFootnote, footnoteStyle);
            }else if(knobSliding == 1 && yesFootnote != ""){
                GUI.Label(new Rect(titleX, ypos + height*1.2f, width, height*0.2f), yesFootnote, footnoteStyle);
            }
        }
        // START COLORPICKER ONGUI !!
        else if(objType == COLORPICKER){
            GUI.DrawTexture(new Rect(xpos, ypos, width, height), colorPicker);
            // Inside the group, rects are relative to the widget, which is why the layout values
            // computed in CalcDimens carry no xpos.
            GUI.BeginGroup(new Rect(xpos, ypos, width, height));
            GUI.Label(new Rect(barx, bary + baro*2 + barh, barw, height - (bary + baro*2 + barh)), title, titleStyle);
            for(int i = 0; i < 3; i++){
                GUI.color = colorColors[i];
                // Each bar is filled to a width in proportion to its channel; 51 on a 200 px bar
                // draws 40 px.
                GUI.DrawTexture(new Rect(barx, bary + baro * i, barw * colorValues[i] / colMaxVal, barh), whiteout);
                // Edits are kept as typed, up to 3 characters; they are turned into values only on
                // the next press in Update.
                colorStrings[i] = GUI.TextField(new Rect(txtx, txty + baro * i, txtw, txth), colorStrings[i], 3, valueStyle);
            }
            GUI.color = new Color(colorValues[0]/colMaxVal, colorValues[1]/colMaxVal, colorValues[2]/colMaxVal);
            GUI.DrawTexture(new Rect(dispx, dispy, dispw, dispw), whiteout);
            GUI.EndGroup();
            GUI.color = Color.white;

        // START THE REST !!
        }else if(objType == OTHER){
            if(settingsCode == SETTINGS_TILECOLORDISPLAY){
                GUI.color = tileColorTether.GetColor();
                GUI.DrawTexture(new Rect(xpos, ypos, width, height), btnTex);
                GUI.color = tileFontTether.GetColor();
                GUI.Label(new Rect(xpos, ypos, width, height), "Z", titleStyle);
                GUI.Label(new Rect(xpos, ypos + height*0.75f, width*0.95f, height * 0.2f), "10", valueStyle);
                GUI.color = Color.white;
            }
        }else if(objType == RADIO){
            for(int i = 0; i < numRadios; i++){
                GUI.color = Color.black;
                // Draws a black rect and then a fill inset by 2% of radioH, which leaves a thin
                // border. Selected boxes are filled green, boxes under a held pointer lime, and
                // the rest white.
                GUI.DrawTexture(new Rect(xpos + radioX[i], ypos + radioY[i], radioW, radioH), whiteout);
                if(radioSelected == i){
                    GUI.color = MethodLib.DULL_GREEN;
                }else if(radioMouseover == i){
                    GUI.color = MethodLib.LIME;
                }else{
                    GUI.color = Color.white;
                }
                GUI.DrawTexture(new Rect(xpos + radioX[i] + radioH * 0.02f, ypos + radioY[i] + radioH * 0.02f, radioW - radioH * 0.04f, radioH * 0.96f), whiteout);
                GUI.color = Color.black;
                GUI.Label(new Rect(xpos + radioX[i], ypos + radioY[i], radioW, radioH), radioStrings[i], valueStyle);
            }
            GUI.color = mainFontColor;
            GUI.Label(new Rect(xpos + txtx, ypos + txty, txtw, txth), title, titleStyle);
        }else if(objType == BUTTON){
            if(settingsCode == SETTINGS_REMOVEADS){
                Texture2D bann;
                // An active banner shows its pressed art while held; when inactive, the ticked art
                // shows only if ads were removed (adsEnabled 0).
                if(active){
                    if(selected < 1.0f){
                        bann = adBannerSelected;
                    }else{
                        bann = adBanner;
                    }
                }else if(adsEnabled == 0){
                    bann = adBannerTick;
                }else{
                    bann = adBanner;
                }
                GUI.DrawTexture(new Rect(xpos, ypos, width, height), bann);
                GUI.Label(new Rect(xpos + width * 0.8f, ypos, width * 0.2f, height), priceString, valueStyle);

                // Once ads are removed, the strip offers the cardbox alone, ticked when owned;
                // while ads remain, it offers the combined "plus" purchase at the bundle price.
                if(adsEnabled == 0){
                    if(cbActive){
                        if(cbSelected < 1.0f){
                            bann = cbBannerSelected;
                        }else{
                            bann = cbBanner;
                        }
                    }else if(cbEnabled == 1){
                        bann = cbBannerTick;
                    }else{
                        bann = cbBanner;
                    }
                    GUI.DrawTexture(new Rect(xpos, ypos + height, width, height*0.4f), bann);
                    GUI.Label(new Rect(xpos + width * 0.8f, ypos + height, width * 0.2f, height * 0.4f), priceStringExtra, valueStyle);
                }else{
                    if(cbSelected < 1.0f){
                        bann = cbBannerPlusSelected;
                    }else{
                        bann = cbBannerPlus;
                    }
                    GUI.DrawTexture(new Rect(xpos, ypos + height, width, height*0.4f), bann);
                    GUI.Label(new Rect(xpos + width * 0.8f, ypos + height, width * 0.2f, height * 0.4f), priceStringCombined, valueStyle);
                }
            }else{
                Texture2D bann;
                Color bgCol;
                Color fgCol;
                // Inactive buttons use the inactive texture with grey tint and text; active ones
                // are tinted activeColor, with white text while pressed and black otherwise.
                if(active){
                    if(selected < 1.0f){
                        bann = btnSelectedTex;
                        fgCol = Color.white;
                    }else{
                        bann = btnTex;
                        fgCol = Color.black;
                    }
                    bgCol = activeColor;
                }else{
                    bann = btnInactiveTex;
                    bgCol = Color.grey;
                    fgCol = Color.grey;
                }
                GUI.color = bgCol;
                GUI.DrawTexture(new Rect(xpos, ypos, width, height), bann);
                GUI.color = fgCol;
                GUI.Label(new Rect(xpos, ypos, width, height), title, titleStyle);
                GUI.color = Color.white;
            }
        }else if(objType == TEXTFIELD){
            GUI.color = mainFontColor;
            GUI.Label(new Rect(titleX, ypos, titleW, height), title, titleStyle);
            GUI.color = Color.white;
            if(active){
                GUI.DrawTexture(new Rect(xpos, ypos, width, height), btnTex);
                // The field can be edited only while both active and mainActive are set; otherwise
                // it is drawn as a label.
                if(mainActive){
                    inputString = GUI.TextField(new Rect(xpos + width * 0.05f, ypos, width * 0.9f, height), inputString, maxLength, valueStyle);                
                }else{
                    GUI.Label(new Rect(xpos + width * 0.05f, ypos, width * 0.9f, height), inputString, valueStyle);
                }
            }else{
                GUI.DrawTexture(new Rect(xpos, ypos, width, height), btnInactiveTex);
                GUI.Label(new Rect(xpos + width * 0.05f, ypos, width * 0.9f, height), inputString, valueStyle);
            }
            
            // Puts an "s" unit label at the right end of every field except autosave, which counts
            // words.
            if(settingsCode != SETTINGS_AUTOSAVE){
                GUI.Label(new Rect(xpos + width * 0.9f, ypos, width * 0.1f, height), "s", valueStyle);                
            }
        }
    }

    /// <summary>
    /// Hit area of the whole widget; for REMOVEADS it extends to 1.4 times height so the cardbox
    /// strip counts too.
    /// </summary>
    public override bool MouseOver(Vector3 mpos){
        if(settingsCode == SETTINGS_REMOVEADS){
            if(mpos.x >= xpos && mpos.x <= xpos + width && mpos.y >= ypos && mpos.y <= ypos + height*1.4f){
                return true;
            }
        }else{
            if(mpos.x >= xpos && mpos.x <= xpos + width && mpos.y >= ypos && mpos.y <= ypos + height){
                return true;
            }
        }
        return false;
    }
    /// <summary>
    /// Drops any picker slider drag or field focus without committing field text.
    /// </summary>
    public void DisconnectMouse(){
        barSelected = -1;
        textFieldSelected = -1;
    }
    
    /// <summary>
    /// Stores the picker color in the Saver slot for its settingsCode and then has the MainMenu
    /// refresh its colors; it is called after every slider move and field commit.
    /// </summary>
    public void RelayColors(){
        if(settingsCode == SETTINGS_BGCOLOR){
            saver.SetCustomBGColor(GetColor());
        }else if(settingsCode == SETTINGS_FONTCOLOR){
            saver.SetCustomFontColor(GetColor());
        }else if(settingsCode == SETTINGS_TILECOLOR){
            saver.SetCustomTileColor(GetColor());
        }else if(settingsCode == SETTINGS_TILEFONTCOLOR){
            saver.SetCustomTileFontColor(GetColor());
        }
        mm.RelayColors();
    }
}
