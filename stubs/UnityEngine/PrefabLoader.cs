// Part of the stand-in for the Unity engine: builds a prefab asset from its JSON placeholder: nodes with
// name, active, tag, layer, components (type name and field values) and children. A field value
// "@a/b" binds the object at that path in the prefab ("@." the root), or its component of the field's
// type; "@a/b:Type" picks the component; arrays and lists of these bind each element. A [Serializable]
// class is given as an object of its field values, read the same way. A plain string for an asset-typed
// field loads that Resources path. Other values convert with Newtonsoft.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using Newtonsoft.Json.Linq;

namespace UnityEngine
{
    internal static class PrefabLoader
    {
        const BindingFlags InstanceMembers = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

        static readonly Dictionary<string, Type> s_Types = new Dictionary<string, Type>();

        public static GameObject Load(string file)
        {
            JObject json = JObject.Parse(File.ReadAllText(file));
            List<KeyValuePair<Component, JObject>> fields = new List<KeyValuePair<Component, JObject>>();
            List<GameObject> inactive = new List<GameObject>();
            GameObject root = Build(json, null, fields, inactive);
            foreach (KeyValuePair<Component, JObject> pair in fields)
            {
                foreach (JProperty property in pair.Value.Properties())
                {
                    SetMember(root, pair.Key, property.Name, property.Value, file);
                }
            }
            foreach (GameObject go in inactive)
            {
                go.SetActive(false);
            }
            return root;
        }

        static GameObject Build(JObject node, Transform parent, List<KeyValuePair<Component, JObject>> fields, List<GameObject> inactive)
        {
            GameObject go = GameObject.CreateAsset((string)node["name"] ?? "GameObject");
            if (parent != null)
            {
                go.transform.SetParent(parent, false);
            }
            if (node["tag"] != null)
            {
                go.tag = (string)node["tag"];
            }
            if (node["layer"] != null)
            {
                go.layer = (int)node["layer"];
            }
            if (node["active"] != null && !(bool)node["active"])
            {
                inactive.Add(go);
            }
            JArray components = node["components"] as JArray;
            if (components != null)
            {
                foreach (JObject entry in components)
                {
                    string typeName = (string)entry["type"];
                    Type type = FindType(typeName);
                    if (type == null || !typeof(Component).IsAssignableFrom(type))
                    {
                        // For a component type it cannot find, Unity keeps a missing-script slot
                        // on the object and warns. This stub only logs an error and adds no
                        // component for that entry.
                        Debug.LogError("Prefab " + go.name + ": no component type " + typeName);
                        continue;
                    }
                    Component component = type == typeof(Transform) ? go.transform : go.AddComponent(type);
                    JObject values = entry["fields"] as JObject;
                    if (values != null)
                    {
                        fields.Add(new KeyValuePair<Component, JObject>(component, values));
                    }
                }
            }
            JArray children = node["children"] as JArray;
            if (children != null)
            {
                foreach (JObject child in children)
                {
                    Build(child, go.transform, fields, inactive);
                }
            }
            return go;
        }

        static void SetMember(GameObject root, object component, string name, JToken value, string file)
        {
            for (Type t = component.GetType(); t != null; t = t.BaseType)
            {
                // Unity's serializer fills only public fields and fields marked [SerializeField],
                // and never properties. This stub sets any instance field matched by name, private
                // ones included, searching from the runtime type up through its base classes.
                // Where no field matches, it falls back to a writable property, so the JSON can
                // set members that a real prefab would not keep.
                FieldInfo field = t.GetField(name, InstanceMembers | BindingFlags.DeclaredOnly);
                if (field != null)
                {
                    field.SetValue(component, Convert(root, value, field.FieldType, file));
                    return;
                }
                PropertyInfo property = t.GetProperty(name, InstanceMembers | BindingFlags.DeclaredOnly);
                if (property != null && property.CanWrite)
                {
                    property.SetValue(component, Convert(root, value, property.PropertyType, file));
                    return;
                }
            }
            Debug.LogError("Prefab " + file + ": " + component.GetType().Name + " has no field " + name);
        }

