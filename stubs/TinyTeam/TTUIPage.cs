// Stand-in for TinyTeam UI's TTUIPage (TinyTeam.UI); not TinyTeam's code.
using System.Collections.Generic;
using UnityEngine;

namespace TinyTeam.UI
{
    public enum UIType { Normal, PopUp }

    public enum UIMode { DoNothing, HideOther }

    public enum UICollider { None }

    // A UI page: one per class, made on its first ShowPage from the prefab at uiPath.
    public class TTUIPage
    {
        public static Dictionary<string, TTUIPage> allPages = new Dictionary<string, TTUIPage>();

        static readonly List<TTUIPage> opened = new List<TTUIPage>();   // by the start of their last ShowPage
        static readonly Dictionary<TTUIPage, List<TTUIPage>> hidden = new Dictionary<TTUIPage, List<TTUIPage>>();

        readonly UIType type;
        readonly UIMode mode;

        public string uiPath;
        public GameObject gameObject;
        public Transform transform;

        public TTUIPage(UIType type, UIMode mode, UICollider collider)
        {
            this.type = type;
            this.mode = mode;
        }

        public virtual void Awake(GameObject go) { }
        public virtual void Refresh() { }
        public virtual void Hide() { gameObject.SetActive(false); }
        public virtual void Active() { gameObject.SetActive(true); }
        public virtual void source(int i) { }
        public bool isActive() { return gameObject != null && gameObject.activeSelf; }

        public static void ShowPage<T>() where T : TTUIPage, new() { ShowPage<T>(null); }

        public static void ShowPage<T>(object pageData) where T : TTUIPage, new()
        {
            string key = typeof(T).Name;
            TTUIPage page;
            if (!allPages.TryGetValue(key, out page))
            {
                page = new T();
                allPages[key] = page;          // before Awake: a page's Awake may read itself here
                Open(page);
                Transform root = GameObject.Find("UIRoot").transform.Find(page.type == UIType.PopUp ? "PopupRoot" : "NormalRoot");
                GameObject go = (GameObject)Object.Instantiate(Resources.Load(page.uiPath));
                go.transform.SetParent(root, false);
                go.transform.localPosition = Vector3.zero;
                page.gameObject = go;
                page.transform = go.transform;
                page.Awake(go);
            }
            else Open(page);

            page.Active();
            page.transform.SetAsLastSibling();
            if (page.type == UIType.Normal && page.mode == UIMode.HideOther)
            {
                if (!hidden.TryGetValue(page, out var list)) hidden[page] = list = new List<TTUIPage>();
                foreach (var other in opened.ToArray())
                {
                    if (other == page) break;   // only pages opened before this one
                    if (other.mode != UIMode.HideOther || !other.isActive()) continue;
                    other.gameObject.SetActive(false);
                    if (!list.Contains(other)) list.Add(other);
                }
            }
            page.Refresh();
        }

        public static void ClosePage<T>() where T : TTUIPage
        {
            if (!allPages.TryGetValue(typeof(T).Name, out var page) || !page.isActive()) return;
            page.Hide();
            if (page.type == UIType.Normal && page.mode == UIMode.HideOther && hidden.TryGetValue(page, out var list))
            {
                hidden.Remove(page);
                foreach (var other in list) other.Active();
            }
        }

        static void Open(TTUIPage page)
        {
            opened.Remove(page);
            opened.Add(page);
        }

        // Player.Reset: forget every page and what the pages hid.
        internal static void ClearAll()
        {
            allPages.Clear();
            opened.Clear();
            hidden.Clear();
        }
    }
}
