// Stand-in for the Unity engine (UnityEngine): time, input, camera and sphere physics, PlayerPrefs, scene
// loading, resources, audio/animation components (blank placeholders), Debug, Handheld and Social.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine.SocialPlatforms;

namespace UnityEngine
{
    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float unscaledDeltaTime { get; internal set; }
        public static float time { get; internal set; }
        public static int frameCount { get; internal set; }
        public static float timeScale { get; set; } = 1f;
    }

    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }
    public struct Touch
    {
        public TouchPhase phase;
        public Vector2 position;
    }

    public static class Input
    {
        static Touch[] current = new Touch[0];
        public static Vector3 mousePosition { get; private set; }
        public static int touchCount { get { return current.Length; } }
        public static Touch[] touches { get { return (Touch[])current.Clone(); } }
        public static bool GetMouseButtonDown(int button) { return button == 0 && current.Length > 0; }
        internal static void Set(Vector2? tap)
        {
            current = tap.HasValue ? new[] { new Touch { phase = TouchPhase.Began, position = tap.Value } } : new Touch[0];
            if (tap.HasValue) mousePosition = tap.Value;
        }
    }

    public static class Screen
    {
        /// <summary>
        /// The size is fixed at 1280 by 720 here, whereas Unity reports the actual display size.
        /// </summary>
        public static int width { get { return 1280; } }
        public static int height { get { return 720; } }
    }

    /// <summary>A perspective camera of fixed field of view on the fixed Screen size.</summary>
    public class Camera : Behaviour
    {
        public float fieldOfView = 60f;
        public static Camera current { get; internal set; }
        public static Camera main { get { return Host.Find(typeof(Camera)).Cast<Camera>().FirstOrDefault(c => c.CompareTag("MainCamera")); } }

        float Tan { get { return (float)Math.Tan(fieldOfView * Math.PI / 360.0); } }
        float Aspect { get { return (float)Screen.width / Screen.height; } }

        public Ray ScreenPointToRay(Vector3 p)
        {
            Vector3 d = new Vector3((p.x / Screen.width * 2f - 1f) * Tan * Aspect, (p.y / Screen.height * 2f - 1f) * Tan, 1f);
            return new Ray(transform.position, transform.rotation * d);
        }

        public Vector3 WorldToScreenPoint(Vector3 w)
        {
            Vector3 l = Quaternion.Inverse(transform.rotation) * (w - transform.position);
            return new Vector3((l.x / l.z / (Tan * Aspect) + 1f) * 0.5f * Screen.width, (l.y / l.z / Tan + 1f) * 0.5f * Screen.height, l.z);
        }
    }

    public class Collider : Component
    {
        public bool isTrigger;
        public bool enabled = true;
    }

    public class SphereCollider : Collider
    {
        public float radius = 0.5f;
        public Vector3 center;
        internal Vector3 worldCenter { get { return transform.TransformPoint(center); } }
        internal float worldRadius
        {
            get { Vector3 s = transform.lossyScale; return radius * Math.Max(Math.Abs(s.x), Math.Max(Math.Abs(s.y), Math.Abs(s.z))); }
        }
    }

    public static class Physics
    {
        /// <summary>The nearest enabled sphere collider on the ray.</summary>
        public static bool Raycast(Ray ray, out RaycastHit hit, float maxDistance = float.PositiveInfinity)
        {
            hit = new RaycastHit { distance = maxDistance };
            foreach (SphereCollider c in Host.Find(typeof(SphereCollider)).Cast<SphereCollider>().Where(c => c.enabled))
            {
                Vector3 oc = ray.origin - c.worldCenter;
                float b = Vector3.Dot(oc, ray.direction), q = Vector3.Dot(oc, oc) - c.worldRadius * c.worldRadius, disc = b * b - q;
                if (disc < 0f) continue;
                float t = -b - (float)Math.Sqrt(disc);
                if (t < 0f) t = -b + (float)Math.Sqrt(disc);
                if (t < 0f || t >= hit.distance) continue;
                hit = new RaycastHit { collider = c, distance = t, point = ray.GetPoint(t) };
            }
            return hit.collider != null;
        }
    }

    /// <summary>In memory; when the host names a file, loaded from it and written on each change (one key and value a line).</summary>
    public static class PlayerPrefs
    {
        static Dictionary<string, string> values = new Dictionary<string, string>();
        static string file;

        internal static void Open(string path)
        {
            file = path;
            values = new Dictionary<string, string>();
            if (path != null && File.Exists(path))
                foreach (string line in File.ReadAllLines(path))
                {
                    int tab = line.IndexOf('\t');
                    if (tab > 0) values[line.Substring(0, tab)] = line.Substring(tab + 1);
                }
        }

        /// <summary>
        /// Every change rewrites the file at once, whereas Unity keeps changes in memory until Save
        /// or a normal quit.
        /// </summary>
        static void Set(string key, string value) { values[key] = value; Save(); }
        static string Get(string key) { string v; return values.TryGetValue(key, out v) ? v : null; }

        public static int GetInt(string key, int defaultValue = 0) { int v; return int.TryParse(Get(key), NumberStyles.Integer, CultureInfo.InvariantCulture, out v) ? v : defaultValue; }
        public static void SetInt(string key, int value) { Set(key, value.ToString(CultureInfo.InvariantCulture)); }
        public static float GetFloat(string key, float defaultValue = 0f) { float v; return float.TryParse(Get(key), NumberStyles.Float, CultureInfo.InvariantCulture, out v) ? v : defaultValue; }
        public static void SetFloat(string key, float value) { Set(key, value.ToString(CultureInfo.InvariantCulture)); }
        public static string GetString(string key, string defaultValue = "") { return Get(key) ?? defaultValue; }
        public static void SetString(string key, string value) { Set(key, value); }
        public static bool HasKey(string key) { return values.ContainsKey(key); }
        public static void DeleteKey(string key) { values.Remove(key); Save(); }
        public static void DeleteAll() { values.Clear(); Save(); }
        public static void Save()
        {
            if (file != null) File.WriteAllLines(file, values.Select(kv => kv.Key + "\t" + kv.Value));
        }
    }

    public class AsyncOperation : YieldInstruction
    {
        internal int frame = Time.frameCount;
        public bool isDone { get; internal set; }
    }

    public class ResourceRequest : AsyncOperation
    {
        public Object asset { get; internal set; }
    }

    public enum SystemLanguage { English, Japanese }

    public static class Application
    {
        public static string loadedLevelName { get; internal set; } = "";
        public static SystemLanguage systemLanguage
        {
            // Only English or Japanese can come back: any other UI culture gives English, unlike
            // Unity, which reports many more languages.
            get { return CultureInfo.CurrentUICulture.TwoLetterISOLanguageName == "ja" ? SystemLanguage.Japanese : SystemLanguage.English; }
        }
        /// <summary>Loads at the end of the frame.</summary>
        public static void LoadLevel(string name) { Host.LoadLevel(name); }
        /// <summary>Loads on a later frame.</summary>
        public static AsyncOperation LoadLevelAsync(string name)
        {
            AsyncOperation op = new AsyncOperation();
            Host.operations.Add(new KeyValuePair<AsyncOperation, Action>(op, () => Host.Load(name)));
            return op;
        }
        public static void OpenURL(string url) { Console.WriteLine("[url] " + url); }
    }

    /// <summary>Reads the game's Resources folder (copied beside the program): a file there loads as an empty prefab of its name.</summary>
    public static class Resources
    {
        static readonly Dictionary<string, GameObject> loaded = new Dictionary<string, GameObject>();

        public static Object Load(string path)
        {
            GameObject g;
            if (loaded.TryGetValue(path, out g)) return g;
            string dir = Path.Combine(AppContext.BaseDirectory, "Resources", Path.GetDirectoryName(path));
            if (!Directory.Exists(dir) || !Directory.GetFiles(dir, Path.GetFileName(path) + ".*").Any()) return null;
            // Whatever type the file has, the result is an empty GameObject prefab of the file's
            // name, cached by path. Unity loads the asset itself, such as a texture, a clip or a
            // prefab with its components.
            return loaded[path] = Host.Prefab(Path.GetFileName(path));
        }

        public static ResourceRequest LoadAsync(string path)
        {
            ResourceRequest r = new ResourceRequest();
            Host.operations.Add(new KeyValuePair<AsyncOperation, Action>(r, () => r.asset = Load(path)));
            return r;
        }
    }

    public class Material : Object { }
    public class Texture2D : Object { }
    public static class RenderSettings { public static Material skybox; }
    public static class QualitySettings
    {
        /// <summary>
        /// Does nothing here; Unity switches the quality level.
        /// </summary>
        public static void SetQualityLevel(int index) { }
    }

    public class AudioClip : Object
    {
        public AudioClip(string name) { this.name = name; }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1f, pitch = 1f;
        public bool loop;
        public bool isPlaying { get; private set; }
        /// <summary>
        /// isPlaying stays true until Stop even when loop is off, since no clip length is tracked.
        /// In Unity it turns false when a non-looping clip ends.
        /// </summary>
        public void Play() { isPlaying = clip != null; }
        public void Stop() { isPlaying = false; }
        public void PlayOneShot(AudioClip clip, float volumeScale = 1f) { }
    }

    public class Animator : Behaviour
    {
        public string lastTrigger;
        public void SetTrigger(string name) { lastTrigger = name; }
    }

    public class Animation : Behaviour
    {
        public bool isPlaying { get; private set; }
        /// <summary>
        /// Always returns true, and isPlaying never turns false again here.
        /// </summary>
        public bool Play() { return isPlaying = true; }
    }

    public class ParticleSystem : Component
    {
        public bool isPlaying { get; private set; }
        public void Play() { isPlaying = true; }
        public void Stop() { isPlaying = false; }
    }

    public class Renderer : Component
    {
        public bool enabled = true;
    }

    public class SkinnedMeshRenderer : Renderer
    {
        public Transform[] bones = new Transform[0];
        public bool updateWhenOffscreen;
        public Bounds localBounds;
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
        public static void LogWarning(object message) { Console.WriteLine("Warning: " + message); }
        public static void LogError(object message) { Console.WriteLine("Error: " + message); }
    }

    [AttributeUsage(AttributeTargets.Field)] public sealed class SerializeField : Attribute { }
    [AttributeUsage(AttributeTargets.Class)] public sealed class ExecuteInEditMode : Attribute { }

    public enum AndroidActivityIndicatorStyle { DontShow = -1, Large = 0, InversedLarge = 1, Small = 2, InversedSmall = 3 }
    public static class Handheld
    {
        /// <summary>
        /// These three do nothing here, whereas Unity shows or hides the device's activity spinner.
        /// </summary>
        public static void SetActivityIndicatorStyle(AndroidActivityIndicatorStyle style) { }
        public static void StartActivityIndicator() { }
        public static void StopActivityIndicator() { }
    }

    /// <summary>Hands every call to the active platform.</summary>
    public static class Social
    {
        /// <summary>
        /// Null until something assigns it, so every call below throws before a platform is set.
        /// Unity starts with a default platform.
        /// </summary>
        public static ISocialPlatform Active { get; set; }
        public static ILocalUser localUser { get { return Active.localUser; } }
        public static void ReportScore(long score, string board, Action<bool> callback) { Active.ReportScore(score, board, callback); }
        public static void ReportProgress(string achievementID, double progress, Action<bool> callback) { Active.ReportProgress(achievementID, progress, callback); }
        public static void ShowLeaderboardUI() { Active.ShowLeaderboardUI(); }
        public static void ShowAchievementsUI() { Active.ShowAchievementsUI(); }
    }
}

namespace UnityEngine.SocialPlatforms
{
    public interface ILocalUser
    {
        bool authenticated { get; }
        void Authenticate(Action<bool> callback);
    }

    public interface ISocialPlatform
    {
        ILocalUser localUser { get; }
        void ReportScore(long score, string board, Action<bool> callback);
        void ReportProgress(string achievementID, double progress, Action<bool> callback);
        void ShowLeaderboardUI();
        void ShowAchievementsUI();
    }
}
