// Stand-in for the Java side of the GDT ad kit (com.gdt.Main, reached through AndroidJavaClass
// from GdtCallAndroid in src/GdtAds.cs); no ads are served, events go back as "Kind|event".
using UnityEngine;

namespace com.gdt
{
    [JavaClass("com.gdt.Main")]
    internal static class Main
    {
        static string callbackObject;
        static string callbackMethod;
        static bool insertReady;

        public static void setCallBack(string objectName, string method)
        {
            callbackObject = objectName;
            callbackMethod = method;
        }

        public static void initInsert(string appId, string key)
        {
            insertReady = true;
        }

        public static void initBanner(string appId, string key, int position)
        {
        }

        public static bool isInsertReady()
        {
            return insertReady;
        }

        // The interstitial is received this frame and closed by the player one frame later.
        public static void showInsert()
        {
            System.Console.WriteLine("[ads] interstitial");
            Send("Insert|onADReceive");
            SdkNextFrame.Run(() => Send("Insert|onADClose"));
        }

        public static void showBanner()
        {
            System.Console.WriteLine("[ads] banner shown");
            Send("Banner|onADReceive");
        }

        public static void closeBanner()
        {
            System.Console.WriteLine("[ads] banner closed");
        }

        public static void showNative()
        {
            System.Console.WriteLine("[ads] native");
        }

        static void Send(string ev)
        {
            if (callbackObject != null)
            {
                Player.UnitySendMessage(callbackObject, callbackMethod, ev);
            }
        }
    }
}
