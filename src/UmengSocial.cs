/*
 * Sets up social sharing and forwards share requests to native plugins. Start initialises the iOS
 * UmengShare kit, or builds an Android Java bridge with the platform keys. It then writes the Icon
 * texture as a PNG to persistent storage so the short Share overload can attach it. On Android,
 * Share fills five content slots and registers the callback with CallBackManager. Results come
 * back as strings to OnShareResult.
 */
using UnityEngine;
using System.IO;
using System;
public class UmengSocial : MonoBehaviour {

    /// <summary>
    /// 微信appid
    /// </summary>
    public static string WX_appid = "YOUR_WX_APPID";
    /// <summary>
    /// 微信secret
    /// </summary>
    public static string WX_secret = "YOUR_WX_SECRET";
    /// <summary>
    /// QQappid
    /// </summary>
    public static string QQ_appid = "YOUR_QQ_APPID";
    /// <summary>
    /// QQappkey
    /// </summary>
    public static string QQ_appkey = "YOUR_QQ_APPKEY";
    /// <summary>
    /// 微博appkey
    /// </summary>
    public static string WB_appid = "YOUR_WB_APPID";
    /// <summary>
    /// 微博appsecret
    /// </summary>
    public static string WB_appkey = "YOUR_WB_APPSECRET";
    /// <summary>
    /// 微博回调url
    /// </summary>
    public const string WB_url = "http://sns.whalecloud.com/sina2/callback";
    public Texture2D Icon;
    static AndroidJavaObject umengSocial;
    public static string IconPath;
    public static Action onActivityResultEvent;
    /// <summary>
    /// The string argument is ignored. On Android, the attached handler forwards to the Java
    /// object's onActivityResult.
    /// </summary>
    public void onActivityResult(string s)
    {
        //执行分享回调方法
        if (onActivityResultEvent!=null)
        {
            onActivityResultEvent();
        }
    }
    void Start()
    {
        switch (Application.platform)
        {
            case RuntimePlatform.IPhonePlayer:
                //初始化ios,安卓,sdk
                UmengShare.InitUmengKey(new string[] { 
            QQ_appid,QQ_appkey,
            WX_appid,WX_secret,
            WB_appid,WB_appkey
            });
                break;
            case RuntimePlatform.Android:
                //初始化sdk
                umengSocial = new AndroidJavaObject("com.tj.sdk.UmengSocial");
                //分享回调
                onActivityResultEvent += () =>
                {
                    umengSocial.Call("onActivityResult");
                };
                umengSocial.Call("SetWeixin", WX_appid, WX_secret);
                umengSocial.Call("SetQQZone", QQ_appid, QQ_appkey);
                umengSocial.Call("SetSinaWeibo", WB_appid, WB_appkey, WB_url);
                break;
        }
        //保存Icon到本地
       IconPath = Application.persistentDataPath + "/Icon.png";
        // Icon must be assigned. Until Start stores this path, IconPath is null, and the
        // three-argument Share passes a null image.
        File.WriteAllBytes(IconPath, Icon.EncodeToPNG());
    }
	//调用唤醒的方法
    public static void Share(string tital,string text,string url,Action a)
    {
        Share(tital,text,IconPath,url,a);
    }
    public static void Share(string title, string text, string image, string url,Action a)
    {
        // iOS shares through the UmengShare kit that Start set up; umengSocial is Android's only.
        if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            UmengShare.OpenSharePlateform(text, image, title, url, a);
            return;
        }
        //微信朋友圈分享
        umengSocial.Call("SetShareContent", 1, title, text + url, image, null);
        //微信分享
        umengSocial.Call("SetShareContent", 2,title+"|"+text, string.Empty, image, url);
        //微博分享
        umengSocial.Call("SetShareContent", 3, title, text, image, url);
        //qq好友分享
        umengSocial.Call("SetShareContent",4,title,text,image,url);
        //qzone好友分享
        umengSocial.Call("SetShareContent", 5, title, text, image, url);
        //回调和唤醒代理
        umengSocial.Call("Share",CallBackManager.Set(a));
    }

    public void OnShareResult(string data)
    {
        Debug.Log("OnShareResult = "+data);
        // data is '|'-separated, and its first field names the event. For onResult, the second
        // field, which must be present, is passed to CallBackManager.Get. The other events are
        // only logged.
        var strs = data.Split(new char[] { '|' });
        switch (strs[0])
        {
            case "onCancel":
                break;
            case "onError":
                break;
            case "onResult":
                CallBackManager.Get(strs[1]);
                break;
            case "onStart":
                break;
        }
    }
}
