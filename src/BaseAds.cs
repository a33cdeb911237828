/*
 * Defines the contract every ad provider implements: setup, banner, interstitial, rewarded and
 * native display, availability checks and event handling. Each subclass passes itself as T, so
 * GetInstance returns one shared instance per provider.
 */
using UnityEngine;
using System;

public abstract class BaseAds<T>
	where T : new ()
{
	//单例
	private static  T instance;
	//SDK初始化
	public abstract void Init(params string[]key);
	//播放条幅
	public abstract void PlayBanner (bool show);
	//播放激励视频
	public abstract void ShowIncentVideo (System.Action ac=null);
	//播放插屏带回调
	public abstract void ShowInterstitial (System.Action ac=null);
	//播放激励插屏
	public abstract void ShowRewardedInterstitial (System.Action ac=null);
	//检查激励状况
	public abstract bool IsIncentivizedAvailable ();
	//检查插屏状况
	public abstract bool IsInterstitialAvailable ();
	//播放原生
	public abstract void ShowNative (System.Action ac=null);
	//回调方法
	public abstract void AdsCallback (string ev);

    public static T GetInstance()
    {
        // The instance is created on the first call, and every later call returns that same
        // object.
        if (instance == null)
        {
            instance = new T();
        }
        return instance;
    }

}
