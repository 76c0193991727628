// Plain stand-in for the Unity engine's parts that the scripts use (not the engine): physics queries
// over box colliders, wheels whose physics the host sets, sound, gizmos, input, saved prefs and levels.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public class AddComponentMenu : Attribute
    {
        public AddComponentMenu(string menuName) { }
    }

    public class ExecuteInEditMode : Attribute { }

    public enum KeyCode { None, Escape }

    public static class Time
    {
        public static float deltaTime, time, timeScale = 1;
    }

    public static class Input
    {
        internal static KeyCode[] keys = { };
        public static bool GetKeyDown(KeyCode key) => keys.Contains(key);
    }

    /// <summary>An axis-aligned box of the stand-in's size around its object's position.</summary>
    public class Collider : Component
    {
        public Vector3 size = new Vector3(1, 1, 1);
    }

    /// <summary>The host sets rpm and groundHit as the wheel's physics would.</summary>
    public class WheelCollider : Collider
    {
        public Vector3 center;
        public float radius, suspensionDistance, steerAngle, motorTorque, brakeTorque, rpm;
        public WheelHit groundHit;
        public void GetGroundHit(out WheelHit hit) => hit = groundHit;
    }

    public struct WheelHit
    {
        public Vector3 point;
        public float sidewaysSlip;
    }

    public struct RaycastHit
    {
        public Vector3 point;
    }

    public struct ContactPoint
    {
        public Collider otherCollider;
    }

    public class Collision
    {
        public GameObject gameObject;
        public ContactPoint[] contacts;
    }

    public static class Physics
    {
        /// <summary>The nearest box the ray enters within maxDistance; wheels and a box holding the origin are skipped.</summary>
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit, float maxDistance)
        {
            hit = default;
            var d = direction * (1 / direction.magnitude);
            float best = maxDistance;
            bool found = false;
            foreach (var c in GameObject.scene.Where(g => g.activeSelf).SelectMany(g => g.comps.OfType<Collider>()).Where(c => c is not WheelCollider))
            {
                float[] o = Axes(origin), v = Axes(d), lo = Axes(c.transform.position - c.size * 0.5f), hi = Axes(c.transform.position + c.size * 0.5f);
                float enter = float.MinValue, exit = float.MaxValue;
                for (int i = 0; i < 3; i++)
                {
                    float a = (lo[i] - o[i]) / v[i], b = (hi[i] - o[i]) / v[i];
                    enter = Math.Max(enter, Math.Min(a, b));
                    exit = Math.Min(exit, Math.Max(a, b));
                }
                if (enter > 0 && enter <= exit && enter <= best)
                {
                    best = enter;
                    hit.point = origin + d * enter;
                    found = true;
                }
            }
            return found;
        }

        static float[] Axes(Vector3 v) => new[] { v.x, v.y, v.z };
    }

    public class Rigidbody : Component
    {
        public Vector3 centerOfMass;
    }

    public class ConfigurableJoint : Component { }
    public class Animator : Behaviour { }
    public class Light : Behaviour { }
    public class Renderer : Component { }
    public class Material : Object { }
    public class GUISkin : Object { }

    public class AudioClip : Object
    {
        public bool loaded;
        public bool LoadAudioData() => loaded = true;
    }

    /// <summary>Plays nothing; keeps each clip it was asked to play.</summary>
    public class AudioSource : Behaviour
    {
        public float pitch = 1, volume = 1;
        public AudioClip clip;
        public List<AudioClip> played = new List<AudioClip>();
        public void Play() => played.Add(clip);
        public void PlayOneShot(AudioClip clip) => played.Add(clip);
    }

    /// <summary>
    /// Load looks for a file beside the running program and gives an AudioClip whatever type was
    /// asked for; Unity loads assets built from Resources folders.
    /// </summary>
    public static class Resources
    {
        /// <summary>The clip whose file of that name lies in the build's Resources folder, else null.</summary>
        public static Object Load(string path) =>
            Directory.GetFiles(Path.Combine(AppContext.BaseDirectory, "Resources"), path + ".*").Length > 0 ? new AudioClip { name = path } : null;
    }

    public static class Gizmos
    {
        public static Color color;
        public static List<(Vector3 from, Vector3 to, Color color)> lines = new List<(Vector3, Vector3, Color)>();
        public static void DrawLine(Vector3 from, Vector3 to) => lines.Add((from, to, color));
    }

    public static class Screen
    {
        public static int sleepTimeout;
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
    }

    public static class PlayerPrefs
    {
        internal static Dictionary<string, int> ints = new Dictionary<string, int>();
        /// <summary>
        /// Kept in memory only and cleared by Engine.Reset; Unity's PlayerPrefs persist between
        /// runs.
        /// </summary>
        public static int GetInt(string key) => ints.GetValueOrDefault(key);
        public static void SetInt(string key, int value) => ints[key] = value;
    }

    /// <summary>Opens and quits nothing: keeps and prints what was asked.</summary>
    public static class Application
    {
        public static int loadedLevel { get; internal set; }
        public static string openedURL;
        public static bool quit;

        /// <summary>
        /// Only records the index; Unity loads the scene and destroys the current objects, which
        /// Scenes.Main does itself when it sees the index change.
        /// </summary>
        public static void LoadLevel(int index)
        {
            loadedLevel = index;
            Console.WriteLine("load level " + index);
        }

        public static void OpenURL(string url)
        {
            openedURL = url;
            Console.WriteLine("open " + url);
        }

        public static void Quit()
        {
            quit = true;
            Console.WriteLine("quit");
        }
    }
}

namespace UnityEngine.UI
{
    public class Text : Component
    {
        public string text;
    }
}

namespace UnityEngine.SocialPlatforms { }
