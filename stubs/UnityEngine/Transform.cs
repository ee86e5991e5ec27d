// Stand-in for the Unity engine: position, scale and facing of a GameObject, with its parent and children.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component
    {
        public Vector3 localPosition;
        public Vector3 localScale = new Vector3(1, 1, 1);
        public Transform parent;
        Vector3 Up = new Vector3(0, 1, 0);
        readonly List<Transform> Children = new List<Transform>();

        public Vector3 position
        {
            get { return parent == null ? localPosition : parent.position + localPosition; }
            set { localPosition = parent == null ? value : value - parent.position; }
        }

        // 2D: setting it turns the object, reading gives it back.
        public Vector3 up
        {
            get { return Up; }
            set { Up = value.normalized; }
        }

        public void SetParent(Transform newParent, bool worldPositionStays = true)
        {
            Vector3 WorldPosition = position;
            if (parent != null)
            {
                parent.Children.Remove(this);
            }
            parent = newParent;
            if (parent != null)
            {
                parent.Children.Add(this);
            }
            if (worldPositionStays)
            {
                position = WorldPosition;
            }
        }

        public List<Transform> GetChildren()
        {
            return new List<Transform>(Children);
        }
    }
}
