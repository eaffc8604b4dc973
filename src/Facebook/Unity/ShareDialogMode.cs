namespace Facebook.Unity
{
    /// <summary>
    /// Mode of sharing FB.ShareLink uses.
    /// </summary>
    public enum ShareDialogMode
    {
        /// <summary>
        /// Dialog mode decided by the SDK to show the best experience for the photo sharing
        /// based on the photo caption provided.
        /// </summary>
        AUTOMATIC,

        /// <summary>
        /// Dialog mode to share a photo to Native("Share Kit")
        /// </summary>
        NATIVE,

        /// <summary>
        /// Dialog mode to share a photo to Web based Dialog("Share Dialog").
        /// </summary>
        WEB,

        /// <summary>
        /// Dialog mode to share a photo uploaded to user feed("Feed Dialog").
        /// </summary>
        FEED,

    }
}
