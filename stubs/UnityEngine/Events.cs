// Stand-in for Unity's UnityEvent (UnityEngine.Events); not Unity's code.
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public class UnityEvent
    {
        // What a scene or prefab file holds: target, method name, argument (null: none).
        readonly List<(Object target, string method, Object argument)> persistent = new List<(Object, string, Object)>();
        readonly List<UnityAction> listeners = new List<UnityAction>();

        public void AddListener(UnityAction call) { listeners.Add(call); }

        public void AddPersistentListener(Object target, string method, Object argument)
        {
            persistent.Add((target, method, argument));
        }

        // Persistent listeners first, then the ones added at run time.
        public void Invoke()
        {
            foreach (var p in persistent.ToArray())
            {
                if (p.target == null) continue;
                int n = ReferenceEquals(p.argument, null) ? 0 : 1;
                var m = Engine.Method(p.target.GetType(), p.method, n);
                if (m == null) throw new System.MissingMethodException(p.target.GetType().Name, p.method);
                Engine.Invoke(p.target, m, n == 1 ? new object[] { p.argument } : null);
            }
            foreach (var l in listeners.ToArray()) l();
        }

        // Instantiate copies the persistent listeners, pointing into the copy.
        internal void CopyTo(UnityEvent copy, Dictionary<Object, Object> map)
        {
            foreach (var p in persistent)
                copy.persistent.Add((Engine.Remap(p.target, map), p.method, Engine.Remap(p.argument, map)));
        }
    }
}
