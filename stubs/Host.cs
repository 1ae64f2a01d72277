// Stand-in for the Unity engine (no Unity on this machine): the host's controls. The program that
// plays the scene sets the screen and the input here and steps frames.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public static class Host
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Event> events = new List<Event>();

        /// <summary>
        /// Every live object of the scene.
        /// </summary>
        public static IReadOnlyList<GameObject> scene => objects;

        /// <summary>
        /// What GUI.TextArea and GUI.Button drew in the last Repaint.
        /// </summary>
        public static readonly List<(Rect rect, string text)> drawn = new List<(Rect, string)>();

        public static void SetScreen(int width, int height)
        {
            Screen.width = width;
            Screen.height = height;
        }

        /// <summary>
        /// Empties the scene and resets time, screen and input.
        /// </summary>
        public static void Reset()
        {
            foreach (var go in objects.ToArray()) Object.Destroy(go);
            Time.time = Time.deltaTime = 0;
            SetScreen(1920, 1080);
            Input.Reset();
            Application.isPlaying = true;
            events.Clear();
            drawn.Clear();
        }

        /// <summary>
        /// One frame: Update on every enabled behaviour of an active object, then coroutines,
        /// then OnGUI once for each queued input event and once for Repaint.
        /// </summary>
        public static void Step(float deltaTime = 1f / 60f)
        {
            Time.deltaTime = deltaTime;
            Time.time += deltaTime;
            var live = objects.Where(go => go.activeInHierarchy).SelectMany(go => go.components).ToArray();
            foreach (var source in live.OfType<AudioSource>()) source.Advance(deltaTime);
            var behaviours = live.OfType<Behaviour>().ToArray();
            foreach (var b in behaviours)
                if (Runs(b)) b.Send("Update");
            foreach (var m in behaviours.OfType<MonoBehaviour>())
                if (!m.destroyed && m.gameObject.activeInHierarchy) m.ResumeCoroutines();
            events.Add(new Event { type = EventType.Repaint });
            drawn.Clear();
            foreach (var e in events.ToArray())
            {
                Event.current = e;
                foreach (var b in behaviours)
                    if (Runs(b)) b.Send("OnGUI");
            }
            Event.current = null;
            events.Clear();
            Input.EndFrame();
        }

        /// <summary>
        /// A behaviour gets frame messages while it is enabled, alive and its object active.
        /// </summary>
        static bool Runs(Behaviour b) => b.enabled && !b.destroyed && b.gameObject.activeInHierarchy;

        /// <summary>
        /// The fingers on screen from the next frame on, until set again.
        /// </summary>
        public static void SetTouches(params Touch[] touches)
        {
            Input.touches = touches;
        }

        public static void MoveMouse(Vector2 position)
        {
            Input.mousePosition = position;
        }

        /// <summary>
        /// Presses or releases the left button; the next frame sees the change.
        /// </summary>
        public static void SetMouseButton(bool down)
        {
            if (Input.button == down) return;
            Input.button = down;
            if (down) Input.buttonDown = true;
            else Input.buttonUp = true;
        }

        /// <summary>
        /// A key pressed in the next frame: Input.GetKeyDown and a KeyDown event for OnGUI.
        /// </summary>
        public static void PressKey(KeyCode key)
        {
            Input.keysDown.Add(key);
            events.Add(new Event { type = EventType.KeyDown, keyCode = key });
        }

        /// <summary>
        /// Typed characters arrive as KeyDown events with KeyCode.None and the character set.
        /// </summary>
        public static void Type(string text)
        {
            foreach (var c in text) events.Add(new Event { type = EventType.KeyDown, character = c });
        }

        /// <summary>
        /// A mouse click at a GUI point (top-left origin) in the next frame's OnGUI.
        /// </summary>
        public static void Click(Vector2 guiPoint)
        {
            events.Add(new Event { type = EventType.MouseDown, mousePosition = guiPoint });
        }
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float time { get; internal set; }
    }

    public static class Screen
    {
        public static int width { get; internal set; } = 1920;
        public static int height { get; internal set; } = 1080;
    }
}
