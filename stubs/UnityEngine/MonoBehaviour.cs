// Stand-in for the Unity engine (not the engine itself): the script base class and the engine's loop.
// Engine plays the engine's frames for the start and the tests: each frame runs the fixed steps that fall due
// in it, none or several, then Update; keys and clicks are down for one frame.
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class MonoBehaviour : Object
    {
        /// <summary>Calls the named method of this script that many seconds of game time later.</summary>
        public void Invoke(string methodName, float time)
        {
            Engine.invokes.Add((Engine.time + time, this, methodName));
        }

        internal void Call(string methodName)
        {
            GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                ?.Invoke(this, null);
        }
    }

    public static class Engine
    {
        public const float FixedDeltaTime = 0.02f;

        internal static double time;
        private static double fixedTime;
        internal static readonly List<(double due, MonoBehaviour script, string method)> invokes =
            new List<(double, MonoBehaviour, string)>();
        private static readonly List<MonoBehaviour> scripts = new List<MonoBehaviour>();

        /// <summary>False once Application.Quit has been called.</summary>
        public static bool Running => !Application.quitting;

        /// <summary>Empties the scene: objects made after this call make up the next one.</summary>
        public static void NewScene()
        {
            time = 0;
            fixedTime = 0;
            invokes.Clear();
            scripts.Clear();
            Physics.colliders.Clear();
            Input.keysDown.Clear();
            Input.mouseButtonDown = false;
            Input.mousePosition = Vector3.zero;
            Application.quitting = false;
        }

        /// <summary>Awake on every script, then Start on every script.</summary>
        public static void Start(IEnumerable<MonoBehaviour> sceneScripts)
        {
            scripts.AddRange(sceneScripts);
            scripts.ForEach(script => script.Call("Awake"));
            scripts.ForEach(script => script.Call("Start"));
        }

        /// <summary>The key is down during the next frame only.</summary>
        public static void Press(KeyCode key)
        {
            Input.keysDown.Add(key);
        }

        /// <summary>The mouse moves to the screen point, and button 0 is down during the next frame only.</summary>
        public static void Click(Vector3 screenPoint)
        {
            Input.mousePosition = screenPoint;
            Input.mouseButtonDown = true;
        }

        /// <summary>One frame of one fixed step.</summary>
        public static void Step()
        {
            Frame(FixedDeltaTime);
        }

        /// <summary>
        /// One frame that lasts the given game time: FixedUpdate on every script for each fixed step that falls
        /// due in it, then Update on every script, then the Invokes that fall due.
        /// </summary>
        public static void Frame(float seconds)
        {
            time += seconds;
            for (; fixedTime + FixedDeltaTime <= time + 1e-6; fixedTime += FixedDeltaTime)
            {
                scripts.ForEach(script => script.Call("FixedUpdate"));
            }
            scripts.ForEach(script => script.Call("Update"));
            foreach (var due in invokes.FindAll(invoke => invoke.due <= time + 1e-6))
            {
                invokes.Remove(due);
                due.script.Call(due.method);
            }
            Input.keysDown.Clear();
            Input.mouseButtonDown = false;
        }
    }
}
