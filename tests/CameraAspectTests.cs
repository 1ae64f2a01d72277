/*
 * Checks how CameraAspect fits a camera's viewport to a 16:9 box. It pillarboxes wide windows and
 * letterboxes tall ones, shares one black BlackBars camera between such cameras, and drops it when
 * no bars are needed.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class CameraAspectTests : SceneTest
{
    static Camera AspectCamera() => new GameObject("Camera", typeof(Camera), typeof(CameraAspect)).GetComponent<Camera>();
    static GameObject[] Bars() => Host.scene.Where(go => go.name == "BlackBars").ToArray();

    [Fact]
    public void WiderWindowIsPillarboxedUnderOneSharedBarCamera()
    {
        Host.SetScreen(2000, 1000);
        var cam = AspectCamera();
        AspectCamera();

        // At 2000x1000 a 16:9 box is 1777.8 px wide, a 0.8889 share, which leaves 0.0556 on each
        // side.
        Assert.Equal(0.0556f, cam.rect.x, 3);
        Assert.Equal(0f, cam.rect.y);
        Assert.Equal(0.8889f, cam.rect.width, 3);
        Assert.Equal(1f, cam.rect.height);
        var bars = Assert.Single(Bars()).GetComponent<Camera>();
        // The lowest possible depth puts the bars camera under every other camera. A culling mask
        // of 0 means it draws only its black clear.
        Assert.Equal(int.MinValue, bars.depth);
        Assert.Equal(CameraClearFlags.SolidColor, bars.clearFlags);
        Assert.Equal(Color.black, bars.backgroundColor);
        Assert.Equal(0, bars.cullingMask);
    }

    [Fact]
    public void TallerWindowIsLetterboxed()
    {
        Host.SetScreen(1000, 1000);
        var cam = AspectCamera();

        Assert.Equal(0f, cam.rect.x);
        // A square window fits a 1000x562.5 box, a 0.5625 height share, with 0.2188 of the screen
        // above and below.
        Assert.Equal(0.2188f, cam.rect.y, 3);
        Assert.Equal(1f, cam.rect.width);
        Assert.Equal(0.5625f, cam.rect.height, 3);
    }

    [Fact]
    public void WindowAtTheRatioGetsTheFullRectAndLosesTheBarCamera()
    {
        Host.SetScreen(1000, 1000);
        var aspect = AspectCamera().GetComponent<CameraAspect>();
        Assert.Single(Bars());

        Host.SetScreen(1920, 1080);
        // Toggling enabled makes the component refit at the new 1920x1080 size, which matches the
        // ratio exactly.
        aspect.enabled = false;
        aspect.enabled = true;

        Assert.Equal(new Rect(0, 0, 1, 1), aspect.cam.rect);
        Assert.Empty(Bars());
    }
}
