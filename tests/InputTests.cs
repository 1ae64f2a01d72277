/*
 * Drives VoInput with simulated touches, mouse and keys, stepping 0.05 s frames. The tests check
 * how slides, taps, double taps, holds, flicks and consumed gestures arise. They also check how
 * mouse hover and arrow keys act, that presses over an enabled UI canvas start nothing, and how
 * screen and world coordinates convert through the main camera.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Velsazo;
using Xunit;

public class InputTests : SceneTest
{
    readonly VoInput input;

    public InputTests()
    {
        input = new GameObject("Input", typeof(VoInput)).GetComponent<VoInput>();
    }

    /// <summary>
    /// Sets this one finger as the only touch and runs the given number of frames with it.
    /// </summary>
    static void Finger(int id, float x, float y, TouchPhase phase, int frames = 1)
    {
        Host.SetTouches(new Touch { fingerId = id, position = new Vector2(x, y), phase = phase });
        Steps(frames, 0.05f);
    }

    static void Mouse(bool down, float x = 500, float y = 500)
    {
        Host.MoveMouse(new Vector2(x, y));
        Host.SetMouseButton(down);
        Steps(1, 0.05f);
    }

    [Fact]
    public void TouchSlidesEveryFrameAndTapsOnQuickRelease()
    {
        Finger(0, 500, 500, TouchPhase.Began);
        Assert.Equal(SlideState.NEW, input.GetSlide(0).state);
        // A touch is NEW on its first frame and HELD on the next.
        Finger(0, 505, 500, TouchPhase.Moved);
        Assert.Equal(SlideState.HELD, input.GetSlide().state);
        Assert.Null(input.GetTap());
        Finger(0, 510, 500, TouchPhase.Ended);
        Assert.Equal(SlideState.RELEASED, input.GetSlides().Single().state);
        // A tap appears only on the frame of a quick release, at the release position.
        var tap = input.GetTap();
        Assert.True(tap);
        Assert.Equal((new Vector2(510, 500), 1), (tap.pos, tap.count));

        Finger(3, 520, 510, TouchPhase.Began);
        Finger(3, 520, 510, TouchPhase.Ended);
        // A second quick tap close by counts as a double tap, even from another finger.
        Assert.Equal(2, input.GetTap().count);
        Steps(1, 0.05f);
        // One frame after release the slide is gone and no tap remains.
        Assert.Null(input.GetSlide(3));
        Assert.False(input.GetTap());

        Host.SetTouches(new Touch { fingerId = 4, position = new Vector2(300, 300), phase = TouchPhase.Began },
            new Touch { fingerId = 5, position = new Vector2(900, 300), phase = TouchPhase.Began });
        Steps(1, 0.05f);
        // With two new touches, GetSlide without an id returns finger 4, the first in the list.
        Assert.Equal(4, input.GetSlide().touchID);
    }

    [Fact]
    public void SlowOrLongTouchesGiveNoTap()
    {
        Finger(1, 500, 500, TouchPhase.Began);
        // A touch held for ten more frames (0.5 s) ends with no tap.
        Finger(1, 500, 500, TouchPhase.Stationary, 10);
        Finger(1, 500, 500, TouchPhase.Ended);
        Assert.Null(input.GetTap());

        Finger(2, 500, 500, TouchPhase.Began);
        // A 100 px move before release also gives no tap.
        Finger(2, 600, 500, TouchPhase.Ended);
        Assert.Null(input.GetTap());
    }

    [Fact]
    public void StillFingerHoldsEachFrameFirstHoldOnlyBeforeMoving()
    {
        Finger(1, 500, 500, TouchPhase.Began);
        // Four frames (0.2 s) in, no hold yet. At six frames the hold reports a 0.3 s lifetime and
        // firstHold.
        Finger(1, 500, 500, TouchPhase.Stationary, 3);
        Assert.Null(input.GetHold());
        Finger(1, 500, 500, TouchPhase.Stationary, 2);
        var hold = input.GetHold();
        Assert.True(hold.firstHold);
        Assert.Equal(0.3f, hold.lifetime, 3);

        Finger(1, 600, 500, TouchPhase.Moved);
        Assert.Null(input.GetHold());
        // After a move, holding still again yields holds with firstHold false and hasMoved true.
        Finger(1, 600, 500, TouchPhase.Stationary, 5);
        Assert.False(input.GetHold().firstHold);
        Assert.True(input.GetHold().hasMoved);
    }

    [Fact]
    public void FastMoveFlicksAndSlowMoveDoesNot()
    {
        Finger(1, 100, 500, TouchPhase.Began);
        // A 600 px move in one frame flicks to the right with a horizontal speed of 6000, while
        // the finger is still down.
        Finger(1, 700, 500, TouchPhase.Moved);
        var flick = input.GetFlicks().Single();
        Assert.Equal(new Vector2(1, 0), flick.dir);
        Assert.Equal(6000f, flick.vector.x, 1);
        Assert.False(flick.onRelease);
        Finger(1, 700, 500, TouchPhase.Ended);

        Finger(2, 100, 500, TouchPhase.Began);
        // 10 px per 0.05 s frame (200 px/s) never counts as a flick, either while moving or on
        // release.
        for (int x = 110; x <= 300; x += 10)
        {
            Finger(2, x, 500, TouchPhase.Moved);
            Assert.Null(input.GetFlick());
        }
        Finger(2, 300, 500, TouchPhase.Ended);
        Assert.Null(input.GetFlick());
    }

    [Fact]
    public void ConsumedGestureIsGoneForTheFrameAndAfter()
    {
        Finger(1, 500, 500, TouchPhase.Began);
        // Consuming the slide hides it on this frame and on later frames of the same touch, and
        // its release gives no tap.
        input.Consume(input.GetSlide());
        Assert.Null(input.GetSlide());
        Finger(1, 500, 500, TouchPhase.Stationary);
        Assert.Null(input.GetSlide(1));
        Finger(1, 500, 500, TouchPhase.Ended);
        Assert.Null(input.GetTap());
    }

    [Fact]
    public void MouseHoversClicksAndArrowKeysKeepAPress()
    {
        Mouse(false);
        Assert.True(input.GetMouse().isMouse);
        Assert.Empty(input.GetSlides());
        Mouse(true);
        Mouse(false, 502);
        Assert.Equal(new Vector2(502, 500), input.GetTap().pos);

        Mouse(true);
        // While the mouse is pressed, DownArrow keeps the press going past the button release.
        // UpArrow then ends it as a tap with touchID -2.
        Host.PressKey(KeyCode.DownArrow);
        Steps(1, 0.05f);
        Mouse(false);
        Assert.Null(input.GetTap());
        Host.PressKey(KeyCode.UpArrow);
        Steps(1, 0.05f);
        Assert.Equal(-2, input.GetTap().touchID);

        // When the pointer leaves the screen there is no mouse gesture.
        Host.MoveMouse(new Vector2(-5, 500));
        Steps(1, 0.05f);
        Assert.Null(input.GetMouse());
    }

    [Fact]
    public void PressesOverAnEnabledCanvasStartNoGesture()
    {
        var canvas = new GameObject("Canvas", typeof(GraphicRaycaster), typeof(VoCanvas)).GetComponent<VoCanvas>();
        var button = new GameObject("Button", typeof(Graphic));
        button.GetComponent<Graphic>().screenRect = new Rect(0, 0, 200, 100);
        button.transform.SetParent(canvas.transform);
        Assert.True(VoCanvas.RaycastScreenPos(new Vector2(50, 50)));
        Assert.False(VoCanvas.RaycastScreenPos(new Vector2(250, 50)));

        // Both a touch and a mouse press inside the button's rect start no gesture while the
        // canvas is enabled.
        Finger(0, 50, 50, TouchPhase.Began);
        Mouse(true, 60, 60);
        Assert.Null(input.GetSlideOrMouse());

        // With the canvas disabled, a new touch starts a slide. The mouse, still held since the
        // earlier press, is reported as well.
        canvas.enabled = false;
        Finger(0, 50, 50, TouchPhase.Began);
        Assert.NotNull(input.GetSlide(0));
        Assert.NotNull(input.GetMouse());
    }

    [Fact]
    public void ScreenAndWorldPositionsConvertThroughTheCamera()
    {
        var cam = new GameObject("Camera", typeof(Camera)) { tag = "MainCamera" }.GetComponent<Camera>();
        cam.transform.position = new Vector3(2, 1, -10);

        // The default 1920x1080 screen puts the camera's point at screen centre.
        Assert.Equal(new Vector2(960, 540), (Vector2)VoInput.ScreenPos(new Vector3(2, 1, 0)));
        // The top edge is 540 px above centre and maps to 5 world units up, so the view is 10
        // units tall.
        Assert.Equal(new Vector2(2, 6), (Vector2)VoInput.WorldPos(new Vector3(960, 1080, 0)));
        // 1080 px scales to 10 world units.
        Assert.Equal(new Vector2(10, 0), (Vector2)VoInput.WorldScale(new Vector3(1080, 0, 0), cam));
        var onPlane = VoInput.WorldPos(new Vector3(960, 1080, 0), Vector3.back, new Vector3(0, 0, 5));
        Assert.Equal(5f, onPlane.z, 3);
        // The right edge x = 1920 still counts as on screen, but x = -1 does not.
        Assert.True(VoInput.IsOnScreen(new Vector3(1920, 0, 0)) && !VoInput.IsOnScreen(new Vector3(-1, 5, 0)));
        Assert.True(input.ValidPos(new Vector2(1, 1)) && !input.ValidPos(new Vector2(0, 5)));
    }
}
