// Stand-in for the Unity engine (not Unity itself): the object tree the game's scripts use.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        public virtual string name { get; set; }
        internal bool destroyed;

        static bool IsNull(Object o) { return ReferenceEquals(o, null) || o.destroyed; }
        public static implicit operator bool(Object o) { return !IsNull(o); }
        public static bool operator ==(Object a, Object b) { return IsNull(a) || IsNull(b) ? IsNull(a) && IsNull(b) : ReferenceEquals(a, b); }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public override bool Equals(object o) { return o is Object other ? this == other : o == null && IsNull(this); }
        public override int GetHashCode() { return base.GetHashCode(); }

        /// <summary>Copies a prefab or object as "X(Clone)", a new root of the scene.</summary>
        public static Object Instantiate(Object original)
        {
            // The cast throws for a component, unlike Unity, where instantiating a component
            // copies its whole GameObject and returns the copied component.
            GameObject copy = ((GameObject)original).Clone(null, new Dictionary<Object, Object>());
            copy.name = original.name + "(Clone)";
            Engine.roots.Add(copy);
            Engine.Awaken(copy);
            return copy;
        }

        public static T Instantiate<T>(T original) where T : Object { return (T)Instantiate((Object)original); }

        /// <summary>Destroys an object or a component at the end of the frame.</summary>
        public static void Destroy(Object obj) { if (obj) Engine.destroyQueue.Add(obj); }

        public static void DontDestroyOnLoad(Object target)
        {
            // The cast throws for a component, unlike Unity, which keeps the component's
            // GameObject. The walk up to the root keeps the whole tree.
            Transform t = ((GameObject)target).transform;
            while (t.parent != null) t = t.parent;
            Engine.kept.Add(t.gameObject);
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool active = true, asset;
        public string tag = "Untagged";
        public Transform transform { get; private set; }

        public GameObject(string name) : this(name, false) { Engine.roots.Add(this); }
        internal GameObject(string name, bool asset)
        {
            this.name = name;
            this.asset = asset;
            transform = new Transform { gameObject = this };
            components.Add(transform);
        }

        public bool activeSelf { get { return active; } }
        public bool activeInHierarchy { get { return !asset && !destroyed && active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

        public void SetActive(bool value)
        {
            if (active == value) return;
            active = value;
            if (value) Engine.Awaken(this);
            else foreach (MonoBehaviour mb in GetComponentsInChildren<MonoBehaviour>()) mb.coroutines.Clear();
        }

        public T GetComponent<T>() { return components.OfType<T>().FirstOrDefault(); }
        public Component GetComponent(Type type) { return components.FirstOrDefault(type.IsInstanceOfType); }

        internal IEnumerable<T> GetComponentsInChildren<T>()
        {
            return components.OfType<T>().Concat(transform.children.SelectMany(c => c.gameObject.GetComponentsInChildren<T>()));
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
        public Component AddComponent(Type type)
        {
            Component c = (Component)Activator.CreateInstance(type);
            c.gameObject = this;
            components.Add(c);
            if (activeInHierarchy) Engine.Awake(c);
            return c;
        }

        /// <summary>Calls the named method on every script of this object.</summary>
        public void SendMessage(string methodName, object value = null)
        {
            bool received = false;
            foreach (Component c in components.ToArray())
                received |= Engine.Call(c, methodName, value == null ? new object[0] : new[] { value });
            if (!received) Debug.LogError("SendMessage " + methodName + " has no receiver!");
        }

        /// <summary>A "/" path from a root, or the name of any active object.</summary>
        public static GameObject Find(string name)
        {
            IEnumerable<GameObject> found;
            if (name.Contains("/"))
            {
                string[] parts = name.TrimStart('/').Split('/');
                found = Engine.roots.Where(r => r.name == parts[0]);
                foreach (string part in parts.Skip(1))
                    found = found.SelectMany(g => g.transform.children).Select(t => t.gameObject).Where(g => g.name == part);
            }
            else found = Engine.AllObjects().Where(g => g.name == name);
            return found.FirstOrDefault(g => g.activeInHierarchy);
        }

        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            return Engine.AllObjects().Where(g => g.tag == tag && g.activeInHierarchy).ToArray();
        }

        internal GameObject Clone(Transform parent, Dictionary<Object, Object> map)
        {
            GameObject copy = new GameObject(name, false) { tag = tag, active = active };
            map[this] = copy;
            map[transform] = copy.transform;
            if (parent != null) copy.transform.Attach(parent);
            foreach (Component c in components.Skip(1))
            {
                Component cc = (Component)Activator.CreateInstance(c.GetType());
                cc.gameObject = copy;
                copy.components.Add(cc);
                map[c] = cc;
            }
            foreach (Transform child in transform.children) child.gameObject.Clone(copy.transform, map);
            for (int i = 0; i < components.Count; i++) Engine.CopyFields(components[i], copy.components[i], map);
            return copy;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }
        public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
        public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }
        public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;
        internal readonly List<Engine.Routine> coroutines = new List<Engine.Routine>();

        /// <summary>Runs the routine up to its first yield now, then on as its yields say.</summary>
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            Engine.Routine r = new Engine.Routine { body = routine, frame = Time.frameCount };
            coroutines.Add(r);
            Engine.Step(this, r);
            // The returned Coroutine holds nothing and is tied to no routine, unlike Unity, whose
            // handle can be yielded on or passed to StopCoroutine.
            return new Coroutine();
        }
    }

    public sealed class Coroutine { }

    public class Transform : Component
    {
        internal Transform parentT;
        internal readonly List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Vector3 localScale = Vector3.one;
        public Quaternion localRotation = Quaternion.identity;

        /// <summary>Setting the parent keeps the world position, as in Unity.</summary>
        public Transform parent
        {
            get { return parentT; }
            set
            {
                Vector3 world = position;
                if (parentT != null) parentT.children.Remove(this);
                else Engine.roots.Remove(gameObject);
                parentT = value;
                if (value != null) value.children.Add(this);
                else if (!gameObject.asset) Engine.roots.Add(gameObject);
                // Only the world position is restored. World rotation and scale change with the
                // new parent, unlike Unity, which keeps all three when the parent is set.
                position = world;
            }
        }

        internal void Attach(Transform p)
        {
            parentT = p;
            p.children.Add(this);
        }

        public int childCount { get { return children.Count; } }
        public Transform GetChild(int index) { return children[index]; }

        /// <summary>Finds a child by an "a/b" path, inactive ones included.</summary>
        public Transform FindChild(string path)
        {
            Transform t = this;
            foreach (string part in path.Split('/'))
            {
                t = t.children.FirstOrDefault(c => c.name == part);
                if (t == null) return null;
            }
            return t;
        }

        float worldAngle { get { return localRotation.angle + (parentT == null ? 0 : parentT.worldAngle); } }
        public Vector3 lossyScale { get { return parentT == null ? localScale : Vector3.Scale(localScale, parentT.lossyScale); } }

        public Vector3 position
        {
            get { return parentT == null ? localPosition : parentT.TransformPoint(localPosition); }
            set { localPosition = parentT == null ? value : parentT.InverseTransformPoint(value); }
        }

        public Vector3 up { get { return Quaternion.RotateZ(Vector3.up, worldAngle); } }

        public Vector3 TransformPoint(Vector3 p)
        {
            return position + Quaternion.RotateZ(Vector3.Scale(p, lossyScale), worldAngle);
        }

        public Vector3 InverseTransformPoint(Vector3 p)
        {
            Vector3 s = lossyScale;
            Vector3 r = Quaternion.RotateZ(p - position, -worldAngle);
            return new Vector3(r.x / s.x, r.y / s.y, s.z == 0 ? r.z : r.z / s.z);
        }
    }
}
