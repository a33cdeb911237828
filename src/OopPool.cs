/*
 * Reuses GameObjects loaded from Resources/UIPrefab, keeping inactive ones in a static dictionary
 * of lists keyed by object name.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class OopPool : MonoBehaviour
{
    private static OopPool instance;
    public static OopPool Instance
    {
        get
        {
            return OopPool.instance;
        }
        set
        {
            OopPool.instance = value;
        }
    }

    void Start()
    {
        OopPool.Instance = this;
    }

    private static Dictionary<string, ArrayList> pool = new Dictionary<string, ArrayList>();
  
    public static Object Get(string prefabName, Vector3 position, Quaternion rotation)
    {
        // Instantiate appends "(Clone)" to names, so this key matches the name Return files the
        // object under, unless the name was changed meanwhile.
        string name = prefabName + "(Clone)";
        Object obj;
        if (pool.ContainsKey(name) && pool[name].Count > 0)
        {
            ArrayList list = pool[name];
            // Takes the first stored object, reactivates it and moves it; Return deactivates
            // objects before storing them.
            obj = list[0] as UnityEngine.Object;
            list.Remove(obj);
            (obj as GameObject).SetActive(true);            
            (obj as GameObject).transform.position = position;
            (obj as GameObject).transform.rotation = rotation;
        }
        else
        {

            obj = GameObject.Instantiate(Resources.Load("UIPrefab/"+prefabName), position, rotation);
        }
        return obj;
    }


    public static Object Return(GameObject o)
    {
        string name = o.name;
        if (pool.ContainsKey(name))
        {
            ArrayList list = pool[name];
            list.Add(o);
        }
        else 
        {
            pool[name] = new ArrayList { o };
        }
      
        o.SetActive(false);
        return o;
    }
}
