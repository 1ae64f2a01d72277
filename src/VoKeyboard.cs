/*
 * A static keyboard facade whose actions do nothing and whose queries return zero, an empty string
 * or false on every platform, because both sides of each platform check yield the same value. Only
 * showTextField and textHeader keep state, in two static fields that their setters write
 * regardless of platform.
 */
using UnityEngine;

public class VoKeyboard
{
    static string _textHeader = "";
    static bool _showTextField = false;

    public static void StartListening()
    {
        if (Application.platform != RuntimePlatform.IPhonePlayer)
        {
        }
    }

    public static void Open()
    {
        if (Application.platform != RuntimePlatform.IPhonePlayer)
        {
        }
    }

    public static void Close()
    {
        if (Application.platform != RuntimePlatform.IPhonePlayer)
        {
        }
    }

    /// <summary>
    /// Reads 0 on iPhone and elsewhere alike; targetHeight behaves the same.
    /// </summary>
    public static float height
    {
        get
        {
            if (Application.platform != RuntimePlatform.IPhonePlayer)
                return 0;
            return 0;
        }
    }

    public static float targetHeight
    {
        get
        {
            if (Application.platform != RuntimePlatform.IPhonePlayer)
                return 0;
            return 0;
        }
    }

    /// <summary>
    /// The setter discards its value and the getter always returns an empty string, so written text
    /// never reads back.
    /// </summary>
    public static string text
    {
        get
        {
            if (Application.platform != RuntimePlatform.IPhonePlayer)
                return "";
            return "";
        }
        set
        {
            if (Application.platform != RuntimePlatform.IPhonePlayer)
            {
            }
        }
    }

    public static bool active
    {
        get
        {
            if (Application.platform != RuntimePlatform.IPhonePlayer)
                return false;
            return false;
        }
    }

    /// <summary>
    /// Both branches assign the value, so the platform check does not change the result.
    /// </summary>
    public static bool showTextField
    {
        get
        {
            return _showTextField;
        }
        set
        {
            if (Application.platform != RuntimePlatform.IPhonePlayer)
            {
                _showTextField = value;
            }
            else
                _showTextField = value;
        }
    }

    public static string textHeader
    {
        get
        {
            return _textHeader;
        }
        set
        {
            if (Application.platform != RuntimePlatform.IPhonePlayer)
            {
                _textHeader = value;
            }
            else
                _textHeader = value;
        }
    }
}
