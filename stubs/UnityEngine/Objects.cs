// Plain stand-in for the Unity engine (not Unity's code): objects, components, behaviours and
// transforms, with only the members that the game's scripts, the example and the tests call.
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        public virtual string name { get; set; }
        internal virtual bool dead => false;

        static bool Gone(Object o) => ReferenceEquals(o, null) || o.dead;
        public static implicit operator bool(Object o) => !Gone(o);
        public static bool operator ==(Object a, Object b) => Gone(a) ? Gone(b) : !Gone(b) && ReferenceEquals(a, b);
        public static bool operator !=(Object a, Object b) => !(a == b);

        /// <summary>
        /// Only GameObjects can be destroyed here: a component fails the cast with
        /// InvalidCastException, while Unity's Destroy also removes single components.
        /// </summary>
        public static void Destroy(Object obj, float t = 0) => Engine.Destroy((GameObject)obj, t);
        /// <summary>
        /// Only GameObjects can be cloned here: a component fails the cast, while Unity clones the
        /// component's whole object and returns the copied component.
        /// </summary>
        public static T Instantiate<T>(T original, Transform parent) where T : Object
            => (T)(Object)Engine.Clone((GameObject)(Object)original, parent);
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            var g = Engine.Clone((GameObject)(Object)original, null);
            g.transform.position = position;
            g.transform.rotation = rotation;
            return (T)(Object)g;
        }
        public static T FindObjectOfType<T>() where T : Object => FindObjectsOfType<T>().FirstOrDefault();
        public static T[] FindObjectsOfType<T>() where T : Object
            => Engine.Live().Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<T>()).ToArray();
    }

    public class GameObject : Object
    {
        internal List<Component> components = new List<Component>();
        internal string scene;
        internal bool killed;
        public int layer;
        public bool activeSelf { get; internal set; } = true;
        public Transform transform { get; }

        public GameObject(string name = "New Game Object")
        {
            this.name = name;
            transform = Attach(new Transform());
            Engine.Created(this);
        }

        internal override bool dead => killed;
        internal string Scene => transform.parent is Transform p ? p.gameObject.Scene : scene;
        public bool activeInHierarchy => activeSelf && (transform.parent is not Transform p || p.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            if (value == activeSelf) return;
            activeSelf = value;
            if (Engine.building != null) return;
            Engine.Log(name + (value ? " on" : " off"));
            if (value) Engine.Wake(this);
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
        public T GetComponentInChildren<T>()
        {
            var c = GetComponent<T>();
            if (c != null) return c;
            foreach (var t in transform.children.Where(t => t.gameObject.activeSelf))
                if ((c = t.gameObject.GetComponentInChildren<T>()) != null) return c;
            return default;
        }

        public T AddComponent<T>() where T : Component, new()
        {
            var c = Attach(new T());
            if (c is Behaviour b && Engine.building == null && Scene != null && activeInHierarchy) Engine.WakeOne(b);
            return c;
        }

        internal T Attach<T>(T c) where T : Component
        {
            c.gameObject = this;
            components.Add(c);
            return c;
        }

        public void SendMessage(string method, object value = null)
        {
            var any = false;
            foreach (var b in components.OfType<MonoBehaviour>().ToArray())
                any |= Engine.Call(b, method, value);
            if (!any) Engine.Log($"{name}: no receiver for {method}");
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public override string name { get => gameObject.name; set => gameObject.name = value; }
        internal override bool dead => gameObject.dead;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public T GetComponentInChildren<T>() => gameObject.GetComponentInChildren<T>();
        public void SendMessage(string method, object value = null) => gameObject.SendMessage(method, value);
        internal Component Copy() => (Component)MemberwiseClone();
    }

    public class Behaviour : Component
    {
        public bool enabled { get; set; } = true;
        internal bool awoken, started;
    }

    public class MonoBehaviour : Behaviour
    {
        public void Invoke(string method, float time) => InvokeRepeating(method, time, -1);
        public void InvokeRepeating(string method, float time, float repeatRate)
            => Engine.timers.Add(new Engine.Timer { owner = this, method = method, at = Engine.time + time, every = repeatRate });
        public void CancelInvoke(string method) => Engine.timers.RemoveAll(t => t.owner == this && t.method == method);
        public Coroutine StartCoroutine(IEnumerator routine) => Engine.Resume(new Coroutine { owner = this, routine = routine });
    }

    public class Transform : Component
    {
        Transform up;
        internal List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        internal Quaternion localRotation = Quaternion.identity;
        public Vector3 localScale = Vector3.one;

        public Vector3 position
        {
            get => up == null ? localPosition : up.position + up.rotation * localPosition;
            set => localPosition = up == null ? value : Quaternion.Inverse(up.rotation) * (value - up.position);
        }
        public Quaternion rotation
        {
            get => up == null ? localRotation : up.rotation * localRotation;
            set => localRotation = up == null ? value : Quaternion.Inverse(up.rotation) * value;
        }
        public Vector3 forward => rotation * Vector3.forward;
        public Transform parent { get => up; set => SetParent(value); }
        public int childCount => children.Count;
        public Transform GetChild(int index) => children[index];

        public void SetParent(Transform p)
        {
            var (pos, rot) = (position, rotation);
            Hang(p);
            (position, rotation) = (pos, rot);
        }

        internal void Hang(Transform p)
        {
            up?.children.Remove(this);
            up = p;
            p?.children.Add(this);
        }

        public void LookAt(Vector3 target)
        {
            var d = target - position;
            if (d.magnitude == 0) return;
            rotation = Quaternion.Euler(-Mathf.Degrees(d.y, new Vector2(d.x, d.z).magnitude), Mathf.Degrees(d.x, d.z), 0);
        }

        public void Rotate(float x, float y, float z) => Rotate(new Vector3(x, y, z));
        public void Rotate(Vector3 euler, Space relativeTo = Space.Self)
        {
            var r = Quaternion.Euler(euler.x, euler.y, euler.z);
            if (relativeTo == Space.Self) localRotation = localRotation * r;
            else rotation = r * rotation;
        }

        public Vector3 TransformDirection(Vector3 direction) => rotation * direction;
    }

    public class Coroutine
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal System.Func<bool> ready;
    }

    public class WaitForSeconds
    {
        internal float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class AsyncOperation
    {
        public bool isDone { get; internal set; }
    }

    public class HideInInspector : System.Attribute { }
}
