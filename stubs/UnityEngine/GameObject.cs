// Stand-in for the Unity engine: an object of the scene, with a Transform and components.
using System.Collections.Generic;

namespace UnityEngine
{
    public class GameObject : Object
    {
        public string tag = "Untagged";
        public Transform transform;
        public bool activeSelf = true;
        readonly List<Component> Components = new List<Component>();

        public GameObject(string name = "GameObject")
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Engine.Objects.Add(this);
        }

        // Active when it and every parent are active: prefabs under an inactive object stay out of play.
        public bool activeInHierarchy
        {
            get { return activeSelf && !IsDestroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        public void SetActive(bool value)
        {
            activeSelf = value;
        }

        public T GetComponent<T>() where T : Component
        {
            foreach (Component C in Components)
            {
                if (C is T Found)
                {
                    return Found;
                }
            }
            return null;
        }

        public List<Component> GetComponents()
        {
            return new List<Component>(Components);
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        public Component AddComponent(System.Type type)
        {
            Component C = (Component)System.Activator.CreateInstance(type);
            C.gameObject = this;
            Components.Add(C);
            return C;
        }

        internal void RemoveComponent(Component component)
        {
            Components.Remove(component);
        }

        public static GameObject FindGameObjectWithTag(string tag)
        {
            GameObject[] Found = FindGameObjectsWithTag(tag);
            return Found.Length > 0 ? Found[0] : null;
        }

        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            // This searches live objects in the order they were made. An undefined tag simply
            // finds nothing here, unlike Unity, which throws for an undefined tag.
            return Engine.Objects.FindAll(o => o.tag == tag && o.activeInHierarchy).ToArray();
        }
    }
}
