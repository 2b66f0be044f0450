// Plain stand-in for the Unity engine: objects, components, scripts and their life cycle.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Debug
    {
        public static List<string> Lines = new List<string>();

        /// <summary>
        /// Lines go to the console and to Lines, with warnings, errors and exceptions marked only
        /// by a text prefix and no stack trace, unlike Unity's log.
        /// </summary>
        static void Write(string line)
        {
            Console.WriteLine(line);
            lock (Lines) Lines.Add(line);
        }

        public static void Log(object message) { Write(message == null ? "Null" : message.ToString()); }
        public static void LogWarning(object message) { Write("Warning: " + message); }
        public static void LogError(object message) { Write("Error: " + message); }
        public static void LogException(Exception exception, Object context = null) { Write("Exception: " + exception); }
        public static void LogFormat(string format, params object[] args) { Write(string.Format(format, args)); }
    }

    public static class Time
    {
        /// <summary>
        /// Plain fields that only Engine.RunFrame moves, in fixed steps of FrameTime; timeScale is
        /// never applied, whereas Unity scales time and deltaTime by it.
        /// </summary>
        public static float time, deltaTime, unscaledDeltaTime, unscaledTime, realtimeSinceStartup, timeScale = 1f, fixedDeltaTime = 0.02f;
        public static int frameCount;
    }

    public class Object
    {
        static int nextId;
        readonly int id = ++nextId;
        internal bool destroyed;
        string objectName = "";

        public virtual string name { get { return objectName; } set { objectName = value; } }

        public int GetInstanceID() { return id; }

        public override string ToString() { return name + " (" + GetType().FullName + ")"; }

        public override bool Equals(object other) { return other is Object o ? this == o : other == null && destroyed; }

        public override int GetHashCode() { return id; }

        public static implicit operator bool(Object obj) { return !ReferenceEquals(obj, null) && !obj.destroyed; }

        public static bool operator ==(Object a, Object b)
        {
            bool aNull = !a, bNull = !b;
            if (aNull || bNull)
                return aNull && bNull;
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) { return !(a == b); }

        public static void Destroy(Object obj, float t = 0f)
        {
            if (!obj)
                return;
            // Outside RunFrame the object goes at once, while Unity always waits at least until
            // the end of the frame; queued objects are removed after LateUpdate and the
            // end-of-frame coroutines.
            if (t > 0f || Engine.inFrame)
                Engine.destroyQueue.Add((obj, Time.time + t));
            else
                DestroyImmediate(obj);
        }

        public static void DestroyImmediate(Object obj)
        {
            if (!obj)
                return;
            // Destroying a Transform removes its whole GameObject here, where Unity refuses and
            // logs an error.
            if (obj is GameObject go)
                Engine.DestroyGameObject(go);
            else if (obj is Transform t)
                Engine.DestroyGameObject(t.gameObject);
            else if (obj is Component c)
            {
                Engine.EndComponent(c);
                c.gameObject.components.Remove(c);
            }
            else
                obj.destroyed = true;
        }

        public static T Instantiate<T>(T original) where T : Object { return Engine.Clone(original, null, null, null); }
        public static T Instantiate<T>(T original, Transform parent) where T : Object { return Engine.Clone(original, parent, null, null); }
        /// <summary>
        /// worldPositionStays is ignored: the copy is always placed relative to parent, which Unity
        /// does only when the flag is false.
        /// </summary>
        public static T Instantiate<T>(T original, Transform parent, bool worldPositionStays) where T : Object { return Engine.Clone(original, parent, null, null); }
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object { return Engine.Clone(original, null, position, rotation); }
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation, Transform parent) where T : Object { return Engine.Clone(original, parent, position, rotation); }

        public static T FindObjectOfType<T>() where T : Object { return (T)FindObjectOfType(typeof(T)); }

        public static Object FindObjectOfType(Type type) { return Engine.FindAll(type).FirstOrDefault(); }

        public static T[] FindObjectsOfType<T>() where T : Object { return Engine.FindAll(typeof(T)).Cast<T>().ToArray(); }

        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject ?? (target as Component)?.gameObject;
            // The root of the given object is marked, whereas Unity accepts only root objects and
            // warns about any other.
            if (go)
                go.transform.root.gameObject.keptOnLoad = true;
        }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool assetRoot, keptOnLoad;
        bool active = true;
        public int layer;
        /// <summary>
        /// Any string is accepted, unlike Unity, which throws for a tag that is not defined.
        /// </summary>
        public string tag = "Untagged";
        public bool isStatic;

        public GameObject() : this("New Game Object") { }

        public GameObject(string name, params Type[] components)
        {
            this.name = name;
            components = components ?? new Type[0];
            this.components.Add(components.Contains(typeof(RectTransform)) ? new RectTransform() : new Transform());
            this.components[0].gameObject = this;
            Engine.objects.Add(this);
            foreach (Type type in components)
                if (type != typeof(RectTransform) && type != typeof(Transform))
                    AddComponent(type);
        }

        internal GameObject(string name, Transform transform)
        {
            this.name = name;
            components.Add(transform);
            transform.gameObject = this;
            Engine.objects.Add(this);
        }

        public Transform transform { get { return (Transform)components[0]; } }

        public GameObject gameObject { get { return this; } }

        internal bool IsAsset { get { return transform.root.gameObject.assetRoot; } }

        public bool activeSelf { get { return active; } }

        public bool activeInHierarchy
        {
            get
            {
                if (destroyed || !active)
                    return false;
                Transform parent = transform.parent;
                return parent == null ? !assetRoot : parent.gameObject.activeInHierarchy;
            }
        }

        internal void SetActiveSilently(bool value) { active = value; }

        public void SetActive(bool value)
        {
            if (active == value || destroyed)
                return;
            active = value;
            Engine.Refresh(this);
        }

        public T GetComponent<T>() { return components.OfType<T>().FirstOrDefault(); }

        public Component GetComponent(Type type) { return components.FirstOrDefault(type.IsInstanceOfType); }

        public T[] GetComponents<T>() { return components.OfType<T>().ToArray(); }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

        public Component AddComponent(Type type)
        {
            if (type == typeof(RectTransform))
            {
                if (transform is RectTransform existing)
                    return existing;
                RectTransform rect = new RectTransform();
                rect.CopyFrom(transform, true);
                components[0] = rect;
                rect.gameObject = this;
                return rect;
            }
            // RequireComponent is not honoured, unlike Unity, which adds the required components
            // first.
            Component component = (Component)Activator.CreateInstance(type, true);
            component.gameObject = this;
            components.Add(component);
            Engine.Refresh(this, component);
            return component;
        }

        internal IEnumerable<GameObject> Visible(bool includeInactive)
        {
            if (!includeInactive && !activeInHierarchy)
                yield break;
            yield return this;
            foreach (Transform child in transform.children.ToList())
                if (includeInactive || child.gameObject.activeSelf)
                    foreach (GameObject go in child.gameObject.Visible(includeInactive))
                        yield return go;
        }

        public T GetComponentInChildren<T>(bool includeInactive = false) { return GetComponentsInChildren<T>(includeInactive).FirstOrDefault(); }

        public T[] GetComponentsInChildren<T>(bool includeInactive = false) { return Visible(includeInactive).SelectMany(go => go.components.OfType<T>()).ToArray(); }

        public T GetComponentInParent<T>()
        {
            for (Transform t = transform; t != null; t = t.parent)
            {
                T found = t.gameObject.GetComponent<T>();
                if (found != null)
                    return found;
            }
            return default(T);
        }

        public static GameObject Find(string name)
        {
            string[] path = name.Trim('/').Split('/');
            foreach (GameObject go in Engine.objects.ToList())
            {
                if (go.destroyed || go.name != path[path.Length - 1] || !go.activeInHierarchy)
                    continue;
                Transform t = go.transform;
                int i = path.Length - 2;
                for (; i >= 0 && t.parent != null && t.parent.name == path[i]; i--)
                    t = t.parent;
                if (i < 0 && (!name.StartsWith("/") || t.parent == null))
                    return go;
            }
            return null;
        }

        public void SendMessage(string methodName, object value = null)
        {
            if (!activeInHierarchy)
                return;
            bool received = false;
            foreach (Component c in components.ToList())
                if (c is MonoBehaviour mb)
                    received |= Engine.Call(mb, methodName, value);
            if (!received)
                Debug.LogError("SendMessage " + methodName + " has no receiver!");
        }
    }

    public class Component : Object
    {
        internal GameObject owner;

        public GameObject gameObject { get { return owner; } internal set { owner = value; } }

        public Transform transform { get { return owner.transform; } }

        public string tag { get { return owner.tag; } set { owner.tag = value; } }

        public override string name { get { return owner.name; } set { owner.name = value; } }

        public T GetComponent<T>() { return owner.GetComponent<T>(); }
        public Component GetComponent(Type type) { return owner.GetComponent(type); }
        public T[] GetComponents<T>() { return owner.GetComponents<T>(); }
        public T GetComponentInChildren<T>(bool includeInactive = false) { return owner.GetComponentInChildren<T>(includeInactive); }
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) { return owner.GetComponentsInChildren<T>(includeInactive); }
        public T GetComponentInParent<T>() { return owner.GetComponentInParent<T>(); }
        public void SendMessage(string methodName, object value = null) { owner.SendMessage(methodName, value); }
    }

    public class Behaviour : Component
    {
        internal bool enabledField = true;

        public bool enabled
        {
            get { return enabledField; }
            set
            {
                if (enabledField == value)
                    return;
                enabledField = value;
                Engine.Refresh(gameObject, this);
            }
        }

        public bool isActiveAndEnabled { get { return enabledField && gameObject.activeInHierarchy; } }
    }

    public class YieldInstruction { }

    public sealed class Coroutine : YieldInstruction
    {
        internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal MonoBehaviour owner;
        internal object waitFor;
        internal float resumeAt;
        internal int steppedFrame;
        internal bool done;
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction { }

    public abstract class CustomYieldInstruction : IEnumerator
    {
        public abstract bool keepWaiting { get; }
        public object Current { get { return null; } }
        public bool MoveNext() { return keepWaiting; }
        public void Reset() { }
    }

    public sealed class WaitUntil : CustomYieldInstruction
    {
        readonly Func<bool> predicate;
        public WaitUntil(Func<bool> predicate) { this.predicate = predicate; }
        public override bool keepWaiting { get { return !predicate(); } }
    }

    public sealed class WaitWhile : CustomYieldInstruction
    {
        readonly Func<bool> predicate;
        public WaitWhile(Func<bool> predicate) { this.predicate = predicate; }
        public override bool keepWaiting { get { return predicate(); } }
    }

    public class AsyncOperation : YieldInstruction
    {
        internal bool finished;
        public virtual bool isDone { get { return finished; } }
        public virtual float progress { get { return isDone ? 1f : 0f; } }
        public bool allowSceneActivation = true;
        public event Action<AsyncOperation> completed;
        internal void Finish() { finished = true; completed?.Invoke(this); }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started, live;

        public static void print(object message) { Debug.Log(message); }

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            if (!gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + name + "' is inactive!");
                return null;
            }
            Coroutine coroutine = new Coroutine { owner = this };
            coroutine.stack.Push(routine);
            Engine.coroutines.Add(coroutine);
            Engine.Step(coroutine);
            return coroutine;
        }

        public Coroutine StartCoroutine(string methodName) { return StartCoroutine((IEnumerator)Engine.Method(GetType(), methodName).Invoke(this, null)); }

        public void StopCoroutine(Coroutine routine) { if (routine != null) routine.done = true; }

        public void StopCoroutine(IEnumerator routine)
        {
            foreach (Coroutine c in Engine.coroutines)
                if (c.owner == this && c.stack.Contains(routine))
                    c.done = true;
        }

        public void StopAllCoroutines()
        {
            foreach (Coroutine c in Engine.coroutines)
                if (ReferenceEquals(c.owner, this))
                    c.done = true;
        }

        public void Invoke(string methodName, float time) { Engine.invokes.Add(new Engine.Invocation { owner = this, method = methodName, at = Time.time + time, repeat = -1f }); }

        public void InvokeRepeating(string methodName, float time, float repeatRate) { Engine.invokes.Add(new Engine.Invocation { owner = this, method = methodName, at = Time.time + time, repeat = repeatRate }); }

        public void CancelInvoke() { Engine.invokes.RemoveAll(i => ReferenceEquals(i.owner, this)); }

        public void CancelInvoke(string methodName) { Engine.invokes.RemoveAll(i => ReferenceEquals(i.owner, this) && i.method == methodName); }

        public bool IsInvoking(string methodName) { return Engine.invokes.Any(i => ReferenceEquals(i.owner, this) && i.method == methodName); }
    }

    public static class Engine
    {
        public const float FrameTime = 1f / 30f;
        public static readonly Dictionary<string, string> HostMap = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
        public static event Action FrameStarted;
        public static event Action OnReset;

        internal static bool inFrame;
        internal static int building;
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<Invocation> invokes = new List<Invocation>();
        internal static readonly List<(Object obj, float at)> destroyQueue = new List<(Object, float)>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

        internal class Invocation
        {
            public MonoBehaviour owner;
            public string method;
            public float at, repeat;
        }

        public static GameObject Prefab(string name)
        {
            GameObject go = new GameObject(name);
            go.assetRoot = true;
            return go;
        }

        public static void Reset()
        {
            foreach (GameObject go in objects)
            {
                go.destroyed = true;
                foreach (Component c in go.components)
                    c.destroyed = true;
            }
            objects.Clear();
            coroutines.Clear();
            invokes.Clear();
            destroyQueue.Clear();
            inFrame = false;
            building = 0;
            Time.time = Time.unscaledTime = Time.realtimeSinceStartup = Time.deltaTime = Time.unscaledDeltaTime = 0f;
            Time.frameCount = 0;
            SceneManagement.SceneManager.Reset();
            Random.Reset();
            OnReset?.Invoke();
        }

        public static void RunFor(float seconds)
        {
            int frames = Mathf.Max(1, (int)Math.Round(seconds / FrameTime));
            for (int i = 0; i < frames; i++)
                RunFrame();
        }

        /// <summary>
        /// Stands in for Unity's player loop: frames are a fixed FrameTime long and run Start,
        /// Update, due Invoke calls, coroutines, LateUpdate, end-of-frame coroutines and due
        /// destroys, with no FixedUpdate, physics or rendering.
        /// </summary>
        public static void RunFrame()
        {
            inFrame = true;
            Time.deltaTime = Time.unscaledDeltaTime = FrameTime;
            Time.frameCount++;
            Time.time = Time.unscaledTime = Time.realtimeSinceStartup = Time.frameCount * FrameTime;
            FrameStarted?.Invoke();
            for (bool more = true; more;)
            {
                more = false;
                foreach (MonoBehaviour mb in Behaviours().Where(b => b.live && !b.started).ToList())
                {
                    more = true;
                    mb.started = true;
                    Call(mb, "Start", null);
                }
            }
            foreach (MonoBehaviour mb in Behaviours().Where(b => b.live && b.started).ToList())
                if (mb.live)
                    Call(mb, "Update", null);
            foreach (Invocation invocation in invokes.Where(i => i.at <= Time.time + 1e-4f).ToList())
            {
                if (invocation.repeat < 0f)
                    invokes.Remove(invocation);
                else
                    invocation.at += Mathf.Max(invocation.repeat, FrameTime);
                if (invocation.owner)
                    Call(invocation.owner, invocation.method, null);
            }
            StepAll(false);
            foreach (MonoBehaviour mb in Behaviours().Where(b => b.live && b.started).ToList())
                if (mb.live)
                    Call(mb, "LateUpdate", null);
            StepAll(true);
            foreach (var pending in destroyQueue.Where(d => d.at <= Time.time + 1e-4f).ToList())
            {
                destroyQueue.Remove(pending);
                Object.DestroyImmediate(pending.obj);
            }
            inFrame = false;
            SceneManagement.SceneManager.LoadPending();
        }

        static IEnumerable<MonoBehaviour> Behaviours() { return objects.ToList().SelectMany(go => go.components.OfType<MonoBehaviour>()); }

        internal static IEnumerable<Object> FindAll(Type type)
        {
            return objects.Where(go => go.activeInHierarchy).SelectMany(go => type == typeof(GameObject) ? new Object[] { go } : go.components.Where(type.IsInstanceOfType).ToArray<Object>());
        }

        internal static MethodInfo Method(Type type, string name)
        {
            if (methods.TryGetValue((type, name), out MethodInfo found))
                return found;
            for (Type t = type; t != null && found == null; t = t.BaseType)
                found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly).FirstOrDefault(m => m.Name == name && m.GetParameters().Length <= 1);
            return methods[(type, name)] = found;
        }

        public static bool Call(MonoBehaviour mb, string name, object value)
        {
            MethodInfo method = Method(mb.GetType(), name);
            if (method == null)
                return false;
            object[] args = method.GetParameters().Length == 0 ? null : new[] { value ?? DefaultArgument(method.GetParameters()[0].ParameterType) };
            try
            {
                object result = method.Invoke(mb, args);
                // Only Start and the two mouse messages are run as coroutines when they return
                // one, where Unity also accepts others such as the collision messages.
                if (result is IEnumerator routine && (name == "Start" || name == "OnMouseDown" || name == "OnMouseUp"))
                    mb.StartCoroutine(routine);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException);
            }
            return true;
        }

        static object DefaultArgument(Type type) { return type.IsValueType ? Activator.CreateInstance(type) : null; }

        internal static void Refresh(GameObject go, Component only = null)
        {
            if (building > 0 || go.destroyed)
                return;
            foreach (GameObject g in go.Visible(true).ToList())
            {
                bool active = g.activeInHierarchy;
                foreach (MonoBehaviour mb in g.components.OfType<MonoBehaviour>().ToList())
                {
                    if (only != null && only != mb)
                        continue;
                    if (active && !mb.awoken)
                    {
                        mb.awoken = true;
                        Call(mb, "Awake", null);
                    }
                    bool shouldLive = active && mb.enabledField && !mb.destroyed;
                    if (shouldLive == mb.live)
                        continue;
                    mb.live = shouldLive;
                    if (!active)
                        mb.StopAllCoroutines();
                    Call(mb, shouldLive ? "OnEnable" : "OnDisable", null);
                }
            }
        }

        internal static void RefreshAll()
        {
            foreach (GameObject go in objects.Where(o => o.transform.parent == null).ToList())
                Refresh(go);
        }

        internal static void EndComponent(Component c)
        {
            if (c is MonoBehaviour mb)
            {
                if (mb.live)
                {
                    mb.live = false;
                    Call(mb, "OnDisable", null);
                }
                mb.StopAllCoroutines();
                invokes.RemoveAll(i => ReferenceEquals(i.owner, mb));
                if (mb.awoken)
                    Call(mb, "OnDestroy", null);
            }
            c.destroyed = true;
        }

        internal static void DestroyGameObject(GameObject go)
        {
            foreach (Transform child in go.transform.children.ToList())
                DestroyGameObject(child.gameObject);
            foreach (Component c in go.components.ToList())
                EndComponent(c);
            go.transform.SetParent(null);
            go.destroyed = true;
            objects.Remove(go);
        }

        internal static void Step(Coroutine c)
        {
            c.steppedFrame = Time.frameCount;
            c.waitFor = null;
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
                    Debug.LogException(e);
                    c.done = true;
                    break;
                }
                if (!moved)
                {
                    c.stack.Pop();
                    c.done = c.stack.Count == 0;
                    continue;
                }
                object current = top.Current;
                if (current is IEnumerator nested && !(current is CustomYieldInstruction))
                {
                    c.stack.Push(nested);
                    continue;
                }
                c.waitFor = current;
                if (current is WaitForSeconds wait)
                    c.resumeAt = Time.time + wait.seconds;
                return;
            }
            coroutines.Remove(c);
        }

        static bool Ready(Coroutine c, bool endOfFrame)
        {
            object w = c.waitFor;
            if (w is WaitForEndOfFrame)
                return endOfFrame;
            if (endOfFrame || c.steppedFrame == Time.frameCount)
                return false;
            switch (w)
            {
                case WaitForSeconds _: return Time.time + 1e-4f >= c.resumeAt;
                case Coroutine other: return other.done;
                case CustomYieldInstruction custom: return !custom.keepWaiting;
                case AsyncOperation op: return op.isDone;
                default: return true;
            }
        }

        static void StepAll(bool endOfFrame)
        {
            foreach (Coroutine c in coroutines.ToList())
            {
                if (c.done || !c.owner || !c.owner.gameObject.activeInHierarchy)
                {
                    c.done = true;
                    coroutines.Remove(c);
                }
                else if (Ready(c, endOfFrame))
                    Step(c);
            }
        }

        internal static T Clone<T>(T original, Transform parent, Vector3? position, Quaternion? rotation) where T : Object
        {
            GameObject source = original as GameObject ?? (original as Component)?.gameObject;
            // Any other Object, such as a clip, comes back as the original itself, whereas Unity's
            // Instantiate returns a new copy.
            if (source == null)
                return (T)CloneValue(original, new Dictionary<object, object>());
            var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            building++;
            GameObject copy;
            try
            {
                copy = CopyTree(source, map);
                copy.name = source.name + "(Clone)";
                foreach (var pair in map.ToList())
                    if (pair.Key is Component from)
                        CopyFields(from, (Component)pair.Value, map);
                copy.transform.SetParent(parent, false);
                if (position.HasValue)
                    copy.transform.position = position.Value;
                if (rotation.HasValue)
                    copy.transform.rotation = rotation.Value;
            }
            finally
            {
                building--;
            }
            Refresh(copy);
            return (T)map[original];
        }

        static GameObject CopyTree(GameObject source, Dictionary<object, object> map)
        {
            Transform transform = source.transform is RectTransform ? new RectTransform() : new Transform();
            GameObject copy = new GameObject(source.name, transform) { layer = source.layer, tag = source.tag, isStatic = source.isStatic };
            copy.SetActiveSilently(source.activeSelf);
            transform.CopyFrom(source.transform, false);
            map[source] = copy;
            map[source.transform] = transform;
            foreach (Component c in source.components.Skip(1))
            {
                Component component = (Component)Activator.CreateInstance(c.GetType(), true);
                component.gameObject = copy;
                copy.components.Add(component);
                map[c] = component;
            }
            foreach (Transform child in source.transform.children)
                CopyTree(child.gameObject, map).transform.SetParent(transform, false);
            return copy;
        }

        static readonly Type[] coreTypes = { typeof(Object), typeof(Component), typeof(MonoBehaviour), typeof(Transform), typeof(RectTransform) };

        static void CopyFields(Component from, Component to, Dictionary<object, object> map)
        {
            if (from is Behaviour b)
                ((Behaviour)to).enabledField = b.enabledField;
            // Every writable instance field is copied, private ones too, unless it is marked
            // NonSerialized, whereas Unity copies only public and SerializeField fields;
            // references to objects inside the copied tree point to their copies, as in Unity.
            for (Type t = from.GetType(); !coreTypes.Contains(t) && t != typeof(Behaviour); t = t.BaseType)
                foreach (FieldInfo field in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (!field.IsDefined(typeof(NonSerializedAttribute)) && !field.IsInitOnly)
                        field.SetValue(to, CloneValue(field.GetValue(from), map));
        }

        /// <summary>
        /// Plain objects keep shared references and cycles through the map, where Unity copies
        /// serializable classes by value for each field; an object of a type that is not treated as
        /// serializable is handed over as the same reference, where Unity would not copy it at all.
        /// </summary>
        static object CloneValue(object value, Dictionary<object, object> map)
        {
            if (value == null || value is string || value.GetType().IsValueType)
                return value;
            if (map.TryGetValue(value, out object mapped))
                return mapped;
            if (value is Object)
                return value;
            if (value is Delegate d)
            {
                Delegate[] parts = d.GetInvocationList();
                if (parts.Length > 1)
                    return Delegate.Combine(parts.Select(p => (Delegate)CloneValue(p, map)).ToArray());
                return d.Target == null ? d : Delegate.CreateDelegate(d.GetType(), CloneValue(d.Target, map), d.Method);
            }
            if (value is Array array)
            {
                Array copy = (Array)array.Clone();
                map[value] = copy;
                for (int i = 0; i < copy.Length; i++)
                    copy.SetValue(CloneValue(array.GetValue(i), map), i);
                return copy;
            }
            Type type = value.GetType();
            if (value is IList list && type.IsGenericType)
            {
                IList copy = (IList)Activator.CreateInstance(type);
                map[value] = copy;
                foreach (object item in list)
                    copy.Add(CloneValue(item, map));
                return copy;
            }
            bool serializable = type.IsDefined(typeof(SerializableAttribute), false) || (type.BaseType != null && type.BaseType.Namespace == "UnityEngine.Events") || type.Namespace == "UnityEngine.Events" || type.Name.Contains("<>") || type.IsDefined(typeof(System.Runtime.CompilerServices.CompilerGeneratedAttribute));
            if (!serializable)
                return value;
            object clone = System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(type);
            map[value] = clone;
            for (Type t = type; t != null && t != typeof(object); t = t.BaseType)
                foreach (FieldInfo field in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    field.SetValue(clone, CloneValue(field.GetValue(value), map));
            return clone;
        }
    }
}
