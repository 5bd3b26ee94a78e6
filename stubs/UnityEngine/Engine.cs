// Stand-in for the Unity engine (not Unity): the frame loop that the host steps, time and input.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Engine
    {
        public static float step = 0.02f;
        public static readonly List<string> log = new List<string>();
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<(MonoBehaviour owner, IEnumerator routine, float at)> routines = new List<(MonoBehaviour, IEnumerator, float)>();
        internal static readonly List<(MonoBehaviour owner, string method, float at)> invokes = new List<(MonoBehaviour, string, float)>();
        internal static readonly List<(GameObject target, float at)> doomed = new List<(GameObject, float)>();

        public static IReadOnlyList<GameObject> Objects => objects;

        // Empties the scene and starts time again, as pressing Play does.
        public static void NewScene()
        {
            foreach (var old in objects.Concat(Resources.assets.Values.OfType<GameObject>()))
                old.destroyed = true;
            objects.Clear(); routines.Clear(); invokes.Clear(); doomed.Clear(); log.Clear();
            Resources.assets.Clear();
            Physics.contacts.Clear();
            Input.held.Clear(); Input.before.Clear();
            Time.time = 0; Time.timeScale = 1;
            Random.numbers = new System.Random(0);
            SceneManager.requested = null;
            Application.quitRequested = false;
        }

        // One frame, with these keys held.
        public static void Frame(params KeyCode[] keys)
        {
            Input.before = Input.held;
            Input.held = new HashSet<KeyCode>(keys);
            Time.unscaledDeltaTime = step;
            Time.deltaTime = step * Time.timeScale;
            Time.time += Time.deltaTime;
            // Only Start and Update are sent from the frame loop; Unity also sends Awake,
            // OnEnable, FixedUpdate and LateUpdate.
            foreach (var behaviour in Behaviours().Where(b => !b.started && Live(b)))
            {
                behaviour.started = true;
                Call(behaviour, "Start");
            }
            // Physics steps once a frame on the scaled frame time, not on Unity's fixed interval.
            if (Time.deltaTime > 0)
                Physics.Step();
            foreach (var behaviour in Behaviours())
                if (behaviour.started && Live(behaviour))
                    Call(behaviour, "Update");
            foreach (var waiting in routines.Where(r => r.at <= Time.time).ToList())
            {
                routines.Remove(waiting);
                Resume(waiting.owner, waiting.routine);
            }
            foreach (var invoke in invokes.Where(i => i.at <= Time.time).ToList())
            {
                invokes.Remove(invoke);
                Call(invoke.owner, invoke.method);
            }
            foreach (var target in doomed.Where(d => d.at <= Time.time).ToList())
            {
                doomed.Remove(target);
                target.target.destroyed = true;
            }
            objects.RemoveAll(o => o.destroyed);
        }

        static List<MonoBehaviour> Behaviours() => objects.SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList();
        static bool Live(MonoBehaviour behaviour) => behaviour.enabled && behaviour.gameObject.activeInHierarchy;

        internal static void Resume(MonoBehaviour owner, IEnumerator routine)
        {
            // Coroutines keep running on an inactive object until it is destroyed; Unity stops
            // them when the object is deactivated.
            if (!owner.gameObject.destroyed && routine.MoveNext())
                routines.Add((owner, routine, Time.time + (routine.Current is WaitForSeconds wait ? wait.seconds : 0)));
        }

        // Calls a message by name, private or not; as in Unity, an exception is logged and the game goes on.
        internal static void Call(MonoBehaviour behaviour, string name, object argument = null)
        {
            var method = behaviour.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            try
            {
                method?.Invoke(behaviour, method.GetParameters().Length == 0 ? null : new[] { argument });
            }
            catch (TargetInvocationException e)
            {
                Debug.LogError(e.InnerException);
            }
        }

        internal static void Print(string line)
        {
            log.Add(line);
            Console.WriteLine(line);
        }
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float time { get; internal set; }
        public static float unscaledDeltaTime { get; internal set; }
        public static float timeScale { get; set; } = 1;
    }

    public enum KeyCode { None, W, A, S, D, E, Z, Space, Tab, Escape, LeftShift, UpArrow, DownArrow, LeftArrow, RightArrow }

    public static class Input
    {
        internal static HashSet<KeyCode> held = new HashSet<KeyCode>(), before = new HashSet<KeyCode>();

        public static bool GetKey(KeyCode key) => held.Contains(key);
        public static bool GetKeyDown(KeyCode key) => held.Contains(key) && !before.Contains(key);
        public static bool GetKeyUp(KeyCode key) => !held.Contains(key) && before.Contains(key);
        public static bool GetButton(string buttonName) => GetKey(Button(buttonName));
        public static bool GetButtonDown(string buttonName) => GetKeyDown(Button(buttonName));
        public static bool GetButtonUp(string buttonName) => GetKeyUp(Button(buttonName));
        /// <summary>
        /// Unlike Unity's GetAxis, there is no smoothing over frames: the raw value comes at once.
        /// </summary>
        public static float GetAxis(string axisName) => GetAxisRaw(axisName);

        public static float GetAxisRaw(string axisName) => axisName == "Horizontal"
            ? Axis(KeyCode.D, KeyCode.RightArrow) - Axis(KeyCode.A, KeyCode.LeftArrow)
            : Axis(KeyCode.W, KeyCode.UpArrow) - Axis(KeyCode.S, KeyCode.DownArrow);

        static float Axis(KeyCode key, KeyCode arrow) => GetKey(key) || GetKey(arrow) ? 1 : 0;
        /// <summary>
        /// Any button name but Jump reads KeyCode.None, and GetAxisRaw treats any axis name but
        /// Horizontal as vertical; Unity throws for undefined names.
        /// </summary>
        static KeyCode Button(string buttonName) => buttonName == "Jump" ? KeyCode.Space : KeyCode.None;
    }
}
