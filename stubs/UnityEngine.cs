// A stand-in for the Unity engine, not the engine: it does the engine's work that the game's
// scripts rely on, driven by engine time, and renders nothing. What a player would see or hear is
// reported as a line in EngineHost.Reports, which the host prints.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute { }

    /// <summary>
    /// Equality here is plain reference equality, so a destroyed object is still not equal to null.
    /// Unity's Object overloads == so that a destroyed object compares equal to null.
    /// </summary>
    public class Object
    {
        internal bool destroyed;

        public virtual string name { get; set; }

        public static void Destroy(Object obj, float t = 0) => EngineHost.destroys.Add((obj, EngineHost.time + t));

        public override string ToString() => name;
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        bool active = true;

        /// <summary>
        /// Any string is accepted, unlike Unity, where setting a tag that is not defined in the
        /// project throws.
        /// </summary>
        public string tag = "Untagged";
        public Transform transform { get; }

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            EngineHost.Objects.Add(this);
        }

        public bool activeSelf => active;

        /// <summary>
        /// Only flips the flag and reports the change. Unity also calls OnEnable or OnDisable on
        /// the object's scripts, which this stub never does.
        /// </summary>
        public void SetActive(bool value)
        {
            if (active == value) return;
            active = value;
            if (!EngineHost.Building) EngineHost.Report((value ? "shown " : "hidden ") + name);
        }

        /// <summary>
        /// Awake waits here until the next EngineHost.Frame, unlike Unity, which calls Awake inside
        /// AddComponent when the object is active.
        /// </summary>
        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T();
            component.gameObject = this;
            components.Add(component);
            return component;
        }

        public T GetComponent<T>() where T : class => components.OfType<T>().FirstOrDefault();

        public T[] GetComponents<T>() where T : class => components.OfType<T>().ToArray();

        /// <summary>Only active objects are found, as in Unity.</summary>
        public static GameObject Find(string name) => EngineHost.Objects.FirstOrDefault(o => o.active && o.name == name);
    }

    public class Component : Object
    {
        internal bool awoken, started;

        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public string tag => gameObject.tag;
        public override string name { get => gameObject.name; set => gameObject.name = value; }

        public T GetComponent<T>() where T : class => gameObject.GetComponent<T>();
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        public void StartCoroutine(IEnumerator routine) => EngineHost.Resume(this, routine);
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class AsyncOperation { }

    public class Transform : Component
    {
        public Vector3 position;
        public Vector3 forward = Vector3.forward;

        public void LookAt(Vector3 worldPosition) => forward = (worldPosition - position).normalized;

        /// <summary>Moves in the object's own space.</summary>
        public void Translate(Vector3 translation)
        {
            Vector3 right = Vector3.Cross(Vector3.up, forward).normalized;
            position = position + right * translation.x + Vector3.Cross(forward, right) * translation.y + forward * translation.z;
        }
    }

    public class Collider : Component { }

    public class Rigidbody : Component
    {
        public bool isKinematic;
    }

    public class Camera : Behaviour
    {
        public float farClipPlane = 1000;
    }

    public class Light : Behaviour { }

    public class ParticleSystem : Component
    {
        bool playing;

        public void Play() => Set(true);
        public void Stop() => Set(false);

        void Set(bool value)
        {
            if (playing != value) EngineHost.Report($"particles {name} {(value ? "started" : "stopped")}");
            playing = value;
        }
    }

    public class AudioClip : Object
    {
        public float length;
    }

    public class AudioSource : Behaviour
    {
        float _volume = 1;
        double endsAt = -1;

        public AudioClip clip;

        public float volume { get => _volume; set => _volume = Math.Clamp(value, 0f, 1f); }
        public bool isPlaying => EngineHost.time + EngineHost.Epsilon < endsAt;

        public void Play()
        {
            if (clip == null) return;
            endsAt = EngineHost.time + clip.length;
            EngineHost.Report($"sound {name}: {clip.name}");
        }

        public void Stop() => endsAt = -1;
    }

    public static class AudioListener
    {
        public static float volume = 1;
    }

    public class AnimationClip : Object
    {
        public float length;
    }

    public class Animation : Behaviour
    {
        readonly Dictionary<string, AnimationClip> clips = new Dictionary<string, AnimationClip>();
        double endsAt = -1;

        /// <summary>The default clip, which Play() plays.</summary>
        public AnimationClip clip;

        public bool isPlaying => EngineHost.time + EngineHost.Epsilon < endsAt;

        public void AddClip(AnimationClip clip, string newName) => clips[newName] = clip;

        public bool Play() => Play(clip);

        public bool Play(string animation) => clips.TryGetValue(animation, out AnimationClip named) && Play(named);

        bool Play(AnimationClip played)
        {
            if (played == null) return false;
            endsAt = EngineHost.time + played.length;
            EngineHost.Report($"animation {name}: {played.name}");
            return true;
        }
    }

    public class Material : Object
    {
        readonly Dictionary<string, Color> colors = new Dictionary<string, Color>();

        public void SetColor(string name, Color value) => colors[name] = value;

        public Color GetColor(string name) => colors.TryGetValue(name, out Color value) ? value : default;

        public override string ToString() => name + " {" + string.Join(", ", colors.Select(c => $"{c.Key} {c.Value}")) + "}";
    }

    public class GUISkin : Object { }

    public static class RenderSettings
    {
        public static Color ambientLight;
    }

    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }

        public static Vector3 right => new Vector3(1, 0, 0);
        public static Vector3 up => new Vector3(0, 1, 0);
        public static Vector3 forward => new Vector3(0, 0, 1);

        public float magnitude => MathF.Sqrt(x * x + y * y + z * z);
        public Vector3 normalized => magnitude > 1e-5f ? this * (1 / magnitude) : default;

        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator -(Vector3 a) => new Vector3(-a.x, -a.y, -a.z);
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);

        public static float Distance(Vector3 a, Vector3 b) => (a - b).magnitude;

        public static Vector3 Cross(Vector3 a, Vector3 b) => new Vector3(a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x);

        /// <summary>The angle between the two in degrees, 0 to 180.</summary>
        public static float Angle(Vector3 from, Vector3 to)
        {
            float lengths = from.magnitude * to.magnitude;
            if (lengths < 1e-10f) return 0;
            float cos = (from.x * to.x + from.y * to.y + from.z * to.z) / lengths;
            return MathF.Acos(Math.Clamp(cos, -1f, 1f)) * 180 / MathF.PI;
        }

        public override string ToString() => FormattableString.Invariant($"({x:0.##}, {y:0.##}, {z:0.##})");
    }

    public struct Vector4
    {
        public float x, y, z, w;

        public Vector4(float x, float y, float z, float w = 0) { this.x = x; this.y = y; this.z = z; this.w = w; }

        public static implicit operator Color(Vector4 v) => new Color(v.x, v.y, v.z, v.w);
    }

    public struct Color
    {
        public float r, g, b, a;

        public Color(float r, float g, float b, float a = 1) { this.r = r; this.g = g; this.b = b; this.a = a; }

        public static Color white => new Color(1, 1, 1);
        public static Color yellow => new Color(1, 0.92f, 0.016f);
        public static Color blue => new Color(0, 0, 1);
        public static Color red => new Color(1, 0, 0);
        public static Color black => new Color(0, 0, 0);

        public override string ToString() => FormattableString.Invariant($"RGBA({r:0.###}, {g:0.###}, {b:0.###}, {a:0.###})");
    }

    public struct Rect
    {
        public float x, y, width, height;

        public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
    }

    public static class Screen
    {
        /// <summary>
        /// A fixed 1920 by 1080 in this stub, and the values can be assigned; Unity gives the real
        /// screen or window size.
        /// </summary>
        public static int width = 1920, height = 1080;
    }

    /// <summary>Immediate-mode GUI: what OnGUI draws is kept in EngineHost.Buttons and Labels.</summary>
    public static class GUI
    {
        public static GUISkin skin;

        /// <summary>True in the first pass after the host clicks a button with this text.</summary>
        public static bool Button(Rect position, string text)
        {
            EngineHost.Buttons.Add(text);
            if (EngineHost.click != text) return false;
            EngineHost.click = null;
            return true;
        }

        public static void Label(Rect position, string text) => EngineHost.Labels.Add(text);
    }

    public static class Time
    {
        public static float deltaTime => EngineHost.deltaTime;
    }

    public static class Random
    {
        static readonly System.Random random = new System.Random();

        /// <summary>The maximum is excluded.</summary>
        public static int Range(int minInclusive, int maxExclusive) => random.Next(minInclusive, maxExclusive);
    }

    public static class Debug
    {
        public static void Log(object message) => EngineHost.Report("log: " + message);
    }

    /// <summary>Kept for the whole run, across scenes.</summary>
    public static class PlayerPrefs
    {
        public static int GetInt(string key, int defaultValue = 0) => EngineHost.Prefs.TryGetValue(key, out int value) ? value : defaultValue;

        /// <summary>
        /// Kept in memory only, unlike Unity, which saves PlayerPrefs to disk so they last between
        /// runs.
        /// </summary>
        public static void SetInt(string key, int value) => EngineHost.Prefs[key] = value;
    }

    public static class QualitySettings
    {
        static int level;

        public static void SetQualityLevel(int index, bool applyExpensiveChanges = true) => level = index;

        public static int GetQualityLevel() => level;
    }

    public static class Application
    {
        /// <summary>Opens no browser here: the address is reported.</summary>
        public static void OpenURL(string url) => EngineHost.Report("open " + url);
    }

    /// <summary>
    /// The engine's own side, which Unity has no class for: the scenes that the host registers, the
    /// frame loop, triggers, clicks and the reports.
    /// </summary>
    public static class EngineHost
    {
        internal const double Epsilon = 1e-6;
        internal static double time;
        internal static float deltaTime;
        internal static string click;
        internal static readonly List<(Object obj, double at)> destroys = new List<(Object, double)>();
        static readonly List<(MonoBehaviour owner, IEnumerator routine, double at)> routines = new List<(MonoBehaviour, IEnumerator, double)>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        internal static int? pendingScene;

        /// <summary>Builders of the scenes, by build index.</summary>
        public static readonly Dictionary<int, Action> Scenes = new Dictionary<int, Action>();
        public static readonly List<GameObject> Objects = new List<GameObject>();
        public static readonly SortedDictionary<string, int> Prefs = new SortedDictionary<string, int>();
        public static readonly List<string> Reports = new List<string>();
        public static readonly List<string> Buttons = new List<string>();
        public static readonly List<string> Labels = new List<string>();
        public static int Scene = -1;
        public static bool Building;

        public static void Report(string line) => Reports.Add(line);

        /// <summary>Destroys the current scene's objects and builds the scene registered for index.</summary>
        public static void Load(int index)
        {
            Objects.ForEach(o => o.destroyed = true);
            Objects.Clear();
            pendingScene = null;
            click = null;
            routines.Clear();
            destroys.Clear();
            Buttons.Clear();
            Labels.Clear();
            Building = true;
            try { Scenes[index](); }
            finally { Building = false; }
            Scene = index;
            Report($"scene {index} loaded");
        }

        /// <summary>Clicks the button with this text in the next OnGUI pass.</summary>
        public static void Click(string text) => click = text;

        /// <summary>Sends OnTriggerEnter or OnTriggerExit to every component of target, enabled or not.</summary>
        public static void Trigger(GameObject target, GameObject by, bool enter)
        {
            Collider other = by.GetComponent<Collider>();
            foreach (Component component in target.components.ToList())
            {
                Call(component, enter ? "OnTriggerEnter" : "OnTriggerExit", other);
            }
        }

        /// <summary>Runs one frame of the given length.</summary>
        public static void Frame(float seconds)
        {
            deltaTime = seconds;
            time += seconds;
            List<Component> live = Objects.Where(o => o.activeSelf).SelectMany(o => o.components).ToList();
            foreach (Component component in live.Where(c => !c.awoken))
            {
                component.awoken = true;
                Call(component, "Awake");
            }
            foreach (Component component in live.Where(c => !c.started && Running(c)))
            {
                component.started = true;
                Call(component, "Start");
            }
            // This loop calls only Awake, Start, Update and OnGUI. Unity also calls FixedUpdate,
            // LateUpdate, OnEnable and OnDisable, none of which run here.
            foreach (Component component in live.Where(Running)) Call(component, "Update");
            foreach (var routine in routines.Where(r => time + Epsilon >= r.at).ToList())
            {
                routines.Remove(routine);
                if (Running(routine.owner)) Resume(routine.owner, routine.routine);
            }
            foreach (var destroy in destroys.Where(d => time + Epsilon >= d.at).ToList())
            {
                destroys.Remove(destroy);
                Remove(destroy.obj);
            }
            Buttons.Clear();
            Labels.Clear();
            foreach (Component component in live.Where(Running)) Call(component, "OnGUI");
            click = null;
            if (pendingScene is int index)
            {
                pendingScene = null;
                Load(index);
            }
        }

        internal static void Resume(MonoBehaviour owner, IEnumerator routine)
        {
            if (routine.MoveNext())
            {
                routines.Add((owner, routine, time + (routine.Current is WaitForSeconds wait ? wait.seconds : 0)));
            }
        }

        /// <summary>A component still on an active object of the scene, and enabled where it can be.</summary>
        static bool Running(Component c) =>
            !c.destroyed && !c.gameObject.destroyed && c.gameObject.activeSelf && (!(c is Behaviour b) || b.enabled);

        static void Remove(Object obj)
        {
            if (obj.destroyed) return;
            obj.destroyed = true;
            if (obj is Component component)
            {
                component.gameObject.components.Remove(component);
            }
            else if (obj is GameObject gameObject)
            {
                Objects.Remove(gameObject);
                Report("destroyed " + gameObject.name);
            }
        }

        /// <summary>Calls a lifecycle or trigger method by name, private or not, with or without its Collider.</summary>
        static void Call(Component component, string name, Collider other = null)
        {
            Type type = component.GetType();
            if (!methods.TryGetValue((type, name), out MethodInfo method))
            {
                methods[(type, name)] = method = type.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            }
            method?.Invoke(component, BindingFlags.DoNotWrapExceptions, null, method.GetParameters().Length == 1 ? new object[] { other } : null, null);
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>The scene is loaded at the end of this frame.</summary>
        public static void LoadScene(int sceneBuildIndex) => EngineHost.pendingScene = sceneBuildIndex;

        /// <summary>
        /// The returned AsyncOperation has no isDone, progress or allowSceneActivation, unlike
        /// Unity's. The scene still loads at the end of the frame, just as with LoadScene.
        /// </summary>
        public static AsyncOperation LoadSceneAsync(int sceneBuildIndex)
        {
            LoadScene(sceneBuildIndex);
            return new AsyncOperation();
        }
    }
}

namespace UnityEngine.UI
{
    public class Slider : MonoBehaviour
    {
        /// <summary>
        /// A plain field in this stub. Unlike Unity's Slider.value, setting it is not clamped to a
        /// range and fires no onValueChanged, so a change reaches a handler only when Program.Set
        /// calls it.
        /// </summary>
        public float value;
    }

    public class Text : MonoBehaviour
    {
        public string text;
    }

    public class Dropdown : MonoBehaviour
    {
        /// <summary>
        /// As with Slider, setting this raises no onValueChanged here, unlike Unity's Dropdown.
        /// </summary>
        public int value;
    }

    public class Toggle : MonoBehaviour
    {
        /// <summary>
        /// As with Slider, setting this raises no onValueChanged here, unlike Unity's Toggle.
        /// </summary>
        public bool isOn;
    }

    public class Image : MonoBehaviour
    {
        public Color color = Color.white;
    }
}
