// Stand-in for Unity's GameObject (UnityEngine); not Unity's code.
using System;
using System.Collections.Generic;
using UnityEngine.UI;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool active = true;
        internal bool inScene;
        readonly Transform tr;

        public GameObject(string name) : this(name, true) { }

        // inScene false: a prefab or a part of one.
        internal GameObject(string name, bool inScene)
        {
            this.name = name;
            this.inScene = inScene;
            // Every object gets a RectTransform here, while in Unity a plain new GameObject gets a
            // Transform.
            tr = new RectTransform();
            tr.go = this;
            components.Add(tr);
            if (inScene) { Engine.roots.Add(this); Engine.components.Add(tr); }
        }

        public Transform transform { get { return tr; } }
        public string tag { get; set; } = "Untagged";
        public bool activeSelf { get { return active; } }
        /// <summary>
        /// Public in Unity, internal in this stub.
        /// </summary>
        internal bool activeInHierarchy
        {
            get { return active && (tr.parent == null || tr.parent.gameObject.activeInHierarchy); }
        }

        public void SetActive(bool value)
        {
            if (active == value) return;
            bool was = activeInHierarchy;
            active = value;
            if (!inScene) return;
            if (was && !activeInHierarchy) Engine.Deactivated(this);
            if (!was && activeInHierarchy) Engine.Activated(this);
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

        internal Component AddComponent(Type type)
        {
            var c = (Component)Activator.CreateInstance(type, true);
            c.go = this;
            components.Add(c);
            if (inScene) Engine.Added(c);
            return c;
        }

        // Built-in UI and device components are added when missing, game scripts are not.
        static readonly Type[] builtIn = { typeof(Text), typeof(Image), typeof(Button), typeof(InputField),
            typeof(CanvasGroup), typeof(ParticleSystem) };

        public T GetComponent<T>()
        {
            foreach (var c in components) if (c is T t) return t;
            // Unity returns null for a missing component; this stub instead adds one of the listed
            // built-in types and returns it, while other missing types still give the default.
            if (Array.IndexOf(builtIn, typeof(T)) >= 0) return (T)(object)AddComponent(typeof(T));
            return default(T);
        }

        public T[] GetComponents<T>()
        {
            var list = new List<T>();
            foreach (var c in components) if (c is T t) list.Add(t);
            return list.ToArray();
        }

        // The first active scene object of that name, depth first from the roots; null when none.
        public static GameObject Find(string name)
        {
            foreach (var r in Engine.roots.ToArray())
            {
                var g = Engine.FindActive(r, name);
                if (g != null) return g;
            }
            return null;
        }

        public void SendMessage(string methodName, object value)
        {
            bool received = false;
            foreach (var c in components.ToArray())
            {
                if (!(c is MonoBehaviour b)) continue;
                var m = Engine.Method(b.GetType(), methodName, 1) ?? Engine.Method(b.GetType(), methodName, 0);
                if (m == null) continue;
                received = true;
                Engine.Call(b, m, m.GetParameters().Length == 1 ? new[] { value } : null);
            }
            if (!received) Console.Error.WriteLine("SendMessage " + methodName + " has no receiver on " + name + "!");
        }
    }
}
