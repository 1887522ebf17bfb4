// Stand-in for the AdMob plugin (GoogleMobileAds.Api), an ad service: a banner only records
// that it was requested, loaded or destroyed.
using System.Collections.Generic;

namespace GoogleMobileAds.Api
{
    public enum AdPosition { Top, Bottom, TopLeft, TopRight, BottomLeft, BottomRight, Center }

    public sealed class AdSize
    {
        public static readonly AdSize Banner = new AdSize();
    }

    public sealed class AdRequest
    {
        public sealed class Builder
        {
            public AdRequest Build() { return new AdRequest(); }
        }
    }

    public sealed class BannerView
    {
        public static readonly List<string> History = new List<string>();

        public BannerView(string adUnitId, AdSize adSize, AdPosition position) { History.Add("requested"); }
        public void LoadAd(AdRequest request) { History.Add("loaded"); }
        public void Destroy() { History.Add("destroyed"); }
    }
}
