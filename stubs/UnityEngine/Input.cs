// Stand-in for Unity's Input (and Touch, TouchPhase, KeyCode, TouchScreenKeyboardType), written for this project.
// Stand-in state, set by host and tests (nothing here changes it on its own):
//   Input.acceleration, Input.touches (touchCount and GetTouch read it), Input.mousePosition: public setters;
//   Input.SetAxis(name, value), Input.SetMouseButton(button, down), Input.SetKeyUp(key, up): stand-in-only setters;
//   a key set "up" stays up until it is set back (Unity's one-frame pulse is the caller's to clear).
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Input
    {
        static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        static readonly HashSet<int> buttonsDown = new HashSet<int>();
        static readonly HashSet<KeyCode> keysUp = new HashSet<KeyCode>();
        static Touch[] touchArray = new Touch[0];

        public static Vector3 acceleration { get; set; }
        public static Vector3 mousePosition { get; set; }
        public static bool multiTouchEnabled { get; set; } = true;

        public static Touch[] touches
        {
            get => (Touch[])touchArray.Clone();
            set => touchArray = value ?? new Touch[0];
        }
        public static int touchCount => touchArray.Length;
        public static Touch GetTouch(int index) => touchArray[index];

        public static float GetAxis(string axisName) => axes.TryGetValue(axisName, out float v) ? v : 0f;
        public static bool GetMouseButton(int button) => buttonsDown.Contains(button);
        public static bool GetKeyUp(KeyCode key) => keysUp.Contains(key);

        // Stand-in only.
        public static void SetAxis(string axisName, float value) => axes[axisName] = value;
        public static void SetMouseButton(int button, bool down) { if (down) buttonsDown.Add(button); else buttonsDown.Remove(button); }
        public static void SetKeyUp(KeyCode key, bool up) { if (up) keysUp.Add(key); else keysUp.Remove(key); }
    }

    public struct Touch
    {
        public int fingerId { get; set; }
        public Vector2 position { get; set; }
        public Vector2 deltaPosition { get; set; }
        public TouchPhase phase { get; set; }
    }

    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public enum KeyCode { None = 0, Escape = 27 }

    public enum TouchScreenKeyboardType { Default = 0 }
}
