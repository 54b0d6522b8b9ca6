// Stand-in for the Unity engine (UnityEngine): only the members this project calls, with plain behaviour.
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading;
using Map = System.Collections.Generic.Dictionary<UnityEngine.Object, UnityEngine.Object>;

namespace UnityEngine;

public class Object
{
    internal bool destroyed;
    string objectName;

    public string name
    {
        get => this is Component c ? c.go.name : objectName;
        set
        {
            if (this is Component c) c.go.name = value;
            else objectName = value;
        }
    }

    public static implicit operator bool(Object o) => o is not null && !o.destroyed;

    public static bool operator ==(Object a, Object b)
    {
        if (a is null) return b is null || b.destroyed;
        if (b is null) return a.destroyed;
        return ReferenceEquals(a, b);
    }

    public static bool operator !=(Object a, Object b) => !(a == b);
    public override bool Equals(object other) => ReferenceEquals(this, other);
    public override int GetHashCode() => base.GetHashCode();
    /// <summary>
    /// Gives only the name, whereas Unity's ToString adds the type in brackets after the name.
    /// </summary>
    public override string ToString() => name;

    /// <summary>
    /// Does nothing here; in Unity it keeps the object's root alive across scene loads.
    /// </summary>
    public static void DontDestroyOnLoad(Object target)
    {
    }

    public static T Instantiate<T>(T original) where T : Object => Instantiate(original, null);

    public static T Instantiate<T>(T original, Transform parent) where T : Object
    {
        var map = new Map();
        var source = original as GameObject ?? (original as Component)?.go;
        var root = Clone(source, parent, map);
        foreach (var pair in map)
        {
            if (pair.Key is Component c && c is not Transform) CopyFields(c, pair.Value, c.GetType(), map, 0);
        }
        if (root.activeInHierarchy) root.Activate(true);
        return (T)map[original];
    }

    /// <summary>
    /// Destroys at once, so OnDisable and OnDestroy run inside this call and the object compares
    /// equal to null straight after. Unity instead defers destruction to the end of the current
    /// frame and logs an error when asked to destroy a Transform; here that request is silently
    /// ignored.
    /// </summary>
    public static void Destroy(Object obj)
    {
        if (obj is null || obj.destroyed || obj is Transform) return;
        if (obj is GameObject g)
        {
            var tree = g.Tree(true);
            foreach (var b in tree.SelectMany(x => x.comps).OfType<Behaviour>().ToArray()) b.Disable();
            foreach (var x in tree)
            {
                foreach (var c in x.comps.ToArray()) Gone(c);
                x.destroyed = true;
                Engine.objects.Remove(x);
            }
            g.tr.p?.kids.Remove(g.tr);
            g.tr.p = null;
        }
        else if (obj is Component c)
        {
            (c as Behaviour)?.Disable();
            Gone(c);
            c.go.comps.Remove(c);
        }
        else obj.destroyed = true;
    }

    static void Gone(Component c)
    {
        if (c.destroyed) return;
        if (c is Behaviour b && b.awoken) b.Call("OnDestroy");
        c.destroyed = true;
    }

    static GameObject Clone(GameObject source, Transform parent, Map map)
    {
        // The clone keeps the source's name exactly, whereas Unity appends "(Clone)" to the name
        // of the instantiated root.
        var g = new GameObject(source.name) { self = source.self };
        g.tr.localPosition = source.tr.localPosition;
        g.tr.localScale = source.tr.localScale;
        if (parent is not null)
        {
            g.tr.p = parent;
            parent.kids.Add(g.tr);
        }
        map[source] = g;
        map[source.tr] = g.tr;
        foreach (var c in source.comps)
        {
            if (c is Transform) continue;
            var n = (Component)Activator.CreateInstance(c.GetType(), true);
            n.go = g;
            g.comps.Add(n);
            map[c] = n;
        }
        foreach (var k in source.tr.kids) Clone(k.go, g.tr, map);
        return g;
    }

