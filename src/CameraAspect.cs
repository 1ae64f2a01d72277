using UnityEngine;

/// <summary>
/// Tool to create a "no stretch" aspect ratio. ie 16:9, 4:3, etc.
/// Instead of stretching post processing through, it crops the camera
/// and renders black bars on all sides.
/// 
/// This is useful for renderers that have to have aspect ratio's this way.
/// This is good for a perfect crop of a 1080p 16:9 render, for example.
/// or 4:3 for 720 low-end 720p renderer for mobile phones.
/// </summary>
public class CameraAspect : MonoBehaviour
{
	/// <summary>
	/// Static, so every CameraAspect shares one bar camera, and it outlives scene loads.
	/// </summary>
	protected static Camera blackBarCam = null;
	
	/// <summary>
	/// Aspect ratio to lock to. This is width / height of final aspect.
	/// Hard coded ones are here: https://en.wikipedia.org/wiki/Display_resolution
	/// </summary>
	public float aspectRatio = (16f/9f);

	private Camera _cam;

	public Camera cam {
		get {
			if (_cam == null) _cam = GetComponent<Camera>();
			return _cam;
		}
	}

	/// <summary>
	/// The viewport is worked out only on enable, so a later window resize keeps the old crop.
	/// </summary>
	void OnEnable ()
	{
		UpdateCamera();
	}

	void UpdateCamera ()
	{
		// Calculate window aspectratio
		float windowaspect = (float)Screen.width / Screen.height;

		// If window aspect is very close to target, don't care
		if (Velsazo.VoHelp.Round(windowaspect, 2) == Velsazo.VoHelp.Round(aspectRatio, 2))
		{
			// Reset viewport rect to full screen
			cam.rect = new Rect(0f, 0f, 1f, 1f);
			// This destroys the bar camera shared by every instance, not just this one.
			if (blackBarCam) Destroy(blackBarCam.gameObject);
			return;
		}

		// Otherwise black bars need to be rendered
		if (windowaspect > aspectRatio)
		{
			// window is wider than aspect, so crop on the horizontal
			float scalewidth = 1f - aspectRatio / windowaspect;
			// Example: a 2.0 window with a 16:9 target gives scalewidth 1 - 1.778/2 = 0.111, so
			// the rect is x 0.056, width 0.889.
			cam.rect = new Rect(scalewidth / 2f, 0f, 1f - scalewidth, 1f);
		}
		else
		{
			// window is taller than aspect, so more bars on horizontal
			float scaleheight = 1f - windowaspect / aspectRatio;
			cam.rect = new Rect(0f, scaleheight / 2f, 1f, 1f - scaleheight);
		}

		// On very first camera, create a rendering camera that simply
		// draws the black bars.
		if (blackBarCam == null)
		{
			blackBarCam = new GameObject("BlackBars", typeof(Camera)).GetComponent<Camera>();
			// Lowest depth renders first. A culling mask of 0 draws no objects, so only the black
			// clear shows in the uncovered margins.
			blackBarCam.depth = int.MinValue;
			blackBarCam.clearFlags = CameraClearFlags.SolidColor;
			blackBarCam.backgroundColor = Color.black;
			blackBarCam.cullingMask = 0;
			DontDestroyOnLoad(blackBarCam.gameObject);
		}
	}
}
