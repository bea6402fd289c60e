// Stand-in for UnityEngine.Transform and RectTransform, not the engine: positions are world
// positions, and up, forward and right come from the rotation.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component
    {
        internal List<Transform> children = new List<Transform>();
        Transform _parent;

        public Vector3 position { get; set; }
        public Quaternion rotation { get; set; } = Quaternion.identity;
        public Vector3 localScale { get; set; } = Vector3.one;

        public Vector3 up
        {
            get { return rotation * new Vector3(0f, 1f, 0f); }
        }

        public Vector3 forward
        {
            get { return rotation * new Vector3(0f, 0f, 1f); }
        }

        public Vector3 right
        {
            get { return rotation * new Vector3(1f, 0f, 0f); }
        }

        public Transform parent
        {
            get { return _parent; }
            set
            {
                _parent?.children.Remove(this);
                _parent = value;
                _parent?.children.Add(this);
            }
        }

        public Transform GetChild(int index)
        {
            return children[index];
        }

        public Transform FindChild(string childName)
        {
            // Only a direct child's name matches here, while Unity's lookup also follows a
            // slash-separated path; no match gives null in both.
            return children.Find(child => child.name == childName);
        }

        internal override Component CloneFor(GameObject owner)
        {
            Transform copy = (Transform)base.CloneFor(owner);
            copy.children = new List<Transform>();
            copy._parent = null;
            return copy;
        }
    }

    public class RectTransform : Transform
    {
        public Vector2 anchoredPosition { get; set; }
        public Vector2 sizeDelta { get; set; }
        public Vector2 anchorMin { get; set; }
        public Vector2 anchorMax { get; set; }
    }
}
