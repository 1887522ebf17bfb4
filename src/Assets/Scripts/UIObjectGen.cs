/*
 * Base for menu elements such as TextArea. It holds a rectangle, a scale factor, and flags for
 * visibility and activity. CalcHeight, CalcWidth and MouseOver all multiply width and height by
 * scale but keep the origin unscaled. The other hooks do nothing by default.
 */
using UnityEngine;

public class UIObjectGen {
    public float xpos ;
    public float ypos ;
    public float width ;
    public float height ;
    
    public float xdrawOffset ;
    public float ydrawOffset ;
    public float wdrawOffset = 1 ;
    public float hdrawOffset = 1 ;
    
    public bool invertHoriz ;
    public bool invertVert ;
    
    public int objectCode = -1 ;
    
    public float scale = 1 ;
    public float scaleX = 1 ;
    public float scaleY = 1 ;
    
    public bool useFixedMpos ;
    public bool mainActive = true ;
    public bool visible = true ;
    public bool cropProof ;
    
    public Vector3 fixedMpos = Vector3.zero ;
    public float previousRescale = 1 ;
    
    public UIObjectGen()
    {
        
    }
    public UIObjectGen(float x, float y, float w, float h) {
        xpos = x;
        ypos = y;
        width = w;
        height = h;
    }
    public virtual void CalcDimens(){}
    public virtual float CalcHeight() {
        // For example, height 50 with scale 1.5 returns 75.
        return height*scale;
    }
    public virtual float CalcWidth() {
        return width*scale;
    }
    public virtual void Update(Vector3 mpos, bool mainAct) {
        // Overrides that do not call this, such as TextArea.Update, leave mainActive unchanged.
        mainActive = mainAct;
    }
    public virtual bool MouseOver(Vector3 mpos) {
        // The rectangle grows right and down from (xpos, ypos) as scale rises.
        if (mpos.x >= xpos && mpos.x <= xpos + width*scale && mpos.y >= ypos && mpos.y <= ypos + height*scale) {
            return true;
        } else {
            return false;
        }
    }
    
    public virtual void OnGUI(float alp) {}
    public virtual void DisconnectMouse() {}
    public virtual void ZoomChanged(float sc){}
    
    public virtual void Init(MainMenu m){}
    public virtual void Init(MainMenu m, float resc){}
}
