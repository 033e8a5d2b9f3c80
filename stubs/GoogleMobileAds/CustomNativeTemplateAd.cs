// Stand-in for the Google Mobile Ads custom native ad type (the type only; no ads are loaded).
namespace GoogleMobileAds.Api
{
    public class CustomNativeTemplateAd { }
}
