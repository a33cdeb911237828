// Stand-in for the share kit's CallBackManager: keeps C# callbacks under string keys that travel
// to the Java side and come back with its result.
using System;
using System.Collections.Generic;

public static class CallBackManager
{
    static readonly Dictionary<string, Action> callbacks = new Dictionary<string, Action>();
    static int lastKey;

    public static string Set(Action action)
    {
        lastKey++;
        string key = lastKey.ToString();
        callbacks[key] = action;
        return key;
    }

    // Runs the callback kept under key and forgets it; an unknown key does nothing.
    public static void Get(string key)
    {
        Action action;
        if (key != null && callbacks.TryGetValue(key, out action))
        {
            callbacks.Remove(key);
            if (action != null)
            {
                action();
            }
        }
    }
}
