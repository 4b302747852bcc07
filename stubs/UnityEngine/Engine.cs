// Engine stand-in: the frame loop that Unity's player runs (lifecycle messages, coroutines,
// physics step, end-of-frame destruction), prefab copying, and the small static services
// (Time, Debug, Application, Cursor, PlayerPrefs). The start drives it one frame at a time.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;

namespace UnityEngine
{
    /// <summary>The host's side of the engine: the start builds the scene, calls Boot, then Frame.</summary>
    public static class Engine
    {
        internal static readonly List<GameObject> all = new List<GameObject>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<Object> destroyQueue = new List<Object>();
        /// <summary>Objects made while this is set belong to a prefab: not in the scene, never updated.</summary>
        public static bool BuildingPrefab { get; set; }
        public static bool Booted { get; private set; }
        public static bool QuitRequested { get; internal set; }
        internal static bool InEndOfFrame;

        internal static List<GameObject> SceneObjects()
        {
            var list = new List<GameObject>(all.Count);
            foreach (GameObject go in all) if (go.inScene && !go.destroyed) list.Add(go);
            return list;
        }

        /// <summary>The scene's root objects, in creation order.</summary>
        public static GameObject[] Roots() => SceneObjects().FindAll(go => go.transform.parent == null).ToArray();

        /// <summary>Empties the scene and the engine's state (a new launch in the same process).</summary>
        public static void Reset()
        {
            all.Clear(); coroutines.Clear(); destroyQueue.Clear();
            Booted = false; QuitRequested = false; BuildingPrefab = false;
            Time.Reset(); Input.SetKeys(); PlayerPrefs.Unload();
            EventSystems.EventSystem.current = null;
            Physics2D.contacts.Clear();
        }

        /// <summary>Scene loaded: Awake (and OnEnable) for every active behaviour, in creation order.</summary>
        public static void Boot()
        {
            Booted = true;
            foreach (GameObject go in SceneObjects())
                if (go.activeInHierarchy)
                    foreach (Component c in go.components.ToArray()) Awaken(c);
        }

        internal static void Awaken(Component c)
        {
            if (!(c is MonoBehaviour mb) || mb.awoken || mb.destroyed) return;
            mb.awoken = true;
            mb.Invoke("Awake", null);
            if (mb.enabled && !mb.destroyed && mb.gameObject.activeInHierarchy) mb.Invoke("OnEnable", null);
        }

        internal static void ActiveChanged(GameObject go, bool nowActive)
        {
            if (!go.inScene || !Booted) return;
            foreach (Component c in go.components.ToArray())
            {
                if (!(c is MonoBehaviour mb)) continue;
                if (nowActive)
                {
                    if (!mb.awoken) Awaken(mb);
                    else if (mb.enabled) mb.Invoke("OnEnable", null);
                }
                else
                {
                    foreach (Coroutine co in coroutines) if (ReferenceEquals(co.owner, mb)) co.done = true;
                    if (mb.awoken && mb.enabled) mb.Invoke("OnDisable", null);
                }
            }
            foreach (Transform child in go.transform.children.ToArray())
                if (child.gameObject.activeSelf) ActiveChanged(child.gameObject, nowActive);
        }

        /// <summary>Runs one frame: Start, physics, Update, coroutines, LateUpdate, end of frame, destruction.</summary>
        public static void Frame()
        {
            Time.Advance();
            Input.Advance();
            List<Behaviour> behaviours = ActiveBehaviours();
            // As in Unity's frame order, Start comes before the physics step, so a script activated
            // last frame has run Start before its first trigger message.
            foreach (Behaviour b in behaviours)
                if (b is MonoBehaviour mb && !mb.started && mb.awoken && Alive(mb)) { mb.started = true; mb.Invoke("Start", null); }
            Physics2D.Step();
            foreach (Behaviour b in behaviours)
            {
                if (!Alive(b)) continue;
                if (b is MonoBehaviour mb) { if (mb.started) mb.Invoke("Update", null); }
                else b.EngineUpdate();
            }
            RunCoroutines(false);
            foreach (Behaviour b in behaviours)
                if (b is MonoBehaviour mb && mb.started && Alive(mb)) mb.Invoke("LateUpdate", null);
            InEndOfFrame = true;
            RunCoroutines(true);
            InEndOfFrame = false;
            while (destroyQueue.Count > 0)
            {
                Object[] queue = destroyQueue.ToArray();
                destroyQueue.Clear();
                foreach (Object o in queue) DestroyNow(o);
            }
        }

        static bool Alive(Behaviour b) => !b.destroyed && b.enabled && b.gameObject.activeInHierarchy;

        static List<Behaviour> ActiveBehaviours()
        {
            var list = new List<Behaviour>();
            foreach (GameObject go in SceneObjects())
                if (go.activeInHierarchy)
                    foreach (Component c in go.components) if (c is Behaviour b && b.enabled) list.Add(b);
            return list;
        }

