// Stand-in for Unity's Transform and RectTransform (UnityEngine); not Unity's code.
using System.Collections.Generic;

namespace UnityEngine
{
    // Every transform is a RectTransform. World position = parent's world position + parent's
    // lossy scale × localPosition; rotation plays no part in it.
    public class Transform : Component
    {
        internal Transform parentTr;
        internal readonly List<Transform> children = new List<Transform>();

        public Vector3 localPosition { get; set; }
        public Vector3 localScale { get; set; } = Vector3.one;
        public Vector3 localEulerAngles { get; set; }

        /// <summary>
        /// In this stub, rotation reads and writes the object's own localEulerAngles and ignores
        /// every parent, whereas Unity's rotation is the world rotation, combined with the parents'
        /// rotations.
        /// </summary>
        public Quaternion rotation
        {
            get { return new Quaternion { euler = localEulerAngles }; }
            set { localEulerAngles = value.euler; }
        }

        internal Vector3 lossyScale
        {
            get { return parentTr == null ? localScale : Vector3.Scale(parentTr.lossyScale, localScale); }
        }

        public Vector3 position
        {
            get { return parentTr == null ? localPosition : parentTr.position + Vector3.Scale(parentTr.lossyScale, localPosition); }
            set
            {
                if (parentTr == null) { localPosition = value; return; }
                Vector3 s = parentTr.lossyScale, d = value - parentTr.position;
                localPosition = new Vector3(s.x == 0 ? 0 : d.x / s.x, s.y == 0 ? 0 : d.y / s.y, s.z == 0 ? 0 : d.z / s.z);
            }
        }

        public Transform parent { get { return parentTr; } }

        public void SetParent(Transform p) { SetParent(p, true); }

        public void SetParent(Transform p, bool worldPositionStays)
        {
            Vector3 world = position;
            bool wasActive = go.inScene && go.activeInHierarchy;
            if (parentTr != null) parentTr.children.Remove(this);
            else Engine.roots.Remove(go);
            parentTr = p;
            if (p != null) p.children.Add(this);
            if (worldPositionStays) position = world;
            Engine.Reparented(go, p == null ? go.inScene : p.go.inScene, wasActive);
        }

        public int childCount { get { return children.Count; } }
        public Transform GetChild(int index) { return children[index]; }

        public void SetAsFirstSibling() { MoveTo(true); }
        public void SetAsLastSibling() { MoveTo(false); }

        void MoveTo(bool first)
        {
            if (parentTr != null)
            {
                parentTr.children.Remove(this);
                if (first) parentTr.children.Insert(0, this); else parentTr.children.Add(this);
            }
            else if (go.inScene)
            {
                Engine.roots.Remove(go);
                if (first) Engine.roots.Insert(0, go); else Engine.roots.Add(go);
            }
        }

        // Walks '/'-separated names through direct children, creating each missing one.
        public Transform Find(string path)
        {
            // Unity's Transform.Find returns null when the path has no match; this stub builds
            // each missing object instead, so a wrong path yields a new empty object, never null.
            Transform t = this;
            foreach (var part in path.Split('/'))
            {
                Transform next = null;
                foreach (var c in t.children) if (c.go.name == part) { next = c; break; }
                if (next == null)
                {
                    var g = new GameObject(part, false);
                    g.transform.SetParent(t, false);
                    next = g.transform;
                }
                t = next;
            }
            return t;
        }
    }

    public sealed class RectTransform : Transform
    {
        public Vector2 sizeDelta { get; set; }
    }
}
