// Plain stand-in for the Unity engine (not the engine): the scene's objects and components, the frame
// loop that calls the scripts' messages, Invoke and coroutines. Only what the scripts use.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class MissingReferenceException : Exception { }

    public class Object
    {
        public string name;
        internal bool dead;
        public static implicit operator bool(Object o) => o is not null && !o.dead;

        /// <summary>
        /// Gives a new empty object with only the name and a placed transform; Unity's Instantiate
        /// copies the original's components and children.
        /// </summary>
        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            var g = new GameObject(original.name + "(Clone)");
            g.transform.position = position;
            g.transform.rotation = rotation;
            return g;
        }

        /// <summary>
        /// Marks only this object and its own components dead; Unity's DestroyImmediate also
        /// destroys the object's children.
        /// </summary>
        public static void DestroyImmediate(GameObject g)
        {
            g.dead = true;
            GameObject.scene.Remove(g);
            foreach (var c in g.comps) c.dead = true;
        }
    }

    public class GameObject : Object
    {
        /// <summary>Every live game object, in the order it was made.</summary>
        public static List<GameObject> scene = new List<GameObject>();
        public string tag = "Untagged";
        internal List<Component> comps = new List<Component>();
        public bool activeSelf { get; private set; } = true;

        public GameObject(string name = "GameObject")
        {
            this.name = name;
            scene.Add(this);
            AddComponent<Transform>();
        }

        public Transform transform => dead ? throw new MissingReferenceException() : (Transform)comps[0];
        public GameObject gameObject => this;
        /// <summary>
        /// Only flips the flag; Unity also calls OnEnable or OnDisable on the object's scripts.
        /// </summary>
        public void SetActive(bool value) => activeSelf = value;
        public T AddComponent<T>() where T : Component, new()
        {
            var c = new T { gameObject = this, name = name };
            comps.Add(c);
            return c;
        }
        public Component GetComponent(Type type) => comps.FirstOrDefault(type.IsInstanceOfType);
        public T GetComponent<T>() where T : Component => (T)GetComponent(typeof(T));

        /// <summary>Calls the method on each script of the object, with value if it takes one.</summary>
        public void SendMessage(string method, object value = null)
        {
            // A method no script has is silently skipped here, while Unity's SendMessage by
            // default logs an error when nothing receives it.
            foreach (var b in comps.OfType<MonoBehaviour>().ToList()) b.Call(method, value);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public string tag => gameObject.tag;
        public Component GetComponent(Type type) => gameObject.GetComponent(type);
        public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;
        public static void print(object message) => Console.WriteLine(message);
        public void Invoke(string method, float time) => Engine.After(time, this, () => Call(method, null));

        internal void Call(string method, object value)
        {
            var m = GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            try
            {
                var r = m?.Invoke(this, m.GetParameters().Length == 0 ? null : new[] { value });
                if (r is IEnumerator e) Engine.Step(this, e);
            }
            catch (TargetInvocationException x) { print(x.InnerException); }
        }
    }

    public class Transform : Component
    {
        public Vector3 position;
        public Quaternion rotation = Quaternion.identity;
        Transform p;
        readonly List<Transform> children = new List<Transform>();

        public Transform parent
        {
            get => p;
            set { p?.children.Remove(this); p = value; value?.children.Add(this); }
        }
        public Transform root => p == null ? this : p.root;
        public Vector3 localEulerAngles
        {
            get => rotation.eulerAngles;
            set => rotation = Quaternion.Euler(value.x, value.y, value.z);
        }
        public Vector3 up => rotation * Vector3.up;
        public void Rotate(float x, float y, float z) => rotation *= Quaternion.Euler(x, y, z);
        public Vector3 TransformPoint(Vector3 point) => position + rotation * point;
        public Vector3 InverseTransformPoint(Vector3 point) => Quaternion.Inverse(rotation) * (point - position);

        /// <summary>The object's own components first, then its children's, depth-first.</summary>
        public Component[] GetComponentsInChildren(Type type) => All(type).ToArray();
        IEnumerable<Component> All(Type type) => gameObject.comps.Where(type.IsInstanceOfType).Concat(children.SelectMany(k => k.All(type)));
    }

    public class WaitForSeconds
    {
        internal float seconds;
        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    /// <summary>The host's side of the stand-in: plays frames and empties the scene.</summary>
    public static class Engine
    {
        static List<(float at, MonoBehaviour owner, Action run)> timers = new List<(float, MonoBehaviour, Action)>();

        internal static void After(float seconds, MonoBehaviour owner, Action run) => timers.Add((Time.time + seconds, owner, run));

        internal static void Step(MonoBehaviour owner, IEnumerator e)
        {
            try
            {
                // A yield other than WaitForSeconds resumes after zero seconds, so a coroutine
                // begun in Start goes on in the same frame's timer pass, whereas Unity resumes
                // after yield null only on the next frame.
                if (e.MoveNext()) After((e.Current as WaitForSeconds)?.seconds ?? 0, owner, () => Step(owner, e));
            }
            catch (Exception x) { MonoBehaviour.print(x); }
        }

        /// <summary>Plays one frame of the given seconds with the given keys pressed.</summary>
        public static void Frame(float seconds, params KeyCode[] keys)
        {
            Input.keys = keys;
            Time.deltaTime = seconds * Time.timeScale;
            Time.time += Time.deltaTime;
            var scripts = GameObject.scene.Where(g => g.activeSelf).SelectMany(g => g.comps.OfType<MonoBehaviour>()).Where(b => b.enabled).ToList();
            foreach (var b in scripts.Where(b => !b.started)) { b.started = true; b.Call("Start", null); }
            foreach (var b in scripts.Where(b => b)) b.Call("Update", null);
            foreach (var t in timers.Where(t => t.at <= Time.time).ToList())
            {
                timers.Remove(t);
                if (t.owner) t.run();
            }
        }

        public static void Reset()
        {
            GameObject.scene.Clear();
            timers.Clear();
            PlayerPrefs.ints.Clear();
            Gizmos.lines.Clear();
            Time.time = 0;
            Time.timeScale = 1;
            Application.loadedLevel = 0;
        }
    }
}
