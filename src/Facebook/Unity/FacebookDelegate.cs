namespace Facebook.Unity {
  /// <summary>
  /// Delegate to be called when Init is complete.
  /// </summary>
  public delegate void InitDelegate();

  /// <summary>
  /// Delegate to restrict or allow rotation when a popup is shown or hidden.
  /// </summary>
  /// <param name="isUnityShown">If set to <c>true</c> is unity shown.</param>
  public delegate void HideUnityDelegate(bool isUnityShown);

  /// <summary>
  /// Delegate to be called when an API call is complete.
  /// </summary>
  /// <param name="result">The IResult resulting from the Facebook call.</param>
  public delegate void FacebookDelegate<T>(T result) where T : IResult;
}