        static object Convert(GameObject root, JToken value, Type type, string file)
        {
            if (typeof(Object).IsAssignableFrom(type) && value.Type == JTokenType.String)
            {
                string text = (string)value;
                if (text.StartsWith("@"))
                {
                    return Bind(root, text.Substring(1), type, file);
                }
                return Resources.Load(text, type);
            }
            if (value.Type == JTokenType.Array)
            {
                Type element = type.IsArray ? type.GetElementType()
                    : type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>) ? type.GetGenericArguments()[0] : null;
                if (element != null)
                {
                    JArray items = (JArray)value;
                    IList list = type.IsArray ? (IList)Array.CreateInstance(element, items.Count) : (IList)Activator.CreateInstance(type);
                    for (int i = 0; i < items.Count; i++)
                    {
                        object item = Convert(root, items[i], element, file);
                        if (type.IsArray)
                        {
                            list[i] = item;
                        }
                        else
                        {
                            list.Add(item);
                        }
                    }
                    return list;
                }
            }
            if (value.Type == JTokenType.Object && type.IsDefined(typeof(SerializableAttribute), false))
            {
                object nested = Activator.CreateInstance(type, true);
                foreach (JProperty property in ((JObject)value).Properties())
                {
                    SetMember(root, nested, property.Name, property.Value, file);
                }
                return nested;
            }
            return value.ToObject(type);
        }

        static Object Bind(GameObject root, string reference, Type type, string file)
        {
            string path = reference;
            Type pick = null;
            int colon = reference.LastIndexOf(':');
            if (colon >= 0)
            {
                path = reference.Substring(0, colon);
                pick = FindType(reference.Substring(colon + 1));
            }
            Transform target = path == "." || path.Length == 0 ? root.transform : root.transform.Find(path);
            if (target == null)
            {
                Debug.LogError("Prefab " + file + ": no object at @" + reference);
                return null;
            }
            if (pick == null && type.IsAssignableFrom(typeof(GameObject)))
            {
                return target.gameObject;
            }
            Component found = target.GetComponent(pick ?? type);
            if (found == null)
            {
                Debug.LogError("Prefab " + file + ": no " + (pick ?? type).Name + " at @" + reference);
            }
            return found;
        }

        // A type by short or full name from the loaded assemblies and the ones they reference.
        internal static Type FindType(string name)
        {
            lock (s_Types)
            {
                Type type;
                if (s_Types.TryGetValue(name, out type))
                {
                    return type;
                }
                type = Search(name);
                if (type == null)
                {
                    LoadReferencedAssemblies();
                    type = Search(name);
                }
                if (type != null)
                {
                    s_Types[name] = type;
                }
                return type;
            }
        }

        static Type Search(string name)
        {
            Type found = null;
            foreach (Assembly assembly in AppDomain.CurrentDomain.GetAssemblies())
            {
                Type[] types;
                try
                {
                    types = assembly.GetTypes();
                }
                catch (ReflectionTypeLoadException e)
                {
                    types = e.Types;
                }
                foreach (Type t in types)
                {
                    if (t == null || (t.Name != name && t.FullName != name))
                    {
                        continue;
                    }
                    if (typeof(Component).IsAssignableFrom(t))
                    {
                        return t;
                    }
                    if (found == null)
                    {
                        found = t;
                    }
                }
            }
            return found;
        }

        static void LoadReferencedAssemblies()
        {
            HashSet<string> loaded = new HashSet<string>();
            Queue<Assembly> pending = new Queue<Assembly>(AppDomain.CurrentDomain.GetAssemblies());
            foreach (Assembly assembly in pending)
            {
                loaded.Add(assembly.GetName().Name);
            }
            while (pending.Count > 0)
            {
                foreach (AssemblyName reference in pending.Dequeue().GetReferencedAssemblies())
                {
                    if (reference.Name.StartsWith("System") || reference.Name.StartsWith("Microsoft") || !loaded.Add(reference.Name))
                    {
                        continue;
                    }
                    try
                    {
                        pending.Enqueue(Assembly.Load(reference));
                    }
                    catch (Exception)
                    {
                    }
                }
            }
        }
    }
}
