// Stand-in for the Unity engine's player loop: the scene, the frames, time, input and triggers, as
// the host in example/ and the tests drive them. Nothing is drawn or heard; what a player would see
// or hear is printed as it happens, one line an event.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        /// <summary>One frame of unscaled time; a power of two, so that times add up exactly.</summary>
        private const float Step = 1f / 64;

        public static readonly List<GameObject> Objects = new List<GameObject>();

        /// <summary>What the last frame drew with GUI: kind, Rect and text.</summary>
        public static readonly List<string> Drawn = new List<string>();

        public static List<string> Scenes { get; private set; } = new List<string>();

        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<Object> doomed = new List<Object>();
        internal static int pendingLevel = -1;
        internal static HashSet<string> pressed = new HashSet<string>(), nextPressed = new HashSet<string>();
        internal static Vector3? click, nextClick;
        internal static float time;
        private static int frames;
        private static double clock;
        private static Assembly[] assemblies;

        internal static void Print(string line) => Console.WriteLine(line);

        /// <summary>A fresh scene, the first of the build's scene list, with time and settings as at launch.</summary>
        public static void Reset(IEnumerable<string> scenes)
        {
            foreach (GameObject o in Objects.ToList()) o.Kill();
            coroutines.Clear(); doomed.Clear(); Drawn.Clear(); pressed.Clear(); nextPressed.Clear();
            Scenes = scenes.ToList();
            pendingLevel = -1; click = nextClick = null; time = 0; frames = 0; clock = 0;
            Application.loadedLevel = 0; Time.timeScale = 1; AudioListener.volume = 1; Screen.showCursor = true;
            QualitySettings.level = QualityLevel.Fantastic;
            Print($"loaded scene \"{Scenes.FirstOrDefault()}\" (0)");
        }

        /// <summary>Runs every frame that falls within the next span of unscaled time.</summary>
        public static void RunFor(double seconds)
        {
            clock += seconds;
            while ((frames + 1) * (double)Step <= clock + 1e-6) Frame();
        }

        public static void Press(string name) => nextPressed.Add(name);

        /// <summary>A click at a point in GUI coordinates, from the top left.</summary>
        public static void Click(float x, float y) => nextClick = new Vector3(x, y, 0);

        /// <summary>A trigger tagged <paramref name="tag"/> meets the scene.</summary>
        public static void Enter(string tag)
        {
            GameObject trigger = new GameObject(tag) { tag = tag };
            Component collider = trigger.AddComponent(typeof(BoxCollider));
            foreach (MonoBehaviour script in Scripts()) Send(script, "OnTriggerEnter", collider);
        }

        /// <summary>A component type of the engine or of src/ (Assembly-UnityScript) by its name.</summary>
        public static Type FindType(string name)
        {
            assemblies ??= new[] { typeof(Component).Assembly, Assembly.Load("Assembly-UnityScript") };
            return assemblies.SelectMany(a => a.GetTypes())
                .FirstOrDefault(t => t.Name == name && typeof(Component).IsAssignableFrom(t));
        }

        /// <summary>
        /// New scripts start at the time they were set up; then time moves on one step and the
        /// frame runs Update, the coroutines and OnGUI, and ends with the destroys and a load.
        /// </summary>
        private static void Frame()
        {
            foreach (MonoBehaviour script in Scripts().Where(s => !s.started))
            {
                script.started = true;
                Send(script, "Start");
            }
            (pressed, nextPressed) = (nextPressed, pressed);
            nextPressed.Clear();
            click = nextClick;
            nextClick = null;
            Time.deltaTime = Step * Time.timeScale;
            time += Time.deltaTime;
            frames++;
            foreach (MonoBehaviour script in Scripts()) Send(script, "Update");
            foreach (Coroutine c in coroutines.ToList())
            {
                if (c.owner.destroyed) coroutines.Remove(c);
                else if (frames >= c.resumeFrame && time >= c.resumeAt) Resume(c);
            }
            Drawn.Clear();
            foreach (MonoBehaviour script in Scripts()) Send(script, "OnGUI");
            foreach (Object o in doomed.ToList().Where(o => !o.destroyed))
            {
                Print(o is Component c ? $"destroyed {c.GetType().Name} of {c.name}" : $"destroyed {o.name}");
                o.Kill();
            }
            doomed.Clear();
            if (pendingLevel >= 0) LoadLevel();
        }

        private static void LoadLevel()
        {
            int level = pendingLevel;
            pendingLevel = -1;
            foreach (GameObject o in Objects.Where(o => !o.kept).ToList()) o.Kill();
            Application.loadedLevel = level;
            Print($"loaded scene \"{Scenes[level]}\" ({level})");
            foreach (MonoBehaviour script in Scripts()) Send(script, "OnLevelWasLoaded", level);
        }

        private static List<MonoBehaviour> Scripts() =>
            Objects.Where(o => o.activeSelf).SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList();

        /// <summary>Calls a message by its name; one that returns an IEnumerator runs as a coroutine.</summary>
        internal static void Send(Component target, string message, params object[] args)
        {
            MethodInfo method = target.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (method?.Invoke(target, method.GetParameters().Length > 0 ? args : null) is IEnumerator routine)
            {
                ((MonoBehaviour)target).StartCoroutine(routine);
            }
        }

        /// <summary>Runs a coroutine to its next yield; WaitForSeconds counts scaled time.</summary>
        internal static void Resume(Coroutine c)
        {
            if (!c.routine.MoveNext())
            {
                coroutines.Remove(c);
                return;
            }
            c.resumeFrame = frames + 1;
            c.resumeAt = time + (c.routine.Current is WaitForSeconds wait ? wait.seconds : 0);
        }
    }

    internal sealed class Coroutine
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal int resumeFrame;
        internal float resumeAt;
    }
}
