// Stand-in for the Unity engine's player loop, clock and input (Host, Time, Input, Cursor,
// WaitForSeconds), written from what src/ calls and relies on. Host holds the members that the
// engine's host part needs (boot a build list with a scene builder, hold keys, set axes, run
// frames, keep prefabs out of the scene). A frame lasts FrameLength real seconds, so every run is
// the same. It leaves out rendering, audio output, the editor and scene files: a scene is what the
// builder makes in code.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Host
    {
        public const float FrameLength = 0.02f;
        const BindingFlags Members = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
        const float Slack = 1e-4f;

        internal static readonly List<GameObject> scene = new List<GameObject>();
        internal static readonly List<Object> destroying = new List<Object>();
        internal static readonly List<Repeat> invokes = new List<Repeat>();
        static readonly List<Routine> routines = new List<Routine>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        internal static float time, frameDelta;
        internal static bool inFixed;
        static float owed;
        static long frame;
        internal static string[] buildList;
        static Action<string> builder;
        internal static string loading;
        internal static Scene active;

        public static float RealTime { get; private set; }
        public static IReadOnlyList<GameObject> Objects => scene;

        internal class Routine
        {
            public MonoBehaviour owner;
            public string name;
            public IEnumerator body;
            public long wakeFrame;
            public float wakeTime, wakeRealTime;
            public bool stopped;
        }

        internal class Repeat
        {
            public MonoBehaviour owner;
            public string name;
            public float next, rate;
        }

        /// <summary>Starts afresh: clock, input and chance reset, then the first scene loads.</summary>
        public static void Boot(string[] scenes, Action<string> sceneBuilder, string first)
        {
            buildList = scenes;
            builder = sceneBuilder;
            RealTime = time = owed = 0;
            Time.timeScale = 1f;
            Time.fixedDeltaTime = 0.02f;
            Input.held.Clear();
            Input.before.Clear();
            Input.axes.Clear();
            Cursor.lockState = CursorLockMode.None;
            Random.source = new System.Random(0);
            Load(first);
        }

        /// <summary>Takes the object and its children out of the scene: no messages, tags, rays or collisions.</summary>
        public static GameObject Prefab(GameObject obj)
        {
            scene.Remove(obj);
            foreach (Transform child in obj.transform.children)
            {
                Prefab(child.gameObject);
            }
            return obj;
        }

        public static void Hold(KeyCode key) => Input.held.Add(key);
        public static void Release(KeyCode key) => Input.held.Remove(key);
        public static void SetAxis(string axisName, float value) => Input.axes[axisName] = value;

        /// <summary>
        /// One frame: the fixed steps that scaled time owes (FixedUpdate, then physics), Update, the
        /// coroutines and invokes that are due, then this frame's destroys and scene load.
        /// </summary>
        public static void Frame()
        {
            frame++;
            RealTime += FrameLength;
            frameDelta = FrameLength * Time.timeScale;
            time += frameDelta;
            owed += frameDelta;
            while (owed >= Time.fixedDeltaTime - Slack)
            {
                owed -= Time.fixedDeltaTime;
                Send("FixedUpdate");
                Physics.Step(Time.fixedDeltaTime);
            }
            Send("Update");
            foreach (Routine r in routines.ToArray())
            {
                if (!r.stopped && frame >= r.wakeFrame && time + Slack >= r.wakeTime && RealTime + Slack >= r.wakeRealTime)
                {
                    Step(r);
                }
            }
            foreach (Repeat i in invokes.ToArray())
            {
                while (invokes.Contains(i) && time + Slack >= i.next)
                {
                    i.next += i.rate;
                    Call(i.owner, i.name);
                }
            }
            Input.before.Clear();
            Input.before.UnionWith(Input.held);
            foreach (Object o in destroying.ToArray())
            {
                Remove(o);
            }
            destroying.Clear();
            if (loading != null)
            {
                Load(loading);
            }
        }

        static void Remove(Object o)
        {
            o.destroyed = true;
            if (o is Component part)
            {
                part.gameObject.components.Remove(part);
                return;
            }
            var g = (GameObject)o;
            foreach (Transform child in g.transform.children)
            {
                Remove(child.gameObject);
            }
            scene.Remove(g);
            routines.RemoveAll(r => ReferenceEquals(r.owner.gameObject, g));
            invokes.RemoveAll(i => ReferenceEquals(i.owner.gameObject, g));
        }

        static void Load(string name)
        {
            loading = null;
            foreach (GameObject g in scene)
            {
                g.destroyed = true;
            }
            scene.Clear();
            routines.Clear();
            invokes.Clear();
            Physics.contacts.Clear();
            active = new Scene(name, Array.IndexOf(buildList, name));
            builder(name);
        }

        /// <summary>Calls Start on behaviours that have not started, then the message on every enabled one.</summary>
        static void Send(string message)
        {
            inFixed = false;
            List<Behaviour> behaviours = Behaviours();
            foreach (Behaviour b in behaviours)
            {
                if (!b.started && b.enabled)
                {
                    b.started = true;
                    Call(b, "Start");
                }
            }
            inFixed = message == "FixedUpdate";
            foreach (Behaviour b in behaviours)
            {
                if (b.started && b.enabled)
                {
                    Call(b, message);
                }
            }
        }

        static List<Behaviour> Behaviours()
        {
            var all = new List<Behaviour>();
            foreach (GameObject g in scene)
            {
                foreach (Component c in g.components)
                {
                    if (c is Behaviour b)
                    {
                        all.Add(b);
                    }
                }
            }
            return all;
        }

        internal static void Message(GameObject g, string message, object argument)
        {
            foreach (Component c in g.components.ToArray())
            {
                Call(c, message, argument);
            }
        }

        /// <summary>Calls the named method, private or not; an exception is reported and the frame goes on, as in the engine.</summary>
        static object Call(Component c, string name, params object[] arguments)
        {
            Type type = c.GetType();
            if (!methods.TryGetValue((type, name), out MethodInfo method))
            {
                methods[(type, name)] = method = type.GetMethod(name, Members);
            }
            try
            {
                return method?.Invoke(c, BindingFlags.DoNotWrapExceptions, null, arguments, null);
            }
            catch (Exception e)
            {
                Console.Error.WriteLine($"{e.GetType().Name} in {type.Name}.{name}: {e.Message}");
                return null;
            }
        }

        internal static void StartCoroutine(MonoBehaviour owner, string name)
        {
            var r = new Routine { owner = owner, name = name, body = (IEnumerator)Call(owner, name) };
            if (r.body != null)
            {
                routines.Add(r);
                Step(r);
            }
        }

        internal static void StopCoroutine(MonoBehaviour owner, string name)
        {
            foreach (Routine r in routines)
            {
                r.stopped |= ReferenceEquals(r.owner, owner) && r.name == name;
            }
            routines.RemoveAll(r => r.stopped);
        }

        /// <summary>Runs the coroutine to its next yield and sets when it wakes: never before the next frame.</summary>
        static void Step(Routine r)
        {
            bool more;
            try
            {
                more = r.body.MoveNext();
            }
            catch (Exception e)
            {
                Console.Error.WriteLine($"{e.GetType().Name} in {r.owner.GetType().Name}.{r.name}: {e.Message}");
                more = false;
            }
            if (!more || r.stopped)
            {
                r.stopped = true;
                routines.Remove(r);
                return;
            }
            r.wakeFrame = frame + 1;
            r.wakeTime = time + (r.body.Current is WaitForSeconds w ? w.seconds : 0);
            r.wakeRealTime = RealTime + (r.body.Current is WaitForSecondsRealtime real ? real.seconds : 0);
        }
    }

    public static class Time
    {
        public static float timeScale = 1f;
        public static float fixedDeltaTime = 0.02f;

        /// <summary>The frame's real length times the time scale; inside FixedUpdate and physics, fixedDeltaTime.</summary>
        public static float deltaTime => Host.inFixed ? fixedDeltaTime : Host.frameDelta;
        public static float unscaledDeltaTime => Host.FrameLength;
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    public class WaitForSecondsRealtime
    {
        internal readonly float seconds;
        public WaitForSecondsRealtime(float time) => seconds = time;
    }

    public enum KeyCode { Space, Escape, R, Mouse0, Mouse1 }

    /// <summary>Keys that the host holds, buttons mapped as a new project's input settings map them, and axes that the host sets.</summary>
    public static class Input
    {
        internal static readonly HashSet<KeyCode> held = new HashSet<KeyCode>(), before = new HashSet<KeyCode>();
        internal static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        static readonly Dictionary<string, KeyCode> buttons = new Dictionary<string, KeyCode>
        {
            ["Jump"] = KeyCode.Space, ["Fire1"] = KeyCode.Mouse0, ["Fire2"] = KeyCode.Mouse1, ["Restart"] = KeyCode.R,
        };

        public static float GetAxis(string axisName) => axes.TryGetValue(axisName, out float value) ? value : 0f;
        public static bool GetKeyDown(KeyCode key) => held.Contains(key) && !before.Contains(key);
        public static bool GetButton(string buttonName) => held.Contains(buttons[buttonName]);
        public static bool GetButtonDown(string buttonName) => GetKeyDown(buttons[buttonName]);
        public static bool GetButtonUp(string buttonName) => !held.Contains(buttons[buttonName]) && before.Contains(buttons[buttonName]);
    }

    public enum CursorLockMode { None, Locked }

    public static class Cursor
    {
        public static CursorLockMode lockState;
    }
}
