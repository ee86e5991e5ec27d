// Stand-in for the Unity engine: input that the host sets; a key or button pressed is down on the next frame only.
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Input
    {
        public static Vector3 mousePosition;
        static readonly Dictionary<string, float> Axes = new Dictionary<string, float>();
        static readonly HashSet<object> Pressed = new HashSet<object>();
        static readonly HashSet<object> Down = new HashSet<object>();

        public static float GetAxis(string axisName)
        {
            return Axes.TryGetValue(axisName, out float Value) ? Value : 0;
        }

        public static bool GetKeyDown(KeyCode key)
        {
            return Down.Contains(key);
        }

        public static bool GetMouseButtonDown(int button)
        {
            return Down.Contains(button);
        }

        public static void ResetInputAxes()
        {
            Axes.Clear();
            Pressed.Clear();
            Down.Clear();
        }

        // The host's part: hold an axis, press a key or a mouse button.
        public static void SetAxis(string axisName, float value)
        {
            Axes[axisName] = value;
        }

        public static void PressKey(KeyCode key)
        {
            Pressed.Add(key);
        }

        public static void PressMouseButton(int button)
        {
            Pressed.Add(button);
        }

        internal static void NextFrame()
        {
            Down.Clear();
            Down.UnionWith(Pressed);
            Pressed.Clear();
        }
    }
}
