/*
 * Shows one AdMob native express ad on iOS, sized and placed in a chosen reference resolution and
 * scaled to the native screen. The static view is reused while it exists and is dropped when
 * loading fails.
 */
using UnityEngine;
using GoogleMobileAds.Api;

public class TJAdMob
{
    static NativeExpressAdView nativeAdView = null;
    public static void ShowNativeAdView(Vector2 size, Vector2 pos, Vector2 scaler)
    {
        if (nativeAdView != null)
        {
            nativeAdView.Show();
            return;
        }
        if (scaler == Vector2.zero)
        {
            scaler = TJiOS.ScreenSize;
        }
        // Turns a centre-origin, y-up position into the view's top-left corner measured from the
        // screen's top-left. With scaler 1000x2000, size 200x100 and pos (0,0), this gives (400,
        // 950) before scaling to native pixels.
        pos = new Vector2(scaler.x / 2 + pos.x - size.x / 2, scaler.y / 2 - pos.y - size.y / 2);
        string adKey = TJSDKData.iosAdmobNativeKey;
        nativeAdView = new NativeExpressAdView(adKey, new AdSize((int)(size.x * TJiOS.ScreenSize.x / scaler.x), (int)(size.y * TJiOS.ScreenSize.y / scaler.y)), (int)(pos.x * TJiOS.ScreenSize.x / scaler.x), (int)(pos.y * TJiOS.ScreenSize.y / scaler.y));

        // Create an empty ad request.
        AdRequest request = new AdRequest.Builder().Build();
        // Load the native express ad view with the request.
        nativeAdView.LoadAd(request);
        
        nativeAdView.OnAdLoaded += (sender, args) =>
        {
            Debug.Log("NativeExpressAdView show!!!");
            nativeAdView.Show();
        };
        nativeAdView.OnAdFailedToLoad += (sender, args) => {
            Debug.Log("why Failed???");
            Debug.Log("Message = " + args.Message);
            // Drops the failed view, so the next call loads a new one.
            CloseNativeAdView();
        };
    }
    public static void CloseNativeAdView()
    {
        if (nativeAdView != null)
        {
            nativeAdView.Destroy();
            nativeAdView = null;
        }
    }
}
