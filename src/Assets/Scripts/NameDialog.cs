/*
 * A modal dialog on the main menu that asks for a name for a new Cardbox, fading in over a dimmed
 * screen with OK and Back buttons. Init sizes and places everything from the screen size, copies
 * styles and textures from MainMenu, then sets fade to 0 so each Update raises alpha. Update
 * tracks which button is pressed and, on release, calls Destroy with a result code; OnGUI draws
 * the dialog and reads the typed text into inputString. Destroy checks the name for OK and passes
 * the code to MainMenu.DestroyNameDialog, keeping the dialog open with a warning when the name is
 * rejected.
 */
using UnityEngine;

public class NameDialog : UIObjectGen
{
    public Texture2D bg;
    public Texture2D btnTex;
    public Texture2D btnSelected;
    public Texture2D inputFieldLong;
    public GUIStyle titleStyle;
    public GUIStyle inputStyle;
    public GUIStyle warningStyle;
    public GUIStyle buttonStyle;

    /// <summary>
    /// 1 fades out toward Destroy(DIALOG_FADED), 0 fades in; Init sets 0.
    /// </summary>
    public int fade = 1;
    public float alpha;

    /// <summary>
    /// objectCode values; both give the two-button OK/Back layout.
    /// </summary>
    public const int CARDBOXPLUS_NAME = 0;
    public const int CARDBOXPLUS_NAME_EMPTY = 1;

    /// <summary>
    /// Result codes passed to Destroy and from there to MainMenu.DestroyNameDialog.
    /// </summary>
    public const int DIALOG_FADED = 0;
    public const int DIALOG_OK_CLICKED = 1;
    public const int DIALOG_BACK_CLICKED = 2;

    public string inputString = "";

    public string title = "Provide a name for your new Cardbox!";
    public string warningMessage = "";

    public int numButtons = 1;
    public string[] btnStr;
    public float[] btnX;
    public float[] btnY;
    public float btnW;
    public float btnH;
    /// <summary>
    /// Index of the button pressed under the mouse, or -1 for none; OnGUI draws that button with
    /// btnSelected.
    /// </summary>
    public int btnS = -1;

    /// <summary>
    /// Text-field rect, with offsets relative to xpos/ypos like the button arrays.
    /// </summary>
    public float txtX;
    public float txtY;
    public float txtW;
    public float txtH;

    private Texture2D blackout;

    public NameDialog(MainMenu m)
    {
        Init(m);
    }

    /// <summary>
    /// c is stored before Init because Init chooses the button set from objectCode.
    /// </summary>
    public NameDialog(MainMenu m, int c)
    {
        objectCode = c;
        Init(m);
    }

    public override void Update(Vector3 mpos, bool mainAct)
    {
        if (fade == 1)
        {
            // The fade-out ends in Destroy(DIALOG_FADED) once alpha reaches 0; if alpha is already
            // 0, nothing is triggered.
            if (alpha > 0.0f)
            {
                alpha -= MethodLib.FADE_SPEED;
                if (alpha <= 0.0f)
                {
                    alpha = 0.0f;
                    Destroy(DIALOG_FADED);
                }
            }
        }
        else
        {
            if (alpha < 1.0f)
            {
                alpha += MethodLib.FADE_SPEED;
                if (alpha >= 1.0f)
                {
                    alpha = 1.0f;
                }
            }
        }

        if (mainAct)
        {
            // While the button is held, btnS follows the cursor, so sliding off a button deselects
            // it and releasing there does nothing.
            if (Input.GetMouseButton(0))
            {
                int i;
                bool found = false;

                for (i = 0; i < numButtons; i++)
                {
                    if (mpos.x >= xpos + btnX[i] && mpos.x <= xpos + btnX[i] + btnW && mpos.y >= ypos + btnY[i] && mpos.y <= ypos + btnY[i] + btnH)
                    {
                        found = true;
                        btnS = i;
                        break;
                    }
                }

                if (!found)
                {
                    btnS = -1;
                }
            }
            else if (Input.GetMouseButtonUp(0))
            {
                // The action is chosen by the button's label, not its index; btnS is then reset so
                // one release fires at most once.
                if (btnS > -1)
                {
                    if (btnStr[btnS].Equals("Back"))
                    {
                        Destroy(DIALOG_BACK_CLICKED);
                    }
                    else if (btnStr[btnS].Equals("OK"))
                    {
                        Destroy(DIALOG_OK_CLICKED);
                    }
                }
                btnS = -1;
            }
        }
        else
        {
            // When mainAct is false the dialog takes no input, and any pressed state is cleared.
            btnS = -1;
        }
    }

