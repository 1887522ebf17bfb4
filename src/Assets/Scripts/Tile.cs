/*
 * A draggable letter tile drawn with Unity's immediate-mode GUI. Init reads shared textures and
 * styles from the object named "Overseer" and colour settings from the object tagged "Saver", so
 * both must exist before any tile is built. When useColors is 0 it draws textures; otherwise it
 * tints a white background and, when selected, swaps to inverted colours. CalcDimens scales the
 * fonts and shell to the current width. OnGUI draws at the tile's own position, while
 * OnGUIDragging draws at a given point with fading. hostMat and matIndex tie the tile to one slot
 * of a Tilemat.
 */
using UnityEngine;

public class Tile : UIObject {
    #region Local Vars
    //Full tile textures
    public Texture2D bg ;
    public Texture2D shell ;
    public Texture2D selbg ;
    public Texture2D whitebg ;
    public Texture2D letterTex ;
    //GUIStyles
    public GUIStyle letterStyle ;
    public GUIStyle numberStyle ;
    
    //Assets
    public Tilemat hostMat ;
    /// <summary>
    /// Slot of this tile in hostMat.tiles. Tilemat.TransferTile clears that slot before moving the
    /// tile.
    /// </summary>
    public int matIndex ;
    
    //Settings
    public string letter ;
    public int score ;
    public bool drawLetter ;//Unused
    public bool clickable ;
    public bool drawNumber = true ;
    public bool drawShell = true ;
    /// <summary>
    /// Gap between neighbouring tiles, set by Tilemat.SpawnTiles and reused by TransferTile when
    /// placing the tile in a new slot.
    /// </summary>
    public float tileOffset ;
    //Shell vars
    float shellW ;
    float shellX ;
    float shellY ;
    //Selected
    public bool selected ;
    //Size Ratio
    float letterStyleSize ;
    float numberStyleSize ;
    public float standardSize = -1 ;
    /// <summary>
    /// Reference width at which standardLetterSize and standardNumberSize apply.
    /// </summary>
    public float standardWidth ;
    public int standardLetterSize ;
    public int standardNumberSize ;
    //Colors
    public Color bgColor = Color.white ;
    public Color fontColor = Color.black ;
    public Color bgColorOpp = Color.green ;
    public Color fontColorOpp = Color.black ;
    /// <summary>
    /// 0 selects textured drawing and any other value selects tinted drawing. Init derives the
    /// opposite colours only when this is exactly 1.
    /// </summary>
    public int useColors ;
    #endregion
    public Tile() {
        depth = -1 ;
        clickable = false ;
        Init();
    }
    public Tile(string s) {
        letter = s ;
        score = GetValue(letter);
        clickable = false ;
        depth = -1 ;
        Init();
    }
    public Tile(string s, int sc) {
        letter = s ;
        // An explicit score here replaces the letter table value.
        score = sc ;
        clickable = false ;
        depth = -1 ;
        Init();
    }
    public void Init() {
        // GameObject.Find returns null when nothing is named "Overseer", which would throw on
        // GetComponent.
        Overseer ov = GameObject.Find("Overseer").GetComponent<Overseer>();
        bg = ov.tileTex ;
        whitebg = ov.tileWhite ;
        shell = ov.tileShell ;
        // Copies the shared styles, so per-tile font sizes set in CalcDimens do not change the
        // Overseer's styles.
        letterStyle = new GUIStyle(ov.tileLetterStyle);
        numberStyle = new GUIStyle(ov.tileNumberStyle);
        letterTex = ov.GetLetterTex(letter);
        selbg = ov.tileSelectedTex ;
        
        Saver gameSaver = GameObject.FindGameObjectWithTag("Saver").GetComponent<Saver>();
        useColors = gameSaver.GetColorUsage();
        fontColor = gameSaver.GetMainTileFontColor();
        bgColor = gameSaver.GetMainTileColor();
        
        if(useColors==1)
        {
            // Inverts each channel for the selected background; for example (0.2, 0.6, 1) becomes
            // (0.8, 0.4, 0), with alpha 1.
            bgColorOpp = new Color(1-bgColor.r,1-bgColor.g,1-bgColor.b);
            // If the inverted background is about the same as the font colour, the text would
            // vanish when selected, so the font is inverted too. Otherwise it keeps the normal
            // colour.
            if(MethodLib.ApproxColors(bgColorOpp,fontColor))
            {
                fontColorOpp = new Color(1-fontColor.r,1-fontColor.g,1-fontColor.b);
            }
            else
            {
                fontColorOpp = fontColor;
            }
        }
    }
    #region MethodLib
    public bool IsMouseOver(Vector3 mpos) {
        if (clickable == false) {
            return false;
        } else {
            // Edges count as inside. A tile that is not clickable never reports the mouse as over
            // it.
            if (mpos.x >= xpos && mpos.x <= xpos + width && mpos.y >= ypos && mpos.y <= ypos + height) {
                return true;
            } else {
                return false;
            }
        }
    }
    #endregion
    
    #region CalcDimens
    public override void CalcDimens() {
        // The shell is 98/96 of the tile width and centred, so it overhangs each side. For width
        // 96, shellW is 98 and shellX is -1. It stays square, whatever the height.
        shellW = width * 98f / 96f;
        shellX = (width - shellW) / 2;
        shellY = shellX;
        // Fonts scale linearly with width: a standardLetterSize of 40 at standardWidth 96 gives 20
        // at width 48.
        letterStyle.fontSize = Mathf.RoundToInt(standardLetterSize*(width/standardWidth));
        numberStyle.fontSize = Mathf.RoundToInt(standardNumberSize*(width/standardWidth));
    }
    /// <summary>
    /// The arguments are ignored and sizing comes from the standard sizes.
    /// </summary>
    public void CalcDimens(int letSize, int numSize) {
        CalcDimens();
    }
    #endregion
    
