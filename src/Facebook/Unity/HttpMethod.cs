namespace Facebook.Unity
{
    /// <summary>
    /// The types of HTTP methods that the Facebook SDK accepts.
    /// </summary>
    public enum HttpMethod
    {
        /// <summary>
        /// Flag indicating a GET call.
        /// </summary>
        GET,

        /// <summary>
        /// Flag indicating a POST call.
        /// </summary>
        POST,

        /// <summary>
        /// Flag indicating a DELETE call.
        /// </summary>
        DELETE,
    }
}
