// Stand-in for the Unity engine's frame, time, keyboard and mouse, level loading and log. The
// Engine class is the host's side: it runs one frame at a time, in Unity's order, over the
// objects of the scene, and builds a level through the host's builder when a script loads one.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Time
    {
        public static float time => (float)Engine.now;
        public static float deltaTime => fixedDeltaTime;
        public static float fixedDeltaTime => 0.02f;
    }

    public enum KeyCode { G, F, Return, Escape }

    public static class Input
    {
        static readonly Dictionary<object, int> pressed = new Dictionary<object, int>();

        public static bool GetKeyDown(KeyCode key) => PressedNow(key);
        public static bool GetMouseButtonDown(int button) => PressedNow(button);
        static bool PressedNow(object control) => pressed.TryGetValue(control, out int frame) && frame == Engine.frame;

        /// <summary>(host) The key is down in the next frame.</summary>
        public static void Press(KeyCode key) => pressed[key] = Engine.frame + 1;
        /// <summary>(host) The mouse button is down in the next frame.</summary>
        public static void PressMouseButton(int button) => pressed[button] = Engine.frame + 1;
        internal static void Clear() => pressed.Clear();
    }

    public static class Application
    {
        public static string loadedLevelName { get; internal set; } = "";
        /// <summary>(host) Whether a script has asked to quit.</summary>
        public static bool QuitCalled { get; internal set; }

        public static void LoadLevel(string name) => Engine.pendingLevel = name;
        public static void Quit() => QuitCalled = true;
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    public static class Engine
    {
        internal class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator body;
            public double resumeAt;
            public int frame;
        }

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Object> doomed = new List<Object>();
        static readonly List<Routine> routines = new List<Routine>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        internal static int frame;
        internal static double now;
        internal static string pendingLevel;

        /// <summary>(host) Builds the scene of a level name; set by the host.</summary>
        public static Action<string> BuildScene = name => { };

        /// <summary>(host) The objects of the scene, in the order they were made.</summary>
        public static List<GameObject> Scene() => objects.Where(g => g.inScene).ToList();

        /// <summary>(host) Empties the scene and the prefabs, the clock, the keys and the pads.</summary>
        public static void Reset()
        {
            objects.Clear();
            doomed.Clear();
            routines.Clear();
            frame = 0;
            now = 0;
            pendingLevel = null;
            Application.loadedLevelName = "";
            Application.QuitCalled = false;
            Input.Clear();
            Resources.assets.Clear();
            InControl.InputManager.Devices.Clear();
            XInputDotNetPure.GamePad.states.Clear();
        }

        /// <summary>(host) Destroys every scene object, then builds the level's scene.</summary>
        public static void Load(string name)
        {
            foreach (GameObject g in Scene()) Remove(g);
            pendingLevel = null;
            Application.loadedLevelName = name;
            BuildScene(name);
        }

        /// <summary>(host) Runs frames for that many seconds, or until the game quits.</summary>
        public static void Run(float seconds)
        {
            for (int i = 0; i < Math.Round(seconds / Time.fixedDeltaTime) && !Application.QuitCalled; i++) Step();
        }

        /// <summary>(host) Runs one frame.</summary>
        public static void Step()
        {
            frame++;
            now += Time.fixedDeltaTime;
            foreach (MonoBehaviour b in Live(false)) if (!b.awoken) { b.awoken = true; Call(b, "Awake", null); }
            foreach (MonoBehaviour b in Live(true)) if (!b.started) { b.started = true; Call(b, "Start", null); }
            foreach (MonoBehaviour b in Live(true)) if (b.started) Call(b, "FixedUpdate", null);
            foreach (Rigidbody body in Scene().Where(g => g.activeInHierarchy).Select(g => g.GetComponent<Rigidbody>()))
                if (body != null && !body.isKinematic) body.transform.position += body.velocity * Time.fixedDeltaTime;
            foreach (MonoBehaviour b in Live(true)) if (b.started) Call(b, "Update", null);
            foreach (Routine r in routines.ToList())
            {
                if (r.owner == null || !r.owner.gameObject.activeInHierarchy) routines.Remove(r);
                else if (r.frame < frame && now >= r.resumeAt - 1e-6) Resume(r);
            }
            foreach (Object o in doomed.ToList()) Remove(o);
            doomed.Clear();
            if (pendingLevel != null) Load(pendingLevel);
        }

        static List<MonoBehaviour> Live(bool enabledOnly) => Scene().Where(g => g.activeInHierarchy)
            .SelectMany(g => g.components.OfType<MonoBehaviour>()).Where(b => b.enabled || !enabledOnly).ToList();

        static void Remove(Object o)
        {
            if (o is Component c)
            {
                c.gameObject.components.Remove(c);
                c.destroyed = true;
            }
            else if (o is GameObject g && !g.destroyed)
            {
                foreach (Transform child in g.transform.Children()) Remove(child.gameObject);
                objects.Remove(g);
                g.destroyed = true;
                foreach (Component gc in g.components) gc.destroyed = true;
            }
        }

        // Calls a private or public method by name, as the engine does; an exception is printed.
        internal static void Call(MonoBehaviour b, string name, object argument)
        {
            if (!methods.TryGetValue((b.GetType(), name), out MethodInfo m))
                methods[(b.GetType(), name)] = m = b.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (m == null) return;
            try { m.Invoke(b, m.GetParameters().Length == 0 ? null : new[] { argument }); }
            catch (TargetInvocationException e) { Report(b, name, e.InnerException); }
        }

        static void Report(MonoBehaviour b, string name, Exception e) =>
            Console.WriteLine($"{b.GetType().Name}.{name} on {b.gameObject.name}: {e.GetType().Name}: {e.Message}");

        // Runs a coroutine up to its next yield and notes when it goes on.
        internal static void Resume(Routine r)
        {
            routines.Remove(r);
            try
            {
                if (!r.body.MoveNext()) return;
            }
            catch (Exception e)
            {
                Report(r.owner, "coroutine", e);
                return;
            }
            r.resumeAt = r.body.Current is WaitForSeconds w ? now + w.seconds : 0;
            r.frame = frame;
            routines.Add(r);
        }
    }
}
