using System;

namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Carries the failure reason; Message is settable, so it may be null.
    /// </summary>
    public class AdFailedToLoadEventArgs : EventArgs
    {
        /// <summary>
        /// Gets the error message that describes the reason for the failure.
        /// </summary>
        public string Message { get; set; }
    }
}
