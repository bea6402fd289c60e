// Stand-in for UnityEngine.GameObject, not the engine: components, children and activation, which
// sends Awake, OnEnable and OnDisable as the engine does.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class GameObject : Object
    {
        internal static List<GameObject> all = new List<GameObject>();
        internal List<Component> components = new List<Component>();

        public Transform transform { get; private set; }
        public bool activeSelf { get; private set; }

        public bool activeInHierarchy
        {
            get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        // A RectTransform among the types becomes the object's transform, as in the engine.
        public GameObject(string name, params Type[] types)
        {
            this.name = name;
            activeSelf = true;
            transform = Array.IndexOf(types, typeof(RectTransform)) >= 0 ? new RectTransform() : new Transform();
            transform.gameObject = this;
            components.Add(transform);
            all.Add(this);
            foreach (Type type in types)
            {
                if (!typeof(Transform).IsAssignableFrom(type))
                {
                    AddComponent(type);
                }
            }
        }

        public void SetActive(bool value)
        {
            bool was = activeInHierarchy;
            activeSelf = value;
            if (was != activeInHierarchy)
            {
                Propagate(!was);
            }
        }

        void Propagate(bool active)
        {
            foreach (Component c in components.ToArray())
            {
                (c as Behaviour)?.Activate(active);
            }
            foreach (Transform child in transform.children.ToArray())
            {
                if (child.gameObject.activeSelf)
                {
                    child.gameObject.Propagate(active);
                }
            }
        }

        /// <summary>
        /// Creates any type it is given. Unlike Unity, it adds no components named by
        /// RequireComponent and does not refuse a second Transform.
        /// </summary>
        public Component AddComponent(Type type)
        {
            Component c = (Component)Activator.CreateInstance(type);
            c.gameObject = this;
            components.Add(c);
            if (activeInHierarchy)
            {
                (c as Behaviour)?.Activate(true);
            }
            return c;
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        public T GetComponent<T>()
        {
            foreach (Component c in components)
            {
                if (c is T t)
                {
                    return t;
                }
            }
            return default(T);
        }

        public T GetComponentInChildren<T>()
        {
            T[] found = GetComponentsInChildren<T>();
            return found.Length > 0 ? found[0] : default(T);
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            List<T> found = new List<T>();
            if (includeInactive || activeInHierarchy)
            {
                foreach (Component c in components)
                {
                    if (c is T t)
                    {
                        found.Add(t);
                    }
                }
            }
            foreach (Transform child in transform.children)
            {
                found.AddRange(child.gameObject.GetComponentsInChildren<T>(includeInactive));
            }
            return found.ToArray();
        }

        internal GameObject Clone(Transform parent)
        {
            GameObject copy = new GameObject(parent == null ? name + "(Clone)" : name);
            copy.activeSelf = false;
            copy.components.Clear();
            foreach (Component c in components)
            {
                copy.components.Add(c.CloneFor(copy));
            }
            copy.transform = (Transform)copy.components[0];
            copy.transform.parent = parent;
            foreach (Transform child in transform.children)
            {
                child.gameObject.Clone(copy.transform);
            }
            if (parent == null)
            {
                copy.SetActive(activeSelf);
            }
            else
            {
                copy.activeSelf = activeSelf;
            }
            return copy;
        }

        internal void MarkDestroyed()
        {
            destroyed = true;
            foreach (Component c in components)
            {
                c.destroyed = true;
            }
        }
    }
}
