// Stand-in for UnityEngine.Component, Behaviour and MonoBehaviour, not the engine: the messages
// (Awake, OnEnable, OnDisable, Start, Update) are called by reflection, private ones too, and
// coroutines wait on WaitForSeconds.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Component : Object
    {
        internal bool awoken;
        internal bool started;

        public GameObject gameObject { get; internal set; }

        public Transform transform
        {
            get { return gameObject.transform; }
        }

        public Renderer renderer
        {
            get { return GetComponent<Renderer>(); }
        }

        public override string name
        {
            get { return gameObject.name; }
            set { gameObject.name = value; }
        }

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }

        public T GetComponentInChildren<T>()
        {
            return gameObject.GetComponentInChildren<T>();
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            return gameObject.GetComponentsInChildren<T>(includeInactive);
        }

        /// <summary>
        /// Fields are copied shallowly, so a reference to another object of the prefab still points
        /// at the prefab's object. Unity's Instantiate points such references at the copies.
        /// </summary>
        internal virtual Component CloneFor(GameObject owner)
        {
            Component copy = (Component)MemberwiseClone();
            copy.gameObject = owner;
            copy.awoken = copy.started = false;
            return copy;
        }
    }

    public class Behaviour : Component
    {
        static Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        bool _enabled = true;

        public bool enabled
        {
            get { return _enabled; }
            set
            {
                if (_enabled != value)
                {
                    _enabled = value;
                    if (awoken && gameObject.activeInHierarchy)
                    {
                        Send(value ? "OnEnable" : "OnDisable");
                    }
                }
            }
        }

        public bool isActiveAndEnabled
        {
            get { return _enabled && gameObject.activeInHierarchy; }
        }

        internal void Activate(bool active)
        {
            if (active && !awoken)
            {
                awoken = true;
                Send("Awake");
            }
            if (_enabled)
            {
                Send(active ? "OnEnable" : "OnDisable");
            }
        }

        // An exception in a message is logged and the frame goes on, as in the engine.
        internal void Send(string message)
        {
            MethodInfo method;
            if (!methods.TryGetValue((GetType(), message), out method))
            {
                for (Type t = GetType(); method == null && t != typeof(Behaviour); t = t.BaseType)
                {
                    method = t.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
                }
                methods[(GetType(), message)] = method;
            }
            try
            {
                method?.Invoke(this, null);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogError(e.InnerException);
            }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        internal static List<(MonoBehaviour owner, IEnumerator body, float wake)> routines = new List<(MonoBehaviour, IEnumerator, float)>();

        // Runs the routine up to its first yield now, the rest in later frames.
        public void StartCoroutine(IEnumerator routine)
        {
            // This stub returns nothing, where Unity returns a Coroutine. On an inactive object it
            // still runs the routine to its first yield, where Unity refuses to start it.
            Resume(this, routine);
        }

        static void Resume(MonoBehaviour owner, IEnumerator body)
        {
            if (body.MoveNext())
            {
                WaitForSeconds wait = body.Current as WaitForSeconds;
                routines.Add((owner, body, Time.time + (wait == null ? 0f : wait.seconds)));
            }
        }

        // A routine stops with its object's deactivation, as in the engine.
        internal static void RunCoroutines()
        {
            foreach (var routine in routines.ToArray())
            {
                if (!routine.owner || !routine.owner.gameObject.activeInHierarchy)
                {
                    routines.Remove(routine);
                }
                else if (Time.time >= routine.wake)
                {
                    routines.Remove(routine);
                    Resume(routine.owner, routine.body);
                }
            }
        }
    }
}
