/*
 * Gives a component type one shared instance, found in the scene or created on demand and then
 * kept across scene loads. Awake, OnDestroy and DestroyInstance keep the static reference in step
 * with the object that is alive.
 */
using UnityEngine;

public class MonoSingleton<T> : MonoBehaviour where T : Component
{
    /// <summary>
    /// A newer copy on another object wins: the older object is destroyed and this component takes
    /// its place.
    /// </summary>
    protected void Awake()
    {
        // call base.Awake in child class
        if (instance != null && instance.gameObject != gameObject)
        {
            Destroy(instance.gameObject);
            instance = GetComponent<T>();
        }

        else if (instance == null)
        {
            instance = GetComponent<T>();
        }
    }

    private static T instance = null;
    public static void DestroyInstance()
    {
        if (instance != null) {
            GameObject.Destroy(instance.gameObject);
        }
        instance = null;
    }

    public static T Instance
    {
        get
        {
            if (instance == null)
            {
                instance = (T)FindObjectOfType(typeof(T));
                if (instance == null)
                {
                    GameObject obj = GameObject.Find("TJSDK");
                    if (obj == null)
                    {
                        obj = new GameObject(typeof(T).Name);
                    }
                    // AddComponent runs Awake at once, which fills instance before it is returned.
                    obj.AddComponent<T>();

                    DontDestroyOnLoad(obj); //保证物体的持久性
                }
            }
            return instance;
        }
    }

    public void Setup() { }

    public static bool IsValidate { get { return instance != null; } }

    public void OnDestroy()
    {
        if (instance != null && instance.gameObject == gameObject)
        {
            instance = null;
        }
    }
}
