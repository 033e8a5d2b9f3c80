using System;

namespace GoogleMobileAds.Api
{
    /// <summary> Used as event arguments when reporting that an ad failed to load. </summary>
    public class AdFailedToLoadEventArgs : EventArgs
    {
        /// <summary>
        /// Text describing why the load failed, as set by whoever raises the event.
        /// </summary>
        public string Message { get; set; }
    }
}
