/*
 * Static entry points for platform features, where most bodies do nothing and the queries answer
 * fixed values: music is never reported playing, camera permission is always granted and locale
 * data is an empty string.
 */
using Velsazo;
using UnityEngine;

public class VoBinding
{
    public static void OpenAffiliate(string url)
    {
    }

    public static bool IsMusicPlaying()
    {
        return false;
    }

    public static void CopyToClipboard(string text)
    {
        // Only writes the text to the Unity log.
        Debug.Log(string.Format("Copied to clipboard: {0}", text));
    }

    public static void LeaveReview()
    {
    }

    public static void StartRecording()
    {
    }

    public static void StopRecording(Rect buttonRect)
    {
    }

    public static void SetStatusBar(int state)
    {
    }

    public static void ShowShareSheet(string text, string imagePath, float x, float y)
    {
    }

    public static bool HasCameraPermission()
    {
        return true;
    }

    public static string GetCurrentLocaleData()
    {
        return string.Empty;
    }
}
