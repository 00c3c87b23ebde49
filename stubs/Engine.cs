// Stand-in for the Unity engine (not Unity's code): the player loop that Unity runs, frame by frame,
// with scene loading, message dispatch, destruction, Invoke and Instantiate's cloning.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Engine
    {
        internal const string DontDestroyScene = "DontDestroyOnLoad";
        static readonly List<GameObject> objects = new List<GameObject>();
        static readonly Dictionary<string, Action> builders = new Dictionary<string, Action>();
        static readonly List<(Object obj, float at)> doomed = new List<(Object, float)>();
        internal static readonly List<Invocation> invokes = new List<Invocation>();
        static readonly Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();
        static List<GameObject> building;
        static string pendingScene;
        static float fixedAccumulator;

        public static string ActiveSceneName { get; private set; } = "";
        public static bool Building { get { return building != null; } }
        public static bool QuitRequested { get; internal set; }
        /// <summary>Frame length in unscaled seconds.</summary>
        public static float FrameTime = 1f / 60f;
        public static Action<string> Log = Console.WriteLine;
        /// <summary>The project's script execution order: scripts with a lower number run first (default 0).</summary>
        public static readonly Dictionary<Type, int> ExecutionOrder = new Dictionary<Type, int>();

        internal class Invocation { public MonoBehaviour owner; public string method; public float at, repeat; }

        public static void RegisterScene(string name, Action build) { builders[name] = build; }

        /// <summary>Marks a hierarchy as an asset (a prefab): out of every scene, never sent messages.</summary>
        public static GameObject Prefab(GameObject go)
        {
            foreach (Transform t in go.GetComponentsInChildren<Transform>(true))
            {
                t.owner.isAsset = true;
                t.owner.sceneName = null;
                objects.Remove(t.owner);
                building?.Remove(t.owner);
            }
            return go;
        }

        /// <summary>Forgets every object and setting, as a fresh start of the player does.</summary>
        public static void Reset()
        {
            foreach (GameObject go in objects.ToList()) { go.destroyed = true; go.components.ForEach(c => c.destroyed = true); }
            objects.Clear(); doomed.Clear(); invokes.Clear(); Coroutines.all.Clear();
            building = null; pendingScene = null; fixedAccumulator = 0; QuitRequested = false; ActiveSceneName = "";
            Time.Reset(); Input.Reset(); PlayerPrefs.Forget(); Physics2D.ResetIgnores();
        }

        internal static void Register(GameObject go)
        {
            go.sceneName = ActiveSceneName;
            objects.Add(go);
            building?.Add(go);
        }
        internal static IEnumerable<GameObject> Live() { return objects.Where(g => !g.destroyed).ToList(); }

        // Awake on first activation, then OnEnable/OnDisable on each change of isActiveAndEnabled.
        internal static void Refresh(GameObject go)
        {
            if (go.isAsset || building != null && building.Contains(go.transform.root.gameObject)) return;
            foreach (MonoBehaviour mb in go.GetComponentsInChildren<MonoBehaviour>(true))
            {
                if (mb.destroyed || mb.owner.destroyed) continue;
                bool activeGo = mb.owner.activeInHierarchy;
                if (activeGo && !mb.awoken) { mb.awoken = true; Send(mb, "Awake"); }
                bool now = mb.isActiveAndEnabled;
                if (now != mb.live && mb.awoken)
                {
                    mb.live = now;
                    Send(mb, now ? "OnEnable" : "OnDisable");
                }
            }
        }

        // Unity's deserializer leaves serialized strings "", lists and arrays empty and [Serializable] classes made.
        internal static void InitSerialized(object o, int depth = 0)
        {
            if (depth > 7) return;
            for (Type t = o.GetType(); t != null && t.Assembly != typeof(Engine).Assembly; t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.GetValue(o) != null || f.IsNotSerialized || !f.IsPublic && f.GetCustomAttribute<SerializeField>() == null) continue;
                    Type ft = f.FieldType;
                    if (ft == typeof(string)) f.SetValue(o, "");
                    else if (ft.IsArray) f.SetValue(o, Array.CreateInstance(ft.GetElementType(), 0));
                    else if (ft.IsGenericType && ft.GetGenericTypeDefinition() == typeof(List<>)) f.SetValue(o, Activator.CreateInstance(ft));
                    else if (ft.IsClass && !ft.IsAbstract && ft.IsSerializable && !typeof(Object).IsAssignableFrom(ft) && !typeof(Delegate).IsAssignableFrom(ft) && ft.GetConstructor(Type.EmptyTypes) != null)
                    {
                        object value = Activator.CreateInstance(ft);
                        f.SetValue(o, value);
                        InitSerialized(value, depth + 1);
                    }
                }
        }

        internal static MethodInfo FindMethod(Type type, string name, int args)
        {
            if (methods.TryGetValue((type, name, args), out MethodInfo found)) return found;
            for (Type t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(Object); t = t.BaseType)
            {
                found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(m => m.Name == name && m.GetParameters().Length == args);
                if (found != null) break;
            }
            return methods[(type, name, args)] = found;
        }

        public static object Send(Object target, string message, params object[] args)
        {
            MethodInfo m = FindMethod(target.GetType(), message, args.Length);
            if (m == null) return null;
            try
            {
                object result = m.Invoke(target, args);
                if (result is IEnumerator routine && target is MonoBehaviour mb) mb.StartCoroutine(routine);
                return result;
            }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException); return null; }
        }

        internal static void AddInvoke(MonoBehaviour owner, string method, float time, float repeat)
        {
            invokes.Add(new Invocation { owner = owner, method = method, at = Time.time + time, repeat = repeat });
        }

        internal static void Destroy(Object obj, float t)
        {
            if (obj is null || obj.destroyed) return;
            doomed.Add((obj, Time.time + t));
        }

        internal static void DestroyNow(Object obj)
        {
            if (obj is null || obj.destroyed) return;
            if (obj is GameObject go)
            {
                var all = go.GetComponentsInChildren<Transform>(true).Select(t => t.owner).ToList();
                foreach (MonoBehaviour mb in go.GetComponentsInChildren<MonoBehaviour>(true)) Ending(mb);
                if (go.transform.parentTransform != null) go.transform.parentTransform.children.Remove(go.transform);
                foreach (GameObject g in all)
                {
                    foreach (Component c in g.components) c.destroyed = true;
                    g.destroyed = true;
                    objects.Remove(g);
                }
            }
            else if (obj is Component c)
            {
                if (c is Transform) { DestroyNow(c.owner); return; }
                if (c is MonoBehaviour mb) Ending(mb);
                c.owner.components.Remove(c);
                c.destroyed = true;
            }
            else obj.destroyed = true;
        }
        static void Ending(MonoBehaviour mb)
        {
            if (mb.destroyed) return;
            if (mb.live) { mb.live = false; Send(mb, "OnDisable"); }
            if (mb.awoken) Send(mb, "OnDestroy");
            Coroutines.Stop(mb, c => true);
            invokes.RemoveAll(i => i.owner == mb);
        }

        static int Order(MonoBehaviour mb) { return ExecutionOrder.TryGetValue(mb.GetType(), out int n) ? n : 0; }
        // The live behaviours that pass a test, active and enabled when the pass begins, in execution order.
        static List<MonoBehaviour> Behaviours(Func<MonoBehaviour, bool> which)
        {
            return Live().SelectMany(go => go.components.OfType<MonoBehaviour>())
                .Where(mb => !mb.destroyed && mb.awoken && which(mb) && mb.isActiveAndEnabled).OrderBy(Order).ToList();
        }
        static void Broadcast(string message)
        {
            foreach (MonoBehaviour mb in Behaviours(mb => mb.started && FindMethod(mb.GetType(), message, 0) != null))
                if (!mb.destroyed && mb.isActiveAndEnabled && mb.started) Send(mb, message);
        }
        /// <summary>Starts every unstarted behaviour, again for the ones their Starts make, until none is left.</summary>
        static void RunStarts()
        {
            for (List<MonoBehaviour> pass = Behaviours(mb => !mb.started); pass.Count > 0; pass = Behaviours(mb => !mb.started))
                foreach (MonoBehaviour mb in pass)
                    if (!mb.started && mb.isActiveAndEnabled) { mb.started = true; Send(mb, "Start"); }
        }

        /// <summary>Loads a scene at once: every root not kept by DontDestroyOnLoad goes, the named scene is built.</summary>
        public static void LoadScene(string name)
        {
            foreach (GameObject go in Live().Where(g => g.transform.parent == null && g.sceneName != DontDestroyScene).ToList())
                DestroyNow(go);
            ActiveSceneName = name;
            building = new List<GameObject>();
            // A name with no registered builder still loads, as an empty scene with a log line and
            // the loaded event; Unity's SceneManager logs an error for a scene that is not in the
            // build settings and loads nothing.
            if (builders.TryGetValue(name, out Action build)) build();
            else Debug.Log("Scene '" + name + "' has no builder here: an empty scene is loaded.");
            List<GameObject> made = building;
            building = null;
            foreach (GameObject go in made.Where(g => !g.destroyed && !g.isAsset && g.transform.parent == null).ToList())
                Refresh(go);
            SceneManager.RaiseLoaded(name);
        }
        internal static void RequestScene(string name) { pendingScene = name; }

        /// <summary>One frame of the player loop.</summary>
        public static void Frame()
        {
            Time.BeginFrame(FrameTime);
            fixedAccumulator += Time.deltaTime;
            RunStarts();
            while (fixedAccumulator >= Time.fixedDeltaTime && Time.fixedDeltaTime > 0)
            {
                fixedAccumulator -= Time.fixedDeltaTime;
                Time.inFixedStep = true;
                Time.tick++;
                Broadcast("FixedUpdate");
                Physics2D.Simulate(Time.fixedDeltaTime);
                Time.inFixedStep = false;
                Coroutines.Step(true);
            }
            RunStarts();
            Time.tick++;
            Broadcast("Update");
            Coroutines.Step(false);
            foreach (Invocation i in invokes.Where(i => i.at <= Time.time).ToList())
            {
                if (!invokes.Contains(i)) continue;
                if (i.repeat > 0) i.at += i.repeat; else invokes.Remove(i);
                if (i.owner && i.owner.isActiveAndEnabled) Send(i.owner, i.method);
            }
            Broadcast("LateUpdate");
            // OnGUI goes out once a frame, after LateUpdate; Unity can call it several times in
            // one frame, once for each GUI event such as layout and repaint.
            Broadcast("OnGUI");
            foreach (var d in doomed.Where(d => d.at <= Time.time).ToList())
            {
                doomed.Remove(d);
                DestroyNow(d.obj);
            }
            if (pendingScene != null)
            {
                string next = pendingScene;
                pendingScene = null;
                LoadScene(next);
            }
            SceneManager.StepAsync();
            Input.EndFrame();
        }

        internal static void Quit()
        {
            foreach (MonoBehaviour mb in Behaviours(mb => true)) Send(mb, "OnApplicationQuit");
            QuitRequested = true;
        }
    }

    internal static class Cloner
    {
        static readonly HashSet<Type> engineTypes = new HashSet<Type> { typeof(Object), typeof(GameObject), typeof(Component), typeof(Transform), typeof(MonoBehaviour), typeof(Behaviour) };

        /// <summary>
        /// worldStays is never read. Under a given parent, the clone keeps the original's local
        /// position, rotation and scale, which Unity does only when instantiateInWorldSpace is
        /// false.
        /// </summary>
        internal static Object Clone(Object original, Vector3? position, Quaternion? rotation, Transform parent, bool worldStays)
        {
            if (original is null || original.destroyed) throw new ArgumentException("The Object you want to instantiate is null.");
            var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            if (!(original is GameObject) && !(original is Component))
            {
                Object copy = (Object)CopyValue(original, map, true);
                copy.name = original.name + "(Clone)";
                return copy;
            }
            GameObject source = original as GameObject ?? ((Component)original).gameObject;
            var pairs = new List<(GameObject from, GameObject to)>();
            GameObject root = Structure(source, null, map, pairs);
            foreach (var (from, to) in pairs)
                for (int i = 0; i < from.components.Count; i++) CopyFields(from.components[i], to.components[i], map);
            root.name = source.name + "(Clone)";
            Transform rt = root.transform;
            if (parent != null)
            {
                rt.parentTransform = parent;
                parent.children.Add(rt);
                root.sceneName = null;
            }
            if (position.HasValue) { rt.position = position.Value; rt.rotation = rotation.Value; }
            Engine.Refresh(root);
            return (Object)map[original];
        }

        static GameObject Structure(GameObject from, Transform parent, Dictionary<object, object> map, List<(GameObject, GameObject)> pairs)
        {
            var to = (GameObject)RuntimeHelpers.GetUninitializedObject(typeof(GameObject));
            typeof(GameObject).GetField("components", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(to, new List<Component>());
            to.name = from.name;
            to.tag = from.tag;
            to.layer = from.layer;
            to.active = from.active;
            map[from] = to;
            foreach (Component c in from.components)
            {
                var copy = (Component)RuntimeHelpers.GetUninitializedObject(c.GetType());
                if (copy is Transform t)
                {
                    typeof(Transform).GetField("children", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(t, new List<Transform>());
                    Transform ft = (Transform)c;
                    t.localPos = ft.localPos; t.localRot = ft.localRot; t.localScl = ft.localScl;
                    t.parentTransform = parent;
                    parent?.children.Add(t);
                }
                if (copy is Behaviour b) b.enabled = ((Behaviour)c).enabled;
                to.Attach(copy);
                map[c] = copy;
            }
            Engine.Register(to);
            if (parent != null) to.sceneName = null;
            pairs.Add((from, to));
            foreach (Transform child in from.transform.children) Structure(child.owner, to.transform, map, pairs);
            return to;
        }

        static void CopyFields(object from, object to, Dictionary<object, object> map)
        {
            for (Type t = from.GetType(); t != null && t != typeof(object); t = t.BaseType)
            {
                if (engineTypes.Contains(t)) continue;
                // Every instance field of the script types is copied, private and non-serialized
                // ones included; Unity's Instantiate carries over serialized fields only.
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    f.SetValue(to, CopyValue(f.GetValue(from), map, false));
            }
        }

        static object CopyValue(object value, Dictionary<object, object> map, bool deep)
        {
            if (value == null || value is string || value is Type) return value;
            if (value.GetType().IsValueType)
            {
                Type vt = value.GetType();
                if (vt.IsPrimitive || vt.IsEnum || vt.Assembly == typeof(Engine).Assembly || vt.Assembly == typeof(object).Assembly) return value;
                object boxed = RuntimeHelpers.GetUninitializedObject(vt);
                foreach (FieldInfo f in vt.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
                    f.SetValue(boxed, CopyValue(f.GetValue(value), map, false));
                return boxed;
            }
            if (map.TryGetValue(value, out object known)) return known;
            if (value is Delegate del)
            {
                // A listener set up in the prefab calls the clone's copy of its target, as Unity's persistent listeners do.
                Delegate[] calls = del.GetInvocationList().Select(d => d.Target == null ? d : Delegate.CreateDelegate(d.GetType(), CopyValue(d.Target, map, false), d.Method)).ToArray();
                return Delegate.Combine(calls);
            }
            if (value is Object o && !deep) return o;
            if (value is Array a)
            {
                var copy = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
                map[value] = copy;
                for (int i = 0; i < a.Length; i++) copy.SetValue(CopyValue(a.GetValue(i), map, false), i);
                return copy;
            }
            if (value is IList list && value.GetType().IsGenericType)
            {
                var copy = (IList)Activator.CreateInstance(value.GetType());
                map[value] = copy;
                foreach (object item in list) copy.Add(CopyValue(item, map, false));
                return copy;
            }
            if (value is IDictionary dict && value.GetType().IsGenericType)
            {
                var copy = (IDictionary)Activator.CreateInstance(value.GetType());
                map[value] = copy;
                foreach (DictionaryEntry e in dict) copy[e.Key] = CopyValue(e.Value, map, false);
                return copy;
            }
            if (deep || value.GetType().IsSerializable || value.GetType().IsDefined(typeof(CompilerGeneratedAttribute), false))
            {
                object copy = RuntimeHelpers.GetUninitializedObject(value.GetType());
                map[value] = copy;
                for (Type t = value.GetType(); t != null && t != typeof(object); t = t.BaseType)
                    foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        f.SetValue(copy, CopyValue(f.GetValue(value), map, false));
                return copy;
            }
            return value;
        }
    }

    public class YieldInstruction { }
    /// <summary>
    /// This class derives from YieldInstruction, has no keepWaiting and is handled by the coroutine
    /// stepper; Unity's WaitForSecondsRealtime is a CustomYieldInstruction.
    /// </summary>
    public class WaitForSeconds : YieldInstruction { internal float seconds; public WaitForSeconds(float seconds) { this.seconds = seconds; } }
    public class WaitForSecondsRealtime : YieldInstruction { internal float seconds; public WaitForSecondsRealtime(float time) { seconds = time; } }
    public class WaitForFixedUpdate : YieldInstruction { }
    /// <summary>
    /// Advance has no case for this yield, so the routine resumes at the next coroutine step for
    /// Update, as after yield return null; Unity resumes it at the end of the frame, after
    /// rendering.
    /// </summary>
    public class WaitForEndOfFrame : YieldInstruction { }
    public abstract class CustomYieldInstruction : IEnumerator
    {
        public abstract bool keepWaiting { get; }
        public object Current { get { return null; } }
        public bool MoveNext() { return keepWaiting; }
        public void Reset() { }
    }
    public class WaitUntil : CustomYieldInstruction
    {
        readonly Func<bool> predicate;
        public WaitUntil(Func<bool> predicate) { this.predicate = predicate; }
        public override bool keepWaiting { get { return !predicate(); } }
    }
    public class WaitWhile : CustomYieldInstruction
    {
        readonly Func<bool> predicate;
        public WaitWhile(Func<bool> predicate) { this.predicate = predicate; }
        public override bool keepWaiting { get { return predicate(); } }
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal string methodName;
        internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal Func<bool> waiting;
        internal bool fixedWait, done;
        internal int tick;
    }

    internal static class Coroutines
    {
        internal static readonly List<Coroutine> all = new List<Coroutine>();

        internal static Coroutine Start(MonoBehaviour owner, IEnumerator routine, string methodName)
        {
            if (routine == null) return null;
            if (!owner.gameObject.activeInHierarchy)
            {
                Debug.LogWarning("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
                return null;
            }
            var co = new Coroutine { owner = owner, routine = routine, methodName = methodName };
            co.stack.Push(routine);
            all.Add(co);
            Advance(co);
            return co;
        }

        internal static void Stop(MonoBehaviour owner, Func<Coroutine, bool> which)
        {
            foreach (Coroutine co in all.Where(c => c.owner == (object)owner && which(c)).ToList()) { co.done = true; all.Remove(co); }
        }

        internal static void Step(bool fixedStep)
        {
            foreach (Coroutine co in all.ToList())
            {
                if (co.done) continue;
                if (co.owner.destroyed || !co.owner.owner.activeInHierarchy) { co.done = true; all.Remove(co); continue; }
                if (co.fixedWait != fixedStep) continue;
                if (co.tick == Time.tick || co.waiting != null && co.waiting()) continue;
                Advance(co);
            }
        }

        static void Advance(Coroutine co)
        {
            co.tick = Time.tick;
            while (!co.done)
            {
                IEnumerator top = co.stack.Peek();
                bool more;
                try { more = top.MoveNext(); }
                catch (Exception e) { Debug.LogException(e); more = false; co.stack.Clear(); }
                if (co.done) return;
                if (!more)
                {
                    if (co.stack.Count > 0) co.stack.Pop();
                    if (co.stack.Count == 0) { co.done = true; all.Remove(co); return; }
                    continue;
                }
                object y = top.Current;
                co.waiting = null; co.fixedWait = false;
                switch (y)
                {
                    case WaitForSeconds w: { float until = Time.time + w.seconds; co.waiting = () => Time.time < until; break; }
                    case WaitForSecondsRealtime w: { float until = Time.realtimeSinceStartup + w.seconds; co.waiting = () => Time.realtimeSinceStartup < until; break; }
                    case WaitForFixedUpdate _: co.fixedWait = true; break;
                    case Coroutine other: co.waiting = () => !other.done; break;
                    case AsyncOperation op: co.waiting = () => !op.isDone; break;
                    case IEnumerator nested: co.stack.Push(nested); continue;
                }
                return;
            }
        }
    }
}
