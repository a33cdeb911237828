// Stand-in for Unity's Component and MonoBehaviour (UnityEngine); not Unity's code.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Component : Object
    {
        internal GameObject go;

        public GameObject gameObject { get { return go; } }
        public Transform transform { get { return go.transform; } }
        public override string name { get { return go.name; } set { go.name = value; } }
        public T GetComponent<T>() { return go.GetComponent<T>(); }
        public T[] GetComponents<T>() { return go.GetComponents<T>(); }

        // Copies this component's state into its Instantiate copy; map gives the copies of the
        // objects of the copied tree.
        internal virtual void CopyTo(Component copy, Dictionary<Object, Object> map) { }
    }

    public class MonoBehaviour : Component
    {
        internal bool awoken, started;

        // Game scripts are copied field by field.
        internal override void CopyTo(Component copy, Dictionary<Object, Object> map)
        {
            Engine.CopyFields(this, copy, GetType(), map);
        }

        // The first step runs at once.
        public Coroutine StartCoroutine(IEnumerator routine) { return Engine.StartCoroutine(this, routine, null); }

        public Coroutine StartCoroutine(string methodName) { return StartCoroutine(methodName, null); }

        public Coroutine StartCoroutine(string methodName, object value)
        {
            var m = Engine.Method(GetType(), methodName, 1) ?? Engine.Method(GetType(), methodName, 0);
            if (m == null)
            {
                System.Console.Error.WriteLine("Coroutine '" + methodName + "' couldn't be started!");
                return null;
            }
            var routine = (IEnumerator)Engine.Invoke(this, m, m.GetParameters().Length == 1 ? new[] { value } : null);
            return Engine.StartCoroutine(this, routine, methodName);
        }

        public void StopCoroutine(string methodName) { Engine.StopCoroutines(this, methodName); }
    }

    // A running coroutine.
    public sealed class Coroutine
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal string methodName;
        internal object wait;          // what the last step yielded
        internal int frame;            // the frame that yielded it
        internal float since;          // the game time it was yielded at
        internal bool done;
    }

    public class YieldInstruction { }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction { }
}
