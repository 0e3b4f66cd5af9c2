// Part of the stand-in for the Unity engine: finds script messages (Awake, Update, SendMessage targets...) by
// name, private and inherited ones too, and calls them; an exception is logged as Unity does.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    internal static class Messages
    {
        static readonly Dictionary<Type, Dictionary<string, MethodInfo[]>> s_Cache = new Dictionary<Type, Dictionary<string, MethodInfo[]>>();

        // Methods of that name taking at most one parameter, the most derived class first.
        static MethodInfo[] Candidates(Type type, string name)
        {
            lock (s_Cache)
            {
                Dictionary<string, MethodInfo[]> byName;
                if (!s_Cache.TryGetValue(type, out byName))
                {
                    byName = new Dictionary<string, MethodInfo[]>();
                    s_Cache[type] = byName;
                }
                MethodInfo[] methods;
                if (!byName.TryGetValue(name, out methods))
                {
                    List<MethodInfo> found = new List<MethodInfo>();
                    for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
                    {
                        foreach (MethodInfo method in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        {
                            if (method.Name == name && method.GetParameters().Length <= 1 && !method.ContainsGenericParameters)
                            {
                                found.Add(method);
                            }
                        }
                    }
                    methods = found.ToArray();
                    byName[name] = methods;
                }
                return methods;
            }
        }

        // With a value: a one-parameter method that takes it, else one without parameters; without: the reverse.
        internal static MethodInfo Find(Type type, string name, object value)
        {
            MethodInfo none = null;
            MethodInfo one = null;
            foreach (MethodInfo method in Candidates(type, name))
            {
                ParameterInfo[] parameters = method.GetParameters();
                if (parameters.Length == 0)
                {
                    none = none ?? method;
                }
                else if (value == null ? !parameters[0].ParameterType.IsValueType : parameters[0].ParameterType.IsInstanceOfType(value))
                {
                    one = one ?? method;
                }
            }
            return value != null ? one ?? none : none ?? one;
        }

        // True if the script has such a method. One returning IEnumerator is started as a coroutine.
        internal static bool Send(MonoBehaviour behaviour, string name, object value)
        {
            MethodInfo method = Find(behaviour.GetType(), name, value);
            if (method == null)
            {
                return false;
            }
            try
            {
                object result = method.Invoke(behaviour, method.GetParameters().Length == 0 ? null : new object[] { value });
                IEnumerator routine = result as IEnumerator;
                if (routine != null)
                {
                    behaviour.StartCoroutine(routine);
                }
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException ?? e);
            }
            return true;
        }
    }
}
