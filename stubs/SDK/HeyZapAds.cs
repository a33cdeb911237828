// Stand-in for the HeyZap rewarded-video kit; the video counts as watched at once.
using System;

public class HeyZapAds
{
    static HeyZapAds instance;

    public static HeyZapAds GetInstance()
    {
        if (instance == null)
        {
            instance = new HeyZapAds();
        }
        return instance;
    }

    public void ShowIncentVideo(Action done)
    {
        Console.WriteLine("[ads] rewarded video");
        if (done != null)
        {
            done();
        }
    }
}