        static void RunCoroutines(bool endOfFrame)
        {
            for (int i = 0; i < coroutines.Count; i++)
            {
                Coroutine c = coroutines[i];
                if (c.done) continue;
                if (c.owner.destroyed || !c.owner.gameObject.activeInHierarchy) { c.done = true; continue; }
                if (c.Ready(endOfFrame)) c.Step();
            }
            coroutines.RemoveAll(c => c.done);
        }

        /// <summary>Application.Quit's end: OnApplicationQuit for every behaviour, then PlayerPrefs saved.</summary>
        public static void Quit()
        {
            foreach (GameObject go in SceneObjects())
                foreach (Component c in go.components.ToArray())
                    if (c is MonoBehaviour mb && mb.awoken) mb.Invoke("OnApplicationQuit", null);
            PlayerPrefs.Save();
        }

        internal static void DestroyNow(Object o)
        {
            if (o.destroyed) return;
            if (o is GameObject go)
            {
                foreach (Transform child in go.transform.children.ToArray()) DestroyNow(child.gameObject);
                bool wasActive = go.activeInHierarchy;
                foreach (Component c in go.components.ToArray()) DestroyComponent(c, wasActive);
                go.destroyed = true;
                go.transform.parent?.children.Remove(go.transform);
                all.Remove(go);
            }
            else if (o is Component comp && !(o is Transform))
            {
                DestroyComponent(comp, comp.gameObject.activeInHierarchy);
                comp.gameObject.components.Remove(comp);
            }
        }

        static void DestroyComponent(Component c, bool wasActive)
        {
            if (c is MonoBehaviour mb && mb.awoken && mb.gameObject.inScene)
            {
                if (wasActive && mb.enabled) mb.Invoke("OnDisable", null);
                mb.Invoke("OnDestroy", null);
            }
            c.destroyed = true;
        }
    }

    /// <summary>Instantiate's copy of a hierarchy: field initialisers run, then the inspector's fields are copied.</summary>
    internal static class Prefabs
    {
        internal static GameObject Copy(GameObject src, Vector3 position, Quaternion rotation)
        {
            var map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            GameObject root = CopyObject(src, null, map);
            root.name = src.name + "(Clone)";
            root.transform.position = position;
            root.transform.rotation = rotation;
            foreach (var pair in map)
                if (pair.Key is Component from) CopyFields(from, (Component)pair.Value, map);
            if (Engine.Booted) AwakenTree(root);
            return root;
        }

        static void AwakenTree(GameObject go)
        {
            if (!go.activeInHierarchy) return;
            foreach (Component c in go.components.ToArray()) Engine.Awaken(c);
            foreach (Transform child in go.transform.children.ToArray()) AwakenTree(child.gameObject);
        }

        static GameObject CopyObject(GameObject src, Transform parent, Dictionary<Object, Object> map)
        {
            bool prefab = Engine.BuildingPrefab;
            Engine.BuildingPrefab = false;
            var go = new GameObject(src.name, src.transform is RectTransform ? new[] { typeof(RectTransform) } : null);
            Engine.BuildingPrefab = prefab;
            go.tag = src.tag; go.layer = src.layer;
            if (!src.activeSelf) go.SetActive(false);
            map[src] = go; map[src.transform] = go.transform;
            if (parent != null) go.transform.SetParent(parent, false);
            go.transform.localPosition = src.transform.localPosition;
            go.transform.localRotation = src.transform.localRotation;
            go.transform.localScale = src.transform.localScale;
            foreach (Component c in src.components)
            {
                if (c is Transform || c.destroyed) continue;
                Component n = (Component)Activator.CreateInstance(c.GetType());
                n.gameObject = go;
                go.components.Add(n);
                map[c] = n;
            }
            foreach (Transform child in src.transform.children) CopyObject(child.gameObject, go.transform, map);
            return go;
        }

        static readonly Assembly engine = typeof(Object).Assembly;

        static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
        {
            if (from is Behaviour fb) ((Behaviour)to).enabled = fb.enabled;
            for (Type k = from.GetType(); k != null && k != typeof(MonoBehaviour) && k != typeof(Behaviour) && k != typeof(Component); k = k.BaseType)
            {
                if (k == typeof(Transform)) break;
                foreach (FieldInfo f in k.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    bool serialized = k.Assembly == engine || (f.IsPublic && !f.IsDefined(typeof(NonSerializedAttribute))) || f.IsDefined(typeof(SerializeField));
                    if (!serialized || f.IsInitOnly && k.Assembly != engine) continue;
                    f.SetValue(to, Remap(f.GetValue(from), map));
                }
            }
        }

