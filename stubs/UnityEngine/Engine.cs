// A stand-in of the Unity engine (Unity 4 API): the frame that a host calls, the clock, keys, levels, the log and the maths the scripts use.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine {
    public static class Engine {
        public static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<KeyValuePair<MonoBehaviour, IEnumerator>> routines = new List<KeyValuePair<MonoBehaviour, IEnumerator>>();
        static int frames;

        // One frame: Awake and Start for new behaviours, FixedUpdate, the physics step, Update, then the coroutines.
        public static void Frame() {
            // Awake waits for the next frame here and skips disabled behaviours; Unity calls it as
            // the object is created, even when the behaviour is disabled.
            Each("Awake", 0);
            Each("Start", 1);
            // FixedUpdate runs once per frame; Unity runs it once per fixed step that fits the
            // frame.
            Each("FixedUpdate", 2);
            Physics.Step();
            Each("Update", 2);
            foreach (KeyValuePair<MonoBehaviour, IEnumerator> routine in routines.ToArray()) {
                WaitForSeconds wait = routine.Value.Current as WaitForSeconds;
                // Any yield but WaitForSeconds resumes next frame; Unity also waits on nested
                // coroutines.
                if (!routine.Key || wait == null || Time.time >= wait.end) {
                    routines.Remove(routine);
                    if (routine.Key) Resume(routine.Key, routine.Value);
                }
            }
            Time.time = ++frames * Time.deltaTime;
        }

        public static void Clear() {
            foreach (GameObject o in objects.ToArray()) Object.Destroy(o);
            routines.Clear();
        }

        static void Each(string message, int stage) {
            foreach (GameObject o in objects.ToArray())
                foreach (Component c in o.components.ToArray()) {
                    MonoBehaviour b = c as MonoBehaviour;
                    if (b && b.enabled && b.stage == stage && o.activeInHierarchy) {
                        b.stage = Math.Min(stage + 1, 2);
                        Call(b, message);
                    }
                }
        }

        internal static void Send(GameObject target, string message, object argument) {
            foreach (Component c in target.components.ToArray())
                if (c is MonoBehaviour b && b) Call(b, message, argument);
        }

        static void Call(MonoBehaviour b, string message, params object[] arguments) {
            MethodInfo method = b.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (method != null) method.Invoke(b, arguments);
        }

        internal static void Resume(MonoBehaviour owner, IEnumerator routine) {
            if (routine.MoveNext()) routines.Add(new KeyValuePair<MonoBehaviour, IEnumerator>(owner, routine));
        }
    }

    public class WaitForSeconds {
        internal readonly float end;
        public WaitForSeconds(float seconds) { end = Time.time + seconds; }
    }

    public static class Time {
        public static float time, deltaTime = 0.02f, fixedDeltaTime = 0.02f;
    }

    public enum KeyCode { Space, E, Q, Z, S, D, UpArrow, LeftArrow, RightArrow, Keypad2, Keypad4, Keypad5, Keypad6, Keypad8 }

    public static class Input {
        public static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();
        public static bool GetKey(KeyCode key) { return keys.Contains(key); }
    }

    public static class Application {
        public static string loadedLevelName, levelToLoad;
        /// <summary>
        /// Only records the name, for the host to load; Unity loads the level itself.
        /// </summary>
        public static void LoadLevel(string name) { levelToLoad = name; }
    }

    public static class Debug {
        public static void Log(object message) { Console.WriteLine(message); }
        public static void DrawRay(Vector3 start, Vector3 direction, Color color) { }
    }

    public static class Random {
        static readonly System.Random random = new System.Random();
        public static float value { get { return (float)random.NextDouble(); } }
        public static int Range(int min, int max) { return random.Next(min, max); }
        public static float Range(float min, float max) { return min + value * (max - min); }
    }

    public static class Mathf {
        public const float Deg2Rad = (float)Math.PI / 180, Infinity = float.PositiveInfinity;
        public static float Max(float a, float b) { return Math.Max(a, b); }
        public static int Max(int a, int b) { return Math.Max(a, b); }
        public static float Min(float a, float b) { return Math.Min(a, b); }
        public static float Abs(float f) { return Math.Abs(f); }
        public static float Cos(float f) { return (float)Math.Cos(f); }
    }
}
