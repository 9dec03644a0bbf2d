// Stand-in for the Google Mobile Ads SDK (GoogleMobileAds.Api) as AdXController uses it, written from the
// callers. Ads stand-in: no ad is ever loaded or shown; IsLoaded is always false.
namespace GoogleMobileAds.Api
{
    public class AdRequest
    {
        public class Builder
        {
            public AdRequest Build() { return new AdRequest(); }
        }
    }

    public class BannerView { }

    public class InterstitialAd
    {
        public string AdUnitId { get; private set; }

        public InterstitialAd(string adUnitId) { AdUnitId = adUnitId; }
        public void LoadAd(AdRequest request) { }
        public bool IsLoaded() { return false; }
        public void Show() { }
        public void Destroy() { }
    }
}
