// Stand-in for the Unity engine (not Unity itself): script life, frames, scenes and the plain
// layout files that take the place of Unity's scenes and prefabs. Engine.Start and Engine.Frame are
// the calls the host drives it with.
//
// A layout file holds one object a line, indented two spaces a level:
//   Name: Component Component.member=value #Tag @x,y[,z] -
// where "#" sets the tag, "@" the local position and "-" marks the object inactive.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        internal static readonly List<GameObject> roots = new List<GameObject>();
        internal static readonly HashSet<GameObject> kept = new HashSet<GameObject>();
        internal static readonly List<Object> destroyQueue = new List<Object>();
        static readonly List<Action> posted = new List<Action>();
        internal static string pendingLevel;
        static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();

        internal sealed class Routine
        {
            public IEnumerator body;
            public object wait;
            public float waited;
            public int frame;
        }

        /// <summary>Clears the whole engine and loads the first scene.</summary>
        public static void Start(string scene)
        {
            roots.Clear();
            kept.Clear();
            destroyQueue.Clear();
            posted.Clear();
            pendingLevel = null;
            Time.timeScale = 1;
            Time.frameCount = 0;
            Input.Reset();
            Physics.touching.Clear();
            Resources.cache.Clear();
            Application.quitRequested = false;
            AndroidJavaClass.payAnswer = "failed";
            LoadScene(scene);
        }

        /// <summary>Runs one frame of the given length in seconds.</summary>
        public static void Frame(float seconds)
        {
            // Frame never calls FixedUpdate, and it steps physics after LateUpdate; Unity instead
            // runs FixedUpdate and physics before Update.
            Time.frameCount++;
            Time.deltaTime = seconds * Time.timeScale;
            Action[] actions = posted.ToArray();
            posted.Clear();
            foreach (Action a in actions) Guard(a);

            List<MonoBehaviour> live = AllObjects().Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList();
            foreach (MonoBehaviour mb in live)
                if (!mb.started && Live(mb)) { mb.started = true; Call(mb, "Start"); }
            foreach (MonoBehaviour mb in live) if (Live(mb)) Call(mb, "Update");
            foreach (MonoBehaviour mb in live)
                foreach (Routine r in mb.coroutines.ToArray())
                    if (Live(mb) && r.frame != Time.frameCount && mb.coroutines.Contains(r) && Ready(r)) Step(mb, r);
            foreach (MonoBehaviour mb in live) if (Live(mb)) Call(mb, "LateUpdate");
            Physics.Step();
            GUI.labels.Clear();
            foreach (MonoBehaviour mb in live) if (Live(mb)) Call(mb, "OnGUI");
            Input.EndFrame();

            foreach (Object o in destroyQueue.ToArray()) Remove(o);
            destroyQueue.Clear();
            if (pendingLevel != null)
            {
                string level = pendingLevel;
                pendingLevel = null;
                LoadScene(level);
            }
        }

        /// <summary>Runs an action at the start of the next frame, as a message from native code.</summary>
        internal static void Post(Action action) { posted.Add(action); }

        static bool Live(MonoBehaviour mb) { return mb.enabled && !mb.destroyed && mb.gameObject.activeInHierarchy; }

        static bool Ready(Routine r)
        {
            if (r.wait is WaitForSeconds w) return (r.waited += Time.deltaTime) >= w.seconds;
            if (r.wait is WWW www) return www.isDone;
            // In this stub, any other yielded value resumes on the next frame. Unity instead waits
            // for a yielded Coroutine to finish, and it resumes WaitForEndOfFrame at the end of
            // the same frame.
            return true;
        }

        internal static void Step(MonoBehaviour mb, Routine r)
        {
            try
            {
                if (r.body.MoveNext())
                {
                    r.wait = r.body.Current;
                    r.waited = 0;
                    r.frame = Time.frameCount;
                }
                else mb.coroutines.Remove(r);
            }
            catch (Exception e)
            {
                Debug.LogException(e);
                mb.coroutines.Remove(r);
            }
        }

        static void Guard(Action a)
        {
            try { a(); }
            catch (Exception e) { Debug.LogException(e); }
        }

        internal static IEnumerable<GameObject> AllObjects()
        {
            return roots.ToArray().SelectMany(Tree);
        }

        static IEnumerable<GameObject> Tree(GameObject g)
        {
            return new[] { g }.Concat(g.transform.children.ToArray().SelectMany(c => Tree(c.gameObject)));
        }

        /// <summary>Calls a script's method by name, as Unity does its messages; false when it has none.</summary>
        internal static bool Call(Component c, string method, params object[] args)
        {
            string key = c.GetType().FullName + "." + method + "/" + args.Length;
            if (!methods.TryGetValue(key, out MethodInfo m))
            {
                for (Type t = c.GetType(); m == null && t != null; t = t.BaseType)
                    m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .FirstOrDefault(x => x.Name == method && x.GetParameters().Length == args.Length);
                methods[key] = m;
            }
            if (m == null) return false;
            try { m.Invoke(c, args); }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException); }
            return true;
        }

        internal static void Awake(Component c)
        {
            if (c is MonoBehaviour mb && !mb.awoken)
            {
                mb.awoken = true;
                Call(mb, "Awake");
            }
        }

        internal static void Awaken(GameObject g)
        {
            if (!g.activeInHierarchy) return;
            foreach (Component c in g.components.ToArray()) Awake(c);
            foreach (Transform child in g.transform.children.ToArray()) Awaken(child.gameObject);
        }

        static void Remove(Object o)
        {
            if (o is Component c)
            {
                c.gameObject.components.Remove(c);
                c.destroyed = true;
                return;
            }
            GameObject g = (GameObject)o;
            if (g.transform.parent != null) g.transform.parent.children.Remove(g.transform);
            roots.Remove(g);
            kept.Remove(g);
            foreach (GameObject x in Tree(g))
            {
                x.destroyed = true;
                foreach (Component xc in x.components) xc.destroyed = true;
            }
        }

        /// <summary>Copies a component's public settings; references into the copied tree follow the copy.</summary>
        internal static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
        {
            // Only public fields are copied here, and a reference-type field that is not a
            // UnityEngine.Object keeps its default. Unity's Instantiate also copies private
            // [SerializeField] fields and serializable lists and classes.
            for (Type t = from.GetType(); t != typeof(Component); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly))
                {
                    object v = f.GetValue(from);
                    if (f.FieldType.IsValueType || f.FieldType == typeof(string)) f.SetValue(to, v);
                    else if (v is Object o) f.SetValue(to, map.TryGetValue(o, out Object mapped) ? mapped : o);
                }
        }

        static void LoadScene(string name)
        {
            foreach (GameObject g in roots.Where(r => !kept.Contains(r)).ToArray()) Remove(g);
            List<GameObject> loaded = LoadLayout(File.ReadAllLines(Path.Combine(AppContext.BaseDirectory, "Scenes", name + ".layout")));
            foreach (GameObject g in loaded.SelectMany(Tree)) g.asset = false;
            roots.AddRange(loaded);
            Application.loadedLevelName = name;
            // Only Awake runs on load in this stub, whereas Unity also calls OnEnable on each
            // active, enabled script right after its Awake.
            foreach (GameObject g in loaded) Awaken(g);
        }

        /// <summary>Builds the objects of a layout file as assets; their roots are returned.</summary>
        internal static List<GameObject> LoadLayout(string[] lines)
        {
            List<GameObject> top = new List<GameObject>();
            List<KeyValuePair<int, GameObject>> stack = new List<KeyValuePair<int, GameObject>>();
            foreach (string line in lines)
            {
                string text = line.Trim();
                if (text.Length == 0 || text.StartsWith("//")) continue;
                int indent = line.Length - line.TrimStart().Length;
                int colon = text.IndexOf(':');
                GameObject go = new GameObject((colon < 0 ? text : text.Substring(0, colon)).Trim(), true);
                while (stack.Count > 0 && stack[stack.Count - 1].Key >= indent) stack.RemoveAt(stack.Count - 1);
                if (stack.Count == 0) top.Add(go);
                else go.transform.Attach(stack[stack.Count - 1].Value.transform);
                stack.Add(new KeyValuePair<int, GameObject>(indent, go));
                if (colon < 0) continue;
                foreach (string token in text.Substring(colon + 1).Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries))
                {
                    if (token == "-") go.active = false;
                    else if (token[0] == '#') go.tag = token.Substring(1);
                    else if (token[0] == '@') go.transform.localPosition = (Vector3)Parse(token.Substring(1), typeof(Vector3));
                    else
                    {
                        string[] parts = token.Split('=');
                        string[] member = parts[0].Split('.');
                        Type type = FindType(member[0]);
                        Component c = go.GetComponent(type) ?? go.AddComponent(type);
                        if (member.Length > 1) SetMember(c, member[1], parts[1]);
                    }
                }
            }
            return top;
        }

        static Type FindType(string name)
        {
            foreach (string assembly in new[] { "UnityEngine", "NGUI", "Assembly-CSharp" })
            {
                Type t = Assembly.Load(assembly).GetType(name) ?? Assembly.Load(assembly).GetType("UnityEngine." + name);
                if (t != null) return t;
            }
            throw new ArgumentException("Unknown component " + name);
        }

        static void SetMember(Component c, string member, string value)
        {
            FieldInfo f = c.GetType().GetField(member);
            if (f != null) f.SetValue(c, Parse(value, f.FieldType));
            else
            {
                PropertyInfo p = c.GetType().GetProperty(member);
                p.SetValue(c, Parse(value, p.PropertyType));
            }
        }

        static object Parse(string value, Type type)
        {
            if (type != typeof(Vector3)) return Convert.ChangeType(value, type, CultureInfo.InvariantCulture);
            float[] v = value.Split(',').Select(x => float.Parse(x, CultureInfo.InvariantCulture)).ToArray();
            return new Vector3(v[0], v[1], v.Length > 2 ? v[2] : 0);
        }
    }
}
