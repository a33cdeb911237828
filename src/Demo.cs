/*
 * A Unity test screen: on start it saves the Inspector-assigned ico texture as a JPEG in
 * persistent storage and brings up the TJSDK singleton. It then draws two rows of IMGUI buttons
 * that call TJSDK's interstitial and banner methods or UmengShare, passing the saved image path
 * with each share request.
 */
using UnityEngine;
using System.IO;
using UnityEngine.UI;

public class Demo : MonoBehaviour
{
    public Texture2D ico;

    string sharePath;

    /// <summary>
    /// WriteIcon runs first so that sharePath names a written file before any share button can use
    /// it. Reading TJSDK.Instance creates the SDK object if none exists, and that object's own
    /// Start then runs Init; Setup itself does nothing.
    /// </summary>
    void Start()
    {
        //写分享图片的文件到本地
        WriteIcon();
        //SDK初始化
        TJSDK.Instance.Setup();
    }

    //写图片到本地
    void WriteIcon()
    {
        //获取图片的图片字节流
        byte[] bytes = ico.EncodeToJPG();

        //获取文件存放目录
        sharePath = string.Format("{0}/ShareIcon.jpg", Application.persistentDataPath);

        File.WriteAllBytes(sharePath, bytes);
    }


    void OnGUI()
    {

        // Button sizes are fractions of the screen: three buttons a third wide in this row, four a
        // quarter wide in the next, all a tenth of the screen high.
        GUILayout.BeginHorizontal();
        //展示插屏按钮
        if (GUILayout.Button("展示插屏", GUILayout.Width(Screen.width / 3), GUILayout.Height(Screen.height / 10)))
        {
            TJSDK.ShowInterstitial(InterCallBack);
        }
        //展示Banner按钮
        if (GUILayout.Button("展示Banner", GUILayout.Width(Screen.width / 3), GUILayout.Height(Screen.height / 10)))
        {
            TJSDK.ShowBanner(true);
        }
        //隐藏Banner按钮
        if (GUILayout.Button("隐藏Banner", GUILayout.Width(Screen.width / 3), GUILayout.Height(Screen.height / 10)))
        {
            TJSDK.ShowBanner(false);
        }

        GUILayout.EndHorizontal();

        GUILayout.BeginHorizontal();

        //打开分享平台
        if (GUILayout.Button("打开分享面板", GUILayout.Width(Screen.width / 4), GUILayout.Height(Screen.height / 10)))
        {
            UmengShare.OpenSharePlateform("这里是分享内容", sharePath, "分享标题", "http://www.share-demo.example/", ShareCallBack);
        }

        //微信
        if (GUILayout.Button("分享微信", GUILayout.Width(Screen.width / 4), GUILayout.Height(Screen.height / 10)))
        {
            UmengShare.DirectShare(Platform.WEIXIN, "这里是分享内容", sharePath, "分享标题", "http://www.share-demo.example/", ShareCallBack);
        }

        //QQ
        if (GUILayout.Button("分享QQ", GUILayout.Width(Screen.width / 4), GUILayout.Height(Screen.height / 10)))
        {
            UmengShare.DirectShare(Platform.QQ, "这里是分享内容", sharePath, "分享标题", "http://www.share-demo.example/", ShareCallBack);
        }
        //微博
        if (GUILayout.Button("分享微博", GUILayout.Width(Screen.width / 4), GUILayout.Height(Screen.height / 10)))
        {
            UmengShare.DirectShare(Platform.SINA, "这里是分享内容", sharePath, "分享标题", "http://www.share-demo.example/", ShareCallBack);
        }

        GUILayout.EndHorizontal();

    }

    void InterCallBack()
    {
        Debug.Log("展示成功");
    }

    void ShareCallBack()
    {
        Debug.Log("分享成功");
    }

    
}