    /// <summary>
    /// Matches only single uppercase letters; lowercase letters or anything else score 0.
    /// </summary>
    public int GetValue(string l) {
        int val = 0;
        switch (l) {
            case "A":val = 1;break	;
            case "E":val = 1;break	;
            case "I":val = 1;break	;
            case "O":val = 1;break	;
            case "U":val = 1;break	;
            case "R":val = 1;break	;
            case "S":val = 1;break	;
            case "T":val = 1;break	;
            case "L":val = 1;break	;
            case "N":val = 1;break	;
            case "D":val = 2;break	;
            case "G":val = 2;break	;
            case "P":val = 3;break	;
            case "C":val = 3;break	;
            case "B":val = 3;break	;
            case "M":val = 3;break	;
            case "F":val = 4;break	;
            case "H":val = 4;break	;
            case "V":val = 4;break	;
            case "W":val = 4;break	;
            case "Y":val = 4;break	;
            case "K":val = 5;break	;
            case "J":val = 8;break	;
            case "X":val = 8;break	;
            case "Z":val = 10;break	;
            case "Q":val = 10;break	;
            default:val = 0;break	;
        }
        return val;
    }
    /// <summary>
    /// Resets score from the letter table, replacing any score given to the constructor.
    /// </summary>
    public void SyncValue() {
        score = GetValue(letter);
    }

    #region Drawing
    public override void OnGUI() {
        // Layers are drawn in order: background, letter, number, then the shell on top.
        if(useColors==0)
        {
            if (selected == true) {
                GUI.DrawTexture(new Rect(xpos, ypos, width, height), selbg);
            } else {
                GUI.DrawTexture(new Rect(xpos, ypos, width, height), bg);
            }
        }
        else
        {
            if(selected==false)
            {
                GUI.color = bgColor;
            }
            else
            {
                GUI.color = bgColorOpp;
            }
            GUI.DrawTexture(new Rect(xpos,ypos,width,height),whitebg);
            GUI.color = Color.white;
        }
        if(useColors==0)
        {
            GUI.color = fontColor;
            GUI.Label(new Rect(xpos, ypos, width, height), letter, letterStyle);
            
        }
        else
        {
            if(selected==false)
            {
                GUI.color = fontColor;
            }
            else
            {
                GUI.color = fontColorOpp;
            }
            GUI.Label(new Rect(xpos, ypos, width, height), letter, letterStyle);
        }
        if (drawNumber == true) {
            // Only a score of exactly 10 gets the wider box starting at 65% of the width. Other
            // scores sit in the narrow box at 80%.
            if (score == 10) {
                GUI.Label(new Rect(xpos + (width * .65f), ypos + (height * .75f), width * .35f, height * .25f), score.ToString(), numberStyle);
            } else {
                GUI.Label(new Rect(xpos + (width * .80f), ypos + (height * .75f), width * .2f, height * .25f), score.ToString(), numberStyle);
            }
        }
        // Tint is cleared before the shell, so the shell is always drawn untinted.
        GUI.color = Color.white;
        if(drawShell==true)
        {
            GUI.DrawTexture(new Rect(xpos+shellX,ypos+shellY,shellW,shellW),shell);
        }
    }
    
    /// <summary>
    /// Same layering as OnGUI, but at pos and with every colour faded by alpha. In textured mode
    /// the background is tinted white at that alpha.
    /// </summary>
    public void OnGUIDragging(float alpha, Vector2 pos) {
        if(useColors==0)
        {
            GUI.color = MethodLib.ColorWithAlpha(Color.white,alpha);
            if (selected == true) {
                GUI.DrawTexture(new Rect(pos.x, pos.y, width, height), selbg);
            } else {
                GUI.DrawTexture(new Rect(pos.x, pos.y, width, height), bg);
            }
        }
        else
        {
            if(selected==false)
            {
                GUI.color = MethodLib.ColorWithAlpha(bgColor,alpha);
            }
            else
            {
                GUI.color = MethodLib.ColorWithAlpha(bgColorOpp,alpha);
            }
            GUI.DrawTexture(new Rect(pos.x, pos.y,width,height),whitebg);
            GUI.color = Color.white;
        }
        if(useColors==0)
        {
            GUI.color = MethodLib.ColorWithAlpha(fontColor,alpha);
            GUI.Label(new Rect(pos.x, pos.y, width, height), letter, letterStyle);
            
        }
        else
        {
            if(selected==false)
            {
                GUI.color = MethodLib.ColorWithAlpha(fontColor,alpha);
            }
            else
            {
                GUI.color = MethodLib.ColorWithAlpha(fontColorOpp,alpha);
            }
            GUI.Label(new Rect(pos.x, pos.y, width, height), letter, letterStyle);
        }
        if (drawNumber == true) {
            if (score == 10) {
                GUI.Label(new Rect(pos.x + (width * .65f), pos.y + (height * .75f), width * .35f, height * .25f), score.ToString(), numberStyle);
            } else {
                GUI.Label(new Rect(pos.x + (width * .80f), pos.y + (height * .75f), width * .2f, height * .25f), score.ToString(), numberStyle);
            }
        }
        GUI.color = MethodLib.ColorWithAlpha(Color.white,alpha);
        if(drawShell==true)
        {
            GUI.DrawTexture(new Rect(pos.x+shellX,pos.y+shellY,shellW,shellW),shell);
        }
        // Resets the tint so later GUI calls are not faded.
        GUI.color = Color.white;
    }
    #endregion
}
