// A plain stand-in for the Unity engine: time, input, application, screen, preferences, camera,
// animation, audio and 2D physics, as plain data with the small behaviour the game's scripts rely on.
// Outside effects are printed on standard output, one line each.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public enum RuntimePlatform { OSXPlayer, WindowsPlayer, IPhonePlayer, Android, LinuxPlayer, WSAPlayerX86, WSAPlayerX64, WSAPlayerARM }

    public enum KeyCode { Escape, LeftShift, RightShift }

    public enum TextAnchor { UpperLeft, UpperCenter }

    public enum FullScreenMovieControlMode { CancelOnInput }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
    }

    /// <summary>
    /// A frame is 0.02 s of game time.
    /// </summary>
    public static class Time
    {
        public static float time { get { return Host.frameCount * 0.02f; } }
        /// <summary>
        /// Every frame lasts exactly 0.02 s here, so game time is simply the frame count times
        /// 0.02; in Unity, deltaTime follows the real length of each frame.
        /// </summary>
        public static float deltaTime { get { return 0.02f; } }
        public static float realtimeSinceStartup { get { return (float)(DateTime.Now - Process.GetCurrentProcess().StartTime).TotalSeconds; } }
    }

    public static class Input
    {
        public static Vector3 mousePosition { get { return Host.MousePosition; } }
        /// <summary>
        /// Always 0 in this stub, so no touch is ever reported, unlike Unity on touch devices.
        /// </summary>
        public static int touchCount { get { return 0; } }
        public static bool GetKey(KeyCode key) { return Host.HeldKeys.Contains(key); }
        public static bool GetKeyUp(KeyCode key) { return Host.KeysUp.Contains(key); }
        public static bool GetMouseButtonDown(int button) { return Host.MouseButtonsDown.Contains(button); }
    }

    public static class Application
    {
        public static int targetFrameRate;
        public static string persistentDataPath;
        public static string streamingAssetsPath = Path.Combine(AppContext.BaseDirectory, "StreamingAssets");
        public static RuntimePlatform platform { get { return Host.Platform; } }

        public static void LoadLevel(int index) { Host.LoadScene(Host.BuildList[index]); }
        public static void LoadLevel(string name) { Host.LoadScene(name); }
        public static void OpenURL(string url) { Host.Print("Open URL: " + url); }
        public static void Quit() { Host.Quit(); }
    }

    public struct Resolution
    {
        public int width;
        public int height;
    }

    public static class Screen
    {
        public static int width;
        public static int height;
        public static bool fullScreen;
        public static int sleepTimeout;
        public static Resolution currentResolution;
        /// <summary>
        /// A fixed list of three sizes, whereas Unity lists the sizes the display supports.
        /// </summary>
        public static readonly Resolution[] resolutions =
        {
            new Resolution { width = 1280, height = 720 },
            new Resolution { width = 1600, height = 900 },
            new Resolution { width = 1920, height = 1080 }
        };

        public static void SetResolution(int w, int h, bool full)
        {
            width = w;
            height = h;
            fullScreen = full;
            currentResolution = new Resolution { width = w, height = h };
        }

        internal static void Reset()
        {
            SetResolution(1920, 1080, true);
            sleepTimeout = 0;
        }
    }

    public static class QualitySettings
    {
        private static int _level;
        public static void SetQualityLevel(int index) { _level = index; }
        public static int GetQualityLevel() { return _level; }
    }

    /// <summary>
    /// Kept in memory, and in a file in persistentDataPath on Save; the file is read on first use.
    /// </summary>
    public static class PlayerPrefs
    {
        private static Dictionary<string, string> _values;

        private static Dictionary<string, string> Values
        {
            get
            {
                if (_values == null)
                {
                    _values = new Dictionary<string, string>();
                    if (File.Exists(Host.PrefsFile))
                    {
                        foreach (string line in File.ReadAllLines(Host.PrefsFile))
                        {
                            int tab = line.IndexOf('\t');
                            _values[line.Substring(0, tab)] = line.Substring(tab + 1);
                        }
                    }
                }
                return _values;
            }
        }

        internal static void Reset() { _values = null; }

        public static bool HasKey(string key) { return Values.ContainsKey(key); }
        public static void SetString(string key, string value) { Values[key] = value; }
        public static void SetInt(string key, int value) { SetString(key, value.ToString(CultureInfo.InvariantCulture)); }
        public static void SetFloat(string key, float value) { SetString(key, value.ToString("R", CultureInfo.InvariantCulture)); }

        private static string GetString(string key)
        {
            return Values.TryGetValue(key, out string value) ? value : "";
        }

        public static int GetInt(string key)
        {
            return int.TryParse(GetString(key), NumberStyles.Integer, CultureInfo.InvariantCulture, out int v) ? v : 0;
        }

        public static float GetFloat(string key)
        {
            return float.TryParse(GetString(key), NumberStyles.Float, CultureInfo.InvariantCulture, out float v) ? v : 0f;
        }

        /// <summary>
        /// Only this call writes the file; Unity also writes preferences when the application
        /// quits, but Host.Quit saves nothing here.
        /// </summary>
        public static void Save()
        {
            Directory.CreateDirectory(Application.persistentDataPath);
            File.WriteAllLines(Host.PrefsFile, Values.Select(p => p.Key + "\t" + p.Value));
        }
    }

    public static class Debug
    {
        /// <summary>
        /// The colour is ignored and only the two end points are recorded, whereas Unity draws the
        /// line in the Scene view.
        /// </summary>
        public static void DrawLine(Vector3 start, Vector3 end, Color color)
        {
            Host.Lines.Add(new[] { start, end });
        }
    }

    public class GUIStyleState
    {
        public Color textColor;
    }

    public class GUIStyle
    {
        public TextAnchor alignment;
        public int fontSize;
        public GUIStyleState normal = new GUIStyleState();
    }

    public static class GUI
    {
        /// <summary>
        /// Position and style are ignored here; only the text is recorded, and nothing is drawn.
        /// </summary>
        public static void Label(Rect position, string text, GUIStyle style)
        {
            Host.Labels.Add(text);
        }
    }

    /// <summary>
    /// No video here: the movie is only named.
    /// </summary>
    public static class Handheld
    {
        public static void PlayFullScreenMovie(string path, Color bgColor, FullScreenMovieControlMode controlMode)
        {
            Host.Print("Full screen movie: " + path + " (no video here)");
        }
    }

    /// <summary>
    /// Sign-in and achievements: signing in succeeds at once; reported progress is kept and shown.
    /// </summary>
    public static class Social
    {
        public sealed class LocalUser
        {
            public bool authenticated;

            public void Authenticate(Action<bool> callback)
            {
                authenticated = true;
                Host.Print("Signed in");
                if (callback != null)
                {
                    callback(true);
                }
            }
        }

        private static readonly Dictionary<string, double> _reported = new Dictionary<string, double>();
        public static LocalUser localUser = new LocalUser();

        internal static void Reset()
        {
            localUser = new LocalUser();
            _reported.Clear();
        }

        public static void ReportProgress(string achievementID, double progress, Action<bool> callback)
        {
            _reported[achievementID] = progress;
            Host.Print("Achievement reported: " + achievementID + " " + progress.ToString(CultureInfo.InvariantCulture));
            if (callback != null)
            {
                callback(true);
            }
        }

        public static void ShowAchievementsUI()
        {
            Host.Print("Achievements: " + string.Join(", ", _reported.Select(p => p.Key + " " + p.Value.ToString(CultureInfo.InvariantCulture))));
        }
    }

    /// <summary>
    /// Looks along +z without rotation. Screen size is the Screen's.
    /// </summary>
    public class Camera : Behaviour
    {
        public bool orthographic;
        public float orthographicSize = 5f;
        public float fieldOfView = 60f;

        public static Camera main
        {
            get
            {
                foreach (GameObject g in Host.Objects())
                {
                    Camera camera = g.GetComponent<Camera>();
                    if (camera != null && camera.enabled && g.activeInHierarchy && g.tag == "MainCamera")
                    {
                        return camera;
                    }
                }
                return null;
            }
        }

        /// <summary>
        /// Always the full screen size here, whereas in Unity the size depends on the camera's
        /// viewport rectangle.
        /// </summary>
        public int pixelWidth { get { return Screen.width; } }
        public int pixelHeight { get { return Screen.height; } }

        /// <summary>The direction through a screen point, with z = 1.</summary>
        private Vector3 Through(Vector3 point)
        {
            float halfHeight = Mathf.Tan(fieldOfView * Mathf.Deg2Rad / 2f);
            return new Vector3((2f * point.x / pixelWidth - 1f) * halfHeight * pixelWidth / pixelHeight, (2f * point.y / pixelHeight - 1f) * halfHeight, 1f);
        }

        public Vector3 ScreenToWorldPoint(Vector3 point)
        {
            Vector3 origin = transform.position;
            if (orthographic)
            {
                float unit = 2f * orthographicSize / pixelHeight;
                return origin + new Vector3((point.x - pixelWidth / 2f) * unit, (point.y - pixelHeight / 2f) * unit, point.z);
            }
            return origin + Through(point) * point.z;
        }

        public Ray ScreenPointToRay(Vector3 point)
        {
            if (orthographic)
            {
                return new Ray(ScreenToWorldPoint(new Vector3(point.x, point.y, 0f)), new Vector3(0f, 0f, 1f));
            }
            return new Ray(transform.position, Through(point));
        }
    }

    /// <summary>
    /// Keeps its state. The host names, for a trigger or state, the method its clip calls when it
    /// ends; it runs on the next frame.
    /// </summary>
    public class Animator : Behaviour
    {
        internal Dictionary<string, string> clipEvents = new Dictionary<string, string>();
        private readonly Dictionary<string, bool> _bools = new Dictionary<string, bool>();
        /// <summary>Stand-in only: the last trigger set and the last state played.</summary>
        public string LastTrigger;
        public string State;

        /// <summary>Stand-in only: the host's animation event.</summary>
        public void OnClipEnd(string triggerOrState, string methodName)
        {
            clipEvents[triggerOrState] = methodName;
        }

        public void SetTrigger(string name)
        {
            LastTrigger = name;
            Host.ClipEnded(this, name);
        }

        public void Play(string stateName)
        {
            State = stateName;
            Host.ClipEnded(this, stateName);
        }

        public void SetBool(string name, bool value) { _bools[name] = value; }

        public bool GetBool(string name) { return _bools.TryGetValue(name, out bool value) && value; }

        public override string ToString()
        {
            return "state " + State + ", trigger " + LastTrigger + string.Concat(_bools.Select(p => ", " + p.Key + " " + p.Value));
        }
    }

    public class Sprite : Object
    {
        public Sprite(string name) { this.name = name; }
    }

    public class AudioClip : Object
    {
        public AudioClip(string name) { this.name = name; }
    }

    /// <summary>
    /// No sound device: it keeps what it would play.
    /// </summary>
    public class AudioSource : Behaviour
    {
        private float _volume = 1f;
        public AudioClip clip;
        public bool mute;
        public bool loop;
        public bool isPlaying;
        /// <summary>Stand-in only: the last clip played once.</summary>
        public AudioClip LastOneShot;

        public float volume { get { return _volume; } set { _volume = Mathf.Clamp01(value); } }

        /// <summary>
        /// isPlaying stays true until Stop, even for a clip that does not loop, whereas Unity
        /// clears it when the clip ends.
        /// </summary>
        public void Play() { isPlaying = true; }
        public void Stop() { isPlaying = false; }
        public void PlayOneShot(AudioClip oneShot) { LastOneShot = oneShot; }

        public override string ToString()
        {
            return (clip == null ? "no clip" : clip.name) + (isPlaying ? " playing" : " stopped") + (loop ? " loop" : "") + (mute ? " muted" : "") + " volume " + volume.ToString("0.00", CultureInfo.InvariantCulture) + (LastOneShot == null ? "" : ", last one-shot " + LastOneShot.name);
        }
    }

    public class Renderer : Component
    {
        public string sortingLayerName = "Default";
    }

    public class CanvasGroup : Behaviour
    {
        public bool blocksRaycasts = true;
    }

    public class CircleCollider2D : Behaviour
    {
        public float radius = 0.5f;
    }

    public struct RaycastHit2D
    {
        public CircleCollider2D collider;
        public Transform transform { get { return collider == null ? null : collider.transform; } }
    }

    public static class Physics2D
    {
        /// <summary>Every active collider whose circle overlaps the given one, nearest first; the direction is taken as zero.</summary>
        public static RaycastHit2D[] CircleCastAll(Vector2 origin, float radius, Vector2 direction)
        {
            return Host.Objects()
                .Where(g => g.activeInHierarchy)
                .Select(g => g.GetComponent<CircleCollider2D>())
                .Where(c => c != null && c.enabled && Vector2.Distance(origin, c.transform.position) <= radius + c.radius)
                .OrderBy(c => Vector2.Distance(origin, c.transform.position))
                .Select(c => new RaycastHit2D { collider = c })
                .ToArray();
        }
    }

    public static class RectTransformUtility
    {
        /// <summary>The rectangle is centred on the transform's position and sizeDelta wide.</summary>
        public static bool RectangleContainsScreenPoint(RectTransform rect, Vector2 screenPoint, Camera cam)
        {
            Vector2 point = cam == null ? screenPoint : (Vector2)cam.ScreenToWorldPoint(screenPoint);
            Vector2 centre = rect.position;
            return Mathf.Abs(point.x - centre.x) <= rect.sizeDelta.x / 2f && Mathf.Abs(point.y - centre.y) <= rect.sizeDelta.y / 2f;
        }
    }
}
