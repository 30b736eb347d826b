// Stand-in for the Unity engine's GameObject: a node of the scene holding components; prefab assets
// (Engine.NewPrefab) live outside the scene: no messages run on them and nothing finds them.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool inScene;
        internal bool dontDestroyOnLoad;
        bool active = true;

        public GameObject(string name) : this(name, true) { }

        internal GameObject(string name, bool inScene)
        {
            this.name = name;
            this.inScene = inScene;
            Transform t = new Transform();
            t.gameObject = this;
            components.Add(t);
            if (inScene) Engine.objects.Add(this);
        }

        public Transform transform { get { return (Transform)components[0]; } }
        public bool activeSelf { get { return active; } }

        public bool activeInHierarchy
        {
            get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        public void SetActive(bool value)
        {
            if (active == value) return;
            bool was = activeInHierarchy;
            active = value;
            if (!inScene || was == activeInHierarchy) return;
            if (value) Wake(); else Sleep();
        }

        // Awake (once) and OnEnable on every behaviour of the active subtree, as the engine does on activation.
        internal void Wake()
        {
            if (!active || destroyed) return;
            foreach (Component c in components.ToArray())
                if (c is MonoBehaviour mb && !destroyed) mb.Wake();
            foreach (Transform child in transform.children.ToArray()) child.gameObject.Wake();
        }

        // OnDisable on every live behaviour of the subtree; their coroutines stop, as in the engine.
        void Sleep()
        {
            foreach (Component c in components.ToArray())
            {
                if (!(c is MonoBehaviour mb)) continue;
                mb.Disable();
                mb.StopAllCoroutines();
            }
            foreach (Transform child in transform.children.ToArray())
                if (child.gameObject.active) child.gameObject.Sleep();
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

        public Component AddComponent(Type type)
        {
            foreach (RequireComponent req in type.GetCustomAttributes(typeof(RequireComponent), true))
                if (GetComponent(req.m_Type0) == null) AddComponent(req.m_Type0);
            Component c = (Component)Activator.CreateInstance(type, true);
            c.gameObject = this;
            components.Add(c);
            if (inScene && activeInHierarchy && c is MonoBehaviour mb) mb.Wake();
            return c;
        }

        public T GetComponent<T>()
        {
            foreach (Component c in components) if (c is T t) return t;
            return default(T);
        }

        public Component GetComponent(Type type)
        {
            foreach (Component c in components) if (type.IsInstanceOfType(c)) return c;
            return null;
        }

        public T[] GetComponents<T>()
        {
            List<T> found = new List<T>();
            foreach (Component c in components) if (c is T t) found.Add(t);
            return found.ToArray();
        }

        public T GetComponentInChildren<T>(bool includeInactive = false)
        {
            T[] all = GetComponentsInChildren<T>(includeInactive);
            return all.Length > 0 ? all[0] : default(T);
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            List<T> found = new List<T>();
            Collect(found, includeInactive);
            return found.ToArray();
        }

        // As the engine: the object called on is always searched; below it an inactive child (and
        // its subtree) is skipped unless includeInactive.
        void Collect<T>(List<T> found, bool includeInactive)
        {
            foreach (Component c in components) if (c is T t) found.Add(t);
            foreach (Transform child in transform.children)
                if (includeInactive || child.gameObject.activeSelf) child.gameObject.Collect(found, includeInactive);
        }

        internal void RemoveComponent(Component c)
        {
            if (c.destroyed) return;
            if (c is MonoBehaviour mb) mb.Destroyed();
            c.destroyed = true;
            components.Remove(c);
        }

        // Destroys this object and its children now: OnDestroy on each behaviour that woke, then gone.
        internal void DestroyNow()
        {
            if (destroyed) return;
            foreach (Transform child in transform.children.ToArray()) child.gameObject.DestroyNow();
            foreach (Component c in components.ToArray())
                if (c is MonoBehaviour mb) mb.Destroyed();
            foreach (Component c in components) c.destroyed = true;
            destroyed = true;
            if (transform.parent != null) transform.parent.children.Remove(transform);
            Engine.objects.Remove(this);
        }
    }
}
