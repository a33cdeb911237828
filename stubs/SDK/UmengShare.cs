// Stand-in for the iOS half of the Umeng share kit (UmengShare, Platform); nothing is posted,
// every share succeeds at once.
using System;

public enum Platform
{
    WEIXIN,
    QQ,
    SINA
}

public static class UmengShare
{
    public static void InitUmengKey(string[] keys)
    {
        Console.WriteLine("[share] init");
    }

    public static void OpenSharePlateform(string text, string image, string title, string url, Action done)
    {
        Console.WriteLine("[share] panel " + title + ": " + text + " " + url);
        if (done != null)
        {
            done();
        }
    }

    public static void DirectShare(Platform platform, string text, string image, string title, string url, Action done)
    {
        Console.WriteLine("[share] " + platform + " " + title + ": " + text + " " + url);
        if (done != null)
        {
            done();
        }
    }
}
