// Stand-in for the Unity engine: the base of every engine object, with Instantiate, Destroy and Unity's null checks.
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name;
        internal bool IsDestroyed;

        /// <summary>
        /// The rotation argument is ignored in this stub, whereas Unity applies it to the copy.
        /// </summary>
        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation, Transform parent = null)
        {
            Dictionary<Object, Object> Copies = new Dictionary<Object, Object>();
            GameObject Copy = CopyTree(original, Copies);
            foreach (KeyValuePair<Object, Object> Pair in Copies)
            {
                if (Pair.Key is Component && !(Pair.Key is Transform))
                {
                    CopyFields(Pair.Key, Pair.Value, Copies);
                }
            }
            // The root copy is always made active, unlike Unity, which keeps the original's own
            // active setting.
            Copy.SetActive(true);
            Copy.transform.SetParent(parent);
            Copy.transform.position = position;
            return Copy;
        }

        static GameObject CopyTree(GameObject original, Dictionary<Object, Object> Copies)
        {
            GameObject Copy = new GameObject(original.name);
            Copy.tag = original.tag;
            Copy.SetActive(original.activeSelf);
            Copy.transform.localPosition = original.transform.localPosition;
            Copy.transform.localScale = original.transform.localScale;
            Copy.transform.up = original.transform.up;
            Copies[original] = Copy;
            Copies[original.transform] = Copy.transform;
            foreach (Component Original in original.GetComponents())
            {
                if (!(Original is Transform))
                {
                    Copies[Original] = Copy.AddComponent(Original.GetType());
                }
            }
            foreach (Transform Child in original.transform.GetChildren())
            {
                CopyTree(Child.gameObject, Copies).transform.SetParent(Copy.transform, false);
            }
            return Copy;
        }

        // Field values are copied; a field that points into the copied tree points at the copy's own.
        static void CopyFields(Object original, Object copy, Dictionary<Object, Object> Copies)
        {
            for (System.Type T = original.GetType(); T != typeof(MonoBehaviour) && T != typeof(Component); T = T.BaseType)
            {
                // Every instance field is copied, private and non-serialized ones included, unlike
                // Unity, which copies only serialized fields.
                foreach (FieldInfo Field in T.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    object Value = Field.GetValue(original);
                    if (Value is Object Reference && Copies.TryGetValue(Reference, out Object Own))
                    {
                        Value = Own;
                    }
                    Field.SetValue(copy, Value);
                }
            }
        }

        // Takes effect at the end of the frame.
        public static void Destroy(Object obj)
        {
            if (!(obj is null))
            {
                Engine.DestroyAtEndOfFrame(obj);
            }
        }

        public static bool operator ==(Object a, Object b)
        {
            bool ANull = a is null || a.IsDestroyed;
            bool BNull = b is null || b.IsDestroyed;
            if (ANull || BNull)
            {
                return ANull && BNull;
            }
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b)
        {
            return !(a == b);
        }

        public static implicit operator bool(Object obj)
        {
            return !(obj is null) && !obj.IsDestroyed;
        }

        public override bool Equals(object other)
        {
            return base.Equals(other);
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }
    }
}
