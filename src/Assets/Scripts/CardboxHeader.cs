/*
 * Each row is a hit area with two zones. While the mouse is held, Update records which zone is
 * under the pointer: the whole row, or the select button at the right end when select mode is on.
 * On release it calls the menu for the recorded zone, MainMenu.TriggerHeader for the row or
 * MainMenu.SelectAll for the button. OnGUI uses the same record to darken a pressed row or grey a
 * pressed button. Position and size come from the inherited fields, and MainMenu sets the public
 * fields before drawing.
 */
using UnityEngine;

// One of the ten tier rows of the Cardbox+ question page: a tap opens or closes the tier,
// in select mode its button selects or deselects all of the tier's questions.
public class CardboxHeader : UIObjectGen
{
    public int tier;
    public int count;
    /// <summary>
    /// 1 draws the minus icon; any other value draws the plus icon.
    /// </summary>
    public int open;
    /// <summary>
    /// Only 1 shows the select button and makes its zone tappable.
    /// </summary>
    public int selectMode;
    /// <summary>
    /// 0 draws the select-all art, any other value the deselect-all art. The value is passed
    /// unchanged to MainMenu.SelectAll.
    /// </summary>
    public int selectAllStatus;
    public string title = "";

    private MainMenu mm;
    private Texture2D bg, minus, plus, selectAll, deselectAll;
    private GUIStyle titleStyle;
    /// <summary>
    /// -1 means no zone is pressed, 0 the row, 1 the select button.
    /// </summary>
    private int selected = -1;

    public CardboxHeader(MainMenu m, int t, int code)
    {
        tier = t;
        objectCode = code;
        Init(m);
    }

    public override void Init(MainMenu m)
    {
        mm = m;
        bg = mm.cardboxHeader;
        minus = mm.cardboxHeaderMinus;
        plus = mm.cardboxHeaderPlus;
        selectAll = mm.cardboxHeaderSelectAll;
        deselectAll = mm.cardboxHeaderDeselectAll;
        // A copy, so this row's label style is separate from the menu's shared style object.
        titleStyle = new GUIStyle(mm.rangeScrollCboxQuestionStyleLeft);
    }

    public void InitTitle()
    {
        // For example, tier 3 holding 12 questions shows "Tier 3 (12)".
        title = "Tier " + tier + " (" + count + ")";
    }

    private float ButtonWidth()
    {
        // The button spans the last three row heights; a 40-pixel row gives a 120-pixel button at
        // its right end.
        return height * 3f;
    }

    public override void Update(Vector3 mpos, bool mainAct)
    {
        if (mainAct)
        {
            // The zone is checked again on every frame the button is held, so moving off the row
            // before release clears it and the release does nothing.
            if (Input.GetMouseButton(0))
            {
                selected = -1;
                if (mpos.x > xpos && mpos.x < xpos + width && mpos.y > ypos && mpos.y < ypos + height)
                {
                    if (selectMode == 1 && mpos.x > xpos + width - ButtonWidth())
                    {
                        selected = 1;
                    }
                    else
                    {
                        selected = 0;
                    }
                }
            }
            else if (Input.GetMouseButtonUp(0))
            {
                if (selected == 0)
                {
                    mm.TriggerHeader(tier);
                }
                else if (selected == 1)
                {
                    mm.SelectAll(tier, selectAllStatus);
                }
                // Cleared after a release so one press acts only once.
                selected = -1;
            }
        }
        else
        {
            // While the menu is not the active one, any press in progress is dropped.
            selected = -1;
        }
    }

    public override void DisconnectMouse()
    {
        selected = -1;
    }

    public override void OnGUI(float alp)
    {
        GUI.color = MethodLib.ColorWithAlpha(Color.white, alp);
        GUI.DrawTexture(new Rect(xpos, ypos, width, height), bg);
        if (selected == 0)
        {
            GUI.color = MethodLib.ColorWithAlpha(Color.black, 0.4f * alp);
            GUI.DrawTexture(new Rect(xpos, ypos, width, height), mm.whiteout);
            GUI.color = MethodLib.ColorWithAlpha(Color.white, alp);
        }

        // The icon is a square as tall as the row, at its left edge.
        if (open == 1) { GUI.DrawTexture(new Rect(xpos, ypos, height, height), minus); }
        else { GUI.DrawTexture(new Rect(xpos, ypos, height, height), plus); }

        GUI.color = MethodLib.ColorWithAlpha(Color.black, alp);
        // The title starts 1.2 row heights in, just right of the icon.
        GUI.Label(new Rect(xpos + height * 1.2f, ypos, width - height * 1.2f, height), title, titleStyle);

        if (selectMode == 1)
        {
            GUI.color = MethodLib.ColorWithAlpha(selected == 1 ? Color.grey : Color.white, alp);
            if (selectAllStatus == 0) { GUI.DrawTexture(new Rect(xpos + width - ButtonWidth(), ypos, ButtonWidth(), height), selectAll); }
            else { GUI.DrawTexture(new Rect(xpos + width - ButtonWidth(), ypos, ButtonWidth(), height), deselectAll); }
        }
        GUI.color = Color.white;
    }
}