    /// <summary>
    /// Layout example for a 1000x800 screen: width and height 720, xpos 140, ypos 40; btnW 288 and
    /// btnH 76.8 (150:40 aspect); with two buttons btnX is 33.3 and 354.7 and btnY is 624; txtW
    /// 576, txtX 72, txtH 81.6 (240:34 aspect), txtY 460.8.
    /// </summary>
    public override void Init(MainMenu mm)
    {
        blackout = MethodLib.GenerateBlackout();

        // Styles are copied with new GUIStyle, so resizing fonts here leaves MainMenu's own styles
        // unchanged.
        titleStyle = new GUIStyle(mm.messageBoxStyle);
        titleStyle.fontSize = Mathf.RoundToInt(titleStyle.fontSize * 1.5f);
        titleStyle.alignment = TextAnchor.UpperCenter;
        titleStyle.wordWrap = true;

        inputStyle = new GUIStyle(mm.rangeScrollInputStyle);

        buttonStyle = new GUIStyle(mm.tabStyle);

        // Built from titleStyle after its 1.5x scaling, so warning text ends up at 0.9x the base
        // message size.
        warningStyle = new GUIStyle(titleStyle);
        warningStyle.fontSize = Mathf.RoundToInt(warningStyle.fontSize * 0.6f);
        warningStyle.alignment = TextAnchor.MiddleLeft;
        warningStyle.normal.textColor = Color.yellow;

        bg = mm.instCardBGSquare;
        btnTex = mm.tabShort;
        btnSelected = mm.tabShortSelected;
        inputFieldLong = mm.filterTextField;

        // The dialog is a square, 90% of the shorter screen side, centred on the screen.
        if (Screen.width * 0.9f < Screen.height * 0.9f)
        {
            width = Screen.width * 0.9f;
            height = width;
        }
        else
        {
            height = Screen.height * 0.9f;
            width = height;
        }

        xpos = Screen.width / 2.0f - width / 2;
        ypos = Screen.height / 2.0f - height / 2;

        btnW = width * 0.4f;
        btnH = btnW * 40.0f / 150.0f;

        // Only these two codes set up button labels; btnX and btnY below are sized from numButtons
        // afterwards.
        if (objectCode == CARDBOXPLUS_NAME || objectCode == CARDBOXPLUS_NAME_EMPTY)
        {
            numButtons = 2;
            btnStr = new string[numButtons];
            btnStr[0] = "OK";
            btnStr[1] = "Back";
        }

        btnX = new float[numButtons];
        btnY = new float[numButtons];

        if (numButtons == 1)
        {
            btnX[0] = (width / 2) - (btnW / 2);
            btnY[0] = height - (btnH * 1.25f);
        }
        else if (numButtons == 2)
        {
            // The left inset is taken from Screen.width rather than width, and the right button
            // starts one inset past the first button's right edge.
            btnX[0] = (Screen.width * 0.1f / 3);
            btnX[1] = (btnX[0] * 2) + btnW;
            btnY[0] = height - (btnH * 1.25f);
            btnY[1] = btnY[0];
        }

        txtW = width * 0.8f;
        txtX = (width * 0.1f);
        txtH = txtW * 34.0f / 240.0f;
        // The field sits two field heights above the buttons; the space below it holds the warning
        // label.
        txtY = btnY[0] - (txtH * 2);

        fade = 0;
    }

    /// <summary>
    /// Same layout as Init(MainMenu), with resc multiplied into the title, input and button font
    /// sizes; the warning font is copied from titleStyle, so it is scaled too.
    /// </summary>
    public override void Init(MainMenu mm, float resc)
    {
        blackout = MethodLib.GenerateBlackout();

        titleStyle = new GUIStyle(mm.messageBoxStyle);
        titleStyle.fontSize = Mathf.RoundToInt(titleStyle.fontSize * 1.5f * resc);
        titleStyle.alignment = TextAnchor.UpperCenter;
        titleStyle.wordWrap = true;

        inputStyle = new GUIStyle(mm.rangeScrollInputStyle);
        inputStyle.fontSize = Mathf.RoundToInt(inputStyle.fontSize * resc);

        buttonStyle = new GUIStyle(mm.tabStyle);
        buttonStyle.fontSize = Mathf.RoundToInt(buttonStyle.fontSize * resc);

        warningStyle = new GUIStyle(titleStyle);
        warningStyle.fontSize = Mathf.RoundToInt(warningStyle.fontSize * 0.6f);
        warningStyle.alignment = TextAnchor.MiddleLeft;
        warningStyle.normal.textColor = Color.yellow;

        bg = mm.instCardBGSquare;
        btnTex = mm.tabShort;
        btnSelected = mm.tabShortSelected;
        inputFieldLong = mm.filterTextField;

        if (Screen.width * 0.9f < Screen.height * 0.9f)
        {
            width = Screen.width * 0.9f;
            height = width;
        }
        else
        {
            height = Screen.height * 0.9f;
            width = height;
        }

        xpos = Screen.width / 2.0f - width / 2;
        ypos = Screen.height / 2.0f - height / 2;

        btnW = width * 0.4f;
        btnH = btnW * 40.0f / 150.0f;

        if (objectCode == CARDBOXPLUS_NAME || objectCode == CARDBOXPLUS_NAME_EMPTY)
        {
            numButtons = 2;
            btnStr = new string[numButtons];
            btnStr[0] = "OK";
            btnStr[1] = "Back";
        }

        btnX = new float[numButtons];
        btnY = new float[numButtons];

        if (numButtons == 1)
        {
            btnX[0] = (width / 2) - (btnW / 2);
            btnY[0] = height - (btnH * 1.25f);
        }
        else if (numButtons == 2)
        {
            btnX[0] = (Screen.width * 0.1f / 3);
            btnX[1] = (btnX[0] * 2) + btnW;
            btnY[0] = height - (btnH * 1.25f);
            btnY[1] = btnY[0];
        }

        txtW = width * 0.8f;
        txtX = (width * 0.1f);
        txtH = txtW * 34.0f / 240.0f;
        txtY = btnY[0] - (txtH * 2);

        fade = 0;
    }

