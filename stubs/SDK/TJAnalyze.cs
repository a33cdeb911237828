// Stand-in for the TJ analytics kit (Umeng/TalkingData statistics); events are printed, not sent.
using System;

public static class TJAnalyze
{
    public static void AnalyzeInit()
    {
        Console.WriteLine("[analytics] init");
    }

    public static void Events(string name)
    {
        Console.WriteLine("[analytics] " + name);
    }
}
