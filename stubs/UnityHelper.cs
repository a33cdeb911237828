// Stand-in for the UnityHelper utility class the game's project shipped with; not its code.
using UnityEngine;

public static class UnityHelper
{
    // The first descendant of that name, depth first in sibling order; else parent.transform.Find(name).
    public static Transform FindTheChildNode(GameObject parent, string name)
    {
        return Search(parent.transform, name) ?? parent.transform.Find(name);
    }

    static Transform Search(Transform t, string name)
    {
        for (int i = 0; i < t.childCount; i++)
        {
            Transform c = t.GetChild(i);
            if (c.name == name) return c;
            Transform r = Search(c, name);
            if (r != null) return r;
        }
        return null;
    }

    public static T GetTheChildNodeComponetScripts<T>(this GameObject go, string name)
    {
        return FindTheChildNode(go, name).GetComponent<T>();
    }
}
