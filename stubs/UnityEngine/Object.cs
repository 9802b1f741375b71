// Stand-in for the Unity engine (UnityEngine), not Unity itself: objects, game objects, components,
// behaviours and transforms, with the Unity 4 rules that the game's scripts rely on.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;
        string objectName = "";
        public HideFlags hideFlags;
        public virtual string name { get { return objectName; } set { objectName = value; } }

        // A destroyed object compares equal to null and is false, as in Unity.
        public static implicit operator bool(Object o) { return o != null; }
        public static bool operator ==(Object a, Object b)
        {
            bool aNull = a is null || a.destroyed, bNull = b is null || b.destroyed;
            return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public override bool Equals(object o) { return base.Equals(o); }
        public override int GetHashCode() { return base.GetHashCode(); }

        public static void Destroy(Object o) { Destroy(o, 0); }
        public static void Destroy(Object o, float t) { if (o) Engine.Later(o, t); }
        public static void DestroyImmediate(Object o) { if (o) Engine.Kill(o); }
        /// <summary>
        /// Only a GameObject can be copied: a component passed in fails the cast with
        /// InvalidCastException. Unity also accepts a component, copies its whole object and
        /// returns the copied component.
        /// </summary>
        public static Object Instantiate(Object original) { return Engine.Clone((GameObject)original, null, null); }
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            return Engine.Clone((GameObject)original, position, rotation);
        }
        public static void DontDestroyOnLoad(Object o)
        {
            var t = (o as GameObject ?? ((Component)o).gameObject).transform;
            while (t.parent != null) t = t.parent;
            t.gameObject.kept = true;
        }
        public static Object[] FindObjectsOfType(Type type)
        {
            // Only behaviours are searched, so a type such as Transform is never found here. Unity
            // finds objects of any type.
            return Engine.behaviours.Where(b => type.IsInstanceOfType(b) && !b.destroyed && b.gameObject.activeInHierarchy).ToArray();
        }
    }

    public sealed class GameObject : Object
    {
        public string tag = "Untagged";
        internal readonly List<Component> components = new List<Component>();
        internal bool active = true, kept, prefab;
        internal readonly long serial = ++Engine.serials;
        public Transform transform { get; }

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform();
            Attach(transform);
            Engine.objects.Add(this);
        }

        internal void Attach(Component c)
        {
            c.gameObject = this;
            components.Add(c);
            if (c is Behaviour b && !prefab) Engine.behaviours.Add(b);
        }

        public T AddComponent<T>() where T : Component, new()
        {
            var c = new T();
            Attach(c);
            if (c is Behaviour b) Engine.Enabled(b);
            return c;
        }

        public T GetComponent<T>() where T : class { return components.OfType<T>().FirstOrDefault(); }
        public T[] GetComponents<T>() where T : class { return components.OfType<T>().ToArray(); }

        // The object itself first, then its children depth first; inactive ones are skipped.
        public T[] GetComponentsInChildren<T>() where T : class
        {
            var found = new List<T>();
            Collect(transform, found);
            return found.ToArray();
        }
        static void Collect<T>(Transform t, List<T> found)
        {
            if (!t.gameObject.active) return;
            found.AddRange(t.gameObject.components.OfType<T>());
            foreach (var child in t.children) Collect(child, found);
        }

        public bool activeSelf { get { return active; } }
        public bool activeInHierarchy { get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

        public void SetActive(bool value)
        {
            if (active == value) return;
            active = value;
            foreach (var b in Engine.Tree(this).SelectMany(g => g.components.OfType<Behaviour>().ToArray()))
            {
                if (value) Engine.Enabled(b);
                else Engine.Disabled(b);
            }
        }

        public void SendMessage(string method) { Engine.Send(this, method, null, SendMessageOptions.RequireReceiver); }
        public void SendMessage(string method, object value) { Engine.Send(this, method, value, SendMessageOptions.RequireReceiver); }
        public void SendMessage(string method, SendMessageOptions options) { Engine.Send(this, method, null, options); }
        public void SendMessage(string method, object value, SendMessageOptions options) { Engine.Send(this, method, value, options); }

        static IEnumerable<GameObject> Live { get { return Engine.objects.Where(g => g.activeInHierarchy); } }
        /// <summary>
        /// The name is compared whole against live objects; Unity reads a '/' in it as a path down
        /// the hierarchy.
        /// </summary>
        public static GameObject Find(string name) { return Live.FirstOrDefault(g => g.name == name); }
        public static GameObject FindGameObjectWithTag(string tag) { return Live.FirstOrDefault(g => g.tag == tag); }
        public static GameObject[] FindGameObjectsWithTag(string tag) { return Live.Where(g => g.tag == tag).ToArray(); }

        public Renderer renderer { get { return GetComponent<Renderer>(); } }
        public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }

        // Host only: takes the object out of the scene as a prefab that never runs; its copies do.
        internal GameObject MakePrefab()
        {
            foreach (var g in Engine.Tree(this))
            {
                g.prefab = true;
                Engine.objects.Remove(g);
                Engine.behaviours.RemoveAll(b => b.gameObject == g);
            }
            return this;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
        public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }
        public Transform transform { get { return gameObject.transform; } }
        public Renderer renderer { get { return GetComponent<Renderer>(); } }
        public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
        public AudioSource audio { get { return GetComponent<AudioSource>(); } }
        public Animation animation { get { return GetComponent<Animation>(); } }
        public T GetComponent<T>() where T : class { return gameObject.GetComponent<T>(); }
        public T[] GetComponents<T>() where T : class { return gameObject.GetComponents<T>(); }
        public void SendMessage(string method, SendMessageOptions options) { gameObject.SendMessage(method, options); }
        public void SendMessage(string method, object value, SendMessageOptions options) { gameObject.SendMessage(method, value, options); }
    }

    public class Behaviour : Component
    {
        [NonSerialized] internal bool started, enableSent, awake;
        internal bool on = true;
        public bool enabled
        {
            get { return on; }
            set
            {
                on = value;
                if (value) Engine.Enabled(this);
                else Engine.Disabled(this);
            }
        }
        public bool isActiveAndEnabled { get { return on && gameObject.activeInHierarchy; } }
    }

    public class MonoBehaviour : Behaviour
    {
        public void Invoke(string method, float time) { Engine.invokes.Add(new Engine.Timed { owner = this, method = method, at = Engine.time + time }); }
        public void CancelInvoke(string method) { Engine.invokes.RemoveAll(t => t.owner == this && t.method == method); }
        public bool IsInvoking(string method) { return Engine.invokes.Exists(t => t.owner == this && t.method == method); }
        /// <summary>
        /// Takes only a method name, passes no value and returns nothing. Unity also has an
        /// IEnumerator form and returns a Coroutine that a script can yield to wait on.
        /// </summary>
        public void StartCoroutine(string method) { Engine.Call(this, method); }
    }

    public class Transform : Component
    {
        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;
        public Vector3 localScale = Vector3.one;
        internal Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();

        public Transform parent { get { return parentTransform; } }
        /// <summary>
        /// parent has no setter here, though Unity scripts may set it. Unity's reparenting keeps
        /// the world position by default, while this keeps the local values, so the world position
        /// moves with the new parent.
        /// </summary>
        internal void SetParent(Transform value)
        {
            parentTransform?.children.Remove(this);
            parentTransform = value;
            value?.children.Add(this);
        }

        public Vector3 lossyScale { get { return parent == null ? localScale : Vector3.Scale(parent.lossyScale, localScale); } }
        public Vector3 position
        {
            get { return parent == null ? localPosition : parent.position + parent.rotation * Vector3.Scale(parent.lossyScale, localPosition); }
            set { localPosition = parent == null ? value : Vector3.Unscale(Quaternion.Inverse(parent.rotation) * (value - parent.position), parent.lossyScale); }
        }
        public Quaternion rotation
        {
            get { return parent == null ? localRotation : parent.rotation * localRotation; }
            set { localRotation = parent == null ? value : Quaternion.Inverse(parent.rotation) * value; }
        }
        public Vector3 forward { get { return rotation * Vector3.forward; } }
        public Vector3 up { get { return rotation * Vector3.up; } }

        public void Rotate(float x, float y, float z) { localRotation = localRotation * Quaternion.Euler(x, y, z); }
        public void Translate(float x, float y, float z) { position += rotation * new Vector3(x, y, z); }
        public Transform GetChild(int index) { return children[index]; }
    }

    public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }
    public enum HideFlags { None, HideAndDontSave = 13 }
    public enum KeyCode { None, Escape, F, G, Mouse0 }

    public class ExecuteInEditMode : Attribute { }
    public class AddComponentMenu : Attribute { public AddComponentMenu(string menuName) { } }
    /// <summary>
    /// These attributes have no effect here. In Unity, RequireComponent makes AddComponent add the
    /// required type as well.
    /// </summary>
    public class RequireComponent : Attribute { public RequireComponent(Type type) { } }
    public class UnityException : Exception { }
}
