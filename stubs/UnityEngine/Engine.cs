// Stand-in for the Unity engine, not the engine itself: the frame loop that the host drives, with
// time, input, raycasts, triggers, falling bodies, scene loading and the console lines of a run.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>The engine's part, driven by the host: scenes, frames and the lines a run prints.</summary>
    public static class Engine
    {
        /// <summary>
        /// Every frame advances by this fixed 0.02 × timeScale, unlike Unity, where deltaTime
        /// follows the real length of each frame.
        /// </summary>
        public static float step = 0.02f;
        public static readonly List<string> lines = new List<string>();
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Object> destroyQueue = new List<Object>();
        internal static double time;
        static int frame;
        static bool quiet;
        static string pendingScene;
        static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        static readonly List<Routine> routines = new List<Routine>();
        static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

        class Routine { public MonoBehaviour owner; public IEnumerator body; public double until; public int frame; }

        public static void Log(string text)
        {
            if (quiet) return;
            string line = $"{time,7:0.00} {text}";
            lines.Add(line);
            Console.WriteLine(line);
        }

        public static void AddScene(string name, Action build) => scenes[name] = build;

        /// <summary>Removes the loaded scene's objects and builds the one registered under name.</summary>
        public static void Load(string name)
        {
            foreach (GameObject g in objects) g.destroyed = true;
            objects.Clear();
            routines.Clear();
            touching.Clear();
            quiet = true;
            scenes[name]();
            quiet = false;
            Log("scene " + name + " loaded");
        }

        /// <summary>Takes an object and its children out of the scene, as an asset to instantiate.</summary>
        public static void Asset(GameObject g)
        {
            objects.Remove(g);
            foreach (Transform t in g.transform.children) Asset(t.gameObject);
        }

        /// <summary>Any object of the loaded scene with that name, active or not.</summary>
        public static GameObject Find(string name) => objects.FirstOrDefault(g => g.name == name);

        public static void Run(float seconds)
        {
            for (int i = (int)Math.Round(seconds / step); i > 0; i--) Frame();
        }

        public static void Frame()
        {
            frame++;
            time += Time.deltaTime;
            List<MonoBehaviour> scripts = objects.SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList();
            foreach (MonoBehaviour s in scripts.Where(Live).Where(s => !s.started).ToList())
            {
                s.started = true;
                if (Call(s, "Start") is IEnumerator e) StartCoroutine(s, e);
            }
            foreach (MonoBehaviour s in scripts.Where(s => s.started && Live(s)).ToList()) Call(s, "Update");
            foreach (Routine r in routines.ToList())
            {
                if (r.owner.Gone || !r.owner.gameObject.activeInHierarchy) routines.Remove(r);
                else if (frame > r.frame && time >= r.until - 1e-4) Advance(r);
            }
            Physics.Step();
            foreach (Object o in destroyQueue.ToList())
            {
                if (o is GameObject g && !g.Gone) Log("destroy " + g.name);
                Remove(o);
            }
            destroyQueue.Clear();
            Input.EndFrame();
            if (pendingScene != null) { string s = pendingScene; pendingScene = null; Load(s); }
        }

        static bool Live(MonoBehaviour s) => !s.Gone && s.enabled && s.gameObject.activeInHierarchy;

        static void Remove(Object o)
        {
            if (o.Gone) return;
            if (o is GameObject g)
            {
                foreach (Transform t in g.transform.children.ToList()) Remove(t.gameObject);
                g.destroyed = true;
                objects.Remove(g);
            }
            else if (o is Component c) { c.destroyed = true; c.gameObject.components.Remove(c); }
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator body)
        {
            if (!owner.gameObject.activeInHierarchy) return null;
            var r = new Routine { owner = owner, body = body };
            routines.Add(r);
            Advance(r);
            return new Coroutine();
        }

        static void Advance(Routine r)
        {
            if (!r.body.MoveNext()) { routines.Remove(r); return; }
            r.frame = frame;
            // Only WaitForSeconds delays a routine; any other yielded value resumes it on the next
            // frame. In Unity, a yielded Coroutine or WaitUntil waits on its own condition
            // instead.
            r.until = time + (r.body.Current is WaitForSeconds w ? w.seconds : 0);
        }

        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

        /// <summary>Calls a script's message method (Start, Update, OnTriggerEnter...) if it has one.</summary>
        internal static object Call(MonoBehaviour s, string method, object arg = null)
        {
            if (!methods.TryGetValue((s.GetType(), method), out MethodInfo m))
                methods[(s.GetType(), method)] = m = s.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            return m?.Invoke(s, arg == null ? null : new[] { arg });
        }

        internal static void Send(GameObject g, string method, object arg)
        {
            foreach (MonoBehaviour s in g.components.OfType<MonoBehaviour>().ToList()) Call(s, method, arg);
        }

        internal static List<Collider> Colliders() =>
            objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<Collider>()).Where(c => c.enabled).ToList();

        internal static void Touching(HashSet<(Collider, Collider)> now, List<Collider> live)
        {
            foreach (var (a, b) in now)
            {
                if (!touching.Contains((a, b))) { Send(a.gameObject, "OnTriggerEnter", b); Send(b.gameObject, "OnTriggerEnter", a); }
                Send(a.gameObject, "OnTriggerStay", b);
                Send(b.gameObject, "OnTriggerStay", a);
            }
            foreach (var (a, b) in touching.Where(p => !now.Contains(p) && live.Contains(p.Item1) && live.Contains(p.Item2)))
            {
                Send(a.gameObject, "OnTriggerExit", b);
                Send(b.gameObject, "OnTriggerExit", a);
            }
            touching = now;
        }

        internal static void LoadLater(string name) => pendingScene = name;
    }

    public static class Time
    {
        public static float timeScale = 1;
        public static float deltaTime => Engine.step * timeScale;
        public static float time => (float)Engine.time;
    }

    /// <summary>Buttons, keys and axes as the host set them for the current frame.</summary>
    public static class Input
    {
        static readonly HashSet<string> down = new HashSet<string>(), held = new HashSet<string>(), tapped = new HashSet<string>();
        static readonly Dictionary<string, float> axes = new Dictionary<string, float>();

        public static bool GetButtonDown(string buttonName) => down.Contains(buttonName);
        public static bool GetButton(string buttonName) => held.Contains(buttonName);
        public static bool GetKeyDown(string name) => down.Contains(name);
        /// <summary>
        /// Only Space, Escape and F exist, matched by their lower-case names; Unity's KeyCode has
        /// far more keys.
        /// </summary>
        public static bool GetKeyDown(KeyCode key) => down.Contains(key.ToString().ToLowerInvariant());
        public static float GetAxis(string axisName) => axes.TryGetValue(axisName, out float v) ? v : 0;

        /// <summary>Host side: down and held for the next frame only.</summary>
        public static void Press(string name) { down.Add(name); held.Add(name); tapped.Add(name); }
        public static void Hold(string name) { if (held.Add(name)) down.Add(name); }
        public static void Release(string name) => held.Remove(name);
        public static void SetAxis(string axisName, float value) => axes[axisName] = value;

        internal static void EndFrame()
        {
            down.Clear();
            held.ExceptWith(tapped);
            tapped.Clear();
            axes.Clear();
        }
    }

    public struct RaycastHit
    {
        public Collider collider;
        public Vector3 point;
    }

    public class Collision
    {
        public GameObject gameObject;
        public Collision(GameObject other) { gameObject = other; }
    }

    public static class Physics
    {
        public static float gravity = 9.81f;

        /// <summary>The nearest collider that the ray enters within maxDistance, passing over any
        /// collider that holds the origin.</summary>
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance)
        {
            hitInfo = default;
            Vector3 d = direction.normalized;
            float best = float.MaxValue;
            // Every collider is an axis-aligned box here, so rotation and mesh shape are ignored,
            // unlike Unity's rotated boxes and mesh colliders.
            foreach (Collider c in Engine.Colliders())
            {
                Vector3 min = c.Min, max = c.Max;
                float enter = float.MinValue, exit = float.MaxValue;
                for (int i = 0; i < 3; i++)
                {
                    if (Math.Abs(d[i]) < 1e-9f)
                    {
                        if (origin[i] < min[i] || origin[i] > max[i]) { enter = float.MaxValue; break; }
                        continue;
                    }
                    float t1 = (min[i] - origin[i]) / d[i], t2 = (max[i] - origin[i]) / d[i];
                    enter = Math.Max(enter, Math.Min(t1, t2));
                    exit = Math.Min(exit, Math.Max(t1, t2));
                }
                if (enter > 0 && enter <= exit && enter <= maxDistance && enter < best)
                {
                    best = enter;
                    hitInfo = new RaycastHit { collider = c, point = origin + d * enter };
                }
            }
            return hitInfo.collider != null;
        }

        /// <summary>
        /// A move that overlaps a solid collider is dropped whole, unlike Unity's
        /// CharacterController, which slides along the obstacle.
        /// </summary>
        internal static Collider Blocker(Collider self, Vector3 offset) =>
            Engine.Colliders().FirstOrDefault(c => !c.isTrigger && c.gameObject != self.gameObject && self.Overlaps(c, offset));

        /// <summary>After Update: falling bodies, then trigger messages for overlapping pairs.</summary>
        internal static void Step()
        {
            // Bodies fall straight down with no horizontal velocity. OnCollisionEnter is sent once
            // per new contact, in both directions.
            foreach (Rigidbody rb in Engine.objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<Rigidbody>()).Where(r => !r.isKinematic).ToList())
            {
                Collider self = rb.GetComponent<Collider>();
                rb.speed += gravity * Time.deltaTime;
                Vector3 move = Vector3.down * (rb.speed * Time.deltaTime);
                Collider block = self != null && self.enabled ? Blocker(self, move) : null;
                if (block == null) { rb.transform.position += move; rb.contact = null; continue; }
                rb.speed = 0;
                if (block == rb.contact) continue;
                rb.contact = block;
                Engine.Send(rb.gameObject, "OnCollisionEnter", new Collision(block.gameObject));
                Engine.Send(block.gameObject, "OnCollisionEnter", new Collision(rb.gameObject));
            }
            List<Collider> all = Engine.Colliders();
            var now = new HashSet<(Collider, Collider)>();
            for (int i = 0; i < all.Count; i++)
                for (int j = i + 1; j < all.Count; j++)
                    if ((all[i].isTrigger || all[j].isTrigger) && all[i].gameObject != all[j].gameObject && all[i].Overlaps(all[j], Vector3.zero))
                        now.Add((all[i], all[j]));
            Engine.Touching(now, all);
        }
    }

    public static class Debug
    {
        public static void Log(object message) => Engine.Log("log " + message);
    }

    public static class Random
    {
        static readonly System.Random rng = new System.Random();
        /// <summary>Both ends included.</summary>
        public static float Range(float minInclusive, float maxInclusive) =>
            minInclusive + (maxInclusive - minInclusive) * (float)(rng.Next(0, int.MaxValue) / (double)(int.MaxValue - 1));
    }

    /// <summary>Kept in memory for the run.</summary>
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, float> values = new Dictionary<string, float>();
        public static void SetFloat(string key, float value) => values[key] = value;
        public static float GetFloat(string key, float defaultValue) => values.TryGetValue(key, out float v) ? v : defaultValue;
    }

    public enum CursorLockMode { None, Locked }
    public enum KeyCode { Space, Escape, F }

    public static class Cursor { public static CursorLockMode lockState; }

    public static class AudioListener
    {
        public static float volume = 1;
        public static bool pause;
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>The scene is swapped at the end of the frame.</summary>
        public static void LoadScene(string sceneName) => Engine.LoadLater(sceneName);
    }
}
