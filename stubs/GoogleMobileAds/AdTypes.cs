// Stand-in for the small value types of Google Mobile Ads (GoogleMobileAds.Api) that
// NativeExpressAdView takes and gives: AdSize, AdRequest and its Builder, AdFailedToLoadEventArgs.
using System;

namespace GoogleMobileAds.Api
{
    public class AdSize
    {
        public AdSize(int width, int height)
        {
        }
    }

    public class AdRequest
    {
        public class Builder
        {
            public AdRequest Build()
            {
                return new AdRequest();
            }
        }
    }

    public class AdFailedToLoadEventArgs : EventArgs
    {
        public string Message { get; }
    }
}
