// Stand-in for the Unity engine: a game object, its components and its place in the scene.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal static readonly List<GameObject> all = new List<GameObject>();
        internal readonly List<Component> components = new List<Component>();
        internal bool keptOnLoad;

        public Transform transform { get; }
        public string tag = "Untagged";
        public bool activeSelf { get; internal set; } = true;

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            all.Add(this);
        }

        public bool activeInHierarchy => activeSelf && (transform.parent is null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            if (value == activeSelf)
                return;
            if (!value)
                Deactivate();
            activeSelf = value;
            if (value)
                Activate();
        }

        // Awake (once) and OnEnable for the behaviours of a hierarchy that has become active.
        internal void Activate()
        {
            if (!activeInHierarchy)
                return;
            foreach (MonoBehaviour behaviour in components.OfType<MonoBehaviour>().ToArray())
                behaviour.Enable();
            foreach (Transform child in transform.children.ToArray())
                child.gameObject.Activate();
        }

        void Deactivate()
        {
            if (!activeInHierarchy)
                return;
            foreach (Transform child in transform.children.ToArray())
                child.gameObject.Deactivate();
            foreach (MonoBehaviour behaviour in components.OfType<MonoBehaviour>())
                if (behaviour.enabled && behaviour.awoken)
                    behaviour.Call("OnDisable");
        }

        internal void Remove()
        {
            if (destroyed)
                return;
            // Destroying sends OnDisable but no OnDestroy, which Unity also sends to the destroyed
            // behaviours.
            Deactivate();
            Forget();
        }

        // Takes the hierarchy out of the scene, once its behaviours have been disabled.
        void Forget()
        {
            foreach (Transform child in transform.children.ToArray())
                child.gameObject.Forget();
            transform.parent?.children.Remove(transform);
            all.Remove(this);
            destroyed = transform.destroyed = true;
            foreach (Component component in components)
                component.destroyed = true;
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T { gameObject = this };
            components.Add(component);
            if (component is MonoBehaviour behaviour && activeInHierarchy)
                behaviour.Enable();
            return component;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public T GetComponentInChildren<T>() => GetComponentsInChildren<T>().FirstOrDefault();

        public T[] GetComponentsInChildren<T>()
        {
            var found = new List<T>();
            Collect(found);
            return found.ToArray();
        }

        void Collect<T>(List<T> found)
        {
            if (!activeSelf)
                return;
            found.AddRange(components.OfType<T>());
            foreach (Transform child in transform.children)
                child.gameObject.Collect(found);
        }

        /// <summary>Calls that method on every behaviour of this object and its active children.</summary>
        public void BroadcastMessage(string methodName)
        {
            if (!activeSelf)
                return;
            foreach (MonoBehaviour behaviour in components.OfType<MonoBehaviour>().ToArray())
                behaviour.Call(methodName);
            foreach (Transform child in transform.children.ToArray())
                child.gameObject.BroadcastMessage(methodName);
        }

        /// <summary>Finds an active object by its path from a root, as in "/Canvas/ChallengeDescription".</summary>
        public static GameObject Find(string name)
        {
            string[] path = name.Trim('/').Split('/');
            // A name without slashes matches only root objects here, while Unity's Find with a
            // plain name searches the whole scene for an active object.
            GameObject found = all.FirstOrDefault(g => g.transform.parent is null && g.activeSelf && g.name == path[0]);
            for (int i = 1; i < path.Length && found != null; i++)
                found = found.transform.children.Select(c => c.gameObject).FirstOrDefault(g => g.activeSelf && g.name == path[i]);
            return found;
        }

        public static GameObject FindWithTag(string tag) => all.FirstOrDefault(g => g.tag == tag && g.activeInHierarchy);
    }
}
