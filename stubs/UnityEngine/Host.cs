// Stand-in for the Unity engine: the frame loop that the host drives, with time, keys and the log.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    /// <summary>
    /// What the host calls: one frame at a time, and an unload before another scene is built.
    /// </summary>
    public static class Host
    {
        internal static List<GameObject> s_Destroyed = new List<GameObject>();

        /// <summary>
        /// Runs one frame of the step with these keys held, of which the down ones were pressed on it:
        /// Start, Update, animators, physics, then the deferred destroys.
        /// </summary>
        public static void RunFrame(float _deltaTime, ICollection<KeyCode> _heldKeys, ICollection<KeyCode> _downKeys)
        {
            Time.deltaTime = _deltaTime;
            Input.s_Held = _heldKeys;
            Input.s_Down = _downKeys;

            foreach (MonoBehaviour behaviour in Live<MonoBehaviour>())
            {
                if (behaviour.isRunning && !behaviour.m_IsStarted)
                {
                    behaviour.m_IsStarted = true;
                    behaviour.Send("Start");
                }
            }
            foreach (MonoBehaviour behaviour in Live<MonoBehaviour>())
            {
                if (behaviour.isRunning && behaviour.m_IsStarted)
                {
                    behaviour.Send("Update");
                }
            }
            foreach (Animator animator in Live<Animator>())
            {
                if (animator.isRunning)
                {
                    animator.m_Time += _deltaTime;
                }
            }
            Physics2D.Step(_deltaTime);

            foreach (GameObject gameObject in s_Destroyed)
            {
                gameObject.transform.SetParent(null);
                GameObject.s_Live.Remove(gameObject);
            }
            s_Destroyed.Clear();
        }

        /// <summary>
        /// Drops every object, as loading a new scene does.
        /// </summary>
        public static void Unload()
        {
            GameObject.s_Live.Clear();
            s_Destroyed.Clear();
            Physics2D.s_Touching.Clear();
        }

        internal static T[] Live<T>() where T : Component
        {
            return GameObject.s_Live.SelectMany(_object => _object.components).OfType<T>().ToArray();
        }
    }

    public static class Time
    {
        /// <summary>
        /// The length of the frame being run, in seconds.
        /// </summary>
        public static float deltaTime { get; internal set; }
    }

    public enum KeyCode
    {
        Z,
        Q,
        S,
        D,
        Space,
        Escape,
    }

    /// <summary>
    /// The keys that the host holds on this frame.
    /// </summary>
    public static class Input
    {
        internal static ICollection<KeyCode> s_Held = new KeyCode[0];
        internal static ICollection<KeyCode> s_Down = new KeyCode[0];

        public static bool GetKey(KeyCode _key)
        {
            return s_Held.Contains(_key);
        }

        /// <summary>
        /// True only on the frame the key went down.
        /// </summary>
        public static bool GetKeyDown(KeyCode _key)
        {
            return s_Down.Contains(_key);
        }
    }

    /// <summary>
    /// Writes to the console.
    /// </summary>
    public static class Debug
    {
        public static void Log(object _message)
        {
            Console.WriteLine(_message);
        }

        public static void LogError(object _message)
        {
            Console.Error.WriteLine("Error: " + _message);
        }
    }
}
