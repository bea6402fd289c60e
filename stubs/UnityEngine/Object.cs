// Stand-in for UnityEngine.Object, not the engine: names, the engine's null for destroyed objects,
// Instantiate and the Find calls over the live scene.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;

        public virtual string name { get; set; }

        public static bool operator ==(Object a, Object b)
        {
            bool aNull = (object)a == null || a.destroyed;
            bool bNull = (object)b == null || b.destroyed;
            return aNull || bNull ? aNull == bNull : ReferenceEquals(a, b);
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

        // Clones a GameObject with its children and components, their fields copied.
        public static T Instantiate<T>(T original) where T : Object
        {
            // Only a GameObject can be cloned here, since any other Object fails the cast; Unity
            // also accepts a component and returns the matching component of the cloned
            // GameObject.
            return (T)(Object)((GameObject)(Object)original).Clone(null);
        }

        public static T FindObjectOfType<T>() where T : Object
        {
            T[] found = FindObjectsOfType<T>();
            return found.Length > 0 ? found[0] : null;
        }

        public static T[] FindObjectsOfType<T>() where T : Object
        {
            List<T> found = new List<T>();
            foreach (GameObject go in GameObject.all)
            {
                if (go.activeInHierarchy)
                {
                    foreach (Component c in go.components)
                    {
                        if (c is T t)
                        {
                            found.Add(t);
                        }
                    }
                }
            }
            return found.ToArray();
        }
    }
}
