// Stand-in for the Unity engine (UnityEngine): the objects, components, maths, physics, sound, GUI
// and settings that src/ calls, and no more. Engine.cs runs them; nothing is drawn or heard.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;

        public virtual string name { get; set; }

        /// <summary>Takes effect at the end of the frame.</summary>
        public static void Destroy(Object obj)
        {
            if (obj != null) Engine.doomed.Add(obj);
        }

        public static void DontDestroyOnLoad(Object target) =>
            ((target as Component)?.gameObject ?? (GameObject)target).kept = true;

        internal virtual void Kill() => destroyed = true;

        /// <summary>As in the engine, a destroyed object equals null.</summary>
        public static bool operator ==(Object a, Object b) =>
            ReferenceEquals(a, b) || (a is null || a.destroyed) && (b is null || b.destroyed);

        public static bool operator !=(Object a, Object b) => !(a == b);

        public override bool Equals(object other) => ReferenceEquals(this, other);

        public override int GetHashCode() => base.GetHashCode();

        /// <summary>
        /// This stub gives the name alone, while Unity's Object.ToString also names the type in
        /// parentheses.
        /// </summary>
        public override string ToString() => name;
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool kept;
        public string tag = "Untagged";

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            components.Add(transform);
            Engine.Objects.Add(this);
        }

        public Transform transform { get; }

        public bool activeSelf { get; private set; } = true;

        public void SetActive(bool value)
        {
            activeSelf = value;
            Engine.Print($"{name} {(value ? "shown" : "hidden")}");
        }

        public Component AddComponent(string className) => AddComponent(Engine.FindType(className));

        /// <summary>
        /// Adds what RequireComponent names, fills serializable fields as the engine's serializer
        /// does, lets <paramref name="fill"/> set the inspector's fields, then calls Awake.
        /// </summary>
        public Component AddComponent(Type type, Action<Component> fill = null)
        {
            foreach (RequireComponent required in type.GetCustomAttributes(typeof(RequireComponent), true))
            {
                if (GetComponent(required.type) == null) AddComponent(required.type);
            }
            Component component = (Component)Activator.CreateInstance(type);
            component.gameObject = this;
            foreach (var field in type.GetFields().Where(f => f.FieldType.IsClass && f.FieldType.IsDefined(typeof(SerializableAttribute), false) && f.FieldType != typeof(string)))
            {
                if (field.GetValue(component) == null) field.SetValue(component, Activator.CreateInstance(field.FieldType));
            }
            components.Add(component);
            fill?.Invoke(component);
            Engine.Send(component, "Awake");
            return component;
        }

        public Component GetComponent(Type type) => components.FirstOrDefault(type.IsInstanceOfType);

        public Component GetComponent(string type) => components.FirstOrDefault(c => c.GetType().Name == type);

        public Component[] GetComponents(Type type) => components.Where(type.IsInstanceOfType).ToArray();

        /// <summary>The stand-in has no hierarchy, so an object's children are itself alone.</summary>
        public Component[] GetComponentsInChildren(Type type) => GetComponents(type);

        internal override void Kill()
        {
            base.Kill();
            Engine.Objects.Remove(this);
            foreach (Component c in components) c.destroyed = true;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        public Transform transform => gameObject.transform;

        public override string name { get => gameObject.name; set => gameObject.name = value; }

        public string tag => gameObject.tag;

        public AudioSource audio => (AudioSource)GetComponent(typeof(AudioSource));

        public Renderer renderer => (Renderer)GetComponent(typeof(Renderer));

        public GUIText guiText => (GUIText)GetComponent(typeof(GUIText));

        public Component GetComponent(Type type) => gameObject.GetComponent(type);

        public Component GetComponent(string type) => gameObject.GetComponent(type);

        public Component[] GetComponentsInChildren(Type type) => gameObject.GetComponentsInChildren(type);

        internal override void Kill()
        {
            base.Kill();
            gameObject.components.Remove(this);
        }
    }

    public class MonoBehaviour : Component
    {
        internal bool started;

        /// <summary>Runs the routine to its first yield at once, then once a frame as its yields allow.</summary>
        public void StartCoroutine(IEnumerator routine)
        {
            Coroutine coroutine = new Coroutine { owner = this, routine = routine };
            Engine.coroutines.Add(coroutine);
            Engine.Resume(coroutine);
        }
    }

    public sealed class Transform : Component
    {
        public Vector3 position;
        public Quaternion rotation;
        public Vector3 localScale = new Vector3(1, 1, 1);

        public Vector3 forward => TransformDirection(Vector3.forward);

        /// <summary>Turns by the yaw alone: neither src/ nor the host sets another angle.</summary>
        public Vector3 TransformDirection(Vector3 direction)
        {
            double yaw = rotation.eulerAngles.y * Math.PI / 180;
            return new Vector3((float)(direction.x * Math.Cos(yaw) + direction.z * Math.Sin(yaw)), direction.y,
                (float)(direction.z * Math.Cos(yaw) - direction.x * Math.Sin(yaw)));
        }
    }

    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 up => new Vector3(0, 1, 0);

        public static Vector3 forward => new Vector3(0, 0, 1);

        /// <summary>
        /// Here a zero vector yields NaN components, whereas Unity returns the zero vector when the
        /// length is near zero.
        /// </summary>
        public Vector3 normalized => this * (1 / (float)Math.Sqrt(x * x + y * y + z * z));

        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);

        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);

        public static Vector3 operator -(Vector3 a) => new Vector3(-a.x, -a.y, -a.z);

        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);

        public static float Distance(Vector3 a, Vector3 b)
        {
            Vector3 d = a - b;
            return (float)Math.Sqrt(d.x * d.x + d.y * d.y + d.z * d.z);
        }

        public override string ToString() => FormattableString.Invariant($"({x:0.##}, {y:0.##}, {z:0.##})");
    }

    public struct Quaternion
    {
        public Vector3 eulerAngles { get; set; }
    }

    public static class Mathf
    {
        public static float Abs(float f) => Math.Abs(f);
    }

    public static class Random
    {
        private static readonly System.Random random = new System.Random();

        /// <summary>
        /// NextDouble stays below 1, so this stub never returns max, whereas Unity's float Range
        /// includes max.
        /// </summary>
        public static float Range(float min, float max) => min + (float)random.NextDouble() * (max - min);
    }

    public struct Ray
    {
        public Vector3 origin, direction;

        public Ray(Vector3 origin, Vector3 direction)
        {
            this.origin = origin;
            this.direction = direction.normalized;
        }
    }

    public struct RaycastHit
    {
        public Vector3 point;
    }

    public static class Physics
    {
        public static bool Raycast(Vector3 origin, Vector3 direction, float distance) =>
            Raycast(new Ray(origin, direction), out _, distance);

        /// <summary>
        /// The nearest hit within the distance on the axis-aligned box of an active BoxCollider; a
        /// ray that starts inside a box does not hit it.
        /// </summary>
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float distance)
        {
            hitInfo = default;
            float nearest = float.MaxValue;
            // Only BoxColliders count here, taken as axis-aligned and unscaled, and the hit
            // carries only its point; Unity also hits other colliders such as a MeshCollider and
            // honours rotation and scale.
            foreach (BoxCollider box in Engine.Objects.Where(o => o.activeSelf).SelectMany(o => o.GetComponents(typeof(BoxCollider))))
            {
                Vector3 centre = box.transform.position + box.center;
                float enter = float.MinValue, exit = float.MaxValue;
                for (int axis = 0; axis < 3; axis++)
                {
                    float o = Axis(ray.origin, axis), d = Axis(ray.direction, axis), c = Axis(centre, axis), h = Axis(box.size, axis) / 2;
                    if (d == 0)
                    {
                        if (Math.Abs(o - c) > h) exit = float.MinValue;
                        continue;
                    }
                    float t1 = (c - h - o) / d, t2 = (c + h - o) / d;
                    enter = Math.Max(enter, Math.Min(t1, t2));
                    exit = Math.Min(exit, Math.Max(t1, t2));
                }
                if (enter <= exit && enter > 0 && enter <= distance && enter < nearest) nearest = enter;
            }
            if (nearest == float.MaxValue) return false;
            hitInfo.point = ray.origin + ray.direction * nearest;
            return true;
        }

        private static float Axis(Vector3 v, int axis) => axis == 0 ? v.x : axis == 1 ? v.y : v.z;
    }

    public class Collider : Component
    {
    }

    public sealed class BoxCollider : Collider
    {
        public Vector3 center;
        public Vector3 size = new Vector3(1, 1, 1);
    }

    public sealed class MeshCollider : Collider
    {
        public Mesh sharedMesh;
    }

    public sealed class Mesh : Object
    {
        public Vector3[] vertices = new Vector3[0];
        public int[] triangles = new int[0];
    }

    public sealed class MeshFilter : Component
    {
        private Mesh meshOfFilter;

        public Mesh mesh => meshOfFilter ??= new Mesh { name = name };
    }

    public class Renderer : Component
    {
        private Material materialOfRenderer;

        public Material material => materialOfRenderer ??= new Material { name = name };
    }

    public sealed class MeshRenderer : Renderer
    {
    }

    public sealed class Material : Object
    {
        public Texture mainTexture;
    }

    public class Texture : Object
    {
    }

    public sealed class MovieTexture : Texture
    {
        private AudioClip sound;
        public bool isPlaying;

        public AudioClip audioClip => sound ??= new AudioClip { name = name + " sound" };

        public void Play()
        {
            isPlaying = true;
            Engine.Print($"movie {name} plays");
        }
    }

    public sealed class AudioClip : Object
    {
    }

    public sealed class AudioSource : Component
    {
        public AudioClip clip;
        public bool playOnAwake = true;
        public bool isPlaying;

        private void Awake()
        {
            if (playOnAwake && clip != null) Play();
        }

        public void Play()
        {
            isPlaying = true;
            Engine.Print($"{name} plays {clip}");
        }

        public void Stop()
        {
            isPlaying = false;
            Engine.Print($"{name} stops {clip}");
        }

        public void PlayOneShot(AudioClip clip) => Engine.Print($"{name} plays {clip} once");
    }

    public static class AudioListener
    {
        public static float volume { get; set; } = 1;
    }

    public static class Application
    {
        public static int loadedLevel { get; internal set; }

        /// <summary>Takes effect at the end of the frame; a scene not in the build's list is refused.</summary>
        public static void LoadLevel(string name) => Load(Engine.Scenes.IndexOf(name), $"\"{name}\"");

        public static void LoadLevel(int index) => Load(index, index.ToString());

        private static void Load(int index, string asked)
        {
            if (index < 0 || index >= Engine.Scenes.Count) Engine.Print($"scene {asked} is not in the build");
            else Engine.pendingLevel = index;
        }

        /// <summary>Nothing is drawn, so the file holds no picture.</summary>
        public static void CaptureScreenshot(string filename)
        {
            File.WriteAllBytes(filename, new byte[0]);
            Engine.Print($"screenshot {filename} written");
        }
    }

    public static class Screen
    {
        /// <summary>
        /// The screen is fixed at 800 by 600 in this stub, whereas Unity reports the real window
        /// size.
        /// </summary>
        public static int width => 800;

        public static int height => 600;

        public static bool showCursor { get; set; } = true;
    }

    public static class Input
    {
        public static bool GetKeyDown(string name) => Engine.pressed.Contains(name);

        /// <summary>
        /// This stub reads the button name as a key name from the same pressed set, whereas Unity
        /// maps buttons through the Input Manager's axes.
        /// </summary>
        public static bool GetButtonDown(string buttonName) => Engine.pressed.Contains(buttonName);
    }

    public static class Time
    {
        public static float timeScale { get; set; } = 1;

        public static float deltaTime { get; internal set; }
    }

    public sealed class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    public static class GUI
    {
        public static GUISkin skin = new GUISkin();

        public static void Box(Rect position, string text) => Draw("Box", position, text);

        /// <summary>True in the frame whose click lies inside the button.</summary>
        public static bool Button(Rect position, string text)
        {
            Draw("Button", position, text);
            return Engine.click is Vector3 c && c.x >= position.x && c.x < position.x + position.width
                && c.y >= position.y && c.y < position.y + position.height;
        }

        /// <summary>
        /// The style is ignored here, whereas Unity draws the label with the style's font and
        /// colours.
        /// </summary>
        public static void Label(Rect position, string text, GUIStyle style) => Draw("Label", position, text);

        private static void Draw(string kind, Rect position, string text) => Engine.Drawn.Add($"{kind} {position} \"{text}\"");
    }

    public sealed class GUISkin
    {
        public GUIStyle box = new GUIStyle(), button = new GUIStyle();
    }

    [Serializable]
    public sealed class GUIStyle
    {
        public Font font;
        public GUIStyleState normal = new GUIStyleState();
    }

    [Serializable]
    public sealed class GUIStyleState
    {
        public Color textColor;
    }

    public struct Color
    {
        public float r, g, b, a;

        public static Color white => new Color { r = 1, g = 1, b = 1, a = 1 };
    }

    public struct Rect
    {
        public float x, y, width, height;

        public Rect(float x, float y, float width, float height)
        {
            this.x = x;
            this.y = y;
            this.width = width;
            this.height = height;
        }

        public override string ToString() => FormattableString.Invariant($"({x}, {y}, {width}, {height})");
    }

    public sealed class Font : Object
    {
    }

    public sealed class GUIText : Component
    {
        public string text = "";
    }

    public enum QualityLevel
    {
        Fastest, Fast, Simple, Good, Beautiful, Fantastic
    }

    public static class QualitySettings
    {
        internal static QualityLevel level = QualityLevel.Fantastic;

        public static QualityLevel currentLevel
        {
            get => level;
            set
            {
                level = value;
                Engine.Print($"quality level {value}");
            }
        }
    }

    public static class Debug
    {
        public static void Log(object message) => Engine.Print(message?.ToString());
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class RequireComponent : Attribute
    {
        internal readonly Type type;

        public RequireComponent(Type type) => this.type = type;
    }
}
