// Stand-in for the Unity engine: components, and the behaviours whose Awake, Start, Update and
// other messages it calls by name.
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine
{
    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public override string name { get => gameObject.name; set => gameObject.name = value; }

        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public T GetComponentInChildren<T>() => gameObject.GetComponentInChildren<T>();
        public T[] GetComponentsInChildren<T>() => gameObject.GetComponentsInChildren<T>();
        public void BroadcastMessage(string methodName) => gameObject.BroadcastMessage(methodName);
    }

    public class Behaviour : Component
    {
        /// <summary>
        /// Changing enabled calls neither OnEnable nor OnDisable here, whereas Unity calls them
        /// when it changes on an active object.
        /// </summary>
        public bool enabled { get; set; } = true;
    }

    public class MonoBehaviour : Behaviour
    {
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        internal bool awoken, started;

        internal bool running => !destroyed && enabled && awoken && gameObject.activeInHierarchy;

        internal void Enable()
        {
            if (!awoken)
            {
                awoken = true;
                Call("Awake");
            }
            if (enabled)
                Call("OnEnable");
        }

        /// <summary>Calls a method without parameters by name, public or private, on this class or a base class.</summary>
        internal void Call(string methodName)
        {
            Type type = GetType();
            if (!methods.TryGetValue((type, methodName), out MethodInfo method))
            {
                for (Type t = type; method == null && t != typeof(MonoBehaviour); t = t.BaseType)
                    method = t.GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
                methods[(type, methodName)] = method;
            }
            try
            {
                method?.Invoke(this, null);
            }
            catch (TargetInvocationException e)
            {
                // An exception thrown by the message propagates to the caller, whereas Unity logs
                // it and goes on.
                ExceptionDispatchInfo.Capture(e.InnerException).Throw();
            }
        }
    }
}
