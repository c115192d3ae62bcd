// A stand-in of the Unity engine (Unity 4 API): vectors, rotation, colour, sound, animation, camera and rendering, as the scripts call them.
using System;
using System.Collections.Generic;

namespace UnityEngine {
    public struct Vector2 {
        public float x, y;
        public static readonly Vector2 up = new Vector2(0, 1);

        public Vector2(float x, float y) { this.x = x; this.y = y; }
        public static Vector2 operator *(Vector2 v, float f) { return new Vector2(v.x * f, v.y * f); }
        public static implicit operator Vector2(Vector3 v) { return new Vector2(v.x, v.y); }
    }

    public struct Vector3 {
        public float x, y, z;
        public static readonly Vector3 zero = new Vector3(0, 0, 0), up = new Vector3(0, 1, 0), down = new Vector3(0, -1, 0), left = new Vector3(-1, 0, 0), right = new Vector3(1, 0, 0);

        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public float this[int i] { get { return i == 0 ? x : i == 1 ? y : z; } }
        public float magnitude { get { return (float)Math.Sqrt(x * x + y * y + z * z); } }
        public void Normalize() { float m = magnitude; this = m > 1e-5f ? this / m : zero; }

        public static float Dot(Vector3 a, Vector3 b) { return a.x * b.x + a.y * b.y + a.z * b.z; }
        public static float Distance(Vector3 a, Vector3 b) { return (a - b).magnitude; }
        public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
        public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
        public static Vector3 operator *(Vector3 v, float f) { return new Vector3(v.x * f, v.y * f, v.z * f); }
        public static Vector3 operator /(Vector3 v, float f) { return new Vector3(v.x / f, v.y / f, v.z / f); }
        public static bool operator ==(Vector3 a, Vector3 b) { return (a - b).magnitude < 1e-5f; }
        public static bool operator !=(Vector3 a, Vector3 b) { return !(a == b); }
    }

    // Kept as Euler angles: enough for the scripts, which turn round z only.
    public struct Quaternion {
        public Vector3 eulerAngles;
        public static readonly Quaternion identity = new Quaternion();
        public static Quaternion AngleAxis(float angle, Vector3 axis) { return new Quaternion { eulerAngles = axis * angle }; }
    }

    public struct Color {
        public float r, g, b, a;
        public static readonly Color green = new Color { g = 1, a = 1 };
    }

    public class AudioClip : Object { }

    // There is no sound device: a source keeps its clip and volume, and a clip played at a point is printed.
    public class AudioSource : Component {
        public AudioClip clip;
        public bool loop, playOnAwake;
        /// <summary>
        /// Starts at 0; a new Unity AudioSource has volume 1.
        /// </summary>
        float level;

        public float volume { get { return level; } set { level = Math.Clamp(value, 0, 1); } }
        public void Play() { }
        public static void PlayClipAtPoint(AudioClip clip, Vector3 position, float volume) { Console.WriteLine("play " + clip.name); }
    }

    public class Animator : Component {
        readonly Dictionary<string, int> values = new Dictionary<string, int>();
        /// <summary>
        /// Only stores the value; no animation plays.
        /// </summary>
        public void SetInteger(string name, int value) { values[name] = value; }
    }

    public class Camera : Component {
        /// <summary>
        /// Aspect is fixed here; Unity derives it from the screen or target size.
        /// </summary>
        public float orthographicSize = 5, aspect = 16f / 9;
    }

    public class Renderer : Component {
        public Material material = new Material();
    }

    public class Material : Object {
        public Vector2 mainTextureOffset;
    }
}
