// Stand-in for the Unity engine: maths, time, input, settings, camera, physics, particles, rendering, sound.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 one => new Vector3(1, 1, 1);
        public static Vector3 up => new Vector3(0, 1, 0);
        public float magnitude => (float)Math.Sqrt(Dot(this, this));

        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
        public static Vector3 operator *(float d, Vector3 a) => a * d;

        public static float Dot(Vector3 a, Vector3 b) => a.x * b.x + a.y * b.y + a.z * b.z;

        public static float Distance(Vector3 a, Vector3 b) => (a - b).magnitude;

        public override string ToString() => FormattableString.Invariant($"({x:F1}, {y:F1}, {z:F1})");
    }

    public struct Vector2
    {
        public float x, y;

        public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0);
    }

    public struct Quaternion
    {
        public static Quaternion identity => default;
    }

    public record struct Color(float r, float g, float b, float a)
    {
        public static Color red => new Color(1, 0, 0, 1);
        public static Color white => new Color(1, 1, 1, 1);
    }

    public static class Mathf
    {
        public const float Rad2Deg = (float)(180 / Math.PI);

        public static float Atan2(float y, float x) => (float)Math.Atan2(y, x);
    }

    public static class Random
    {
        static System.Random random = new System.Random();

        public static int Range(int min, int max) => random.Next(min, max);
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    public static class Time
    {
        public static float timeScale = 1, time;
        /// <summary>
        /// Fixed at timeScale over the target frame rate, or over 60 when none is set, unlike
        /// Unity, which measures the real time each frame took.
        /// </summary>
        public static float deltaTime => timeScale * unscaledDeltaTime;
        public static float unscaledDeltaTime => 1f / (Application.targetFrameRate > 0 ? Application.targetFrameRate : 60);
    }

    public static class Application
    {
        public static int targetFrameRate = -1;
        internal static bool quitting;

        /// <summary>
        /// Only sets a flag that Program's loop checks, unlike Unity, which closes the player.
        /// </summary>
        public static void Quit() => quitting = true;
    }

    public enum TouchPhase
    {
        Began
    }

    public struct Touch
    {
        public TouchPhase phase;
        public Vector2 position;
    }

    public static class Input
    {
        public static Touch[] touches { get; internal set; } = new Touch[0];
    }

    public static class PlayerPrefs
    {
        const string Saved = "PlayerPrefs.txt";
        internal static Dictionary<string, int> prefs = File.Exists(Saved)
            ? File.ReadAllLines(Saved).Select(l => l.Split('=')).ToDictionary(p => p[0], p => int.Parse(p[1]))
            : new Dictionary<string, int>();

        public static int GetInt(string key, int defaultValue) => prefs.TryGetValue(key, out var v) ? v : defaultValue;

        /// <summary>
        /// Each write rewrites PlayerPrefs.txt at once in this stub, whereas Unity writes to disk
        /// only on quit or PlayerPrefs.Save.
        /// </summary>
        public static void SetInt(string key, int value)
        {
            prefs[key] = value;
            Save();
        }

        public static void DeleteAll()
        {
            prefs.Clear();
            Save();
        }

        static void Save() => File.WriteAllLines(Saved, prefs.Select(p => p.Key + "=" + p.Value));
    }

    public class Camera : Behaviour
    {
        public float farClipPlane = 1000;

        public static Camera main => Object.FindObjectsOfType<Camera>().FirstOrDefault(c => c.tag == "MainCamera");

        /// <summary>
        /// Treats the screen point as an offset in the camera's own axes, with no projection,
        /// unlike Unity, which maps pixels through the camera's view.
        /// </summary>
        public Ray ScreenPointToRay(Vector3 p) => new Ray { origin = transform.position + transform.ToWorld(p), direction = transform.forward };
    }

    public struct Ray
    {
        public Vector3 origin, direction;
    }

    public struct RaycastHit
    {
        public Collider collider;
    }

    public static class Physics
    {
        public static bool Raycast(Ray ray, out RaycastHit hit)
        {
            var colliders = Object.FindObjectsOfType<Collider>().Where(c => c.Reached(ray.origin, ray.direction, float.MaxValue));
            hit = new RaycastHit { collider = colliders.OrderBy(c => c.Along(ray.origin, ray.direction, float.MaxValue)).FirstOrDefault() };
            return hit.collider != null;
        }
    }

    public class Collider : Component
    {
        public bool isTrigger;
        public float radius = 0.5f;

        internal float Along(Vector3 from, Vector3 dir, float reach) => Math.Clamp(Vector3.Dot(transform.position - from, dir), 0, reach);

        /// <summary>
        /// Every collider counts as a sphere of radius around its position here, whatever its shape
        /// would be in Unity.
        /// </summary>
        internal bool Reached(Vector3 from, Vector3 dir, float reach) => Vector3.Distance(from + dir * Along(from, dir, reach), transform.position) <= radius;
    }

    public class ParticleSystem : Component
    {
        internal const float reach = 5;
        public bool isPlaying { get; private set; }

        public void Play(bool withChildren) => isPlaying = true;

        public void Stop(bool withChildren) => isPlaying = false;

        public void Pause(bool withChildren) => isPlaying = false;
    }

    public class Texture : Object
    {
    }

    public class Material
    {
        public Texture mainTexture;
    }

    public class Renderer : Component
    {
        public Material material = new();
        internal bool seen;
    }

    public class Animator : Behaviour
    {
        HashSet<string> on = new();

        public void SetBool(string name, bool value) => _ = value ? on.Add(name) : on.Remove(name);

        public bool GetBool(string name) => on.Contains(name);
    }

    public class Animation : Behaviour
    {
        string playing;

        public void Play(string animation) => playing = animation;

        public bool IsPlaying(string animation) => playing == animation;
    }

    public class AudioSource : Behaviour
    {
        public bool isPlaying { get; private set; }

        public void Play() => Say("play", true);

        public void Pause() => Say("pause", false);

        public void Stop() => Say("stop", false);

        void Say(string what, bool playing)
        {
            isPlaying = playing;
            Console.WriteLine("sound " + name + " " + what);
        }
    }

    public class CanvasGroup : Behaviour
    {
        public float alpha = 1;
        public bool blocksRaycasts = true;
    }
}
