// Stand-in for the Unity engine: the values, components and phone services that the scripts call.
// Art is not here: a Sprite is a blank of a size. The score service only records what it is sent.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine {
    public struct Vector2 {
        public float x, y;
        public static readonly Vector2 zero = new Vector2(0, 0);

        public Vector2(float x, float y) => (this.x, this.y) = (x, y);

        public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y);
    }

    public struct Vector3 {
        public float x, y, z;

        public Vector3(float x, float y, float z = 0) => (this.x, this.y, this.z) = (x, y, z);

        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);

        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);

        public static Vector3 operator *(Vector3 a, float f) => new Vector3(a.x * f, a.y * f, a.z * f);
    }

    public struct Bounds {
        public Vector3 center, size;
    }

    public struct Color {
        public float r, g, b, a;
    }

    public static class ColorUtility {
        // Reads #RRGGBB or #RRGGBBAA.
        public static bool TryParseHtmlString(string html, out Color color) {
            uint value = 0;
            bool read = html[0] == '#' && (html.Length == 7 || html.Length == 9) && uint.TryParse(html.Substring(1).PadRight(8, 'F'), NumberStyles.HexNumber, null, out value);
            color = new Color { r = (value >> 24) / 255f, g = (value >> 16 & 255) / 255f, b = (value >> 8 & 255) / 255f, a = (value & 255) / 255f };
            return read;
        }
    }

    public static class Random {
        private static System.Random random = new System.Random();

        public static void InitState(int seed) => random = new System.Random(seed);

        public static int Range(int min, int max) => random.Next(min, max);

        public static float Range(float min, float max) => min + (float)random.NextDouble() * (max - min);
    }

    public static class Time {
        public static float deltaTime, timeScale = 1;
    }

    public static class PlayerPrefs {
        private static string file;
        private static Dictionary<string, int> values = new();

        // The stand-in's own: the file that keeps the ints from one run to the next.
        public static void Load(string path) {
            file = path;
            values = File.Exists(path) ? File.ReadAllLines(path).Select(line => line.Split('=')).ToDictionary(pair => pair[0], pair => int.Parse(pair[1])) : new();
        }

        public static int GetInt(string key, int defaultValue) => values.TryGetValue(key, out int value) ? value : defaultValue;

        public static void SetInt(string key, int value) => values[key] = value;

        public static void Save() => File.WriteAllLines(file, values.Select(pair => pair.Key + "=" + pair.Value));
    }

    public class Camera : Component {
        public static Camera main;
        public Color backgroundColor;
        public float orthographicSize = 5, aspect = 16f / 9;
    }

    public class Material {
        public Color color;
        public Vector2 mainTextureOffset;
    }

    public class MeshRenderer : Component {
        public Material material = new Material();
    }

    public class Sprite {
        public Vector2 size;
    }

    public class SpriteRenderer : Component {
        public Sprite sprite;
        public bool isVisible;

        public Bounds bounds => new Bounds { center = this.transform.position, size = this.sprite.size };
    }

    public class Rigidbody2D : Component {
        public Vector2 velocity;
    }

    public class Collider2D : Component {
    }

    public class BoxCollider2D : Collider2D {
        public Vector2 offset, size;

        public Bounds bounds => new Bounds { center = this.transform.position + this.offset, size = this.size };
    }

    public class Animator : Component {
        public float speed = 1;
        // Made on first use, so that each clone of a prefab gets its own.
        private Dictionary<string, int> integers;

        public void SetInteger(string name, int value) => (this.integers ??= new())[name] = value;

        public int GetInteger(string name) => this.integers[name];
    }

    public class AudioSource : Component {
        public bool isPlaying;

        public void Play() => this.isPlaying = true;

        public void Stop() => this.isPlaying = false;

        public void Pause() => this.isPlaying = false;

        public void UnPause() => this.isPlaying = true;
    }

    public class WaitForSeconds {
        public readonly float seconds;

        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    public static class Handheld {
        public static int vibrations;

        public static void Vibrate() => vibrations++;
    }

    public static class Input {
        private static bool tapped, down;

        // The stand-in's own: the start feeds a tap, which the next frame reports.
        public static void Tap() => tapped = true;

        public static bool GetMouseButtonDown(int button) => button == 0 && down;

        internal static void NextFrame() {
            down = tapped;
            tapped = false;
        }
    }

    public static class Social {
        // Each report as "id value", scores and medal progress alike.
        public static readonly List<string> reported = new();

        public static void ReportScore(long score, string board, Action<bool> callback) {
            reported.Add(board + " " + score);
            callback(true);
        }

        public static void ReportProgress(string achievement, double progress, Action<bool> callback) {
            reported.Add(achievement + " " + progress);
            callback(true);
        }
    }
}

namespace UnityEngine.UI {
    public class Text : Component {
        public string text = "";
    }
}
