/*
 * Holds the app keys, secrets and channel tag for analytics, ad networks and share platforms as
 * public static fields. It also prints a summary of them to the log with the share secrets masked.
 * TJSDK.Init reads the GDT values and calls ShowSDKInfo, so any change to these fields must happen
 * before Init runs.
 */
using UnityEngine;
using System;

public class TJSDKData
{
    public static string Umeng_key = "YOUR_UMENG_APP_KEY";
    public static string TalkingData_key = "YOUR_TALKINGDATA_APP_KEY";
    public static string Channel_Id = "AndroidTapTap";

    public static string GdtAppId = "YOUR_GDT_APP_ID";
    public static string GdtInterKey = "YOUR_GDT_INTERSTITIAL_KEY";
    public static string GdtBannerKey = "YOUR_GDT_BANNER_KEY";
    public static string GdtNativeKey = "YOUR_GDT_NATIVE_KEY";
    public static string Version = "1.0.0";

    public static string Applovin_key = "YOUR_APPLOVIN_SDK_KEY";
    public static string VungleiOSKey = "YOUR_VUNGLE_IOS_APP_ID";
    public static string VungleAndroidKey = "YOUR_VUNGLE_ANDROID_APP_ID";

    public static string WeixinKey = "YOUR_WEIXIN_APP_ID";
    public static string WeixinSecret = "YOUR_WEIXIN_APP_SECRET";
    public static string QqKey = "YOUR_QQ_APP_ID";
    public static string QqSecret = "YOUR_QQ_APP_KEY";
    public static string SinaKey = "YOUR_SINA_APP_KEY";
    public static string SinaSecret = "YOUR_SINA_APP_SECRET";

    public static string iosAdmobNativeKey = "YOUR_ADMOB_NATIVE_AD_UNIT_ID";
	
	
	/// <summary>
	/// Builds the whole report as one string and logs it in a single call. Only some fields are
	/// listed: the GDT banner and native keys, AppLovin, Version and the AdMob native key are left
	/// out.
	/// </summary>
	public static void ShowSDKInfo()
	{
		try
		{
			string content = "#################### 以下是SDK信息 ####################\n";
			content += string.Format("### {0}: {1}\n" ,"友盟key", Umeng_key);
			content += string.Format("### {0}: {1}\n" ,"TalkingDatakey", TalkingData_key);
			content += string.Format("### {0}: {1}\n" ,"渠道标记ChannelId", Channel_Id);
			
			content += string.Format("### {0}: {1}\n" ,"广点通AppId", GdtAppId);
			content += string.Format("### {0}: {1}\n" ,"广点通广告位InterKey", GdtInterKey);
			
			content += string.Format("### {0}: {1}\n" ,"苹果Vungle广告Key", VungleiOSKey);
			content += string.Format("### {0}: {1}\n" ,"安卓Vungle广告Key", VungleAndroidKey);
			
			content += string.Format("### {0}: {1}\n" ,"微信Key", WeixinKey);
			content += string.Format("### {0}: {1}\n" ,"微信Secret", HideSecret(WeixinSecret));
			content += string.Format("### {0}: {1}\n" ,"QQKey", QqKey);
			content += string.Format("### {0}: {1}\n" ,"QQSecret", HideSecret(QqSecret));
			content += string.Format("### {0}: {1}\n" ,"新浪Key", SinaKey);
			content += string.Format("### {0}: {1}\n" ,"新浪Secret", HideSecret(SinaSecret));
			content += "#################### 以上是SDK信息 ####################\n";
			Debug.Log(content);
		}
		catch (Exception ex)
		{
			Debug.Log("######SDK信息显示这里有误："+ex.Message);
		}
	}

	/// <summary>
	/// A null or empty secret is returned as is, so a missing secret shows blank. Any other value
	/// becomes six asterisks, which hides its length too.
	/// </summary>
	static string HideSecret(string secret)
	{
		return string.IsNullOrEmpty(secret) ? secret : "******";
	}
}
