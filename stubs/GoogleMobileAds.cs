// Stand-in for the ad plug-in, with no network: loading a banner prints what it would show.
using System;

namespace GoogleMobileAds.Api
{
    public enum AdSize { Banner }

    public enum AdPosition { Bottom }

    public class AdRequest
    {
        public class Builder
        {
            public AdRequest Build() => new AdRequest();
        }
    }

    public class BannerView
    {
        string line;

        public BannerView(string adUnitId, AdSize size, AdPosition position) => line = $"Ad {adUnitId}: {size} at {position}";

        public void LoadAd(AdRequest request) => Console.WriteLine(line);
    }
}
