/*
 * Connects the game to an Android ad library. GdtAds implements the BaseAds calls and forwards
 * them to GdtCallAndroid, which calls static Java methods on one cached AndroidJavaClass. Ad
 * events come back as strings to AdsCallback. The static finishtodo holds the action to run when
 * an interstitial closes, and the interstitial, video and native show calls each replace it. Init
 * must run first, because it creates the Java class that every other bridge call uses.
 */
using UnityEngine;
using System;

public class GdtAds : BaseAds<GdtAds>
{
    public static bool showBanner=false;
	static System.Action finishtodo;

	public override void Init (params string[]key)
	{
		Debug.Log ("GDT 广点通初始化: AppID"+key[0]+",InterKey: "+key[1]+",BannerKey:"+key[0]);
		GdtCallAndroid.Init(key);
		Debug.Log ("GDT 广点通初始化完成");
	}

	//GDT Banner 广告
	public override void PlayBanner (bool show)
	{
		GdtCallAndroid.PlayBanner(show);
	}


	//GDT 插屏广告

	//增加回调方法
	public override void ShowInterstitial (System.Action ac = null)
	{
		// Storing null when no action is given clears any callback left from an earlier ad, so
		// that callback cannot fire when this ad closes.
		if (ac != null) {
			finishtodo = ac;
		}else {
			finishtodo = null;
		}
		
		Debug.Log ("GDT调用播放插屏广告");
		GdtCallAndroid.ShowInterstitial();
	}

	public override void ShowIncentVideo (System.Action ac = null)
	{
		//增加回调方法
		if (ac != null) {
			finishtodo = ac;
		}else {
			finishtodo = null;
		}
		ShowRewardedInterstitial ();
	}

	public override void ShowRewardedInterstitial (System.Action ac = null)
	{
	}

	public override void  AdsCallback (string info)
	{
		Debug.Log ("GDT 回调: "+info);
		// Events arrive as "Kind|event"; for example "Insert|onADClose" runs the stored callback.
		// Kinds or events not listed here are only logged.
		string[] callbacks = info.Split('|');
		switch (callbacks[0]) {
		case "Banner":
			switch (callbacks[1]) {
			case "onADReceive":
				Debug.Log("接收到Banner广告");
				break;
			case "onNoAD":
				Debug.Log ("无Banner广告");
				break;
			}
			break;
		case "Insert":	//插屏广告
			switch (callbacks[1]) {
			case "onADReceive": //展示插屏
                    Debug.Log("已展示插屏广告");
				break;
			case "onNoAD":		//未展示插屏
				Debug.Log("无插屏广告");
				// Asks for another interstitial and hands the waiting callback on, so it still runs
				// when that ad closes.
				ShowInterstitial(finishtodo);
				break;
			case "onADClose":
				Debug.Log("关闭插屏广告!执行回调方法");
				if(finishtodo!=null)
				{
					finishtodo();
				}
				break;
			}
			break;
		}
	}

	public override bool IsIncentivizedAvailable ()
	{
		return false;
	}

	public override bool IsInterstitialAvailable ()
	{
		Debug.Log("GDT检测插频状态");
		if(GdtCallAndroid.IsInterstitialAvailable())
		{
			Debug.Log("GDT插频加载好啦");
			return true;
		}
		else
		{	
			Debug.Log("GDT插频没加载好");
			return false;
		}
			
	}

	//GDT 原生广告

	public override void ShowNative (System.Action ac = null)
	{
		if (ac != null) {
			finishtodo = ac;
		}else {
			finishtodo = null;
		}
		Debug.Log ("GDT原生广告");
		GdtCallAndroid.ShowNative();
	}
}

public class GdtCallAndroid
{
    static AndroidJavaClass jc = null;
    public static void Init(string[] key)
    {

        Debug.Log("广点通没有初始化");
        // The Java class and its callback target are set up only once, however often Init runs.
        // The call passes the Java side the receiver name and method to report events to.
        if (jc == null)
        {
            jc = new AndroidJavaClass("com.gdt.Main");
            jc.CallStatic("setCallBack", "TJSDK", "onGdtEventReceived");
        }
        // key[0] is the app id, a second key sets up interstitials, and a third sets up the
        // banner. For example, passing two keys skips banner setup.
        if (key.Length > 1)
        {
            jc.CallStatic("initInsert", key[0], key[1]);
        }
        if (key.Length > 2)
        {
            jc.CallStatic("initBanner", key[0], key[2], 0);
        }
    }

    //插屏是否准备好
    public static bool IsInterstitialAvailable()
    {
        return jc.CallStatic<bool>("isInsertReady");
    }

    //展示插屏
    public static void ShowInterstitial()
    {
        jc.CallStatic("showInsert");
    }

    //展示原生
    public static void ShowNative()
    {
        jc.CallStatic("showNative");
    }

    public static void PlayBanner(bool show)
    {
        if (show)
        {
            jc.CallStatic("showBanner");
        }
        else
        {
            jc.CallStatic("closeBanner");
        }

    }
}
