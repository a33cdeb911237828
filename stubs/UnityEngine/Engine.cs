// Stand-in for Unity's scene and script runtime (UnityEngine): lifecycle, coroutines, Destroy, Instantiate; not Unity's code.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine
{
    internal static class Engine
    {
        internal static readonly List<GameObject> roots = new List<GameObject>();
        // Scene components in the order they were added.
        internal static readonly List<Component> components = new List<Component>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<Object> toDestroy = new List<Object>();
        internal static bool inFrame;

        internal static void Clear()
        {
            roots.Clear(); components.Clear(); coroutines.Clear(); toDestroy.Clear();
            inFrame = false;
        }

        // ---- messages: found by name whatever their access, up the class chain ----

        const BindingFlags Declared = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
        static readonly Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();

        internal static MethodInfo Method(Type type, string name, int parameters)
        {
            var key = (type, name, parameters);
            if (methods.TryGetValue(key, out var found)) return found;
            for (var t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(object) && found == null; t = t.BaseType)
                foreach (var m in t.GetMethods(Declared))
                    if (m.Name == name && m.GetParameters().Length == parameters && !m.ContainsGenericParameters) { found = m; break; }
            return methods[key] = found;
        }

        // Invokes, rethrowing what the method threw.
        internal static object Invoke(object target, MethodInfo m, object[] args)
        {
            try { return m.Invoke(target, args); }
            catch (TargetInvocationException e) { ExceptionDispatchInfo.Capture(e.InnerException).Throw(); throw; }
        }

        // Invokes, reporting an exception instead of throwing it; the frame goes on.
        internal static object Call(object target, MethodInfo m, object[] args)
        {
            try { return Invoke(target, m, args); }
            catch (Exception e) { Player.Report(e); return null; }
        }

        internal static void Send(MonoBehaviour b, string message, params object[] args)
        {
            var m = Method(b.GetType(), message, args.Length);
            if (m == null) return;
            var r = Call(b, m, args.Length == 0 ? null : args);
            // Any message that returns IEnumerator runs as a coroutine here; Unity allows that
            // only for some messages, such as Start, and not for Update.
            if (r is IEnumerator routine) StartCoroutine(b, routine, null);
        }

        internal static bool Alive(Component c) { return !c.destroyed && c.go.inScene && c.go.activeInHierarchy; }

        // ---- scene membership and activation ----

        // A component added to a scene object: Awake now when the object is active.
        internal static void Added(Component c)
        {
            components.Add(c);
            if (c is MonoBehaviour b && c.go.activeInHierarchy) Awake(b);
        }

        static void Awake(MonoBehaviour b)
        {
            if (b.awoken) return;
            b.awoken = true;
            Send(b, "Awake");
        }

        static IEnumerable<GameObject> Tree(GameObject g)
        {
            yield return g;
            foreach (var c in g.transform.children.ToArray())
                foreach (var d in Tree(c.go)) yield return d;
        }

        // Behaviours under g that are not awake yet get Awake (first activation, Instantiate).
        internal static void Activated(GameObject g)
        {
            foreach (var o in Tree(g))
            {
                if (!o.activeInHierarchy || o.destroyed) continue;
                foreach (var c in o.components.ToArray())
                    if (c is MonoBehaviour b && !b.destroyed) Awake(b);
            }
        }

        // Deactivating stops the coroutines of the behaviours under it.
        internal static void Deactivated(GameObject g)
        {
            var under = new HashSet<GameObject>(Tree(g), ReferenceEqualityComparer.Instance);
            foreach (var co in coroutines.ToArray())
                if (under.Contains(co.owner.go)) Stop(co);
        }

        // After SetParent: g's tree joins the scene or the prefab world of its new parent, and is
        // activated or deactivated when that changed (wasActive: active in the scene before).
        internal static void Reparented(GameObject g, bool inScene, bool wasActive)
        {
            if (g.transform.parent == null && inScene && !roots.Contains(g)) roots.Add(g);
            if (g.inScene != inScene)
                foreach (var o in Tree(g))
                {
                    o.inScene = inScene;
                    foreach (var c in o.components)
                        if (inScene) components.Add(c); else components.Remove(c);
                }
            if (inScene && g.activeInHierarchy) Activated(g);
            else if (wasActive) Deactivated(g);
        }

        internal static GameObject FindActive(GameObject g, string name)
        {
            if (!g.active || g.destroyed) return null;
            if (g.name == name) return g;
            foreach (var c in g.transform.children.ToArray())
            {
                var f = FindActive(c.go, name);
                if (f != null) return f;
            }
            return null;
        }

        internal static Object FindObjectOfType(Type type)
        {
            foreach (var c in components)
                if (type.IsInstanceOfType(c) && Alive(c)) return c;
            return null;
        }

        // ---- frame steps ----

        internal static void StartPending()
        {
            for (int guard = 0; guard < 100; guard++)
            {
                var todo = components.FindAll(c => c is MonoBehaviour b && b.awoken && !b.started && Alive(b));
                if (todo.Count == 0) return;
                foreach (MonoBehaviour b in todo)
                {
                    if (b.started || !Alive(b)) continue;
                    b.started = true;
                    Send(b, "Start");
                }
            }
        }

        // Calls a message on every started, active behaviour.
        internal static void Broadcast(string message, params object[] args)
        {
            foreach (var c in components.ToArray())
                if (c is MonoBehaviour b && b.started && Alive(b)) Send(b, message, args);
        }

        // ---- coroutines ----

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string name)
        {
            if (!owner.go.activeInHierarchy)
            {
                Console.Error.WriteLine("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!");
                return null;
            }
            var co = new Coroutine { owner = owner, routine = routine, methodName = name };
            coroutines.Add(co);
            Step(co);
            return co;
        }

        static void Step(Coroutine co)
        {
            bool more;
            try { more = co.routine.MoveNext(); }
            catch (Exception e) { Player.Report(e); more = false; }
            if (!more) { Stop(co); return; }
            co.wait = co.routine.Current;
            co.frame = inFrame ? Time.frames : Time.frames - 1;
            co.since = Time.time;
        }

        static void Stop(Coroutine co) { co.done = true; coroutines.Remove(co); }

        internal static void StopCoroutines(MonoBehaviour owner, string name)
        {
            foreach (var co in coroutines.ToArray())
                if (co.owner == (object)owner && co.methodName == name) Stop(co);
        }

        // Resumes the coroutines that are due: endOfFrame picks those waiting for WaitForEndOfFrame.
        internal static void Resume(bool endOfFrame)
        {
            foreach (var co in coroutines.ToArray())
            {
                if (co.done) continue;
                bool due;
                if (co.wait is WaitForEndOfFrame) due = endOfFrame && co.frame <= Time.frames;
                else if (endOfFrame) due = false;
                else if (co.wait is WaitForSeconds w) due = Time.time + 1e-4f >= co.since + w.seconds;
                else due = co.frame < Time.frames;
                if (due) Step(co);
            }
        }

        // ---- Destroy (at the end of the frame) ----

        internal static void DestroyLater(Object o) { if (!toDestroy.Contains(o)) toDestroy.Add(o); }

        internal static void FlushDestroy()
        {
            while (toDestroy.Count > 0)
            {
                var o = toDestroy[0];
                toDestroy.RemoveAt(0);
                if (o.destroyed) continue;
                if (o is GameObject g)
                {
                    var tree = new List<GameObject>(Tree(g));
                    if (g.transform.parent != null) g.transform.parent.children.Remove(g.transform);
                    roots.Remove(g);
                    foreach (var x in tree)
                        foreach (var c in x.components.ToArray()) Gone(c);
                    foreach (var x in tree) x.destroyed = true;
                }
                else if (o is Component c && !(c is Transform))
                {
                    c.go.components.Remove(c);
                    Gone(c);
                }
                else o.destroyed = true;
            }
        }

        static void Gone(Component c)
        {
            if (c is MonoBehaviour b)
            {
                foreach (var co in coroutines.ToArray()) if (co.owner == (object)b) Stop(co);
                if (b.awoken) Send(b, "OnDestroy");
            }
            c.destroyed = true;
            components.Remove(c);
        }

        // ---- Instantiate ----

        internal static Object Clone(Object original, Vector3? position, Quaternion? rotation)
        {
            if (original == null) throw new ArgumentException("The Object you want to instantiate is null.");
            var source = original as GameObject ?? (original as Component)?.gameObject;
            if (source == null) throw new ArgumentException("Instantiate: " + original.name + " is not a GameObject or Component");
            var map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            var pairs = new List<(Component, Component)>();
            var copy = CopyTree(source, map, pairs);
            copy.name = source.name + "(Clone)";
            foreach (var (from, to) in pairs) from.CopyTo(to, map);
            copy.transform.localPosition = position ?? source.transform.position;
            if (rotation.HasValue) copy.transform.rotation = rotation.Value;
            Reparented(copy, true, false);
            return original is Component ? map[original] : copy;
        }

        static GameObject CopyTree(GameObject g, Dictionary<Object, Object> map, List<(Component, Component)> pairs)
        {
            var copy = new GameObject(g.name, false) { tag = g.tag };
            copy.active = g.active;
            map[g] = copy;
            foreach (var c in g.components)
            {
                Component d = c is Transform ? copy.transform : (Component)Activator.CreateInstance(c.GetType(), true);
                if (!(c is Transform)) { d.go = copy; copy.components.Add(d); }
                map[c] = d;
                pairs.Add((c, d));
            }
            var t = (RectTransform)g.transform;
            var ct = (RectTransform)copy.transform;
            ct.localPosition = t.localPosition; ct.localScale = t.localScale;
            ct.localEulerAngles = t.localEulerAngles; ct.sizeDelta = t.sizeDelta;
            foreach (var child in g.transform.children)
            {
                var cc = CopyTree(child.go, map, pairs).transform;
                cc.parentTr = ct;
                ct.children.Add(cc);
            }
            return copy;
        }

        internal static T Remap<T>(T o, Dictionary<Object, Object> map) where T : Object
        {
            return !ReferenceEquals(o, null) && map.TryGetValue(o, out var c) ? (T)c : o;
        }

        // Copies the fields a scene file would hold: public instance fields of serializable types.
        internal static void CopyFields(object from, object to, Type type, Dictionary<Object, Object> map)
        {
            for (var t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(object); t = t.BaseType)
                foreach (var f in t.GetFields(Declared))
                {
                    // Private fields marked SerializeField are not copied, though Unity's
                    // Instantiate copies them.
                    if (!f.IsPublic || f.IsInitOnly || f.IsLiteral || f.IsDefined(typeof(NonSerializedAttribute)) || !Serializable(f.FieldType)) continue;
                    f.SetValue(to, CopyValue(f.GetValue(from), f.FieldType, map));
                }
        }

        static bool Serializable(Type t)
        {
            if (t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t)) return true;
            if (t.IsArray) return t.GetArrayRank() == 1 && Serializable(t.GetElementType());
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return Serializable(t.GetGenericArguments()[0]);
            if (t.IsValueType && t.Namespace == "UnityEngine") return true;
            return t.IsDefined(typeof(SerializableAttribute), false) && !t.IsGenericType && (t.IsValueType || t.IsClass && !typeof(Delegate).IsAssignableFrom(t));
        }

        static object CopyValue(object v, Type t, Dictionary<Object, Object> map)
        {
            if (v == null) return null;
            if (v is Object o) return Remap(o, map);
            if (t.IsPrimitive || t.IsEnum || v is string || t.IsValueType && t.Namespace == "UnityEngine") return v;
            if (v is Array a)
            {
                var e = t.GetElementType();
                var r = Array.CreateInstance(e, a.Length);
                for (int i = 0; i < a.Length; i++) r.SetValue(CopyValue(a.GetValue(i), e, map), i);
                return r;
            }
            if (v is IList list)
            {
                var e = t.GetGenericArguments()[0];
                var r = (IList)Activator.CreateInstance(t);
                foreach (var x in list) r.Add(CopyValue(x, e, map));
                return r;
            }
            var type = v.GetType();
            var copy = type.IsValueType ? v : Activator.CreateInstance(type, true);
            CopyFields(v, copy, type, map);
            return copy;
        }
    }
}
