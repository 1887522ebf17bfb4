using System.Collections.Generic;
using UnityEngine;

// A clipped view over UIObjectGen items placed in content coordinates, dragged vertically.
// Every item gets the mouse in content coordinates each frame, active only while the mouse is
// inside the view and the view is not being dragged.
public class ScrollViewGen : UIObjectGen {
    public float screenOffset;
    public bool clip;
    public float totalWidth;
    public float totalHeight;
    public int scrolling;
    public float scrollPosY;
    public Vector2 scrollPosition = Vector2.zero;

    List<UIObjectGen> items = new List<UIObjectGen>();
    bool pressed;
    Vector3 anchor;

    public ScrollViewGen(float x, float y, float w, float h, float scoff) : base(x, y, w, h) {
        screenOffset = scoff;
    }

    public void SetList(List<UIObjectGen> list) {
        items = list;
    }

    public void Update(bool active, bool itemsActive) {
        // GUI y grows downward, so Input y is flipped against Screen.height. It is then shifted by
        // screenOffset and the view origin, so (0,0) is the view's top-left corner.
        Vector3 mpos = new Vector3(Input.mousePosition.x - screenOffset - xpos, Screen.height - Input.mousePosition.y - ypos, 0f);
        bool inside = mpos.x >= 0 && mpos.x <= width && mpos.y >= 0 && mpos.y <= height;

        if (Input.GetMouseButtonDown(0)) {
            pressed = active && inside;
            anchor = mpos;
        }
        else if (pressed && Input.GetMouseButton(0)) {
            // A drag starts only after moving more than 2% of screen height from the press (20 px
            // on a 1000 px screen). Items lose their mouse state then, so a drag never ends as a
            // click.
            if (scrolling == 0 && Mathf.Abs(mpos.y - anchor.y) > Screen.height * 0.02f) {
                scrolling = 1;
                for (int i = 0; i < items.Count; i++) {
                    items[i].DisconnectMouse();
                }
            }
            if (scrolling == 1) {
                ScrollVertAbs(anchor.y - mpos.y);
                // The anchor follows the mouse, so each frame scrolls by that frame's movement
                // only.
                anchor = mpos;
            }
        }

        // An item may replace the list from its Update: the rest of the old list is left alone
        Vector3 local = new Vector3(mpos.x + scrollPosition.x, mpos.y + scrollPosY, 0f);
        bool act = itemsActive && inside && scrolling == 0;
        List<UIObjectGen> current = items;
        for (int i = 0; i < current.Count && items == current; i++) {
            current[i].Update(local, act);
        }

        // This reset comes after the item loop, so items still see scrolling on the release frame
        // and stay inactive.
        if (!Input.GetMouseButton(0)) {
            pressed = false;
            scrolling = 0;
        }
    }

    public void ScrollVert(float share) {
        ScrollVertAbs(totalHeight * share);
    }

    public void ScrollVertAbs(float pixels) {
        // The range is 0 to totalHeight - height, e.g. 0..800 for 1200 content in a 400 view.
        // Content shorter than the view stays at 0.
        scrollPosY = Mathf.Clamp(scrollPosY + pixels, 0f, Mathf.Max(0f, totalHeight - height));
        scrollPosition = new Vector2(scrollPosition.x, scrollPosY);
    }

    public override void OnGUI(float alpha) {
        scrollPosition = GUI.BeginScrollView(new Rect(xpos, ypos, width, height), scrollPosition, new Rect(0f, 0f, Mathf.Max(totalWidth, width), totalHeight), GUIStyle.none, GUIStyle.none);
        // BeginScrollView may return a changed position, so scrollPosY is kept in step with it.
        scrollPosY = scrollPosition.y;
        for (int i = 0; i < items.Count; i++) {
            // With clip on, items out of sight are not drawn
            if (!clip || (items[i].ypos + items[i].height >= scrollPosY && items[i].ypos <= scrollPosY + height)) {
                items[i].OnGUI(alpha);
            }
        }
        GUI.EndScrollView();
    }
}
