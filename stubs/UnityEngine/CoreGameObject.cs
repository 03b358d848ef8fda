// Stand-in for the Unity engine: GameObject (components, activity, tags, find, messages).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal Transform m_Transform;
        internal bool m_ActiveSelf = true;
        internal bool assetRoot;
        internal bool dontDestroyOnLoad;
        string m_Tag = "Untagged";

        /// <summary>
        /// Any int is kept as the layer here; Unity logs an error for a value outside 0 to 31.
        /// </summary>
        public int layer;

        public GameObject() : this("New Game Object")
        {
        }

        public GameObject(string name)
        {
            m_Name = name;
            m_Transform = new Transform();
            m_Transform.m_GameObject = this;
            components.Add(m_Transform);
            Engine.Register(this);
        }

        public GameObject(string name, params Type[] components) : this(name)
        {
            foreach (Type t in components) AddComponent(t);
        }

        // An asset from the start (a prefab the host builds); see Engine.MakeAsset.
        public static GameObject CreateAsset(string name)
        {
            GameObject go = new GameObject(name);
            go.assetRoot = true;
            return go;
        }

        public Transform transform { get { return m_Transform; } }
        public GameObject gameObject { get { return this; } }

        // True for a prefab asset (registered or built with CreateAsset) and everything below it.
        public bool isPrefabAsset
        {
            get
            {
                for (Transform t = m_Transform; (object)t != null; t = t.m_Parent)
                    if (t.m_GameObject.assetRoot) return true;
                return false;
            }
        }

        public string tag
        {
            get { return m_Tag; }
            // Any string is kept here; Unity throws when the tag is not defined in the project.
            set { m_Tag = value; }
        }

        public bool CompareTag(string tag)
        {
            // A tag that is not defined just compares unequal here; Unity logs an error for it.
            return m_Tag == tag;
        }

        public bool activeSelf { get { return m_ActiveSelf; } }

        public bool activeInHierarchy
        {
            get
            {
                for (Transform t = m_Transform; (object)t != null; t = t.m_Parent)
                    if (!t.m_GameObject.m_ActiveSelf) return false;
                return true;
            }
        }

        public void SetActive(bool value)
        {
            if (m_ActiveSelf == value) return;
            m_ActiveSelf = value;
            Engine.SyncTree(this);
        }

        // Components

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        public Component AddComponent(Type componentType)
        {
            return Engine.AddComponent(this, componentType);
        }

        public T GetComponent<T>()
        {
            foreach (Component c in components)
                if (c is T t && !c.destroyed) return t;
            return default(T);
        }

        public Component GetComponent(Type type)
        {
            foreach (Component c in components)
                if (type.IsInstanceOfType(c) && !c.destroyed) return c;
            return null;
        }

        public T[] GetComponents<T>()
        {
            List<T> result = new List<T>();
            foreach (Component c in components)
                if (c is T t && !c.destroyed) result.Add(t);
            return result.ToArray();
        }

        internal void CollectInChildren(Type type, bool includeInactive, List<Component> result, bool firstOnly)
        {
            if (!includeInactive && !activeInHierarchy) return;
            foreach (Component c in components)
            {
                if (type.IsInstanceOfType(c) && !c.destroyed)
                {
                    result.Add(c);
                    if (firstOnly) return;
                }
            }
            foreach (Transform child in m_Transform.children.ToArray())
            {
                child.m_GameObject.CollectInChildren(type, includeInactive, result, firstOnly);
                if (firstOnly && result.Count > 0) return;
            }
        }

        internal List<Component> CollectInParent(Type type, bool includeInactive, bool firstOnly)
        {
            List<Component> result = new List<Component>();
            for (Transform t = m_Transform; (object)t != null; t = t.m_Parent)
            {
                GameObject go = t.m_GameObject;
                if (!includeInactive && !go.activeInHierarchy) continue;
                foreach (Component c in go.components)
                {
                    if (type.IsInstanceOfType(c) && !c.destroyed)
                    {
                        result.Add(c);
                        if (firstOnly) return result;
                    }
                }
            }
            return result;
        }

        public T GetComponentInChildren<T>()
        {
            return GetComponentInChildren<T>(false);
        }

        public T GetComponentInChildren<T>(bool includeInactive)
        {
            List<Component> r = new List<Component>();
            CollectInChildren(typeof(T), includeInactive, r, true);
            return r.Count > 0 ? (T)(object)r[0] : default(T);
        }

        public T[] GetComponentsInChildren<T>()
        {
            return GetComponentsInChildren<T>(false);
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive)
        {
            List<Component> r = new List<Component>();
            CollectInChildren(typeof(T), includeInactive, r, false);
            T[] result = new T[r.Count];
            for (int i = 0; i < r.Count; i++) result[i] = (T)(object)r[i];
            return result;
        }

        public T GetComponentInParent<T>()
        {
            List<Component> r = CollectInParent(typeof(T), false, true);
            return r.Count > 0 ? (T)(object)r[0] : default(T);
        }

        public T[] GetComponentsInParent<T>()
        {
            return GetComponentsInParent<T>(false);
        }

        public T[] GetComponentsInParent<T>(bool includeInactive)
        {
            List<Component> r = CollectInParent(typeof(T), includeInactive, false);
            T[] result = new T[r.Count];
            for (int i = 0; i < r.Count; i++) result[i] = (T)(object)r[i];
            return result;
        }

        // Messages

        public void SendMessage(string methodName, object value)
        {
            SendMessage(methodName, value, SendMessageOptions.RequireReceiver);
        }

        public void SendMessage(string methodName, object value, SendMessageOptions options)
        {
            bool received = Engine.SendToObject(this, methodName, value);
            if (!received && options == SendMessageOptions.RequireReceiver)
                Debug.LogError("SendMessage " + methodName + " has no receiver!");
        }

        // Find (live, active objects only)

        public static GameObject Find(string name)
        {
            if (string.IsNullOrEmpty(name)) return null;
            bool rooted = name.StartsWith("/");
            string[] parts = name.Trim('/').Split('/');
            foreach (GameObject go in Engine.LiveObjects())
            {
                if (!go.activeInHierarchy) continue;
                Transform t = go.m_Transform;
                bool ok = true;
                for (int i = parts.Length - 1; i >= 0; i--)
                {
                    if ((object)t == null || t.m_GameObject.m_Name != parts[i]) { ok = false; break; }
                    if (i > 0) t = t.m_Parent;
                }
                if (ok && (!rooted || (object)t.m_Parent == null)) return go;
            }
            return null;
        }

        public static GameObject FindGameObjectWithTag(string tag)
        {
            foreach (GameObject go in Engine.LiveObjects())
                if (go.m_Tag == tag && go.activeInHierarchy) return go;
            return null;
        }
    }
}
