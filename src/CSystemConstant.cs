/*
 * Holds game-wide settings: fixed constants plus static fields that other code can change at run
 * time, such as the server address, the ad switch and the lists of rewarded and interstitial ad
 * networks in a set order, and a shared bundle version string.
 */
using System.Collections.Generic;
using EasyMobile;

public static class CSystemConstant
{
    public const string MD5_SEED = "#MD5_SEED#";
    public const int DEFAULT_SAVE_VERSION = 1;
    public const int MAX_FRAME_RATE = 60;
    public const float BONUS_BOX_NONE_AD_RATE = 1.5f;
    public const string WEB_CS_SITE_URL = "https://example.com/support";

    public static string WEB_SERVER_URL_PREFIX = "http://127.0.0.1:5080";
    public static bool USING_AD = true;
    public static bool IS_SHOW_PROMOTION_POPUP;
    public static bool IS_LOAD_SERVER_CONFIG;

    public static List<RewardedAdNetwork> RewardAdOrder = new List<RewardedAdNetwork> { RewardedAdNetwork.AdMob, RewardedAdNetwork.UnityAds };
    public static List<InterstitialAdNetwork> InterstitialAdOrder = new List<InterstitialAdNetwork> { InterstitialAdNetwork.AdMob, InterstitialAdNetwork.UnityAds };
}

public class TrackedBundleVersion
{
    public static readonly TrackedBundleVersion Current = new TrackedBundleVersion();
    public string version = "1.0.0";
}
