// Stand-in for the Unity engine (not the engine itself): input, time, logging and the application, with
// only the members that the clock scripts and the start call. Engine sets what is down for each frame.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum KeyCode
    {
        RightArrow,
        LeftArrow,
        UpArrow,
        DownArrow,
        Return,
        KeypadEnter,
        Space
    }

    public static class Input
    {
        internal static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
        internal static bool mouseButtonDown;

        public static Vector3 mousePosition { get; internal set; }

        /// <summary>True for a key or a mouse button down.</summary>
        public static bool anyKey => keysDown.Count > 0 || mouseButtonDown;

        public static bool GetKeyDown(KeyCode key)
        {
            return keysDown.Contains(key);
        }

        public static bool GetMouseButtonDown(int button)
        {
            return button == 0 && mouseButtonDown;
        }
    }

    public static class Time
    {
        /// <summary>The fixed step's length; the scripts read it only in FixedUpdate.</summary>
        public static float deltaTime => Engine.FixedDeltaTime;
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }
    }

    public static class Application
    {
        internal static bool quitting;

        public static int targetFrameRate { get; set; }

        public static void Quit()
        {
            quitting = true;
        }
    }
}