    static void CopyFields(object source, object target, Type type, Map map, int depth)
    {
        for (var t = type; t is not null && t != typeof(object); t = t.BaseType)
        {
            foreach (var f in t.GetFields(Engine.All))
            {
                if ((f.IsPublic || f.IsDefined(typeof(SerializeField), false)) && !f.IsInitOnly && !f.IsDefined(typeof(NonSerializedAttribute), false) && Serialized(f.FieldType))
                    f.SetValue(target, CopyValue(f.GetValue(source), f.FieldType, map, depth));
            }
        }
    }

    static bool Serialized(Type t)
    {
        if (t.IsArray) t = t.GetElementType();
        else if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) t = t.GetGenericArguments()[0];
        return t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t)
            || t.IsDefined(typeof(SerializableAttribute), false) && !t.IsAbstract && !t.IsGenericType
            && !typeof(Delegate).IsAssignableFrom(t) && t.Namespace?.StartsWith("System") != true;
    }

    static object CopyValue(object value, Type type, Map map, int depth)
    {
        if (value is null || type.IsPrimitive || type.IsEnum || value is string) return value;
        if (value is Object o) return map.TryGetValue(o, out var mapped) ? mapped : o;
        if (value is Array array)
        {
            var e = type.GetElementType();
            var copy = Array.CreateInstance(e, array.Length);
            for (int i = 0; i < array.Length; i++) copy.SetValue(CopyValue(array.GetValue(i), e, map, depth), i);
            return copy;
        }
        if (value is IList list)
        {
            var e = type.GetGenericArguments()[0];
            var copy = (IList)Activator.CreateInstance(type);
            foreach (var x in list) copy.Add(CopyValue(x, e, map, depth));
            return copy;
        }
        if (depth > 10) return null;
        var made = Activator.CreateInstance(type, true);
        CopyFields(value, made, type, map, depth + 1);
        return made;
    }
}

public class GameObject : Object
{
    internal readonly List<Component> comps = new();
    internal readonly Transform tr;
    internal bool self = true;

    public GameObject() : this("New Game Object")
    {
    }

    public GameObject(string name)
    {
        this.name = name;
        tr = new Transform { go = this };
        comps.Add(tr);
        Engine.objects.Add(this);
    }

    public Transform transform => tr;
    public GameObject gameObject => this;
    public bool activeSelf => self;
    public bool activeInHierarchy => self && (tr.p is null || tr.p.go.activeInHierarchy);

    public void SetActive(bool value)
    {
        if (self == value || destroyed) return;
        bool was = activeInHierarchy;
        self = value;
        if (was != activeInHierarchy) Activate(value);
    }

    public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

    public Component AddComponent(Type componentType)
    {
        var c = (Component)Activator.CreateInstance(componentType, true);
        c.go = this;
        comps.Add(c);
        if (activeInHierarchy) (c as Behaviour)?.Wake();
        return c;
    }

    public T GetComponent<T>() => comps.OfType<T>().FirstOrDefault();
    public Component GetComponent(Type type) => comps.FirstOrDefault(type.IsInstanceOfType);
    public T[] GetComponents<T>() => comps.OfType<T>().ToArray();

    public T[] GetComponentsInChildren<T>(bool includeInactive = false) =>
        (includeInactive || activeInHierarchy ? Tree(includeInactive) : new List<GameObject>()).SelectMany(g => g.comps.OfType<T>()).ToArray();

    /// <summary>
    /// Walks the parents regardless of whether they are active. In Unity, this overload skips
    /// components on inactive GameObjects unless includeInactive is passed.
    /// </summary>
    public T GetComponentInParent<T>()
    {
        for (var t = tr; t is not null; t = t.p)
        {
            var c = t.go.comps.OfType<T>().FirstOrDefault();
            if (c is not null) return c;
        }
        return default;
    }

    public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
    {
        bool received = false;
        foreach (var c in comps.OfType<MonoBehaviour>().ToArray())
        {
            MethodInfo m = null;
            for (var t = c.GetType(); m is null && t is not null; t = t.BaseType)
                m = t.GetMethods(Engine.All).FirstOrDefault(x => x.Name == methodName && x.GetParameters().Length <= 1);
            if (m is null) continue;
            received = true;
            Engine.Run(c, m, m.GetParameters().Length == 1 ? new[] { value } : Array.Empty<object>());
        }
        if (!received && options == SendMessageOptions.RequireReceiver) Debug.LogError($"SendMessage {methodName} has no receiver on {name}!");
    }

