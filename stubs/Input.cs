// Stand-in for the Unity engine (no Unity on this machine): input as the host sets it for each
// frame (Host.SetTouches, MoveMouse, SetMouseButton, PressKey).
using System.Collections.Generic;

namespace UnityEngine
{
    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public struct Touch
    {
        public int fingerId { get; set; }
        public Vector2 position { get; set; }
        public TouchPhase phase { get; set; }
    }

    public enum KeyCode { None, Backspace, Return, Escape, UpArrow, DownArrow }

    public static class Input
    {
        internal static Touch[] touches = new Touch[0];
        internal static bool button, buttonDown, buttonUp;
        internal static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();

        public static int touchCount => touches.Length;
        public static Touch GetTouch(int index) => touches[index];
        public static Vector3 mousePosition { get; internal set; }
        /// <summary>
        /// Only button 0 ever reports a press or release here; Unity also reports the right (1) and
        /// middle (2) buttons.
        /// </summary>
        public static bool GetMouseButtonDown(int button) => button == 0 && buttonDown;
        public static bool GetMouseButtonUp(int button) => button == 0 && buttonUp;
        public static bool GetKeyDown(KeyCode key) => keysDown.Contains(key);

        internal static void EndFrame()
        {
            buttonDown = buttonUp = false;
            keysDown.Clear();
        }

        internal static void Reset()
        {
            EndFrame();
            touches = new Touch[0];
            button = false;
            mousePosition = new Vector3(-1, -1, 0);
        }
    }

    public static class TouchScreenKeyboard
    {
        public static bool isSupported => !Application.isEditor && Application.isMobilePlatform;
    }
}
