// Stand-in for the Unity engine: the base of every engine object, with copying and destroying.
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        static readonly List<Object> doomed = new List<Object>();
        internal bool destroyed;

        public virtual string name { get; set; }

        // As in Unity, a destroyed object compares equal to null.
        public static bool operator ==(Object a, Object b) => ReferenceEquals(Alive(a), Alive(b));
        public static bool operator !=(Object a, Object b) => !(a == b);
        public override bool Equals(object other) => ReferenceEquals(this, other);
        public override int GetHashCode() => base.GetHashCode();
        static Object Alive(Object o) => o is null || o.destroyed ? null : o;

        /// <summary>
        /// Copies the whole hierarchy under parent; references inside the copy point at the copy.
        /// </summary>
        public static GameObject Instantiate(GameObject original, Transform parent)
        {
            var copies = new Dictionary<Object, Object>();
            GameObject copy = Copy(original, copies);
            copy.name = original.name + "(Clone)";
            foreach (Component component in copies.Values.OfType<Component>())
            {
                for (System.Type t = component.GetType(); t != typeof(Component); t = t.BaseType)
                {
                    foreach (FieldInfo field in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        if (field.GetValue(component) is Object value && copies.TryGetValue(value, out Object mapped))
                            field.SetValue(component, mapped);
                    }
                }
            }
            copy.transform.SetParent(parent, false);
            copy.Activate();
            return copy;
        }

        static GameObject Copy(GameObject original, Dictionary<Object, Object> copies)
        {
            GameObject copy = new GameObject(original.name) { tag = original.tag, activeSelf = original.activeSelf };
            copy.transform.localPosition = original.transform.localPosition;
            copy.transform.localAngle = original.transform.localAngle;
            copies[original] = copy;
            copies[original.transform] = copy.transform;
            foreach (Component component in original.components)
            {
                // MemberwiseClone copies every field, private and unserialized ones too, and
                // shares arrays and lists with the original. Unity's Instantiate copies only
                // serialized fields and gives the copy its own arrays.
                Component clone = (Component)component.MemberwiseClone();
                clone.gameObject = copy;
                if (clone is MonoBehaviour behaviour)
                    behaviour.awoken = behaviour.started = false;
                copy.components.Add(clone);
                copies[component] = clone;
            }
            foreach (Transform child in original.transform.children)
                Copy(child.gameObject, copies).transform.SetParent(copy.transform, false);
            return copy;
        }

        /// <summary>Destroyed at the end of the frame.</summary>
        public static void Destroy(Object obj)
        {
            if (obj != null)
                doomed.Add(obj);
        }

        public static void DestroyImmediate(Object obj)
        {
            if (obj is GameObject go)
                go.Remove();
            else if (!(obj is null))
                obj.destroyed = true;
        }

        internal static void DestroyDoomed()
        {
            Object[] now = doomed.ToArray();
            doomed.Clear();
            foreach (Object obj in now)
                DestroyImmediate(obj);
        }

        /// <summary>
        /// Only a GameObject is accepted here, so passing a component throws on the cast, whereas
        /// Unity keeps the component's GameObject.
        /// </summary>
        public static void DontDestroyOnLoad(Object target)
        {
            ((GameObject)target).keptOnLoad = true;
        }

        public static T[] FindObjectsOfType<T>() where T : Object
        {
            return GameObject.all.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<T>()).ToArray();
        }
    }
}
