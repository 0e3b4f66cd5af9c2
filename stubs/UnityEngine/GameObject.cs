// Part of the stand-in for the Unity engine: an object of the scene (or of a prefab asset) and its components.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal readonly List<Component> m_Components = new List<Component>();
        internal bool m_ActiveSelf = true;
        internal string m_Tag = "Untagged";
        internal int m_Layer;
        // Not in the scene: a prefab asset (or a clone being built); it gets no messages and no updates.
        internal bool m_IsAsset;
        readonly Transform m_Transform;

        public GameObject()
            : this("New Game Object")
        {
        }

        public GameObject(string name)
            : this(name, false)
        {
        }

        public GameObject(string name, params Type[] components)
            : this(name, false)
        {
            foreach (Type type in components)
            {
                AddComponent(type);
            }
        }

        internal GameObject(string name, bool asset)
        {
            this.name = name;
            m_IsAsset = asset;
            m_Transform = new Transform();
            m_Transform.m_GameObject = this;
            m_Components.Add(m_Transform);
            if (!asset)
            {
                EngineLoop.s_Objects.Add(this);
            }
        }

        // A GameObject outside the scene, for prefab assets: children and components added to it are assets too.
        internal static GameObject CreateAsset(string name)
        {
            return new GameObject(name, true);
        }

        public Transform transform { get { return m_Transform; } }
        public GameObject gameObject { get { return this; } }

        public bool activeSelf { get { return m_ActiveSelf; } }

        public bool activeInHierarchy
        {
            get
            {
                Transform parent = m_Transform.m_Parent;
                return m_ActiveSelf && (parent == null || parent.gameObject.activeInHierarchy);
            }
        }

        public string tag
        {
            get { return m_Tag; }
            // This stub accepts any string, while Unity throws a UnityException when the tag is
            // not defined.
            set { m_Tag = value; }
        }

        public int layer
        {
            get { return m_Layer; }
            // This stub stores any int, while Unity accepts only layers 0 to 31 and logs an error
            // for any other value.
            set { m_Layer = value; }
        }

        public bool CompareTag(string tag)
        {
            return m_Tag == tag;
        }

        public void SetActive(bool value)
        {
            if (m_ActiveSelf == value)
            {
                return;
            }
            bool before = activeInHierarchy;
            m_ActiveSelf = value;
            if (!m_IsAsset && before != activeInHierarchy)
            {
                RefreshTree(!before);
            }
        }

        // Sends Awake/OnEnable (or OnDisable) to the scripts of this object and its active children after
        // activeInHierarchy changed; deactivated scripts lose their coroutines.
        internal void RefreshTree(bool active)
        {
            foreach (Component component in m_Components.ToArray())
            {
                MonoBehaviour behaviour = component as MonoBehaviour;
                if (behaviour == null)
                {
                    continue;
                }
                if (active)
                {
                    behaviour.Activate();
                }
                else
                {
                    behaviour.Refresh();
                    EngineLoop.StopCoroutines(behaviour, null, null);
                }
            }
            foreach (Transform child in m_Transform.m_Children.ToArray())
            {
                if (child.gameObject.m_ActiveSelf)
                {
                    child.gameObject.RefreshTree(active);
                }
            }
        }

        // Puts a built (asset-like) hierarchy into the scene, then wakes its scripts if it is active.
        internal void JoinScene()
        {
            Register();
            if (activeInHierarchy)
            {
                RefreshTree(true);
            }
        }

        void Register()
        {
            m_IsAsset = false;
            EngineLoop.s_Objects.Add(this);
            foreach (Component component in m_Components)
            {
                EngineLoop.Register(component);
            }
            foreach (Transform child in m_Transform.m_Children)
            {
                child.gameObject.Register();
            }
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        public Component AddComponent(Type componentType)
        {
            if (componentType == null || !typeof(Component).IsAssignableFrom(componentType) || componentType.IsAbstract)
            {
                Debug.LogError("AddComponent: " + componentType + " is not a component type that can be added.");
                return null;
            }
            if (componentType == typeof(Transform))
            {
                return m_Transform;
            }
            foreach (RequireComponent require in componentType.GetCustomAttributes(typeof(RequireComponent), true))
            {
                foreach (Type required in new Type[] { require.m_Type0, require.m_Type1, require.m_Type2 })
                {
                    if (required != null && !required.IsAbstract && GetComponent(required) == null)
                    {
                        AddComponent(required);
                    }
                }
            }
            Component component = (Component)Activator.CreateInstance(componentType, true);
            component.m_GameObject = this;
            m_Components.Add(component);
            if (!m_IsAsset)
            {
                EngineLoop.Register(component);
                MonoBehaviour behaviour = component as MonoBehaviour;
                if (behaviour != null)
                {
                    behaviour.Activate();
                }
            }
            return component;
        }

        public Component GetComponent(Type type)
        {
            foreach (Component component in m_Components)
            {
                if (!component.m_Destroyed && type.IsInstanceOfType(component))
                {
                    return component;
                }
            }
            return null;
        }

        public T GetComponent<T>()
        {
            return (T)(object)GetComponent(typeof(T));
        }

        public Component GetComponentInChildren(Type type, bool includeInactive)
        {
            if (includeInactive || activeInHierarchy)
            {
                Component component = GetComponent(type);
                if (component != null)
                {
                    return component;
                }
            }
            foreach (Transform child in m_Transform.m_Children)
            {
                Component component = child.gameObject.GetComponentInChildren(type, includeInactive);
                if (component != null)
                {
                    return component;
                }
            }
            return null;
        }

        public T GetComponentInChildren<T>()
        {
            return GetComponentInChildren<T>(false);
        }

        public T GetComponentInChildren<T>(bool includeInactive)
        {
            return (T)(object)GetComponentInChildren(typeof(T), includeInactive);
        }

        public Component[] GetComponentsInChildren(Type type, bool includeInactive)
        {
            List<Component> found = new List<Component>();
            Collect(type, includeInactive, true, found);
            return found.ToArray();
        }

        public T[] GetComponentsInChildren<T>()
        {
            return GetComponentsInChildren<T>(false);
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive)
        {
            return Cast<T>(GetComponentsInChildren(typeof(T), includeInactive));
        }

        void Collect(Type type, bool includeInactive, bool children, List<Component> found)
        {
            if (!children || includeInactive || activeInHierarchy)
            {
                foreach (Component component in m_Components)
                {
                    if (!component.m_Destroyed && type.IsInstanceOfType(component))
                    {
                        found.Add(component);
                    }
                }
            }
            if (children)
            {
                foreach (Transform child in m_Transform.m_Children)
                {
                    child.gameObject.Collect(type, includeInactive, true, found);
                }
            }
        }

        static T[] Cast<T>(Component[] components)
        {
            T[] result = new T[components.Length];
            for (int i = 0; i < components.Length; i++)
            {
                result[i] = (T)(object)components[i];
            }
            return result;
        }

        // This object or its nearest parent holding one, among active objects.
        public Component GetComponentInParent(Type type)
        {
            for (Transform t = m_Transform; t != null; t = t.m_Parent)
            {
                if (t.gameObject.activeInHierarchy)
                {
                    Component component = t.gameObject.GetComponent(type);
                    if (component != null)
                    {
                        return component;
                    }
                }
            }
            return null;
        }

        public T GetComponentInParent<T>()
        {
            return (T)(object)GetComponentInParent(typeof(T));
        }

        public void SendMessage(string methodName)
        {
            SendMessage(methodName, null, SendMessageOptions.RequireReceiver);
        }

        public void SendMessage(string methodName, object value)
        {
            SendMessage(methodName, value, SendMessageOptions.RequireReceiver);
        }

        public void SendMessage(string methodName, object value, SendMessageOptions options)
        {
            CheckReceiver(SendToScripts(methodName, value), methodName, options);
        }

        internal bool SendToScripts(string methodName, object value)
        {
            bool found = false;
            foreach (Component component in m_Components.ToArray())
            {
                MonoBehaviour behaviour = component as MonoBehaviour;
                if (behaviour != null && !behaviour.m_Destroyed)
                {
                    found |= Messages.Send(behaviour, methodName, value);
                }
            }
            return found;
        }

        static void CheckReceiver(bool found, string methodName, SendMessageOptions options)
        {
            if (!found && options == SendMessageOptions.RequireReceiver)
            {
                Debug.LogError("SendMessage " + methodName + " has no receiver!");
            }
        }

        public static GameObject CreatePrimitive(PrimitiveType type)
        {
            GameObject go = new GameObject(type.ToString());
            // This stub adds only a MeshRenderer, plus a BoxCollider for a Cube. Unity's
            // CreatePrimitive also adds a MeshFilter holding the mesh and gives every primitive
            // type a collider, not just the Cube.
            go.AddComponent<MeshRenderer>();
            if (type == PrimitiveType.Cube)
            {
                go.AddComponent<BoxCollider>();
            }
            return go;
        }

        // Active objects only; a name with '/' is a path of children ("/" first: from a root).
        public static GameObject Find(string name)
        {
            bool rooted = name.StartsWith("/");
            string path = rooted ? name.Substring(1) : name;
            int slash = path.IndexOf('/');
            string first = slash < 0 ? path : path.Substring(0, slash);
            foreach (GameObject go in EngineLoop.s_Objects.ToArray())
            {
                if (IsNull(go) || go.name != first || !go.activeInHierarchy || (rooted && go.m_Transform.m_Parent != null))
                {
                    continue;
                }
                if (slash < 0)
                {
                    return go;
                }
                Transform found = go.m_Transform.Find(path.Substring(slash + 1));
                if (found != null && found.gameObject.activeInHierarchy)
                {
                    return found.gameObject;
                }
            }
            return null;
        }

        public static GameObject FindGameObjectWithTag(string tag)
        {
            GameObject[] found = FindGameObjectsWithTag(tag);
            return found.Length > 0 ? found[0] : null;
        }

        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            // Here a tag that does not exist simply finds nothing, so the result is an empty
            // array, or null from FindGameObjectWithTag. Unity throws a UnityException for an
            // undefined tag.
            List<GameObject> found = new List<GameObject>();
            foreach (GameObject go in EngineLoop.s_Objects)
            {
                if (!IsNull(go) && go.m_Tag == tag && go.activeInHierarchy)
                {
                    found.Add(go);
                }
            }
            return found.ToArray();
        }
    }
}
