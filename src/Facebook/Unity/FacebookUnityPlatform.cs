namespace Facebook.Unity
{
    /// <summary>
    /// Supported platforms for Facebook SDK for Unity.
    /// </summary>
    internal enum FacebookUnityPlatform
    {
        /// <summary>
        /// Unknown is value zero and so the default for this enum.
        /// </summary>
        Unknown,
        Android,
        IOS,
        WebGL,
        WebPlayer,
    }
}