    public static GameObject Find(string path)
    {
        var roots = Engine.objects.Where(g => g.tr.p is null && g.self).ToArray();
        int slash = path.IndexOf('/');
        if (slash < 0) return roots.SelectMany(r => r.Tree(false)).FirstOrDefault(g => g.name == path);
        var rest = path.Substring(slash + 1);
        return roots.Where(r => r.name == path.Substring(0, slash)).Select(r => r.tr.Find(rest))
            .FirstOrDefault(t => t is not null && t.go.activeInHierarchy)?.go;
    }

    internal List<GameObject> Tree(bool inactive)
    {
        var list = new List<GameObject>();
        Walk(list, inactive);
        return list;
    }

    void Walk(List<GameObject> list, bool inactive)
    {
        list.Add(this);
        foreach (var k in tr.kids) if (inactive || k.go.self) k.go.Walk(list, inactive);
    }

    internal void Activate(bool on)
    {
        foreach (var b in Tree(false).SelectMany(g => g.comps).OfType<Behaviour>().ToArray())
        {
            if (on) b.Wake();
            else b.Disable();
        }
    }
}

public class Component : Object
{
    internal GameObject go;

    public GameObject gameObject => go;
    public Transform transform => go.tr;
    public T GetComponent<T>() => go.GetComponent<T>();
    public Component GetComponent(Type type) => go.GetComponent(type);
    public T[] GetComponents<T>() => go.GetComponents<T>();
    public T[] GetComponentsInChildren<T>(bool includeInactive = false) => go.GetComponentsInChildren<T>(includeInactive);
    public T GetComponentInParent<T>() => go.GetComponentInParent<T>();

    public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver) =>
        go.SendMessage(methodName, value, options);
}

public class Transform : Component
{
    internal Transform p;
    internal readonly List<Transform> kids = new();

    internal Transform()
    {
    }

    public Vector3 localPosition { get; set; }
    public Vector3 localScale { get; set; } = Vector3.one;
    public Transform parent { get => p; set => SetParent(value); }
    public int childCount => kids.Count;
    public Transform GetChild(int index) => kids[index];
    public int GetSiblingIndex() => p is null ? 0 : p.kids.IndexOf(this);

    /// <summary>
    /// World position here is only the sum of the local positions up the chain. Unity also applies
    /// each parent's rotation and scale, so the two disagree for any scaled parent; for example, a
    /// parent scaled by 2 still moves a child at local (1, 0, 0) by just 1 here.
    /// </summary>
    public Vector3 position
    {
        get => (p is null ? Vector3.zero : p.position) + localPosition;
        set => localPosition = value - (p is null ? Vector3.zero : p.position);
    }

    public void SetAsLastSibling()
    {
        if (p is null) return;
        p.kids.Remove(this);
        p.kids.Add(this);
    }

    public void SetParent(Transform parent) => SetParent(parent, true);

    /// <summary>
    /// worldPositionStays is ignored: localPosition is always kept, so the world position moves
    /// with the new parent. Unity adjusts localPosition when the flag is true so that the world
    /// position is preserved.
    /// </summary>
    public void SetParent(Transform parent, bool worldPositionStays)
    {
        if (ReferenceEquals(parent, p)) return;
        bool was = go.activeInHierarchy;
        p?.kids.Remove(this);
        p = parent;
        parent?.kids.Add(this);
        if (was != go.activeInHierarchy) go.Activate(!was);
    }

    public Transform Find(string path)
    {
        var t = this;
        foreach (var part in path.Split('/'))
        {
            t = t.kids.FirstOrDefault(k => k.name == part);
            if (t is null) return null;
        }
        return t;
    }
}

public class Behaviour : Component
{
    [SerializeField]
    bool m_Enabled = true;
    internal bool awoken, started, on;

    public bool enabled
    {
        get => m_Enabled;
        set
        {
            m_Enabled = value;
            if (value) Enable();
            else Disable();
        }
    }

    internal void Wake()
    {
        if (destroyed) return;
        if (!awoken)
        {
            awoken = true;
            Call("Awake");
        }
        Enable();
    }

