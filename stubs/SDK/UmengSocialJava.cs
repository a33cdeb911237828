// Stand-in for the Java side of the Umeng share kit (com.tj.sdk.UmengSocial, reached through
// AndroidJavaObject from src/UmengSocial.cs); nothing is posted, every share succeeds.
using System.Collections.Generic;
using UnityEngine;

namespace com.tj.sdk
{
    [JavaClass("com.tj.sdk.UmengSocial")]
    internal sealed class UmengSocial
    {
        readonly Dictionary<string, string[]> platformKeys = new Dictionary<string, string[]>();
        readonly Dictionary<int, string[]> contents = new Dictionary<int, string[]>();
        int lastChannel;

        public void SetWeixin(string appId, string secret)
        {
            platformKeys["Weixin"] = new[] { appId, secret };
        }

        public void SetQQZone(string appId, string appKey)
        {
            platformKeys["QQZone"] = new[] { appId, appKey };
        }

        public void SetSinaWeibo(string appKey, string secret, string callbackUrl)
        {
            platformKeys["SinaWeibo"] = new[] { appKey, secret, callbackUrl };
        }

        public void SetShareContent(int channel, string title, string text, string image, string url)
        {
            contents[channel] = new[] { title, text, image, url };
            lastChannel = channel;
        }

        public void onActivityResult()
        {
        }

        // Prints the content set last and reports success, next frame, to the object UmengSocial.
        public void Share(string key)
        {
            string[] c;
            contents.TryGetValue(lastChannel, out c);
            if (c == null)
            {
                c = new string[4];
            }
            System.Console.WriteLine("[share] " + c[0] + ": " + c[1] + " " + c[3]);
            Player.UnitySendMessage("UmengSocial", "OnShareResult", "onResult|" + key);
        }
    }
}
