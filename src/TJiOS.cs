/*
 * Reads the screen size from natively linked iOS code as a "WIDTHxHEIGHT" string and parses it
 * into a Vector2.
 */
using UnityEngine;
using System.Runtime.InteropServices;

public static class TJiOS
{
    [DllImport("__Internal")]
    private static extern string GetScreenSize();
    public static Vector2 ScreenSize
    {
        get
        {
            string[] strs = GetScreenSize().Split('x');
            return new Vector2(float.Parse(strs[0]), float.Parse(strs[1]));
        }
    }
}
