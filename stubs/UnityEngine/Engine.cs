// Stand-in for the Unity player loop (UnityEngine). Engine is the host's part, not Unity's API:
// AddScene, Start, Frame and Reset. It sends Awake, Start, Update and FixedUpdate, steps
// physics, coroutines and invokes, destroys objects at the end of the frame and loads scenes.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        internal class Invocation
        {
            public MonoBehaviour owner;
            public string method;
            public float due;
            public float rate;
        }

        internal static List<GameObject> objects = new List<GameObject>();
        internal static List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        internal static List<Coroutine> coroutines = new List<Coroutine>();
        internal static List<Invocation> invokes = new List<Invocation>();
        internal static List<Tuple<Object, float>> destroys = new List<Tuple<Object, float>>();
        internal static Dictionary<string, GameObject> assets = new Dictionary<string, GameObject>();
        internal static List<Tuple<string, Action>> scenes = new List<Tuple<string, Action>>();
        internal static int activeScene = -1;
        internal static int pendingScene = -1;
        internal static int frameCount;
        static bool running;
        static bool building;
        static readonly Dictionary<Tuple<Type, string>, MethodInfo> methods = new Dictionary<Tuple<Type, string>, MethodInfo>();

        /// <summary>
        /// While the engine has not started or a scene is being built, Awake waits.
        /// </summary>
        static bool Deferring { get { return building || !running; } }

        /// <summary>
        /// Adds a scene in build order; build creates its objects.
        /// </summary>
        public static void AddScene(string name, Action build)
        {
            scenes.Add(Tuple.Create(name, build));
        }

        /// <summary>
        /// Loads scene 0 at once.
        /// </summary>
        public static void Start()
        {
            running = true;
            LoadScene(0);
        }

        /// <summary>
        /// Runs one frame of 1/60 s unscaled time.
        /// </summary>
        public static void Frame()
        {
            frameCount++;
            // Every frame lasts exactly 1/60 s times timeScale, unlike Unity, where the length of
            // a frame varies from frame to frame.
            Time.frameDelta = Time.timeScale / 60f;
            Time.frameTime += Time.frameDelta;
            RunStarts();
            while (Time.timeScale > 0 && Time.fixedTime + Time.fixedDeltaTime <= Time.frameTime + 1e-6f)
            {
                Time.fixedTime += Time.fixedDeltaTime;
                Time.inFixedStep = true;
                RunStarts();
                Send("FixedUpdate");
                Physics.Step(Time.fixedDeltaTime);
                Time.inFixedStep = false;
            }
            RunStarts();
            Send("Update");
            StepCoroutines();
            StepInvokes();
            Input.EndFrame();
            EndOfFrame();
        }

        /// <summary>
        /// Empties everything: objects, scenes, assets, time, input, prefs in memory (read again
        /// from their file on next use), pools and the ad service.
        /// </summary>
        public static void Reset()
        {
            foreach (GameObject go in objects.Concat(assets.Values).ToArray())
                MarkDestroyed(go);
            objects.Clear();
            behaviours.Clear();
            coroutines.Clear();
            invokes.Clear();
            destroys.Clear();
            assets.Clear();
            scenes.Clear();
            activeScene = pendingScene = -1;
            frameCount = 0;
            running = building = false;
            Time.Reset();
            Input.Reset();
            Screen.Reset();
            QualitySettings.Reset();
            Physics.Reset();
            PlayerPrefs.Unload();
            PathologicalGames.PoolManager.Pools.Clear();
            UnityEngine.Advertisements.Advertisement.Reset();
        }

        static bool Runnable(MonoBehaviour b)
        {
            return !b.destroyed && b.awoken && b.enabled && b.gameObject.activeInHierarchy;
        }

        static void RunStarts()
        {
            foreach (MonoBehaviour b in behaviours.ToArray())
                StartIfDue(b);
        }

        static void StartIfDue(MonoBehaviour b)
        {
            if (b.started || !Runnable(b))
                return;
            b.started = true;
            object r = Call(b, "Start");
            if (r is IEnumerator routine)
                StartCoroutine(b, routine);
        }

        static void Send(string message)
        {
            foreach (MonoBehaviour b in behaviours.ToArray())
            {
                StartIfDue(b);
                if (Runnable(b))
                    Call(b, message);
            }
        }

        static MethodInfo Find(Type type, string name, int arguments)
        {
            var key = Tuple.Create(type, name + "/" + arguments);
            if (methods.TryGetValue(key, out MethodInfo found))
                return found;
            for (Type t = type; t != null && found == null; t = t.BaseType)
                found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(m => m.Name == name && m.GetParameters().Length == arguments);
            methods[key] = found;
            return found;
        }

        /// <summary>
        /// Calls a message by name, whatever its access; an exception is logged, as Unity does.
        /// </summary>
        internal static object Call(MonoBehaviour b, string name, params object[] args)
        {
            MethodInfo m = Find(b.GetType(), name, args.Length);
            if (m == null)
                return null;
            try
            {
                return m.Invoke(b, args);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogError(e.InnerException.GetType().Name + ": " + e.InnerException.Message + " in " + b.GetType().Name + "." + name + "\n" + e.InnerException.StackTrace);
                return null;
            }
        }

        internal static bool IsBelow(GameObject go, GameObject root)
        {
            for (Transform t = go.transform; t != null; t = t.parent)
                if (t.gameObject == root)
                    return true;
            return false;
        }

        /// <summary>
        /// Awake, in creation order, for each behaviour not yet woken on an active object below root
        /// (all of the scene when root is null).
        /// </summary>
        internal static void WakeBelow(GameObject root)
        {
            if (Deferring)
                return;
            foreach (MonoBehaviour b in behaviours.ToArray())
            {
                if (b.awoken || b.destroyed || !b.gameObject.activeInHierarchy)
                    continue;
                if (root != null && !IsBelow(b.gameObject, root))
                    continue;
                Serializer.FillNulls(b, 0);
                b.awoken = true;
                // Only Awake is sent here; in Unity each script's OnEnable follows its own Awake
                // at once.
                Call(b, "Awake");
            }
        }

        internal static void StopCoroutinesBelow(GameObject root)
        {
            foreach (Coroutine c in coroutines)
                if (IsBelow(c.owner.gameObject, root))
                    c.done = true;
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            if (routine == null)
                return null;
            if (!owner.gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!");
                return null;
            }
            Coroutine c = new Coroutine { owner = owner, lastFrame = frameCount };
            c.stack.Push(routine);
            coroutines.Add(c);
            Step(c);
            return c;
        }

        static void Step(Coroutine c)
        {
            while (!c.done)
            {
                IEnumerator top = c.stack.Peek();
                bool moved;
                try
                {
                    moved = top.MoveNext();
                }
                catch (Exception e)
                {
                    Debug.LogError(e.GetType().Name + ": " + e.Message + " in a coroutine of " + c.owner.GetType().Name + "\n" + e.StackTrace);
                    c.done = true;
                    return;
                }
                if (!moved)
                {
                    c.stack.Pop();
                    if (c.stack.Count == 0)
                        c.done = true;
                    continue;
                }
                if (top.Current is IEnumerator nested)
                {
                    c.stack.Push(nested);
                    continue;
                }
                // Only WaitForSeconds and nested IEnumerators are understood. Any other yielded
                // value waits one frame here, unlike Unity, where a yielded Coroutine waits until
                // that coroutine finishes, WaitForFixedUpdate waits for the next fixed step and
                // WaitForEndOfFrame waits for the end of the frame.
                if (top.Current is WaitForSeconds wait)
                    c.waitUntil = Time.time + wait.seconds;
                return;
            }
        }

        static void StepCoroutines()
        {
            foreach (Coroutine c in coroutines.ToArray())
            {
                if (c.done || c.owner.destroyed || c.lastFrame == frameCount)
                    continue;
                if (c.waitUntil >= 0 && Time.time < c.waitUntil)
                    continue;
                c.waitUntil = -1;
                c.lastFrame = frameCount;
                Step(c);
            }
            coroutines.RemoveAll(c => c.done || c.owner.destroyed);
        }

        static void StepInvokes()
        {
            foreach (Invocation i in invokes.ToArray())
            {
                if (i.owner.destroyed || !invokes.Contains(i) || Time.time < i.due)
                    continue;
                if (i.rate > 0)
                    i.due += i.rate;
                else
                    invokes.Remove(i);
                Call(i.owner, i.method);
            }
            invokes.RemoveAll(i => i.owner.destroyed);
        }

        static void EndOfFrame()
        {
            foreach (var d in destroys.ToArray())
            {
                if (Time.time + 1e-6f < d.Item2)
                    continue;
                destroys.Remove(d);
                DestroyNow(d.Item1);
            }
            if (pendingScene >= 0)
            {
                int index = pendingScene;
                pendingScene = -1;
                LoadScene(index);
            }
        }

        internal static void DestroyNow(Object obj)
        {
            if (obj == null)
                return;
            if (obj is GameObject go)
            {
                foreach (Transform child in go.transform.children.ToArray())
                    DestroyNow(child.gameObject);
                // Only OnDestroy is sent, with children handled first. Unity also sends OnDisable
                // to each enabled behaviour on an active object before its OnDestroy.
                foreach (Component c in go.components.ToArray())
                    if (c is MonoBehaviour b && b.awoken)
                        Call(b, "OnDestroy");
                if (go.transform.parent != null)
                    go.transform.parent.children.Remove(go.transform);
                MarkDestroyed(go);
                objects.Remove(go);
            }
            else if (obj is Component component && !(obj is Transform))
            {
                if (component is MonoBehaviour b && b.awoken)
                    Call(b, "OnDestroy");
                component.gameObject.components.Remove(component);
                component.destroyed = true;
                behaviours.Remove(component as MonoBehaviour);
            }
        }

        static void MarkDestroyed(GameObject go)
        {
            go.destroyed = true;
            foreach (Component c in go.components)
            {
                c.destroyed = true;
                if (c is MonoBehaviour b)
                    behaviours.Remove(b);
            }
        }

        internal static void RequestScene(int index)
        {
            if (index < 0 || index >= scenes.Count)
                Debug.LogError("Scene with build index " + index + " couldn't be loaded.");
            else
                pendingScene = index;
        }

        internal static int SceneIndex(string name)
        {
            return scenes.FindIndex(s => s.Item1 == name);
        }

        static void LoadScene(int index)
        {
            foreach (GameObject go in objects.ToArray())
                if (!go.destroyed && go.transform.parent == null && !go.keptOnLoad)
                    DestroyNow(go);
            destroys.RemoveAll(d => d.Item1 == null);
            activeScene = index;
            building = true;
            try
            {
                scenes[index].Item2();
            }
            finally
            {
                building = false;
            }
            WakeBelow(null);
        }

        /// <summary>
        /// Instantiate: copies the hierarchy of a GameObject or of a component's object.
        /// </summary>
        internal static T Clone<T>(T original, Transform parent, bool worldPositionStays, Tuple<Vector3, Quaternion> pose) where T : Object
        {
            GameObject source = original is Component oc ? oc.gameObject : original as GameObject;
            if (source == null)
                throw new ArgumentException("The Object you want to instantiate is null.");
            var map = new Dictionary<Object, Object>();
            bool wasBuilding = building;
            building = true;
            GameObject copy;
            try
            {
                copy = CopyHierarchy(source, map);
                foreach (var pair in map.ToArray())
                    if (pair.Key is Component from && !(from is Transform))
                        Serializer.CopyFields(from, (Component)pair.Value, map);
            }
            finally
            {
                building = wasBuilding;
            }
            copy.name = source.name + "(Clone)";
            Transform t = copy.transform;
            if (pose != null)
            {
                t.position = pose.Item1;
                t.rotation = pose.Item2;
            }
            else if (parent == null || worldPositionStays)
            {
                t.position = source.transform.position;
                t.rotation = source.transform.rotation;
            }
            if (parent != null)
                t.SetParent(parent, worldPositionStays);
            WakeBelow(copy);
            return (T)map[original];
        }

        static GameObject CopyHierarchy(GameObject source, Dictionary<Object, Object> map)
        {
            GameObject copy = source.transform is RectTransform ? new GameObject(source.name, typeof(RectTransform)) : new GameObject(source.name);
            copy.tag = source.tag;
            copy.layer = source.layer;
            if (!source.activeSelf)
                copy.SetActive(false);
            map[source] = copy;
            map[source.transform] = copy.transform;
            copy.transform.localPosition = source.transform.localPosition;
            copy.transform.localRotation = source.transform.localRotation;
            copy.transform.localScale = source.transform.localScale;
            foreach (Component c in source.components)
            {
                if (c is Transform)
                    continue;
                Component n = (Component)Activator.CreateInstance(c.GetType(), true);
                copy.Attach(n);
                map[c] = n;
            }
            foreach (Transform child in source.transform.children)
            {
                GameObject childCopy = CopyHierarchy(child.gameObject, map);
                childCopy.transform.SetParent(copy.transform, false);
            }
            return copy;
        }

        /// <summary>
        /// PrefabUtility.SaveAsPrefabAsset: the hierarchy leaves the scene and gets no messages;
        /// its fields get their empty values as saving serializes them.
        /// </summary>
        internal static void SaveAsset(GameObject root, string path)
        {
            root.transform.SetParent(null, true);
            MarkAsset(root);
            assets[path] = root;
        }

        static void MarkAsset(GameObject go)
        {
            go.isAsset = true;
            objects.Remove(go);
            foreach (Component c in go.components)
                if (c is MonoBehaviour b)
                {
                    behaviours.Remove(b);
                    Serializer.FillNulls(b, 0);
                }
            foreach (Transform child in go.transform.children)
                MarkAsset(child.gameObject);
        }
    }

    /// <summary>
    /// Unity's serializer as the game meets it: which fields an inspector keeps, the empty values
    /// it gives them, and how Instantiate copies them.
    /// </summary>
    internal static class Serializer
    {
        static readonly Type[] EngineBases = { typeof(Object), typeof(Component), typeof(Behaviour), typeof(MonoBehaviour) };

        static bool IsStandIn(Type t)
        {
            return t.Assembly == typeof(Object).Assembly;
        }

        static bool IsSerializableClass(Type t)
        {
            return t.IsClass && t.IsSerializable && !t.IsAbstract && !typeof(Delegate).IsAssignableFrom(t)
                && !typeof(Object).IsAssignableFrom(t) && t.Assembly != typeof(object).Assembly && !t.IsGenericType;
        }

        static bool IsSerializableType(Type t)
        {
            if (t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t) || typeof(Events.UnityEventBase).IsAssignableFrom(t))
                return true;
            if (t.IsArray)
                return t.GetArrayRank() == 1 && IsSerializableType(t.GetElementType());
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
                return IsSerializableType(t.GetGenericArguments()[0]);
            if (t.IsValueType)
                return IsStandIn(t) || t.IsSerializable && t.Assembly != typeof(object).Assembly;
            return IsSerializableClass(t);
        }

        static IEnumerable<FieldInfo> AllFields(Type type)
        {
            for (Type t = type; t != null && Array.IndexOf(EngineBases, t) < 0; t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    yield return f;
        }

        /// <summary>
        /// The fields an inspector keeps: public or [SerializeField], of a type it can store. The
        /// stand-in's own components keep all their state.
        /// </summary>
        static IEnumerable<FieldInfo> SerializedFields(Type type)
        {
            foreach (FieldInfo f in AllFields(type))
            {
                if (IsStandIn(f.DeclaringType) && typeof(Component).IsAssignableFrom(f.DeclaringType))
                {
                    yield return f;
                    continue;
                }
                if (f.IsInitOnly || f.IsNotSerialized)
                    continue;
                if (!f.IsPublic && f.GetCustomAttribute<SerializeField>() == null)
                    continue;
                if (IsSerializableType(f.FieldType))
                    yield return f;
            }
        }

        static object EmptyValue(Type t)
        {
            if (t == typeof(string))
                return "";
            if (t.IsArray)
                return Array.CreateInstance(t.GetElementType(), 0);
            if (typeof(Events.UnityEventBase).IsAssignableFrom(t) || IsSerializableClass(t) || t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
                return Activator.CreateInstance(t, true);
            return null;
        }

        /// <summary>
        /// A null UnityEvent, array, List, string or [Serializable] class gets an empty value, a
        /// few levels deep.
        /// </summary>
        internal static void FillNulls(object target, int depth)
        {
            // Stops after seven levels (depth 0 to 6), and CopyValue stops after eight, fewer than
            // the ten nesting levels Unity's serializer allows.
            if (depth > 6 || target == null)
                return;
            foreach (FieldInfo f in SerializedFields(target.GetType()))
            {
                if (IsStandIn(f.DeclaringType))
                    continue;
                object value = f.GetValue(target);
                if (value == null)
                {
                    value = EmptyValue(f.FieldType);
                    if (value == null)
                        continue;
                    f.SetValue(target, value);
                }
                if (IsSerializableClass(f.FieldType))
                    FillNulls(value, depth + 1);
                else if (value is IList list && !(value is string))
                    foreach (object item in list)
                        if (item != null && IsSerializableClass(item.GetType()))
                            FillNulls(item, depth + 1);
            }
        }

        internal static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
        {
            if (from is Behaviour b)
                ((Behaviour)to).enabled = b.enabled;
            foreach (FieldInfo f in SerializedFields(from.GetType()))
                f.SetValue(to, CopyValue(f.GetValue(from), map, 0));
        }

        static object CopyValue(object value, Dictionary<Object, Object> map, int depth)
        {
            if (value == null || value is string || value.GetType().IsValueType)
                return value;
            if (value is Object o)
                return map.TryGetValue(o, out Object copy) ? copy : o;
            if (value is Events.UnityEventBase e)
                return e.CopyPersistent(map);
            if (value is Array array)
            {
                Array copy = Array.CreateInstance(array.GetType().GetElementType(), array.Length);
                for (int i = 0; i < array.Length; i++)
                    copy.SetValue(CopyValue(array.GetValue(i), map, depth), i);
                return copy;
            }
            Type t = value.GetType();
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
            {
                IList copy = (IList)Activator.CreateInstance(t);
                foreach (object item in (IList)value)
                    copy.Add(CopyValue(item, map, depth));
                return copy;
            }
            if (IsSerializableClass(t) && depth < 8)
            {
                object copy = Activator.CreateInstance(t, true);
                foreach (FieldInfo f in SerializedFields(t))
                    f.SetValue(copy, CopyValue(f.GetValue(value), map, depth + 1));
                return copy;
            }
            return value;
        }

        /// <summary>
        /// A listener's target inside the copied hierarchy becomes its copy; a lambda that captures
        /// objects inside it gets a copy of its captures re-pointed the same way.
        /// </summary>
        internal static Delegate Retarget(Delegate call, Dictionary<Object, Object> map)
        {
            object target = call.Target;
            if (target is Object o)
                return map.TryGetValue(o, out Object copy) ? Delegate.CreateDelegate(call.GetType(), copy, call.Method) : call;
            if (target == null || target.GetType().GetCustomAttribute<System.Runtime.CompilerServices.CompilerGeneratedAttribute>() == null)
                return call;
            FieldInfo[] fields = target.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (!fields.Any(f => f.GetValue(target) is Object captured && map.ContainsKey(captured)))
                return call;
            object closure = Activator.CreateInstance(target.GetType(), true);
            foreach (FieldInfo f in fields)
            {
                object v = f.GetValue(target);
                f.SetValue(closure, v is Object captured && map.TryGetValue(captured, out Object c) ? c : v);
            }
            return Delegate.CreateDelegate(call.GetType(), closure, call.Method);
        }
    }
}
