// Plain stand-in for the Unity engine (not Unity's code): the host. It keeps the scenes and their
// objects, runs the frame loop, reads host commands and writes log lines.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine.UI;

namespace UnityEngine
{
    public static class Engine
    {
        internal class Timer { internal MonoBehaviour owner; internal string method; internal double at; internal float every; }

        const float Frame = 0.02f;
        static readonly Dictionary<string, Action> builders = new Dictionary<string, Action>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        static List<GameObject> objects = new List<GameObject>();
        internal static HashSet<string> loaded = new HashSet<string>();
        static List<(string scene, AsyncOperation op)> loading = new List<(string, AsyncOperation)>();
        static List<(GameObject obj, double at, bool told)> dying = new List<(GameObject, double, bool)>();
        internal static List<Timer> timers = new List<Timer>();
        static List<Coroutine> routines = new List<Coroutine>();
        static HashSet<(Collider, Collider)> contacts = new HashSet<(Collider, Collider)>();
        static Action<string> output;
        static Action ui;
        static Button hovered;
        static string firstScene;
        static int frames;
        static CursorLockMode cursor;
        internal static string building, activeScene;
        internal static double time;
        internal static bool quit;

        public static void Register(string scene, Action builder) => builders[scene] = builder;

        // An object of no scene: a prefab, never woken, updated or found; Instantiate copies it.
        public static GameObject Asset(string name) => new GameObject(name) { scene = null };

        public static void Start(string first, Action<string> log, bool editor)
        {
            CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
            objects = new List<GameObject>();
            loaded.Clear(); loading.Clear(); dying.Clear(); timers.Clear(); routines.Clear(); contacts.Clear();
            Input.held.Clear(); Input.down.Clear();
            (output, ui, hovered, frames, time, quit) = (log, null, null, 0, 0, false);
            (Time.timeScale, Cursor.lockState, Cursor.visible, cursor) = (1, CursorLockMode.None, true, CursorLockMode.None);
            Application.isEditor = editor;
            Random.InitState(0);
            firstScene = activeScene = first;
            Load(first);
            Step();
        }

        public static void Run(TextReader input)
        {
            string line;
            while (!quit && (line = input.ReadLine()) != null && line.Trim() != "quit") Do(line);
        }

        public static void Do(string command)
        {
            command = command.Trim();
            if (command == "" || command.StartsWith("#")) return;
            output("> " + command);
            var word = command.Split(' ')[0];
            var rest = command.Substring(word.Length).Trim();
            var args = rest.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            Guard("host", () => Command(word, rest, args));
        }

        static void Command(string word, string rest, string[] args)
        {
            switch (word)
            {
                case "wait": Steps(Seconds(args[0])); break;
                case "key": Steps(args.Length > 1 ? Seconds(args[1]) : 1, args[0].Split('+').Select(Enum.Parse<KeyCode>).ToArray()); break;
                case "mouse":
                    (Input.mouseX, Input.mouseY) = (Number(args[0]), Number(args[1]));
                    Steps(1);
                    break;
                case "click":
                    ui = () => Find<Button>(rest).onClick.Invoke();
                    Steps(1, KeyCode.Mouse0);
                    break;
                case "hover":
                    ui = () => { hovered?.onPointerExit.Invoke(); (hovered = Find<Button>(rest)).onPointerEnter.Invoke(); };
                    Steps(1);
                    break;
                case "slide":
                    var value = Number(args[^1]);
                    ui = () => { var s = Find<Slider>(rest.Substring(0, rest.LastIndexOf(' '))); s.value = value; s.onValueChanged.Invoke(value); };
                    Steps(1);
                    break;
                case "show":
                    var g = objects.FirstOrDefault(o => o.name == rest && Alive(o));
                    var t = g?.transform;
                    Log(g == null ? "no " + rest : $"{rest} {(g.activeInHierarchy ? "on" : "off")} at {t.position} facing {t.forward} scale {t.localScale}");
                    break;
                default: Log($"unknown command: {word} {rest}".Trim()); break;
            }
        }

