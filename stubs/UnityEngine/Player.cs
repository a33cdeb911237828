// Stand-in for the Unity player: runs frames and the commands that stand in for touches and keys; not Unity's code.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Text.RegularExpressions;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace UnityEngine
{
    public static class Player
    {
        public static List<Exception> Exceptions { get; } = new List<Exception>();
        static readonly List<(string name, string method, string arg)> messages = new List<(string, string, string)>();
        static bool ended, started;

        // ---- set-up ----

        public static void Reset(string folder)
        {
            // The old scene is unloaded: its objects are destroyed (OnDestroy runs), then forgotten.
            Engine.toDestroy.AddRange(Engine.roots);
            Engine.FlushDestroy();
            Engine.Clear();
            Resources.registered.Clear();
            Resources.blanks.Clear();
            Time.frames = 0;
            messages.Clear();
            Input.pending.Clear(); Input.down.Clear();
            GUILayout.pending.Clear(); GUILayout.pressing.Clear();
            Exceptions.Clear();
            ended = started = false;
            Application.quitRequested = false;
            DG.Tweening.TweenRunner.Clear();
            TinyTeam.UI.TTUIPage.ClearAll();
            PureMVC.Patterns.Facade.ClearAll();
            Application.dataFolder = Path.GetFullPath(folder);
            PlayerPrefs.Load();
        }

        // A GameObject outside the scene: no Awake/Start/Update, not shown.
        public static GameObject Prefab(string name) { return new GameObject(name, false); }

        // Resources.Load(resourcePath) returns prefab.
        public static void Register(string resourcePath, GameObject prefab) { Resources.registered[resourcePath] = prefab; }

        public static Sprite Sprite(string name) { return new Sprite { name = name }; }
        public static AudioClip Clip(string name) { return new AudioClip { name = name }; }
        public static Texture2D Texture(string name) { return new Texture2D { name = name }; }

        // ---- hooks for the other stand-ins ----

        // Prints "Exception: type: message" and the first stack lines to stderr and records it.
        internal static void Report(Exception e)
        {
            while (e is TargetInvocationException && e.InnerException != null) e = e.InnerException;
            Console.Error.WriteLine("Exception: " + e.GetType().FullName + ": " + e.Message);
            foreach (var line in (e.StackTrace ?? "").Split('\n').Take(4)) Console.Error.WriteLine(line.TrimEnd());
            Exceptions.Add(e);
        }

        // Delivered at the start of the next frame.
        internal static void UnitySendMessage(string objectName, string method, string arg) { messages.Add((objectName, method, arg)); }

        // ---- frames ----

        public static void Frame()
        {
            started = true;
            Engine.inFrame = true;
            var due = messages.ToArray();
            messages.Clear();
            foreach (var (name, method, arg) in due)
            {
                var g = GameObject.Find(name);
                if (g == null) Console.Error.WriteLine("SendMessage: object " + name + " not found!");
                else g.SendMessage(method, arg);
            }
            Input.down.UnionWith(Input.pending);
            Input.pending.Clear();
            Engine.StartPending();
            // Unlike Unity's player loop, no FixedUpdate or LateUpdate is broadcast in a frame.
            Engine.Broadcast("Update");
            DG.Tweening.TweenRunner.Tick(Time.deltaTime);
            Engine.Resume(false);
            GUILayout.pressing.AddRange(GUILayout.pending);
            GUILayout.pending.Clear();
            // OnGUI runs once per frame here; Unity calls it several times a frame, once per GUI
            // event such as layout and repaint.
            Engine.Broadcast("OnGUI");
            foreach (var label in GUILayout.pressing) Console.Error.WriteLine("no gui button " + label);
            GUILayout.pressing.Clear();
            Engine.Resume(true);
            Engine.FlushDestroy();
            Input.down.Clear();
            Time.frames++;
            Engine.inFrame = false;
            if (Application.quitRequested) ended = true;
        }

        public static void Run(TextReader input)
        {
            string line;
            while ((line = input.ReadLine()) != null)
                if (!Command(line)) return;
        }

        // ---- commands ----

        public static bool Command(string line)
        {
            if (ended) return false;
            if (!started) Frame();
            line = line.Trim();
            int sp = line.IndexOf(' ');
            string cmd = sp < 0 ? line : line.Substring(0, sp), rest = sp < 0 ? "" : line.Substring(sp + 1).Trim();
            switch (cmd)
            {
                case "": break;
                case "quit": ended = true; return false;
                case "wait":
                    if (!float.TryParse(rest, NumberStyles.Float, CultureInfo.InvariantCulture, out float s)) { Bad(line); break; }
                    // Frames are counted at a fixed 30 per second, so "wait 1" runs ceil(30 -
                    // 0.001) = 30 frames, "wait 0.5" runs 15 and "wait 0" runs none; in Unity the
                    // frame count over a span of time varies.
                    for (int n = (int)Math.Ceiling(s * 30 - 1e-3); n > 0 && !ended; n--) Frame();
                    break;
                case "click":
                    var button = Find<Button>(rest);
                    // Invokes onClick directly, so unlike a real click in Unity it fires without
                    // any interactable check and without pointer down or up events.
                    if (button != null) Handled(() => button.onClick.Invoke());
                    break;
                case "drag": Drag(rest, line); break;
                case "key":
                    if (Enum.TryParse(rest, out KeyCode key)) Input.pending.Add(key); else Bad(line);
                    break;
                case "pause": Handled(() => Engine.Broadcast("OnApplicationPause", true)); break;
                case "resume": Handled(() => Engine.Broadcast("OnApplicationPause", false)); break;
                case "gui": GUILayout.pending.Add(rest); break;
                case "page": Page(rest); break;
                case "type":
                    int eq = rest.IndexOf(" =");
                    if (eq < 0) { Bad(line); break; }
                    var field = Find<InputField>(rest.Substring(0, eq).Trim());
                    string text = rest.Substring(eq + 2);
                    if (text.StartsWith(" ")) text = text.Substring(1);
                    if (field != null) field.text = text;
                    break;
                case "show": Show(rest); break;
                default: Bad(line); break;
            }
            if (Application.quitRequested) ended = true;
            return !ended;
        }

        static void Bad(string line) { Console.Error.WriteLine("bad command: " + line); }

        // Runs an input handler outside the frame loop; what it destroys goes at once, as at the end
        // of the frame the input came in.
        static void Handled(Action handler)
        {
            try { handler(); } catch (Exception e) { Report(e); }
            Engine.FlushDestroy();
        }

        static void Drag(string rest, string line)
        {
            var m = Regex.Match(rest, @"^(.*?)\s+(\S+)\s+(\S+)$");
            if (!m.Success
                || !float.TryParse(m.Groups[2].Value, NumberStyles.Float, CultureInfo.InvariantCulture, out float dx)
                || !float.TryParse(m.Groups[3].Value, NumberStyles.Float, CultureInfo.InvariantCulture, out float dy))
            { Bad(line); return; }
            string path = m.Groups[1].Value;
            var target = Lookup(path);
            if (target == null) return;
            var data = new PointerEventData { delta = new Vector2(dx, dy), pointerCurrentRaycast = new RaycastResult { gameObject = target } };
            // All three drag events go out at once, outside any frame, with one delta; Unity sends
            // OnBeginDrag only after a press and a move past the drag threshold, then OnDrag once
            // per moving frame, and no pointer down or up handler is called here.
            Handled(() => Handle<IBeginDragHandler>(target, h => h.OnBeginDrag(data)));
            Handled(() => Handle<IDragHandler>(target, h => h.OnDrag(data)));
            Handled(() => Handle<IEndDragHandler>(target, h => h.OnEndDrag(data)));
        }

        // The event goes to the handlers on the target, else on its nearest ancestor that has one.
        static void Handle<T>(GameObject target, Action<T> call)
        {
            for (var t = target.transform; t != null; t = t.parent)
            {
                // Only destroyed handlers are skipped; Unity's event system also skips behaviours
                // that are disabled or inactive.
                var handlers = t.gameObject.components.Where(c => c is T && !c.destroyed).ToArray();
                if (handlers.Length == 0) continue;
                foreach (var h in handlers)
                    try { call((T)(object)h); } catch (Exception e) { Report(e); }
                return;
            }
        }

        static void Page(string className)
        {
            var pageType = typeof(Player).Assembly.GetType("TinyTeam.UI.TTUIPage");
            var type = AppDomain.CurrentDomain.GetAssemblies().SelectMany(Types)
                .FirstOrDefault(t => t.Name == className && pageType != null && pageType.IsAssignableFrom(t));
            if (type == null) { Console.Error.WriteLine("no page class " + className); return; }
            var show = pageType.GetMethods(BindingFlags.Public | BindingFlags.Static)
                .First(m => m.Name == "ShowPage" && m.IsGenericMethodDefinition && m.GetParameters().Length == 0);
            Handled(() => Engine.Invoke(null, show.MakeGenericMethod(type), null));
        }

        static Type[] Types(Assembly a)
        {
            try { return a.GetTypes(); } catch (ReflectionTypeLoadException e) { return e.Types.Where(t => t != null).ToArray(); }
        }

        // ---- paths: names from a scene root joined by '/', NAME[i] the i-th active sibling of that name ----

        static readonly Regex indexed = new Regex(@"^(.*)\[(\d+)\]$");

        static List<GameObject> ActiveChildren(GameObject g)
        {
            // ReferenceEquals: a destroyed object compares equal to null but is not "no parent".
            return ReferenceEquals(g, null) ? Engine.roots.Where(r => r.active).ToList()
                             : g.transform.children.Select(c => c.gameObject).Where(c => c.active).ToList();
        }

        // Never creates objects; prints a line on stderr when nothing is there.
        static GameObject Lookup(string path)
        {
            GameObject g = null;
            foreach (var part in path.Split('/'))
            {
                string name = part;
                int i = 0;
                var m = indexed.Match(part);
                if (m.Success) { name = m.Groups[1].Value; i = int.Parse(m.Groups[2].Value); }
                var same = ActiveChildren(g).Where(c => c.name == name).ToList();
                if (i >= same.Count) { Console.Error.WriteLine("no active object at " + path); return null; }
                g = same[i];
            }
            return g;
        }

        static T Find<T>(string path) where T : Component
        {
            var g = Lookup(path);
            if (g == null) return null;
            var c = g.components.OfType<T>().FirstOrDefault();
            if (c == null) Console.Error.WriteLine("no " + typeof(T).Name + " at " + path);
            return c;
        }

        static string Segment(GameObject g, List<GameObject> siblings)
        {
            var same = siblings.Where(s => s.name == g.name).ToList();
            return same.Count > 1 ? g.name + "[" + same.IndexOf(g) + "]" : g.name;
        }

        // ---- show ----

        static void Show(string path)
        {
            if (path.Length > 0)
            {
                var g = Lookup(path);
                if (g != null) Show(g, path, true);
                return;
            }
            var roots = ActiveChildren(null);
            foreach (var r in roots) Show(r, Segment(r, roots), false);
        }

        static void Show(GameObject g, string path, bool all)
        {
            var text = g.components.OfType<Text>().FirstOrDefault();
            // An InputField shows its text as its text child does in Unity.
            string shown = text != null ? text.text : g.components.OfType<InputField>().Select(f => f.text).FirstOrDefault();
            var image = g.components.OfType<Image>().FirstOrDefault();
            var group = g.components.OfType<CanvasGroup>().FirstOrDefault();
            bool button = g.components.OfType<Button>().Any();
            var size = ((RectTransform)g.transform).sizeDelta;
            bool sized = size.x != 0 || size.y != 0;
            if (all || !string.IsNullOrEmpty(shown) || image != null && image.sprite != null || button || sized)
            {
                var sb = new StringBuilder("= ").Append(path);
                if (!string.IsNullOrEmpty(shown))
                    sb.Append(": \"").Append(shown.Replace("\r", "").Replace("\n", "\\n")).Append('"');
                if (image != null && image.sprite != null) sb.Append(" sprite=").Append(image.sprite.name);
                if (image != null && image.color != Color.white)
                    sb.Append(" color=").Append(N(image.color.r)).Append(',').Append(N(image.color.g)).Append(',')
                      .Append(N(image.color.b)).Append(',').Append(N(image.color.a));
                if (group != null && group.alpha != 1) sb.Append(" alpha=").Append(N(group.alpha));
                if (button) sb.Append(" button");
                if (sized) sb.Append(" @").Append(N(g.transform.localPosition.x)).Append(',').Append(N(g.transform.localPosition.y));
                Console.WriteLine(sb.ToString());
            }
            var children = ActiveChildren(g);
            foreach (var c in children) Show(c, path + "/" + Segment(c, children), all);
        }

        static string N(float f) { return f.ToString("0.##", CultureInfo.InvariantCulture); }
    }
}
