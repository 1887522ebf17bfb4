/*
 * Drives a ScrollViewGen one frame at a time with engine input and checks, through a recording
 * item, the mouse position and active flag it hands its items and how a drag scrolls it. A second
 * test lets an item swap the view's list from inside its own update.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class ScrollViewGenTests
{
    /// <summary>
    /// Item that records the mouse position and flag of every Update call, then runs the optional
    /// callback.
    /// </summary>
    class Probe : UIObjectGen
    {
        public readonly List<(Vector3 mpos, bool act)> seen = new List<(Vector3, bool)>();
        public System.Action onUpdate;
        public override void Update(Vector3 mpos, bool mainAct) { seen.Add((mpos, mainAct)); onUpdate?.Invoke(); }
    }

    static void Frame(ScrollViewGen view)
    {
        view.Update(true, true);
        Engine.Step();
    }

    [Fact]
    public void ItemsGetTheContentMouseAndNoneWhileDragging()
    {
        Engine.Reset(720, 1280, System.IO.Path.GetTempPath(), RuntimePlatform.LinuxPlayer);
        ScrollViewGen view = new ScrollViewGen(100, 200, 300, 400, 20);
        view.totalHeight = 1000;
        Probe probe = new Probe();
        view.SetList(new List<UIObjectGen> { probe });
        view.ScrollVertAbs(50);

        Engine.Press(170, 360);
        Frame(view);
        // Expected position traced: 170 - 100 - 20 = 50 and 360 - 200 + 50 = 210, the press taken
        // relative to the view and shifted by the 50 set with ScrollVertAbs.
        Assert.Equal((new Vector3(50, 210, 0), true), probe.seen[0]);

        Engine.Move(170, 260);
        Frame(view);
        Assert.Equal(1, view.scrolling);
        Assert.False(probe.seen[1].act);
        // Dragging up 100 pixels moves the scroll from 50 to 150.
        Assert.Equal(150, view.scrollPosY);

        Engine.Release();
        Frame(view);
        Assert.False(probe.seen[2].act);
        Assert.Equal(0, view.scrolling);

        // Outside the view the items are not active either
        Engine.Press(50, 50);
        Frame(view);
        Assert.False(probe.seen[3].act);
    }

    [Fact]
    public void AnItemMayReplaceTheListFromItsUpdate()
    {
        Engine.Reset(720, 1280, System.IO.Path.GetTempPath(), RuntimePlatform.LinuxPlayer);
        ScrollViewGen view = new ScrollViewGen(0, 0, 300, 400, 0);
        Probe first = new Probe(), second = new Probe(), replacement = new Probe();
        first.onUpdate = () => view.SetList(new List<UIObjectGen> { replacement });
        view.SetList(new List<UIObjectGen> { first, second });

        Frame(view);
        // The first item ran once and the second not at all, so the rest of the old list is
        // skipped in the frame the list is replaced.
        Assert.Single(first.seen);
        Assert.Empty(second.seen);
        Frame(view);
        Assert.Single(replacement.seen);
    }
}
