using System;

namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Event arguments passed when the Custom Native Ad has loaded.
    /// </summary>
    public class CustomNativeEventArgs : EventArgs
    {
        /// <summary>
        /// The loaded ad, as set by the code that raises the event.
        /// </summary>
        public CustomNativeTemplateAd nativeAd { get; set; }
    }
}