    public override void OnGUI(float alp)
    {
        // A full-screen black layer at 80% of the dialog's alpha dims what lies behind. Drawing
        // uses the alpha field stepped in Update.
        GUI.color = MethodLib.ColorWithAlpha(Color.white, alpha * 0.8f);
        GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), blackout);
        GUI.color = MethodLib.ColorWithAlpha(Color.white, alpha);

        GUI.DrawTexture(new Rect(xpos, ypos, width, height), bg);
        // The title area runs from 7.5% down the dialog to half a field height above the text
        // field.
        GUI.Label(new Rect(xpos + txtX, ypos + (height * 0.075f), txtW, txtY - (txtH * 0.5f)), title, titleStyle);
        GUI.DrawTexture(new Rect(xpos + txtX, ypos + txtY, txtW, txtH), inputFieldLong);

        // TextField returns the edited text on each call, capped at 25 characters.
        inputString = GUI.TextField(new Rect(xpos + txtX + (txtW * 0.025f), ypos + txtY, txtW * 0.95f, txtH), inputString, 25, inputStyle);
        if (warningMessage != "")
        {
            GUI.Label(new Rect(xpos + txtX, ypos + txtY + txtH, txtW, txtH * 0.75f), warningMessage, warningStyle);
        }

        for (int i = 0; i < numButtons; i++)
        {
            if (btnS == i)
            {
                GUI.DrawTexture(new Rect(xpos + btnX[i], ypos + btnY[i], btnW, btnH), btnSelected);
                GUI.Label(new Rect(xpos + btnX[i], ypos + btnY[i], btnW, btnH), btnStr[i], buttonStyle);
            }
            else
            {
                GUI.DrawTexture(new Rect(xpos + btnX[i], ypos + btnY[i], btnW, btnH), btnTex);
                // Labels on unselected buttons are tinted black, then the white tint is restored
                // for the next draw.
                GUI.color = MethodLib.ColorWithAlpha(Color.black, alpha);
                GUI.Label(new Rect(xpos + btnX[i], ypos + btnY[i], btnW, btnH), btnStr[i], buttonStyle);
                GUI.color = MethodLib.ColorWithAlpha(Color.white, alpha);
            }
        }
        // Reset so that later GUI drawing is not left semi-transparent.
        GUI.color = Color.white;
    }

    public void Destroy(int code)
    {

        // Looks up MainMenu by object name, and the Saver below by tag, at the moment of the call.
        MainMenu mm = GameObject.Find("Main Menu").GetComponent<MainMenu>();

        bool destr = true;
        // Any earlier warning is cleared; Back and fade codes leave destr true and close the
        // dialog at once.
        warningMessage = "";
        if (code == DIALOG_OK_CLICKED)
        {
            destr = false;
            // Spaces are removed only for this emptiness test; the name that is checked and kept
            // is inputString as typed.
            if (inputString.Replace(" ", "").Length > 0)
            {
                if (GameObject.FindGameObjectWithTag("Saver").GetComponent<Saver>().CardboxNameAvail(inputString))
                {
                    // "OK!" is set and the dialog then closes in the same call.
                    warningMessage = "OK!";
                    destr = true;
                }
                else
                {
                    warningMessage = "Name already in use!";
                }
            }
            else
            {
                warningMessage = "Name can't be left empty!";
            }
        }

        if (destr)
        {
            mm.DestroyNameDialog(code);
        }
    }
}
