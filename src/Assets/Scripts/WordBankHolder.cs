using UnityEngine;

// One row of the word banks in CardboxQnDialog: the bank's size, with buttons to view
// (wordBankButtons[0]) and to delete (wordBankButtons[1]) the bank.
public class WordBankHolder : UIObjectGen {
    public const int VIEW = 0;
    public const int DELETE = 1;

    public int bankIndex;
    public Color bgColor = Color.white;
    public WordBank bank;
    public string label = "";

    MainMenu mm;
    GUIStyle labelStyle;
    float btnW;
    float[] btnX = new float[2];
    int btnS = -1;

    public WordBankHolder(MainMenu m, WordBank b, float x, float y, float w, float h) : base(x, y, w, h) {
        mm = m;
        bank = b;
        labelStyle = new GUIStyle(mm.rangeScrollCboxQuestionStyleLeft);
        ReInit();
    }

    public void ReInit() {
        btnW = height * 2f;
        btnX[DELETE] = width - btnW;
        btnX[VIEW] = btnX[DELETE] - btnW * 1.1f;
        label = "Bank " + (bankIndex + 1) + " : " + bank.uniques.Count + " questions";
    }

    public override void Update(Vector3 mpos, bool mainAct) {
        if (mainAct) {
            if (Input.GetMouseButton(0)) {
                btnS = -1;
                for (int i = 0; i < btnX.Length; i++) {
                    if (mpos.x >= xpos + btnX[i] && mpos.x <= xpos + btnX[i] + btnW && mpos.y >= ypos && mpos.y <= ypos + height) {
                        btnS = i;
                    }
                }
            }
            else if (Input.GetMouseButtonUp(0)) {
                if (btnS == VIEW) {
                    mm.ViewBank(bankIndex);
                }
                else if (btnS == DELETE) {
                    mm.DeleteBank(bankIndex);
                }
                btnS = -1;
            }
        }
        else {
            btnS = -1;
        }
    }

    public override void DisconnectMouse() {
        btnS = -1;
    }

    public override void OnGUI(float alp) {
        GUI.color = MethodLib.ColorWithAlpha(bgColor, alp);
        GUI.DrawTexture(new Rect(xpos, ypos, width, height), mm.whiteout);
        GUI.color = MethodLib.ColorWithAlpha(Color.black, alp);
        GUI.Label(new Rect(xpos + width * 0.02f, ypos, btnX[VIEW] - width * 0.02f, height), label, labelStyle);
        GUI.color = MethodLib.ColorWithAlpha(Color.white, alp);
        for (int i = 0; i < btnX.Length; i++) {
            if (btnS == i) {
                GUI.DrawTexture(new Rect(xpos + btnX[i], ypos, btnW, height), mm.wordBankButtonsSelected[i]);
            }
            else {
                GUI.DrawTexture(new Rect(xpos + btnX[i], ypos, btnW, height), mm.wordBankButtons[i]);
            }
        }
        GUI.color = Color.white;
    }
}