        internal static object Remap(object v, Dictionary<Object, Object> map)
        {
            switch (v)
            {
                case null: return null;
                case Object o: return map.TryGetValue(o, out Object n) ? n : o;
                case Array a:
                    var copy = (Array)a.Clone();
                    for (int i = 0; i < a.Length; i++) copy.SetValue(Remap(a.GetValue(i), map), i);
                    return copy;
                case IList list when v.GetType().IsGenericType:
                    var l = (IList)Activator.CreateInstance(v.GetType());
                    foreach (object e in list) l.Add(Remap(e, map));
                    return l;
                case Events.UnityEventBase ev: return ev.CloneRemapped(map);
                default: return v;
            }
        }
    }

    public static class Time
    {
        public static float time { get; private set; }
        public static float unscaledTime { get; private set; }
        public static float deltaTime { get; private set; }
        public static float timeScale { get; set; } = 1f;
        public static int frameCount { get; private set; }
        /// <summary>Frames are not paced to the wall clock: each one is 1/60 s of game time.</summary>
        internal static void Advance()
        {
            frameCount++;
            deltaTime = timeScale / 60f;
            time += deltaTime;
            unscaledTime += 1f / 60f;
        }
        internal static void Reset() { time = 0; unscaledTime = 0; deltaTime = 0; timeScale = 1f; frameCount = 0; }
    }

    public static class Debug
    {
        public static void Log(object message) => Console.Error.WriteLine(message);
        public static void LogWarning(object message) => Console.Error.WriteLine("Warning: " + message);
        public static void LogError(object message) => Console.Error.WriteLine("Error: " + message);
        public static void LogException(Exception e) => Console.Error.WriteLine("Exception: " + e);
    }

    public static class Application
    {
        public static int targetFrameRate { get; set; } = -1;
        /// <summary>Ends the start after this frame.</summary>
        public static void Quit() { Engine.QuitRequested = true; }
        /// <summary>No browser here: the URL is printed.</summary>
        public static void OpenURL(string url) { Output.WriteLine("OpenURL " + url); }
        /// <summary>Where OpenURL prints (the start's output).</summary>
        public static System.IO.TextWriter Output { get; set; } = Console.Out;
    }

    public static class Cursor
    {
        public static bool visible { get; set; } = true;
    }

    /// <summary>Kept in a file whose path the start sets; written on Save and at quit.</summary>
    public static class PlayerPrefs
    {
        public static string FilePath { get; set; } = "playerprefs.txt";
        static Dictionary<string, object> values;

        static Dictionary<string, object> Values
        {
            get
            {
                if (values != null) return values;
                values = new Dictionary<string, object>();
                if (!File.Exists(FilePath)) return values;
                foreach (string line in File.ReadAllLines(FilePath, Encoding.UTF8))
                {
                    string[] p = line.Split('\t');
                    if (p.Length != 3) continue;
                    string key = Unescape(p[1]), val = Unescape(p[2]);
                    values[key] = p[0] == "i" ? int.Parse(val) : p[0] == "f" ? float.Parse(val, System.Globalization.CultureInfo.InvariantCulture) : (object)val;
                }
                return values;
            }
        }
        static string Escape(string s) => s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n");
        static string Unescape(string s)
        {
            var sb = new StringBuilder();
            for (int i = 0; i < s.Length; i++)
            {
                if (s[i] == '\\' && i + 1 < s.Length) { char n = s[++i]; sb.Append(n == 't' ? '\t' : n == 'n' ? '\n' : n); }
                else sb.Append(s[i]);
            }
            return sb.ToString();
        }
        internal static void Unload() { values = null; }

        public static void SetInt(string key, int value) => Values[key] = value;
        public static void SetFloat(string key, float value) => Values[key] = value;
        public static void SetString(string key, string value) => Values[key] = value;
        public static int GetInt(string key, int defaultValue = 0) => Values.TryGetValue(key, out object v) && v is int i ? i : defaultValue;
        public static float GetFloat(string key, float defaultValue = 0f) => Values.TryGetValue(key, out object v) && v is float f ? f : defaultValue;
        public static string GetString(string key, string defaultValue = "") => Values.TryGetValue(key, out object v) && v is string s ? s : defaultValue;
        public static bool HasKey(string key) => Values.ContainsKey(key);
        public static void DeleteAll() => Values.Clear();
        public static void Save()
        {
            if (values == null) return;
            var sb = new StringBuilder();
            foreach (var kv in values)
            {
                string type = kv.Value is int ? "i" : kv.Value is float ? "f" : "s";
                string val = kv.Value is float f ? f.ToString("R", System.Globalization.CultureInfo.InvariantCulture) : kv.Value.ToString();
                sb.Append(type).Append('\t').Append(Escape(kv.Key)).Append('\t').Append(Escape(val)).Append('\n');
            }
            File.WriteAllText(FilePath, sb.ToString(), new UTF8Encoding(false));
        }
    }
}
