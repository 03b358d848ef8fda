// Stand-in for the Unity engine: UnityEngine.Object (identity, destruction, Instantiate, Find).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    [Flags]
    public enum HideFlags
    {
        HideAndDontSave = 61
    }

    public enum SendMessageOptions
    {
        RequireReceiver = 0,
        DontRequireReceiver = 1
    }

    public class Object
    {
        static int nextId = 1;
        int instanceId;
        internal string m_Name = "";
        internal bool destroyed;

        public HideFlags hideFlags;

        public Object()
        {
            instanceId = nextId++;
        }

        public string name
        {
            get { return this is Component c && (object)c.m_GameObject != null ? c.m_GameObject.m_Name : m_Name; }
            set
            {
                if (this is Component c && (object)c.m_GameObject != null) c.m_GameObject.m_Name = value;
                else m_Name = value;
            }
        }

        public int GetInstanceID()
        {
            return instanceId;
        }

        internal void NewInstanceId()
        {
            instanceId = nextId++;
        }

        internal Object CloneShallow()
        {
            Object o = (Object)MemberwiseClone();
            o.NewInstanceId();
            o.destroyed = false;
            return o;
        }

        public override string ToString()
        {
            return name + " (" + GetType().FullName + ")";
        }

        public override bool Equals(object other)
        {
            if (other != null && !(other is Object)) return false;
            return Compare(this, (Object)other);
        }

        public override int GetHashCode()
        {
            return instanceId;
        }

        static bool Compare(Object a, Object b)
        {
            bool aNull = (object)a == null, bNull = (object)b == null;
            if (aNull && bNull) return true;
            if (bNull) return a.destroyed;
            if (aNull) return b.destroyed;
            return ReferenceEquals(a, b);
        }

        public static bool operator ==(Object a, Object b) { return Compare(a, b); }
        public static bool operator !=(Object a, Object b) { return !Compare(a, b); }
        public static implicit operator bool(Object o) { return (object)o != null && !o.destroyed; }

        // Instantiate

        public static Object Instantiate(Object original)
        {
            return Engine.Clone(original, null, false, null, null);
        }

        public static T Instantiate<T>(T original) where T : Object
        {
            return (T)Engine.Clone(original, null, false, null, null);
        }

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            return (T)Engine.Clone(original, null, false, position, rotation);
        }

        // Destroy

        public static void Destroy(Object obj)
        {
            Destroy(obj, 0f);
        }

        public static void Destroy(Object obj, float t)
        {
            if (!obj) return;
            Engine.ScheduleDestroy(obj, t);
        }

        public static void DestroyImmediate(Object obj)
        {
            if (!obj) return;
            Engine.DestroyNow(obj);
        }

        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject;
            if ((object)go == null && target is Component c) go = c.gameObject;
            // A component leads to its GameObject, and the flag is set on the root of that
            // object's hierarchy, so a child keeps its whole tree across loads here. Unity instead
            // logs a warning when the object is not a root.
            if ((object)go != null) go.transform.root.gameObject.dontDestroyOnLoad = true;
        }

        // Find

        public static T FindObjectOfType<T>() where T : Object
        {
            return (T)FindObjectOfType(typeof(T));
        }

        public static T[] FindObjectsOfType<T>() where T : Object
        {
            List<T> result = new List<T>();
            foreach (Object o in Engine.FindLive(typeof(T), false)) result.Add((T)o);
            return result.ToArray();
        }

        public static Object FindObjectOfType(Type type)
        {
            List<Object> all = Engine.FindLive(type, true);
            return all.Count > 0 ? all[0] : null;
        }
    }
}
