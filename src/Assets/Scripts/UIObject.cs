/*
 * Base for screen-space elements such as Tile and Tilemat: a rectangle in GUI pixels, a depth, and
 * virtual hooks that do nothing by default.
 */
using UnityEngine;

public class UIObject {
    //Sizing
    public float xpos ;
    public float ypos ;
    public float width ;
    public float height ;
    //Layering
    public int depth ;
    public UIObject() {}
    public virtual void OnGUI() { }
    public virtual void CalcDimens() { }
    public virtual void CalcDimens(float scwid, float schei, float scoff) { }
    public virtual void Update(){}
    public virtual float CalcHeight() { return height; }
    /// <summary>
    /// Inclusive hit test against the unscaled rectangle.
    /// </summary>
    public virtual bool MouseOver(Vector3 mpos) {
        if (mpos.x >= xpos && mpos.x <= xpos + width && mpos.y >= ypos && mpos.y <= ypos + height) {
            return true;
        } else {
            return false;
        }
    }
}