        static float Number(string s) => float.Parse(s, CultureInfo.InvariantCulture);
        static int Seconds(string s) => (int)Math.Round(Number(s) / Frame);
        static T Find<T>(string name) => Live().Where(o => o.name == name && o.activeInHierarchy).Select(o => o.GetComponent<T>()).First(c => c != null);

        static void Steps(int count, params KeyCode[] keys)
        {
            for (int i = 0; i < count && !quit; i++)
            {
                Input.held.UnionWith(keys);
                if (i == 0) Input.down.UnionWith(keys);
                Step();
            }
            Input.held.Clear();
        }

        static void Step()
        {
            foreach (var (scene, op) in loading.ToArray())
            {
                loading.RemoveAt(0);
                Build(scene);
                op.isDone = true;
            }
            foreach (var b in Running(false)) if (!b.started) { b.started = true; Call(b, "Start"); }
            if (Time.timeScale > 0)
            {
                // FixedUpdate runs exactly once per Step whenever timeScale is above zero. Unity
                // runs it as many times as its fixed timestep fits into the elapsed time, which
                // may be zero or several per frame.
                foreach (var b in Running(true)) Call(b, "FixedUpdate");
                Triggers();
            }
            if (ui != null) Guard("host", ui);
            ui = null;
            foreach (var b in Running(true)) Call(b, "Update");
            foreach (var t in timers.Where(t => Due(t.at)).ToArray())
            {
                if (!timers.Contains(t)) continue;
                if (t.owner.dead || t.every < 0) timers.Remove(t);
                else t.at += t.every;
                if (!t.owner.dead) Call(t.owner, t.method);
            }
            foreach (var c in routines.ToArray())
                if (c.owner.dead || !c.owner.gameObject.activeInHierarchy) routines.Remove(c);
                else if (c.ready()) { routines.Remove(c); Resume(c); }
            foreach (var d in dying.Where(d => Due(d.at)).ToArray())
            {
                dying.Remove(d);
                if (d.obj.dead) continue;
                if (d.told) Log(d.obj.name + " destroyed");
                d.obj.transform.Hang(null);
                Kill(d.obj);
            }
            if (Cursor.lockState != cursor) Log((cursor = Cursor.lockState) == CursorLockMode.Locked ? "cursor locked" : "cursor free");
            Input.down.Clear();
            Input.mouseX = Input.mouseY = 0;
            time += Time.deltaTime;
            frames++;
        }

        // The behaviours of live, active objects, in creation order; the frame's calls check each
        // again, since an earlier call may turn it off.
        static IEnumerable<Behaviour> Running(bool onlyStarted)
            => Live().SelectMany(g => g.components.OfType<Behaviour>()).ToArray()
                .Where(b => b.awoken && (b.started || !onlyStarted) && b.enabled && b.gameObject.activeInHierarchy && !b.dead);

        static void Triggers()
        {
            var all = Colliders().ToArray();
            var now = new HashSet<(Collider, Collider)>();
            for (int i = 0; i < all.Length; i++)
                for (int j = i + 1; j < all.Length; j++)
                {
                    var (a, b) = (all[i], all[j]);
                    // Any overlapping pair gets trigger messages here if either collider is a
                    // trigger, with no Rigidbody needed. Unity sends trigger messages only when a
                    // Rigidbody or CharacterController is part of the pair.
                    if (a.gameObject == b.gameObject || !a.isTrigger && !b.isTrigger || !a.Overlaps(b)) continue;
                    var method = contacts.Contains((a, b)) ? "OnTriggerStay" : "OnTriggerEnter";
                    now.Add((a, b));
                    foreach (var m in a.gameObject.components.OfType<MonoBehaviour>().ToArray()) Call(m, method, b);
                    foreach (var m in b.gameObject.components.OfType<MonoBehaviour>().ToArray()) Call(m, method, a);
                }
            // A pair that stops overlapping simply drops out of contacts. No OnTriggerExit is ever
            // sent here, unlike Unity, which sends it.
            contacts = now;
        }

        internal static IEnumerable<Collider> Colliders() => Live().SelectMany(g => g.components.OfType<Collider>()).Where(c => c.live);
        internal static IEnumerable<GameObject> Live() => objects.Where(Alive);
        static bool Alive(GameObject g) => !g.dead && g.Scene != null;

