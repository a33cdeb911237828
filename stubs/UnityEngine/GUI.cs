// Stand-in for Unity's IMGUI GUILayout (UnityEngine); not Unity's code.
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class GUILayoutOption { }

    // A button is pressed once when the player's `gui LABEL` is pending.
    public static class GUILayout
    {
        internal static readonly List<string> pending = new List<string>();
        internal static readonly List<string> pressing = new List<string>();

        public static void BeginHorizontal(params GUILayoutOption[] options) { }
        public static void EndHorizontal() { }
        public static GUILayoutOption Width(float width) { return new GUILayoutOption(); }
        public static GUILayoutOption Height(float height) { return new GUILayoutOption(); }
        public static bool Button(string text, params GUILayoutOption[] options) { return pressing.Remove(text); }
    }
}
