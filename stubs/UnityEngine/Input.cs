// Stand-in for the Unity engine: the input state, which the host sets before each frame.
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Input
    {
        /// <summary>Keys pressed this frame; cleared at the end of each frame.</summary>
        public static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
        public static readonly bool[] mouseButtons = new bool[3];
        public static Vector3 mousePosition;
        public static Touch[] touches = new Touch[0];

        public static int touchCount => touches.Length;

        public static bool GetKeyDown(KeyCode key) => keysDown.Contains(key);

        public static bool GetMouseButton(int button) => mouseButtons[button];
    }

    public struct Touch
    {
        public Vector2 position;
        public TouchPhase phase;
    }

    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public enum KeyCode { None = 0, Escape = 27 }
}
