namespace Facebook.Unity
{
    /// <summary>
    /// Type an Open Graph action.
    /// </summary>
    public enum OGActionType
    {
        /// <summary>
        /// This type is used for OGActions which user shares an object.
        /// </summary>
        SEND,

        /// <summary>
        /// This type is used for OGActions which user asks for an object.
        /// </summary>
        ASKFOR,

        /// <summary>
        /// Turn action type.
        /// </summary>
        TURN,
    }
}
