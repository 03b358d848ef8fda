// Stand-in for the Unity engine: the frame loop, component lifecycle, messages, cloning and Time.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    // The host's and tests' entry into the engine.
    public static class Engine
    {
        /// <summary>
        /// Every Frame call advances the clocks by exactly this many seconds, however much
        /// wall-clock time passes; Unity measures each frame's real length.
        /// </summary>
        public const float FrameTime = 0.02f;

        static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        static readonly List<InvokeEntry> invokes = new List<InvokeEntry>();
        static readonly List<KeyValuePair<Object, double>> pendingDestroy = new List<KeyValuePair<Object, double>>();
        static int suspend;
        static bool inFrame;
        internal static SceneManager.SceneEntry pendingScene;
        internal static double scaledTime, unscaledTime;

        public static bool QuitRequested { get; internal set; }

        // Raised once a frame on the main thread, after the Invoke timers and before coroutines resume
        // (stand-ins that deliver results on the frame subscribe; Reset keeps the subscribers).
        public static event Action OnFrame;
        // Raised right after each frame's FixedUpdate, where Unity runs its physics step and sends the collision
        // and trigger messages (a host's solver subscribes).
        public static event Action OnPhysicsStep;
        internal static readonly Assembly StubAssembly = typeof(Engine).Assembly;

        class InvokeEntry
        {
            public MonoBehaviour owner;
            public string name;
            public double due;
            public float rate;
        }

        // Frames

        public static void Frame()
        {
            inFrame = true;
            try
            {
                float scale = Time.timeScale;
                unscaledTime += FrameTime;
                scaledTime += FrameTime * scale;
                Time.m_DeltaTime = FrameTime * scale;
                Time.frameCount++;
                Input.BeginFrame();

                RunStarts();
                // FixedUpdate runs exactly once per frame while timeScale is above zero, and
                // fixedTime grows by fixedDeltaTime whatever the scale; Unity runs as many fixed
                // steps (zero or more) as scaled time has covered, so at timeScale 0.5 it runs
                // about one step every other frame.
                if (scale > 0f)
                {
                    Time.inFixedStep = true;
                    Time.fixedTime += Time.fixedDeltaTime;
                    try { Each("FixedUpdate"); }
                    finally { Time.inFixedStep = false; }
                    if (OnPhysicsStep != null)
                    {
                        try { OnPhysicsStep(); }
                        catch (Exception e) { Debug.LogException(e); }
                    }
                    Coroutine.ResumeFixed();
                }
                Each("Update");
                RunInvokes();
                RaiseOnFrame();
                Coroutine.ResumeFrame();
                Each("LateUpdate");
                GUI.Drawn.Clear();
                // OnGUI is called once per frame here; Unity calls it at least twice a frame (a
                // layout and a repaint event), and again for each input event.
                Each("OnGUI");
                Coroutine.ResumeEndOfFrame();
                RunDestroys();
                if (pendingScene != null)
                {
                    SceneManager.SceneEntry s = pendingScene;
                    pendingScene = null;
                    LoadSceneNow(s, true);
                }
                objects.RemoveAll(g => g.destroyed);
                behaviours.RemoveAll(b => b.destroyed);
            }
            finally
            {
                inFrame = false;
            }
        }

        static void RaiseOnFrame()
        {
            Action handler = OnFrame;
            if (handler == null) return;
            try { handler(); }
            catch (Exception e) { Debug.LogException(e); }
        }

        static void RunStarts()
        {
            for (int pass = 0; pass < 20; pass++)
            {
                bool any = false;
                foreach (MonoBehaviour b in behaviours.ToArray())
                {
                    if (b.started || b.destroyed || !b.enabledCalled || b.m_GameObject.isPrefabAsset) continue;
                    b.started = true;
                    any = true;
                    object r = Call(b, "Start", null);
                    if (r is IEnumerator e) b.StartCoroutine(e);
                }
                if (!any) break;
            }
        }

        static void Each(string message)
        {
            foreach (MonoBehaviour b in behaviours.ToArray())
            {
                if (!b.started || b.destroyed || !b.enabledCalled) continue;
                if (!b.m_GameObject.activeInHierarchy || b.m_GameObject.isPrefabAsset) continue;
                Call(b, message, null);
            }
        }

        // Loads scene 0 at once (the host's start).
        public static void LoadFirstScene()
        {
            SceneManager.SceneEntry s = SceneManager.Find(0, null);
            if (s == null) { Debug.LogError("Scene 0 has not been registered"); return; }
            LoadSceneNow(s, false);
        }

        internal static void RequestScene(SceneManager.SceneEntry s)
        {
            if (inFrame) pendingScene = s;
            else LoadSceneNow(s, true);
        }

        static void LoadSceneNow(SceneManager.SceneEntry s, bool sendLevelLoaded)
        {
            foreach (GameObject go in objects.ToArray())
            {
                if (go.destroyed || (object)go.m_Transform.m_Parent != null || go.isPrefabAsset || go.dontDestroyOnLoad) continue;
                DestroyNow(go);
            }
            suspend++;
            try { if (s.build != null) s.build(); }
            catch (Exception e) { Debug.LogException(e); }
            finally { suspend--; }
            foreach (GameObject go in objects.ToArray())
                if (!go.destroyed && (object)go.m_Transform.m_Parent == null) SyncTree(go);
            if (sendLevelLoaded)
            {
                foreach (MonoBehaviour b in behaviours.ToArray())
                    if (!b.destroyed && b.m_GameObject.activeInHierarchy && !b.m_GameObject.isPrefabAsset)
                        Call(b, "OnLevelWasLoaded", new object[] { s.buildIndex });
            }
        }

        // Destroys every object at once and clears the engine's static state (for tests).
        public static void Reset()
        {
            for (int pass = 0; pass < 3 && objects.Count > 0; pass++)
            {
                foreach (GameObject go in objects.ToArray())
                {
                    if (go.destroyed || (object)go.m_Transform.m_Parent != null) continue;
                    try { DestroyNow(go); } catch (Exception) { }
                }
                objects.RemoveAll(g => g.destroyed);
            }
            objects.Clear();
            behaviours.Clear();
            invokes.Clear();
            pendingDestroy.Clear();
            Coroutine.Clear();
            pendingScene = null;
            suspend = 0;
            scaledTime = unscaledTime = 0;
            QuitRequested = false;
            Time.Reset();
            Input.Reset();
            Resources.Clear();
            SceneManager.Clear();
            PlayerPrefs.Reload();
            Application.Reset();
            Physics2D.Reset();
        }

        // Marks a root (and all below it) as a prefab asset: not live, no messages.
        public static void MakeAsset(GameObject root)
        {
            root.assetRoot = true;
            SyncTree(root);
        }

        // Registry

        internal static void Register(GameObject go)
        {
            objects.Add(go);
        }

        internal static IEnumerable<GameObject> LiveObjects()
        {
            foreach (GameObject go in objects.ToArray())
                if (!go.destroyed && !go.isPrefabAsset) yield return go;
        }

        internal static List<Object> FindLive(Type type, bool firstOnly)
        {
            List<Object> result = new List<Object>();
            foreach (GameObject go in objects)
            {
                if (go.destroyed || !go.activeInHierarchy || go.isPrefabAsset) continue;
                if (type.IsInstanceOfType(go))
                {
                    result.Add(go);
                }
                else
                {
                    foreach (Component c in go.components)
                    {
                        if (c.destroyed || !type.IsInstanceOfType(c)) continue;
                        result.Add(c);
                        if (firstOnly) break;
                    }
                }
                if (firstOnly && result.Count > 0) break;
            }
            return result;
        }

        // Components and lifecycle

        internal static Component AddComponent(GameObject go, Type type)
        {
            if (type == null || !typeof(Component).IsAssignableFrom(type) || type.IsAbstract)
            {
                Debug.LogError("AddComponent asking for invalid type " + type);
                return null;
            }
            if (type == typeof(Transform)) return null;
            if (type == typeof(RectTransform)) return MakeRectTransform(go);
            foreach (RequireComponent rc in type.GetCustomAttributes(typeof(RequireComponent), true))
            {
                foreach (Type req in new Type[] { rc.m_Type0, rc.m_Type1, rc.m_Type2 })
                    if (req != null && go.GetComponent(req) == null) AddComponent(go, req);
            }
            Component c = (Component)Create(type);
            c.m_GameObject = go;
            go.components.Add(c);
            SyncComponent(c);
            return c;
        }

        static RectTransform MakeRectTransform(GameObject go)
        {
            if (go.m_Transform is RectTransform existing) return existing;
            Transform old = go.m_Transform;
            RectTransform rt = new RectTransform();
            rt.m_GameObject = go;
            rt.CopyPlacementFrom(old);
            rt.m_Parent = old.m_Parent;
            if ((object)old.m_Parent != null)
            {
                int i = old.m_Parent.children.IndexOf(old);
                old.m_Parent.children[i] = rt;
            }
            rt.children = old.children;
            foreach (Transform child in rt.children) child.m_Parent = rt;
            go.components[0] = rt;
            go.m_Transform = rt;
            old.destroyed = true;
            return rt;
        }

        static object Create(Type type)
        {
            try
            {
                return Activator.CreateInstance(type, true);
            }
            catch (MissingMethodException)
            {
                Object o = (Object)RuntimeHelpers.GetUninitializedObject(type);
                o.NewInstanceId();
                return o;
            }
        }

        internal static void SyncTree(GameObject go)
        {
            if (suspend > 0 || (object)go == null || go.destroyed) return;
            foreach (Component c in go.components.ToArray()) SyncComponent(c);
            foreach (Transform child in go.m_Transform.children.ToArray()) SyncTree(child.m_GameObject);
        }

        // Brings a component to the state its object asks for: Awake once it is live and active,
        // OnEnable / OnDisable as it becomes active-and-enabled or not.
        internal static void SyncComponent(Component c)
        {
            if (suspend > 0 || c.destroyed) return;
            GameObject go = c.m_GameObject;
            bool active = !go.destroyed && !go.isPrefabAsset && go.activeInHierarchy;
            MonoBehaviour mb = c as MonoBehaviour;
            if (active && !c.awoken)
            {
                c.awoken = true;
                if ((object)mb != null)
                {
                    behaviours.Add(mb);
                    // Unity has no such step: a reference field left unassigned in the scene stays
                    // unassigned, and using it throws; here it is given a fresh child object or a
                    // blank asset.
                    FillPlaceholders(mb);
                }
                Call(c, "Awake", null);
                if (c.destroyed) return;
                active = !go.destroyed && !go.isPrefabAsset && go.activeInHierarchy;
            }
            Behaviour b = c as Behaviour;
            bool enable = active && c.awoken && ((object)b == null || b.enabled);
            if (enable && !c.enabledCalled)
            {
                c.enabledCalled = true;
                Call(c, "OnEnable", null);
            }
            else if (!enable && c.enabledCalled)
            {
                c.enabledCalled = false;
                Call(c, "OnDisable", null);
            }
            if (!active && (object)mb != null && c.awoken) Coroutine.StopWhere(co => co.owner == mb);
        }

        // Destroy

        internal static void ScheduleDestroy(Object obj, float t)
        {
            pendingDestroy.Add(new KeyValuePair<Object, double>(obj, scaledTime + t));
        }

        static void RunDestroys()
        {
            if (pendingDestroy.Count == 0) return;
            List<KeyValuePair<Object, double>> due = new List<KeyValuePair<Object, double>>();
            for (int i = pendingDestroy.Count - 1; i >= 0; i--)
            {
                if (pendingDestroy[i].Value <= scaledTime + 1e-6)
                {
                    due.Insert(0, pendingDestroy[i]);
                    pendingDestroy.RemoveAt(i);
                }
            }
            foreach (KeyValuePair<Object, double> d in due) DestroyNow(d.Key);
        }

        internal static void DestroyNow(Object obj)
        {
            if ((object)obj == null || obj.destroyed) return;
            GameObject go = obj as GameObject;
            if ((object)go != null)
            {
                List<GameObject> tree = new List<GameObject>();
                CollectTree(go, tree);
                foreach (GameObject g in tree)
                    foreach (Component c in g.components.ToArray()) Disable(c);
                foreach (GameObject g in tree)
                    foreach (Component c in g.components.ToArray()) Finish(c);
                foreach (GameObject g in tree) g.destroyed = true;
                if ((object)go.m_Transform.m_Parent != null) go.m_Transform.m_Parent.children.Remove(go.m_Transform);
                return;
            }
            Component comp = obj as Component;
            if ((object)comp != null)
            {
                if (comp is Transform)
                {
                    Debug.LogError("Destroying the transform component is not allowed.");
                    return;
                }
                Disable(comp);
                Finish(comp);
                comp.m_GameObject.components.Remove(comp);
                return;
            }
            obj.destroyed = true;
        }

        static void CollectTree(GameObject go, List<GameObject> list)
        {
            list.Add(go);
            foreach (Transform child in go.m_Transform.children.ToArray()) CollectTree(child.m_GameObject, list);
        }

        static void Disable(Component c)
        {
            if (!c.enabledCalled) return;
            c.enabledCalled = false;
            Call(c, "OnDisable", null);
        }

        static void Finish(Component c)
        {
            if (c.destroyed) return;
            if (c.awoken) Call(c, "OnDestroy", null);
            c.destroyed = true;
            if (c is MonoBehaviour mb)
            {
                invokes.RemoveAll(e => e.owner == mb);
                Coroutine.StopWhere(co => co.owner == mb);
            }
        }

        // Messages (methods found by name, any visibility, cached per type)

        static readonly Dictionary<Type, Dictionary<string, MethodInfo[]>> methodCache = new Dictionary<Type, Dictionary<string, MethodInfo[]>>();

        internal static MethodInfo[] FindMethods(Type type, string name)
        {
            lock (methodCache)
            {
                Dictionary<string, MethodInfo[]> byName;
                if (!methodCache.TryGetValue(type, out byName)) methodCache[type] = byName = new Dictionary<string, MethodInfo[]>();
                MethodInfo[] found;
                if (byName.TryGetValue(name, out found)) return found;
                List<MethodInfo> list = new List<MethodInfo>();
                for (Type t = type; t != null && t != typeof(Object); t = t.BaseType)
                {
                    foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        if (m.Name != name || m.IsGenericMethodDefinition || m.GetParameters().Length > 1) continue;
                        if (m.IsVirtual && list.Exists(x => x.GetBaseDefinition() == m.GetBaseDefinition())) continue;
                        list.Add(m);
                    }
                }
                found = list.ToArray();
                byName[name] = found;
                return found;
            }
        }

        // Calls a message with no argument (args null) or the given arguments; returns the method's result.
        internal static object Call(Object target, string name, object[] args)
        {
            int argc = args == null ? 0 : args.Length;
            foreach (MethodInfo m in FindMethods(target.GetType(), name))
            {
                if (m.GetParameters().Length != argc) continue;
                return Invoke(m, target, args);
            }
            return null;
        }

        internal static object Invoke(MethodInfo m, object target, object[] args)
        {
            try
            {
                return m.Invoke(target, args);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException ?? e);
            }
            catch (ArgumentException e)
            {
                Debug.LogException(e);
            }
            return null;
        }

        // SendMessage: every method of that name on the object's scripts; true if one was found.
        internal static bool SendToObject(GameObject go, string name, object value)
        {
            if (go.destroyed || !go.activeInHierarchy) return false;
            bool received = false;
            foreach (Component c in go.components.ToArray())
            {
                if (c.destroyed || !(c is MonoBehaviour)) continue;
                MethodInfo[] ms = FindMethods(c.GetType(), name);
                if (ms.Length == 0) continue;
                MethodInfo pick = null;
                foreach (MethodInfo m in ms)
                {
                    ParameterInfo[] ps = m.GetParameters();
                    if (value != null && ps.Length == 1 && ps[0].ParameterType.IsInstanceOfType(value)) { pick = m; break; }
                    if (value == null && ps.Length == 0) { pick = m; break; }
                }
                if (pick == null)
                {
                    foreach (MethodInfo m in ms)
                        if (m.GetParameters().Length == 0) { pick = m; break; }
                }
                if (pick == null) pick = ms[0];
                received = true;
                ParameterInfo[] pp = pick.GetParameters();
                object[] args = null;
                if (pp.Length == 1)
                {
                    object arg = value;
                    if (arg == null && pp[0].ParameterType.IsValueType) arg = Activator.CreateInstance(pp[0].ParameterType);
                    args = new object[] { arg };
                }
                Invoke(pick, c, args);
            }
            return received;
        }

        // Invoke timers (scaled time)

        internal static void AddInvoke(MonoBehaviour owner, string name, float time, float rate)
        {
            bool found = false;
            foreach (MethodInfo m in FindMethods(owner.GetType(), name))
                if (m.GetParameters().Length == 0) found = true;
            if (!found)
            {
                Debug.LogError("Trying to Invoke method: " + owner.GetType().Name + "." + name + " couldn't be called.");
                return;
            }
            invokes.Add(new InvokeEntry { owner = owner, name = name, due = scaledTime + time, rate = rate });
        }

        internal static void CancelInvoke(MonoBehaviour owner, string name)
        {
            invokes.RemoveAll(e => e.owner == owner && (name == null || e.name == name));
        }

        static void RunInvokes()
        {
            InvokeEntry[] list = invokes.ToArray();
            Array.Sort(list, (a, b) => a.due.CompareTo(b.due));
            foreach (InvokeEntry e in list)
            {
                if (!invokes.Contains(e)) continue;
                if (e.owner.destroyed) { invokes.Remove(e); continue; }
                if (e.due > scaledTime + 1e-6) continue;
                if (e.rate < 0f) invokes.Remove(e);
                else e.due += e.rate;
                Call(e.owner, e.name, null);
            }
        }

        // Placeholder fill: null engine-type fields of the game's components get blank stand-ins at Awake.

        internal static IEnumerable<FieldInfo> SerializedFields(Type type)
        {
            for (Type t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(Object); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.IsNotSerialized || f.IsInitOnly || f.IsLiteral) continue;
                    if (!f.IsPublic && !f.IsDefined(typeof(SerializeField), true)) continue;
                    yield return f;
                }
            }
        }

        static void FillPlaceholders(MonoBehaviour mb)
        {
            Type type = mb.GetType();
            if (type.Assembly == StubAssembly) return;
            foreach (FieldInfo f in SerializedFields(type))
            {
                Type ft = f.FieldType;
                if (!typeof(Object).IsAssignableFrom(ft) || ft.Assembly != StubAssembly || ft.IsAbstract) continue;
                if (ft == typeof(Object) || ft == typeof(Component) || ft == typeof(Behaviour) || ft == typeof(MonoBehaviour)) continue;
                if (typeof(Joint2D).IsAssignableFrom(ft)) continue; // a joint joins real bodies: none placed means none
                if (f.IsDefined(typeof(HideInInspector), true)) continue;
                if (f.GetValue(mb) != null) continue;
                f.SetValue(mb, MakePlaceholder(ft, f.Name, mb.transform));
            }
        }

        internal static Object MakePlaceholder(Type type, string name, Transform parent)
        {
            if (type == typeof(GameObject) || typeof(Component).IsAssignableFrom(type))
            {
                GameObject child = new GameObject(name);
                if ((object)parent != null) child.transform.SetParent(parent, false);
                if (type == typeof(GameObject)) return child;
                if (type == typeof(Transform)) return child.transform;
                return child.GetComponent(type) ?? child.AddComponent(type);
            }
            return MakeBlank(type, name);
        }

        // A blank asset (Sprite, Texture, Material, TextAsset...) with that name.
        public static Object MakeBlank(Type type, string name)
        {
            Object o = (Object)Create(type);
            o.name = name;
            return o;
        }

        // Instantiate: a deep clone of a GameObject (children, components, serialized fields; references
        // into the cloned hierarchy remapped), then Awake/OnEnable as for any new live object.

        internal static Object Clone(Object original, Transform parent, bool worldStays, Vector3? position, Quaternion? rotation)
        {
            if ((object)original == null || original.destroyed) throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject src = original as GameObject;
            if ((object)src == null && original is Component oc) src = oc.m_GameObject;
            if ((object)src == null)
            {
                Object copy = original.CloneShallow();
                copy.name = original.name + "(Clone)";
                return copy;
            }
            Dictionary<object, object> map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            GameObject root;
            suspend++;
            try
            {
                root = CloneTree(src, map);
                root.m_Name = src.m_Name + "(Clone)";
                foreach (KeyValuePair<object, object> kv in new List<KeyValuePair<object, object>>(map))
                    if (kv.Key is Component c && !(c is Transform)) CopyFields(c, (Component)kv.Value, map);
                Transform rt = root.m_Transform;
                rt.m_LocalPosition = src.m_Transform.position;
                rt.m_LocalRotation = src.m_Transform.rotation;
                if ((object)parent != null)
                {
                    rt.SetParent(parent, worldStays);
                    if (!worldStays) rt.CopyPlacementFrom(src.m_Transform);
                }
                if (position.HasValue) rt.position = position.Value;
                if (rotation.HasValue) rt.rotation = rotation.Value;
            }
            finally
            {
                suspend--;
            }
            SyncTree(root);
            return original is GameObject ? root : (Object)map[original];
        }

        static GameObject CloneTree(GameObject src, Dictionary<object, object> map)
        {
            GameObject go = new GameObject(src.m_Name);
            if (src.m_Transform is RectTransform srt)
            {
                RectTransform rt = MakeRectTransform(go);
                rt.anchorMin = srt.anchorMin;
                rt.anchorMax = srt.anchorMax;
                rt.pivot = srt.pivot;
                rt.sizeDelta = srt.sizeDelta;
            }
            go.m_Transform.CopyPlacementFrom(src.m_Transform);
            go.tag = src.tag;
            go.layer = src.layer;
            go.hideFlags = src.hideFlags;
            go.m_ActiveSelf = src.m_ActiveSelf;
            map[src] = go;
            map[src.m_Transform] = go.m_Transform;
            foreach (Component c in src.components)
            {
                if (c is Transform || c.destroyed) continue;
                Component n = (Component)Create(c.GetType());
                n.m_GameObject = go;
                go.components.Add(n);
                map[c] = n;
            }
            foreach (Transform child in src.m_Transform.children)
            {
                GameObject cg = CloneTree(child.m_GameObject, map);
                cg.m_Transform.m_Parent = go.m_Transform;
                go.m_Transform.children.Add(cg.m_Transform);
            }
            return go;
        }

        static readonly FieldInfo enabledField = typeof(Behaviour).GetField("m_Enabled", BindingFlags.Instance | BindingFlags.NonPublic);

        static void CopyFields(Component src, Component dst, Dictionary<object, object> map)
        {
            if (src is Behaviour) enabledField.SetValue(dst, enabledField.GetValue(src));
            Type type = src.GetType();
            bool engineType = type.Assembly == StubAssembly;
            for (Type t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
            {
                bool stub = t.Assembly == StubAssembly;
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.IsLiteral) continue;
                    if (!stub)
                    {
                        if (f.IsNotSerialized || f.IsInitOnly) continue;
                        if (!f.IsPublic && !f.IsDefined(typeof(SerializeField), true)) continue;
                        if (!Serializable(f.FieldType)) continue;
                    }
                    f.SetValue(dst, CopyValue(f.GetValue(src), map));
                }
            }
        }

        static bool Serializable(Type t)
        {
            if (t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t)) return true;
            // Nested arrays or lists pass this check here, though Unity does not serialize a
            // collection of collections.
            if (t.IsArray) return t.GetArrayRank() == 1 && Serializable(t.GetElementType());
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return Serializable(t.GetGenericArguments()[0]);
            if (typeof(Delegate).IsAssignableFrom(t) || t.IsInterface || t.IsAbstract || t == typeof(object)) return false;
            if (t.Assembly == StubAssembly) return true;
            if (t.Namespace != null && t.Namespace.StartsWith("System")) return false;
            // Any struct outside System namespaces counts as serializable here even without
            // [Serializable]; Unity requires that attribute on custom structs as it does on
            // classes.
            return t.IsValueType || t.IsSerializable;
        }

        static object CopyValue(object v, Dictionary<object, object> map)
        {
            // A null plain object stays null in the clone here; Unity's serializer gives a null
            // field of a [Serializable] class a new default instance.
            if (v == null) return null;
            object mapped;
            if (v is Object)
                return map.TryGetValue(v, out mapped) ? mapped : v;
            Type t = v.GetType();
            if (t.IsPrimitive || t.IsEnum || v is string || v is Delegate || v is decimal) return v;
            // The map spans the whole clone, so two fields holding the same plain object still
            // share one copy; Unity serializes such objects inline, so without
            // [SerializeReference] each field gets its own copy.
            if (map.TryGetValue(v, out mapped)) return mapped;
            if (t.IsArray)
            {
                Array a = (Array)v;
                if (a.Rank != 1) return v;
                Array n = Array.CreateInstance(t.GetElementType(), a.Length);
                map[v] = n;
                for (int i = 0; i < a.Length; i++) n.SetValue(CopyValue(a.GetValue(i), map), i);
                return n;
            }
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
            {
                IList list = (IList)v;
                IList n = (IList)Activator.CreateInstance(t);
                map[v] = n;
                foreach (object e in list) n.Add(CopyValue(e, map));
                return n;
            }
            bool own = t.Assembly == StubAssembly || (t.IsSerializable && (t.Namespace == null || !t.Namespace.StartsWith("System")));
            if (!own) return v;
            if (t.IsValueType && !HasReferenceFields(t)) return v;
            object copy = t.IsValueType ? v : RuntimeHelpers.GetUninitializedObject(t);
            if (!t.IsValueType) map[v] = copy;
            for (Type k = t; k != null && k != typeof(object) && k != typeof(ValueType); k = k.BaseType)
            {
                foreach (FieldInfo f in k.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    f.SetValue(copy, CopyValue(f.GetValue(v), map));
            }
            return copy;
        }

        static bool HasReferenceFields(Type t)
        {
            foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
                if (!f.FieldType.IsPrimitive && !f.FieldType.IsEnum) return true;
            return false;
        }

        internal static void QuitNow()
        {
            if (QuitRequested) return;
            QuitRequested = true;
            foreach (MonoBehaviour b in behaviours.ToArray())
                if (!b.destroyed && !b.m_GameObject.isPrefabAsset) Call(b, "OnApplicationQuit", null);
            PlayerPrefs.Save();
        }
    }

    public static class Time
    {
        internal static float m_DeltaTime;
        internal static bool inFixedStep;

        public static float timeScale = 1f;
        public static float fixedDeltaTime = 0.02f;
        public static int frameCount { get; internal set; }
        public static float fixedTime { get; internal set; }

        public static float deltaTime { get { return inFixedStep ? fixedDeltaTime : m_DeltaTime; } }
        /// <summary>
        /// FrameTime is constant once a frame has run; Unity reports the real length of the last
        /// frame.
        /// </summary>
        public static float unscaledDeltaTime { get { return frameCount > 0 ? Engine.FrameTime : 0f; } }
        public static float time { get { return (float)Engine.scaledTime; } }
        public static float unscaledTime { get { return (float)Engine.unscaledTime; } }
        /// <summary>
        /// This clock moves only in Frame, by FrameTime each time; Unity's realtimeSinceStartup
        /// reads the real time since start.
        /// </summary>
        public static float realtimeSinceStartup { get { return (float)Engine.unscaledTime; } }

        internal static void Reset()
        {
            m_DeltaTime = 0f;
            inFixedStep = false;
            timeScale = 1f;
            fixedDeltaTime = 0.02f;
            frameCount = 0;
            fixedTime = 0f;
        }
    }
}