        // Due in this frame: by the time the clock moves on.
        static bool Due(double at) => at <= time + Time.deltaTime + 1e-6;

        // Stamped with the time at the frame's end.
        internal static void Log(string line) => output?.Invoke($"[{(frames + 1) * Frame:F2}] {line}");

        internal static void Created(GameObject g)
        {
            g.scene = building ?? activeScene;
            objects.Add(g);
        }

        static void Build(string scene)
        {
            building = scene;
            try { builders[scene](); }
            finally { building = null; }
            loaded.Add(scene);
            Log($"scene {scene} loaded");
            foreach (var g in objects.Where(g => g.Scene == scene).ToArray())
                if (g.activeInHierarchy)
                    foreach (var b in g.components.OfType<Behaviour>().Where(b => !b.awoken).ToArray()) WakeOne(b);
        }

        internal static AsyncOperation Load(string scene)
        {
            var op = new AsyncOperation();
            loading.Add((scene, op));
            return op;
        }

        internal static void Unload(string scene)
        {
            if (!loaded.Remove(scene)) return;
            Log($"scene {scene} unloaded");
            if (activeScene == scene) activeScene = firstScene;
            foreach (var g in objects.Where(g => g.scene == scene && g.transform.parent == null)) dying.Add((g, -1, false));
        }

        internal static void Destroy(GameObject g, float delay) => dying.Add((g, time + delay, true));

        /// <summary>
        /// The scripts of a destroyed object get no OnDisable or OnDestroy call here, unlike Unity,
        /// which calls both.
        /// </summary>
        static void Kill(GameObject g)
        {
            g.killed = true;
            objects.Remove(g);
            foreach (var t in g.transform.children) Kill(t.gameObject);
        }

        internal static GameObject Clone(GameObject original, Transform parent)
        {
            var g = Copy(original, parent);
            Wake(g);
            return g;
        }

        static GameObject Copy(GameObject original, Transform parent)
        {
            var g = new GameObject(original.name) { layer = original.layer, activeSelf = original.activeSelf };
            g.transform.Hang(parent);
            (g.transform.localPosition, g.transform.localRotation, g.transform.localScale)
                = (original.transform.localPosition, original.transform.localRotation, original.transform.localScale);
            foreach (var c in original.components.Skip(1)) g.Attach(c.Copy());
            foreach (var t in original.transform.children) Copy(t.gameObject, g.transform);
            return g;
        }

        internal static void Wake(GameObject g)
        {
            if (building != null || !Alive(g) || !g.activeInHierarchy) return;
            foreach (var b in g.components.OfType<Behaviour>().ToArray()) WakeOne(b);
            foreach (var t in g.transform.children.ToArray()) Wake(t.gameObject);
        }

        internal static void WakeOne(Behaviour b)
        {
            if (!b.awoken) { b.awoken = true; Call(b, "Awake"); }
            if (b.enabled) Call(b, "OnEnable");
        }

        internal static Coroutine Resume(Coroutine c)
        {
            Guard(c.owner.name, () =>
            {
                if (!c.routine.MoveNext()) return;
                var (f, wait) = (frames, c.routine.Current);
                var at = time + ((wait as WaitForSeconds)?.seconds ?? 0);
                c.ready = wait switch
                {
                    WaitForSeconds => () => Due(at),
                    AsyncOperation op => () => op.isDone,
                    _ => () => frames > f,
                };
                routines.Add(c);
            }, "coroutine");
            return c;
        }

        // Calls a script's method by name, private ones too; false when it has none.
        internal static bool Call(Component b, string name, object value = null)
        {
            var key = (b.GetType(), name);
            if (!methods.TryGetValue(key, out var m)) methods[key] = m = b.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (m == null) return false;
            var args = m.GetParameters().Length == 0 ? null : new[] { value };
            Guard(b.name, () => m.Invoke(b, BindingFlags.DoNotWrapExceptions, null, args, null), $"{b.GetType().Name}.{name}");
            return true;
        }

        static void Guard(string who, Action action, string where = "command")
        {
            try { action(); }
            catch (Exception e) { Log($"{who}: {e.GetType().Name} in {where}: {e.Message}"); }
        }
    }
}
