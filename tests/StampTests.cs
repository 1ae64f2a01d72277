/*
 * Shows floating text with VoStampManager and checks a stamp's growth, rise and fade over time. It
 * also checks that a finished stamp is reused while a busy one makes a new stamp, and that a stamp
 * given a world camera and a UI camera is carried over through the screen.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class StampTests : SceneTest
{
    /// <summary>
    /// Half a second to grow, half a second to fade, and a 2 unit rise.
    /// </summary>
    static StampInfo Info => new StampInfo { growTime = 0.5f, fadeTime = 0.5f, moveDist = 2 };
    static VoStamp[] Stamps() => Host.scene.Where(go => go.name == "Stamp").Select(go => go.GetComponent<VoStamp>()).ToArray();

    [Fact]
    public void StampGrowsRisesFadesAndIsReused()
    {
        new GameObject("Stamps", typeof(VoStampManager));
        VoStampManager.I.Stamp("Hi", Color.red, new Vector3(1, 1, 0), Info);
        var stamp = Assert.Single(Stamps());
        Assert.Equal("Hi", stamp.text.text);

        Steps(2);
        // After 0.25 s, half the grow time, the scale is 0.75 and y is halfway from 1 to 3.
        Assert.Equal(0.75f, stamp.transform.localScale.x, 3);
        Assert.Equal(2.5f, stamp.transform.position.y, 3);
        Steps(2);
        Assert.Equal(1f, stamp.transform.localScale.x, 3);
        Assert.Equal(3f, stamp.transform.position.y, 3);
        // At 0.75 s the fade is halfway, with alpha 0.5. By 1.125 s the stamp has finished and its
        // object is deactivated.
        Steps(2);
        Assert.Equal(0.5f, stamp.text.color.a, 3);
        Assert.True(stamp.isAlive);
        Steps(3);
        Assert.False(stamp.isAlive);
        Assert.False(stamp.gameObject.activeSelf);

        // The finished stamp is revived for the next text. A stamp requested while that one is
        // busy makes a second object.
        VoStampManager.I.Stamp("Again", Color.white, Vector3.zero, Info);
        Assert.Single(Stamps());
        Assert.True(stamp.isAlive && stamp.gameObject.activeSelf);
        Assert.Equal("Again", stamp.text.text);
        VoStampManager.I.Stamp("Busy", Color.white, Vector3.zero, Info);
        Assert.Equal(2, Stamps().Length);
    }

    [Fact]
    public void UiCameraStampIsCarriedFromTheWorldCamerasScreen()
    {
        var world = new GameObject("World", typeof(Camera)).GetComponent<Camera>();
        world.transform.position = new Vector3(10, 0, -10);
        var ui = new GameObject("UI", typeof(Camera)).GetComponent<Camera>();
        ui.orthographicSize = 540;
        new GameObject("Stamps", typeof(VoStampManager));

        // The point (15, 5) is 5 units right of and above the world camera. At 108 px per unit
        // that is screen (1500, 1080). The UI camera with size 540 has one unit per pixel about
        // screen centre, so the stamp lands at (540, 540).
        VoStampManager.I.Stamp("Hi", Color.red, new Vector3(15, 5, 0), Info, world, ui);

        var stamp = Stamps()[0].transform;
        Assert.Equal(new Vector2(540, 540), (Vector2)stamp.position);
        Assert.Equal(11f, stamp.position.z, 3);
    }
}
