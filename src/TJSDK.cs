/*
 * A singleton component that serves as the static front for ads and analytics. Its Start runs Init
 * once the object exists, and the banner, interstitial and event calls go to the shared
 * BaseAds<GdtAds> instance.
 */
using UnityEngine;
using System;

public class TJSDK : MonoSingleton<TJSDK>
{
    public void Setup()
    {
    }

    void Start()
    {
        Init();
    }

    //广点通回掉 this is important!
    public void onGdtEventReceived(string ev)
    {
        BaseAds<GdtAds>.GetInstance().AdsCallback(ev);
    }

    //展示广点通Banner广告
    //参数：
    //show:true展示 false隐藏
    public static void ShowBanner(bool show)
    {
        if (show)
        {
            Debug.Log("TJSDK  展示Banner");
        }
        else
        {
            Debug.Log("TJSDK  隐藏Banner");
        }
        Debug.Log("展示广告log" + BaseAds<GdtAds>.GetInstance());
        BaseAds<GdtAds>.GetInstance().PlayBanner(show);
        Debug.Log("结束");
    }

    public static void ShowNative(Vector2 size, Vector2 pos)
    {

    }

    public static void CloseNative()
    {
    }


    /// <summary>
    /// 展示插屏
    /// </summary>
    /// <param name="ac">展示成功后的回调</param>
    public static void ShowInterstitial(Action ac = null)
    {
        BaseAds<GdtAds>.GetInstance().ShowInterstitial(ac);
    }
    /// <summary>
    /// 激励视频是否开启
    /// </summary>
    /// <returns></returns>
    public static bool IsIncentivizedAvailable()
    {
        return false;
    }

    public static bool IsInterstitialAvailable()
    {
        return BaseAds<GdtAds>.GetInstance().IsInterstitialAvailable();
    }

    //广告SDK初始化
    public static void Init()
    {
        TJSDKData.ShowSDKInfo();

        Debug.Log("TJSDK  开始初始化");
        TJAnalyze.AnalyzeInit();
        Debug.Log("TJSDK  统计初始化完成");
        BaseAds<GdtAds>.GetInstance().Init(TJSDKData.GdtAppId, TJSDKData.GdtInterKey, TJSDKData.GdtBannerKey, TJSDKData.GdtNativeKey);
        Debug.Log("TJSDK  广点通初始化完成");
    }
}
