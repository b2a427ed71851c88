// Stand-in for the Unity engine's object model: game objects, components and behaviours, kept in
// memory. Nothing is drawn; PlayerLoop runs the frames.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// Only the bool conversion treats a destroyed object as gone. == is not overloaded here, so a
    /// destroyed object still differs from null, unlike Unity.
    /// </summary>
    public class Object
    {
        public string name;
        internal bool destroyed;

        // False for null or destroyed, as in Unity.
        public static implicit operator bool(Object o) => (object)o != null && !o.destroyed;

        /// <summary>
        /// Destroy acts at once here and leaves a game object's children in place. Unity waits for
        /// the end of the frame and destroys the children too.
        /// </summary>
        public static void Destroy(Object o)
        {
            if (o is GameObject go)
            {
                GameObject.all.Remove(go);
                go.components.ForEach(c => c.destroyed = true);
            }
            else if (o is Component c)
            {
                c.gameObject.components.Remove(c);
            }
            o.destroyed = true;
        }
    }

    public class GameObject : Object
    {
        internal static List<GameObject> all = new List<GameObject>();
        internal List<Component> components = new List<Component>();
        public string tag = "Untagged";
        public Transform transform;
        public bool activeSelf { get; private set; } = true;
        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
        public GameObject gameObject => this;

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            all.Add(this);
        }

        public void SetActive(bool value) => activeSelf = value;

        /// <summary>
        /// Awake waits here for the next PlayerLoop.Frame together with Start, while Unity calls it
        /// inside AddComponent.
        /// </summary>
        public T AddComponent<T>() where T : Component, new()
        {
            var c = new T { gameObject = this };
            components.Add(c);
            return c;
        }

        public T GetComponent<T>() where T : Component => components.OfType<T>().FirstOrDefault();

        // Calls the method on every behaviour of an active object that has it, enabled or not.
        public void SendMessage(string methodName, object value)
        {
            if (!activeInHierarchy) return;
            foreach (var b in components.OfType<Behaviour>().ToList())
                b.Call(methodName, value);
        }

        public static GameObject Find(string name) => all.FirstOrDefault(g => g.activeInHierarchy && g.name == name);
        public static GameObject FindWithTag(string tag) => all.FirstOrDefault(g => g.activeInHierarchy && g.tag == tag);
        public static GameObject FindGameObjectWithTag(string tag) => FindWithTag(tag);
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
    }

    public class Behaviour : Component
    {
        bool isEnabled = true;
        internal bool isActiveAndEnabled => isEnabled && !destroyed && gameObject.activeInHierarchy;

        // Switching a behaviour off calls its OnDisable.
        public bool enabled
        {
            get => isEnabled;
            set
            {
                bool wasActive = isActiveAndEnabled;
                isEnabled = value;
                if (wasActive && !value) Call("OnDisable");
            }
        }

        internal void Call(string methodName, params object[] args)
        {
            var m = GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (m != null) m.Invoke(this, m.GetParameters().Length == 0 ? null : args);
        }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            var c = new Coroutine { owner = this, routine = routine };
            c.Step();
            if (!c.done) PlayerLoop.coroutines.Add(c);
            return c;
        }
    }

    public class Transform : Component
    {
        Transform parentTransform;
        public Vector3 localPosition;

        public Vector3 position
        {
            get => parent == null ? localPosition : parent.position + localPosition;
            set => localPosition = parent == null ? value : value - parent.position;
        }

        // Keeps the world position, as Unity does.
        public Transform parent
        {
            get => parentTransform;
            set { var p = position; parentTransform = value; position = p; }
        }

        // No rotation is kept: nothing is drawn.
        public void LookAt(Vector3 worldPosition) { }
        public void LookAt(Transform target) { }
    }

    public class RectTransform : Transform { }
}
