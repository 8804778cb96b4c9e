// Stand-in for the Unity engine's object model (UnityEngine.Object, GameObject, Component,
// MonoBehaviour, Transform, Renderer, Camera). Plain objects, no rendering; the frame loop that
// drives behaviours is in EngineLoop.cs.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name;

        internal bool destroyed;

        public static bool operator ==(Object a, Object b)
        {
            bool aNull = ReferenceEquals(a, null) || a.destroyed;
            bool bNull = ReferenceEquals(b, null) || b.destroyed;
            if (aNull || bNull)
            {
                return aNull && bNull;
            }
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b)
        {
            return !(a == b);
        }

        public static implicit operator bool(Object obj)
        {
            return obj != null;
        }

        public override bool Equals(object other)
        {
            return ReferenceEquals(this, other);
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        public static T Instantiate<T>(T original) where T : Object
        {
            GameObject go = original as GameObject;
            if (go != null)
            {
                return go.Clone(null) as T;
            }
            Component comp = original as Component;
            if (comp != null)
            {
                return comp.gameObject.Clone(null).GetComponent(comp.GetType()) as T;
            }
            throw new ArgumentException("cannot instantiate " + original);
        }

        public static void Destroy(Object obj)
        {
            // Destruction happens at once here. Unity delays it until after the current Update
            // loop, so the object stays usable until the frame ends.
            if (obj == null)
            {
                return;
            }
            GameObject go = obj as GameObject;
            if (go != null)
            {
                go.DestroyTree();
                return;
            }
            Component comp = obj as Component;
            if (comp != null)
            {
                comp.gameObject.RemoveComponent(comp);
            }
        }

        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject;
            if (go == null && target is Component)
            {
                go = ((Component)target).gameObject;
            }
            if (go != null)
            {
                go.transform.root.gameObject.keepOnLoad = true;
            }
        }

        public override string ToString()
        {
            return name + " (" + GetType().Name + ")";
        }
    }

    public sealed class GameObject : Object
    {
        /// <summary>
        /// Every live GameObject without a parent, in creation order; LoadScene clears the ones not
        /// kept across loads.
        /// </summary>
        internal static readonly List<GameObject> roots = new List<GameObject>();

        private readonly List<Component> _components = new List<Component>();
        private bool _activeSelf = true;
        internal bool keepOnLoad;

        /// <summary>
        /// Source of a prefab loaded from Resources; instances are built again from it.
        /// </summary>
        internal Func<GameObject> prefabSource;

        public int layer;

        public Transform transform { get; private set; }

        public GameObject() : this("New Game Object")
        {
        }

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform();
            transform.Attach(this);
            _components.Add(transform);
            roots.Add(this);
        }

        public GameObject gameObject
        {
            get { return this; }
        }

        public bool activeSelf
        {
            get { return _activeSelf; }
        }

        public bool activeInHierarchy
        {
            get { return _activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        public void SetActive(bool value)
        {
            // Only the flag changes here; Unity also calls OnEnable or OnDisable on the object's
            // behaviours.
            _activeSelf = value;
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        public Component AddComponent(Type type)
        {
            Component comp = (Component)Activator.CreateInstance(type, true);
            comp.Attach(this);
            _components.Add(comp);
            MonoBehaviour behaviour = comp as MonoBehaviour;
            if (behaviour != null)
            {
                EngineLoop.Register(behaviour);
            }
            return comp;
        }

        public T GetComponent<T>() where T : class
        {
            return GetComponent(typeof(T)) as T;
        }

        public Component GetComponent(Type type)
        {
            foreach (Component comp in _components)
            {
                if (type.IsInstanceOfType(comp))
                {
                    return comp;
                }
            }
            return null;
        }

        public T[] GetComponentsInChildren<T>() where T : class
        {
            // Inactive children are searched too. Unity's GetComponentsInChildren without
            // arguments skips inactive objects.
            List<T> found = new List<T>();
            CollectComponents(found);
            return found.ToArray();
        }

        private void CollectComponents<T>(List<T> found) where T : class
        {
            foreach (Component comp in _components)
            {
                T item = comp as T;
                if (item != null)
                {
                    found.Add(item);
                }
            }
            foreach (Transform child in transform.children)
            {
                child.gameObject.CollectComponents(found);
            }
        }

        public void SendMessage(string methodName, object value = null)
        {
            // Every component type is searched, and with no receiver nothing happens. Unity by
            // default logs an error when no method answers.
            foreach (Component comp in _components.ToArray())
            {
                MethodInfo method = comp.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                if (method != null)
                {
                    method.Invoke(comp, method.GetParameters().Length == 0 ? null : new object[] { value });
                }
            }
        }

        internal void RemoveComponent(Component comp)
        {
            if (_components.Remove(comp))
            {
                comp.OnRemoved();
            }
        }

        internal void DestroyTree()
        {
            foreach (Transform child in transform.children.ToArray())
            {
                child.gameObject.DestroyTree();
            }
            foreach (Component comp in _components.ToArray())
            {
                RemoveComponent(comp);
            }
            destroyed = true;
            transform.SetParent(null);
            roots.Remove(this);
        }

        /// <summary>
        /// Copies this object and its children: a prefab is built again from its source, other
        /// objects get member-wise copies of their components.
        /// </summary>
        internal GameObject Clone(Transform parent)
        {
            GameObject copy;
            if (prefabSource != null)
            {
                copy = prefabSource();
                copy.name = name + "(Clone)";
            }
            else
            {
                copy = new GameObject(parent == null ? name + "(Clone)" : name);
                copy.layer = layer;
                copy._activeSelf = _activeSelf;
                foreach (Component comp in _components)
                {
                    if (comp is Transform)
                    {
                        continue;
                    }
                    Component compCopy = comp.CloneComponent();
                    compCopy.Attach(copy);
                    copy._components.Add(compCopy);
                    if (compCopy is MonoBehaviour)
                    {
                        EngineLoop.Register((MonoBehaviour)compCopy);
                    }
                }
                foreach (Transform child in transform.children)
                {
                    child.gameObject.Clone(copy.transform);
                }
            }
            copy.transform.position = transform.position;
            copy.transform.SetParent(parent);
            return copy;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; private set; }

        public Transform transform
        {
            get { return gameObject.transform; }
        }

        internal void Attach(GameObject owner)
        {
            gameObject = owner;
            name = owner.name;
        }

        internal virtual void OnRemoved()
        {
            destroyed = true;
        }

        internal Component CloneComponent()
        {
            // This is a shallow copy: reference fields such as lists stay shared with the
            // original. Unity copies serialized fields and points references within the hierarchy
            // at the new objects.
            Component copy = (Component)MemberwiseClone();
            copy.destroyed = false;
            return copy;
        }

        public T GetComponent<T>() where T : class
        {
            return gameObject.GetComponent<T>();
        }

        public T[] GetComponentsInChildren<T>() where T : class
        {
            return gameObject.GetComponentsInChildren<T>();
        }

        public void SendMessage(string methodName, object value = null)
        {
            gameObject.SendMessage(methodName, value);
        }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;

        public Coroutine StartCoroutine(System.Collections.IEnumerator routine)
        {
            return EngineLoop.StartCoroutine(this, routine);
        }

        public void StopCoroutine(Coroutine routine)
        {
            EngineLoop.StopCoroutine(routine);
        }

        internal override void OnRemoved()
        {
            base.OnRemoved();
            EngineLoop.Unregister(this);
        }
    }

    public class Transform : Component
    {
        internal readonly List<Transform> children = new List<Transform>();

        public Vector3 position;

        public Transform parent { get; private set; }

        public Transform root
        {
            get { return parent == null ? this : parent.root; }
        }

        public int childCount
        {
            get { return children.Count; }
        }

        public Transform GetChild(int index)
        {
            return children[index];
        }

        public void SetParent(Transform newParent)
        {
            if (parent != null)
            {
                parent.children.Remove(this);
            }
            else
            {
                GameObject.roots.Remove(gameObject);
            }
            parent = newParent;
            if (parent != null)
            {
                parent.children.Add(this);
            }
            else if (!gameObject.destroyed)
            {
                GameObject.roots.Add(gameObject);
            }
        }
    }

    public class Renderer : Component
    {
        public int sortingOrder;
    }

    public class Camera : Behaviour
    {
    }
}