    void Enable()
    {
        if (on || destroyed || !m_Enabled || !awoken || !go.activeInHierarchy) return;
        on = true;
        Call("OnEnable");
    }

    internal void Disable()
    {
        if (!on) return;
        on = false;
        Call("OnDisable");
    }

    internal void Call(string message, params object[] args)
    {
        var m = Engine.Find(GetType(), message, args);
        if (m is not null) Engine.Run(this, m, args);
    }
}

public class MonoBehaviour : Behaviour
{
    public void Invoke(string methodName, float time) => InvokeRepeating(methodName, time, -1);

    public void InvokeRepeating(string methodName, float time, float repeatRate) =>
        Engine.invokes.Add(new Engine.Invocation { target = this, method = methodName, due = Time.time + time, rate = repeatRate });

    public void CancelInvoke() => Engine.invokes.RemoveAll(i => ReferenceEquals(i.target, this));
    public static void print(object message) => Console.WriteLine(message);
}

public static class Time
{
    public static float time { get; internal set; }
    public static float deltaTime { get; internal set; }
}

public static class Engine
{
    internal const BindingFlags All = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
    internal static readonly List<GameObject> objects = new();
    internal static readonly List<Invocation> invokes = new();
    static readonly Loop loop = new();
    static readonly ConcurrentDictionary<(Type, string, int), MethodInfo> methods = new();

    public static void Step(float deltaTime)
    {
        SynchronizationContext.SetSynchronizationContext(loop);
        Time.deltaTime = deltaTime;
        Time.time += deltaTime;
        var all = objects.SelectMany(g => g.comps).OfType<Behaviour>().ToArray();
        foreach (var b in all)
        {
            if (!b.on || b.started) continue;
            b.started = true;
            b.Call("Start");
        }
        foreach (var b in all) if (b.on && b.started) b.Call("Update");
        foreach (var i in invokes.ToArray())
        {
            if (!invokes.Contains(i)) continue;
            if (i.target.destroyed) invokes.Remove(i);
            if (i.target.destroyed || Time.time + 1e-4f < i.due || !i.target.go.activeInHierarchy) continue;
            if (i.rate < 0) invokes.Remove(i);
            else i.due += i.rate;
            i.target.Call(i.method);
        }
        loop.Drain();
    }

    public static void Clear()
    {
        foreach (var g in objects.ToArray()) if (g.tr.p is null) Object.Destroy(g);
        objects.Clear();
        invokes.Clear();
        loop.Clear();
        Resources.Reset();
        Time.time = Time.deltaTime = 0;
    }

    public static void SendToAll(string message, params object[] args)
    {
        foreach (var b in objects.Where(g => g.activeInHierarchy).SelectMany(g => g.comps).OfType<Behaviour>().ToArray())
            if (!b.destroyed) b.Call(message, args);
    }

    internal static MethodInfo Find(Type type, string name, object[] args) =>
        methods.GetOrAdd((type, name, args.Length), key =>
        {
            var types = Type.GetTypeArray(args);
            for (var t = type; t is not null; t = t.BaseType)
            {
                var m = t.GetMethod(name, All, null, types, null);
                if (m is not null) return m;
            }
            return null;
        });

    internal static void Run(object target, MethodInfo method, object[] args)
    {
        SynchronizationContext.SetSynchronizationContext(loop);
        Try(() => method.Invoke(target, args));
    }

    static void Try(Action action)
    {
        try
        {
            action();
        }
        catch (Exception e)
        {
            Debug.LogError((e as TargetInvocationException)?.InnerException ?? e);
        }
    }

    internal sealed class Invocation
    {
        internal MonoBehaviour target;
        internal string method;
        internal float due, rate;
    }

    sealed class Loop : SynchronizationContext
    {
        readonly ConcurrentQueue<(SendOrPostCallback, object)> queue = new();

        public override void Post(SendOrPostCallback d, object state) => queue.Enqueue((d, state));
        public override void Send(SendOrPostCallback d, object state) => queue.Enqueue((d, state));
        public override SynchronizationContext CreateCopy() => this;
        internal void Clear() => queue.Clear();

        internal void Drain()
        {
            while (queue.TryDequeue(out var work)) Try(() => work.Item1(work.Item2));
        }
    }
}
