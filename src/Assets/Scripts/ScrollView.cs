/*
 * Runs once a frame in two steps. Update turns the mouse position into view coordinates and tracks
 * a press that began inside the view. Once the press moves far enough vertically it becomes a drag
 * that moves scrollPosition. It then gives every item a fixed mouse position and calls the item's
 * own Update. OnGUI draws the items inside a GUI scroll view that uses the same scrollPosition.
 * The owner must set totalHeight, because it limits how far the view can scroll.
 */
using System.Collections.Generic;
using UnityEngine;

// A clipped view over the settings pages, dragged vertically. Each settings object gets the
// mouse in the view's content coordinates, or none while the view is dragged.
public class ScrollView
{
    public float xpos;
    public float ypos;
    public float width;
    public float height;
    /// <summary>
    /// Subtracted from the mouse x before the view's own x.
    /// </summary>
    public float screenOffset;
    public float totalHeight;
    public Vector2 scrollPosition = Vector2.zero;
    public int scrolling;

    List<SettingsObject> items = new List<SettingsObject>();
    bool pressed;
    Vector3 anchor;

    public ScrollView(float x, float y, float w, float h, float scoff)
    {
        xpos = x;
        ypos = y;
        width = w;
        height = h;
        screenOffset = scoff;
    }

    public void SetList(List<SettingsObject> list)
    {
        items = list;
    }

    public void Update(bool active)
    {
        // Unity's mouse y counts up from the bottom, so it is flipped. On a 1280-high screen, a
        // mouse y of 1000 is 280 from the top, then ypos is subtracted.
        Vector3 mpos = new Vector3(Input.mousePosition.x - screenOffset - xpos, Screen.height - Input.mousePosition.y - ypos, 0f);
        bool inside = mpos.x >= 0 && mpos.x <= width && mpos.y >= 0 && mpos.y <= height;

        if (Input.GetMouseButtonDown(0))
        {
            // A press counts only if it starts inside the view while the view is active.
            pressed = active && inside;
            anchor = mpos;
        }
        else if (pressed && Input.GetMouseButton(0))
        {
            // The drag threshold is 2% of screen height, 25.6 pixels on a 1280 screen. Crossing it
            // also tells every item to drop its pressed state.
            if (scrolling == 0 && Mathf.Abs(mpos.y - anchor.y) > Screen.height * 0.02f)
            {
                scrolling = 1;
                for (int i = 0; i < items.Count; i++)
                {
                    items[i].DisconnectMouse();
                }
            }
            if (scrolling == 1)
            {
                // Clamped to 0 through totalHeight minus height. With 2000 of content in an 800
                // view, the maximum is 1200, and a 50-pixel upward drag adds 50.
                scrollPosition.y = Mathf.Clamp(scrollPosition.y + anchor.y - mpos.y, 0f, Mathf.Max(0f, totalHeight - height));
                anchor = mpos;
            }
        }

        // Items only see the mouse inside the view, and not while it is dragged
        Vector3 local = new Vector3(-10000f, -10000f, 0f);
        if (active && inside && scrolling == 0)
        {
            // Adding the scroll offset gives content coordinates. Otherwise items keep a point far
            // off screen, so none of them is hit.
            local = new Vector3(mpos.x, mpos.y + scrollPosition.y, 0f);
        }
        List<SettingsObject> current = items;
        // If an item's Update swaps the list through SetList, the loop stops rather than feed the
        // new list from the old one.
        for (int i = 0; i < current.Count && items == current; i++)
        {
            current[i].useFixedMpos = true;
            current[i].fixedMpos = local;
            current[i].Update();
        }

        // Releasing the button ends both the press and the drag.
        if (!Input.GetMouseButton(0))
        {
            pressed = false;
            scrolling = 0;
        }
    }

    public void OnGUI()
    {
        // Both scrollbar styles are none, so no bars are drawn. The position still passes through
        // GUI.BeginScrollView and is stored back.
        scrollPosition = GUI.BeginScrollView(new Rect(xpos, ypos, width, height), scrollPosition, new Rect(0f, 0f, width, totalHeight), GUIStyle.none, GUIStyle.none);
        for (int i = 0; i < items.Count; i++)
        {
            items[i].OnGUI();
        }
        GUI.EndScrollView();
    }
}
