// Stand-in for Google Mobile Ads' native express ad view (GoogleMobileAds.Api); no ad is fetched:
// a load always succeeds, one frame later.
using System;

namespace GoogleMobileAds.Api
{
    public class NativeExpressAdView
    {
        public event EventHandler<EventArgs> OnAdLoaded;
#pragma warning disable CS0067 // no load fails here
        public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
#pragma warning restore CS0067

        public NativeExpressAdView(string adUnitId, AdSize size, int x, int y)
        {
        }

        public void LoadAd(AdRequest request)
        {
            SdkNextFrame.Run(() =>
            {
                if (OnAdLoaded != null)
                {
                    OnAdLoaded(this, EventArgs.Empty);
                }
            });
        }

        public void Show()
        {
            Console.WriteLine("[ads] native express shown");
        }

        public void Destroy()
        {
            Console.WriteLine("[ads] native express destroyed");
        }
    }
}
