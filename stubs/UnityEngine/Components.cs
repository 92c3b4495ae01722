// Stand-in for the Unity engine's built-in components and services used by the scripts: camera,
// sprites (blank placeholders with a name and a size), 2D colliders and physics queries, animator,
// particles, audio (traced instead of heard), input fed by the host, screen, application, time,
// resources and the debug log.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public sealed class Camera : Behaviour
    {
        public float orthographicSize { get; set; } = 5f;

        // The first enabled camera tagged MainCamera.
        public static Camera main => Engine.cameras.FirstOrDefault(c => c.enabled && c.go.tag == "MainCamera" && c.go.activeInHierarchy && c.go.inScene);

        float HalfWidth => orthographicSize * Screen.width / Screen.height;

        // Orthographic: pixels to world units; z is the distance in front of the camera.
        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            Vector3 c = transform.position;
            // Ignores the camera's rotation, which Unity's ScreenToWorldPoint takes into account,
            // so it matches Unity only for an unrotated camera looking along z.
            return new Vector3(c.x + (position.x / Screen.width * 2f - 1f) * HalfWidth,
                c.y + (position.y / Screen.height * 2f - 1f) * orthographicSize, c.z + position.z);
        }

        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 c = transform.position;
            return new Vector3(((position.x - c.x) / HalfWidth + 1f) / 2f * Screen.width,
                ((position.y - c.y) / orthographicSize + 1f) / 2f * Screen.height, position.z - c.z);
        }
    }

    public sealed class Sprite : Object
    {
        public Sprite(string name, float width = 1f, float height = 1f) { this.name = name; bounds = new Bounds(Vector3.zero, new Vector3(width, height, 0)); }
        public Bounds bounds { get; }
    }

    public class Renderer : Component
    {
        public bool enabled { get; set; } = true;
        public int sortingOrder { get; set; }
        public string sortingLayerName { get; set; } = "Default";
        internal virtual Vector3 localSize => new Vector3(1, 1, 0);
        // The world box of the drawing.
        public Bounds bounds
        {
            get
            {
                // Rotation is ignored here: Unity's bounds enclose the rotated drawing, while this
                // box keeps the unrotated size.
                Vector3 s = Vector3.Scale(localSize, transform.lossyScale);
                return new Bounds(transform.position, new Vector3(Math.Abs(s.x), Math.Abs(s.y), Math.Abs(s.z)));
            }
        }
    }

    public sealed class SpriteRenderer : Renderer
    {
        public Sprite sprite { get; set; }
        public Color color { get; set; } = Color.white;
        internal override Vector3 localSize => sprite is null ? Vector3.zero : sprite.bounds.size;
    }

    public sealed class ParticleSystem : Component
    {
        public Color startColor { get; set; } = Color.white;
    }

    public sealed class Animator : Behaviour
    {
        /// <summary>
        /// Parameters are only stored here; no animation or state machine runs, unlike Unity's
        /// Animator.
        /// </summary>
        [NonSerialized] internal Dictionary<string, object> parameters = new Dictionary<string, object>();
        public void SetBool(string name, bool value) => parameters[name] = value;
        public void SetInteger(string name, int value) => parameters[name] = value;
        public bool GetBool(string name) => parameters.TryGetValue(name, out object v) && v is bool b && b;
        public int GetInteger(string name) => parameters.TryGetValue(name, out object v) && v is int i ? i : 0;
    }

    public sealed class Rigidbody2D : Component
    {
        /// <summary>
        /// No motion or gravity is simulated here; the body only decides, through isKinematic,
        /// whether triggers fire.
        /// </summary>
        public bool isKinematic { get; set; }
    }

    // A box of the given size around its object, scaled with it.
    public class Collider2D : Behaviour
    {
        public bool isTrigger { get; set; }
        public Vector2 size { get; set; } = new Vector2(1, 1);

        Vector3 worldSize => Vector3.Scale(size, transform.lossyScale);

        internal bool Contains(Vector2 p)
        {
            Vector3 c = transform.position, s = worldSize;
            return Math.Abs(p.x - c.x) <= Math.Abs(s.x) / 2 && Math.Abs(p.y - c.y) <= Math.Abs(s.y) / 2;
        }

        internal bool Overlaps(Collider2D o)
        {
            Vector3 a = transform.position, b = o.transform.position;
            Vector3 sa = worldSize, sb = o.worldSize;
            return Math.Abs(a.x - b.x) < (Math.Abs(sa.x) + Math.Abs(sb.x)) / 2 && Math.Abs(a.y - b.y) < (Math.Abs(sa.y) + Math.Abs(sb.y)) / 2;
        }

        internal bool Live => enabled && !destroyed && go.activeInHierarchy && go.inScene;
        internal bool Dynamic { get { var body = GetComponentInParent<Rigidbody2D>(); return body is not null && !body.isKinematic; } }
    }

    /// <summary>
    /// Tested as the same box as Collider2D, not by its polygon shape as in Unity.
    /// </summary>
    public sealed class PolygonCollider2D : Collider2D { }

    public static class Physics2D
    {
        static readonly HashSet<(Collider2D, Collider2D)> ignored = new HashSet<(Collider2D, Collider2D)>();
        static HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();

        // The enabled collider whose box holds the point, the lowest z first.
        public static Collider2D OverlapPoint(Vector2 point) =>
            Engine.colliders.Where(c => c.Live && c.Contains(point)).OrderBy(c => c.transform.position.z).FirstOrDefault();

        public static void IgnoreCollision(Collider2D collider1, Collider2D collider2)
        {
            ignored.Add((collider1, collider2));
            ignored.Add((collider2, collider1));
        }

        internal static void Reset() { ignored.Clear(); touching.Clear(); }

        // Sends OnTriggerEnter2D to both objects when a trigger pair with a moving body begins to overlap.
        internal static void Step()
        {
            // Only trigger entries are sent; unlike Unity, there is no OnTriggerStay2D, no
            // OnTriggerExit2D and no collision response.
            Collider2D[] live = Engine.colliders.Where(c => c.Live).ToArray();
            var now = new HashSet<(Collider2D, Collider2D)>();
            for (int i = 0; i < live.Length; i++)
                for (int j = i + 1; j < live.Length; j++)
                {
                    Collider2D a = live[i], b = live[j];
                    if ((a.isTrigger || b.isTrigger) && (a.Dynamic || b.Dynamic) && !ignored.Contains((a, b)) && a.Overlaps(b))
                        now.Add((a, b));
                }
            HashSet<(Collider2D, Collider2D)> before = touching;
            touching = now;
            foreach (var (a, b) in now.Where(p => !before.Contains(p)).ToArray())
            {
                if (a.Live && b.Live) Engine.SendMessage(a.go, "OnTriggerEnter2D", b);
                if (a.Live && b.Live) Engine.SendMessage(b.go, "OnTriggerEnter2D", a);
            }
        }
    }

    public sealed class AudioClip : Object
    {
        public AudioClip(string name, float length = 1f) { this.name = name; this.length = length; }
        public float length { get; }
    }

    public static class AudioListener
    {
        public static bool pause { get; set; }
    }

    // Traces each sound as it starts; it plays until Stop or until the clip's length has passed.
    public sealed class AudioSource : Behaviour
    {
        public AudioClip clip { get; set; }
        public float pitch { get; set; } = 1f;
        public float volume { get; set; } = 1f;
        public bool playOnAwake { get; set; }
        // A looping source plays until Stop.
        public bool loop { get; set; }
        [NonSerialized] internal bool awoken, playing;
        [NonSerialized] double startAt;

        public bool isPlaying => playing && clip is not null && (loop || Engine.time < startAt + clip.length);

        public void Play() => PlayDelayed(0f);
        public void PlayDelayed(float delay)
        {
            if (!enabled || !go.activeInHierarchy) return;
            playing = true;
            startAt = Engine.time + delay;
            if (!Engine.delayedSounds.Contains(this)) Engine.delayedSounds.Add(this);
            StartIfDue();
        }
        public void Stop() { playing = false; Engine.delayedSounds.Remove(this); }

        internal void StartIfDue()
        {
            if (destroyed) { Engine.delayedSounds.Remove(this); return; }
            if (Engine.time < startAt - 1e-6) return;
            Engine.delayedSounds.Remove(this);
            if (clip is not null) Engine.Trace("sound " + clip.name + (AudioListener.pause ? " (muted)" : ""));
        }
    }

    public sealed class Canvas : Behaviour
    {
        public Camera worldCamera { get; set; }
    }

    public sealed class CanvasGroup : Behaviour
    {
        public bool blocksRaycasts { get; set; } = true;
    }

    public sealed class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public struct Touch
    {
        public Touch(TouchPhase phase, Vector2 position) { this.phase = phase; this.position = position; }
        public TouchPhase phase { get; }
        public Vector2 position { get; }
    }

    // The host feeds the touches and mouse presses of the next frame.
    public static class Input
    {
        static readonly List<Touch> touches = new List<Touch>();
        static bool mouseDown;
        public static Vector3 mousePosition { get; private set; }
        public static int touchCount => touches.Count;
        public static Touch GetTouch(int index) => touches[index];
        /// <summary>
        /// Only the left button (0) can be pressed here; any other button always gives false.
        /// </summary>
        public static bool GetMouseButtonDown(int button) => button == 0 && mouseDown;

        public static void FeedTouch(TouchPhase phase, Vector2 screenPosition) => touches.Add(new Touch(phase, screenPosition));
        public static void FeedMouseDown(Vector3 screenPosition) { mouseDown = true; mousePosition = screenPosition; }
        internal static void EndFrame() { touches.Clear(); mouseDown = false; }
    }

    public static class Screen
    {
        public static int width { get; private set; } = 1920;
        public static int height { get; private set; } = 1080;
        // Set by the host; 0 means unknown, as on some devices.
        public static float dpi { get; set; } = 440f;
        /// <summary>
        /// The size changes at once and fullscreen is ignored; Unity applies a resolution switch
        /// only when the current frame is finished.
        /// </summary>
        public static void SetResolution(int width, int height, bool fullscreen) { Screen.width = width; Screen.height = height; }
    }

    public enum RuntimePlatform { WindowsEditor, IPhonePlayer, Android }

    public static class Application
    {
        static string dataPath = Path.Combine(
            Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData, Environment.SpecialFolderOption.Create), "unity-stand-in");
        /// <summary>
        /// Always Android and always level 0 here, whatever the real platform or loaded level.
        /// </summary>
        public static RuntimePlatform platform => RuntimePlatform.Android;
        public static int loadedLevel => 0;

        // A writable folder; the host may point it elsewhere.
        public static string persistentDataPath
        {
            get { Directory.CreateDirectory(dataPath); return dataPath; }
            set { dataPath = value; }
        }

        public static void OpenURL(string url) => Engine.Trace("url " + url);
        /// <summary>
        /// Unity closes the player; here the quit is only traced and flagged, and Engine.Run stops
        /// running frames.
        /// </summary>
        public static void Quit() { Engine.Trace("quit"); Engine.QuitRequested = true; }
        // The scene is rebuilt at the end of this frame; static fields stay.
        public static void LoadLevel(int index) => Engine.reloadRequested = true;
    }

    public static class Time
    {
        public static float time { get; internal set; }
        public static float deltaTime { get; internal set; }
    }

    public static class Debug
    {
        public static void Log(object message) => Engine.Trace("log " + message);
    }

    public static class Resources
    {
        // Every path gives a blank clip named by it.
        public static Object Load(string path) => new AudioClip(path);
    }
}
