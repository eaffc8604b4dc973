namespace Facebook.Unity {
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// Result interface of Facebook operations.
/// </summary>
public interface IResult {
  /// <summary>
  /// Gets the error string from the Facebook operation result.
  /// </summary>
  /// <value>The error.</value>
  string Error { get; }

  /// <summary>
  /// Gets the result currently set.
  /// </summary>
  /// <value>The result.</value>
  IDictionary<string, object> ResultDictionary { get; }

  /// <summary>
  /// Gets the original result returned in the Facebook operation.
  /// </summary>
  /// <value>The raw result.</value>
  string RawResult { get; }

  /// <summary>
  /// Gets a value indicating whether the Facebook operation is cancelled.<br/>
  /// For instance, if the user didn't authorize the app or canceled publishing a story.
  /// </summary>
  /// <value><c>true</c> if canceled; otherwise, <c>false</c>.</value>
  bool Cancelled { get; }
}

/// <summary>
/// Result interface of Facebook internal operations.
/// </summary>
internal interface IInternalResult : IResult {
  /// <summary>
  /// Gets callback identifier.
  /// </summary>
  /// <value>The callback identifier.</value>
  string CallbackId { get; }
}

/// <summary>
/// Result of Login with profile basic permissions.
/// </summary>
public interface ILoginResult : IResult {
  /// <summary>
  /// Gets information about the user access token.
  /// </summary>
  /// <value>The access token.</value>
  AccessToken AccessToken { get; }
}

/// <summary>
/// Result of GetAppLink.
/// </summary>
public interface IAppLinkResult : IResult {
  /// <summary>
  /// Gets the url string.
  /// </summary>
  /// <value>The URL.</value>
  string Url { get; }

  /// <summary>
  /// Gets the targets url string.
  /// </summary>
  /// <value>The target url.</value>
  string TargetUrl { get; }

  /// <summary>
  /// Gets the ref.
  /// </summary>
  /// <value>The ref.</value>
  string Ref { get; }

  /// <summary>
  /// Gets the extras.
  /// </summary>
  /// <value>The extras.</value>
  IDictionary<string, object> Extras { get; }
}

/// <summary>
/// Result of Share.
/// </summary>
public interface IShareResult : IResult {
  /// <summary>
  /// Gets the ID of the Post Resulted by Share.
  /// </summary>
  /// <value>New posted Post ID.</value>
  string PostId { get; }
}

/// <summary>
/// Result of App Requests.
/// </summary>
public interface IAppRequestResult : IResult {
  /// <summary>
  /// Gets the request identifier.
  /// </summary>
  /// <value>The request identifier.</value>
  string RequestID { get; }

  /// <summary>
  /// Gets the ids of the recipients.
  /// </summary>
  /// <value>The recipients identifier.</value>
  IEnumerable<string> To { get; }
}

/// <summary>
/// Result of Graph operations.
/// </summary>
public interface IGraphResult : IResult {
  /// <summary>
  /// Gets the result converted to a IList.<br/>
  /// This is set when the API called return a list of results, typically a HTTP method is
  /// called to an edge.
  /// </summary>
  /// <value>The IList representation of result.</value>
  IList<object> ResultList { get; }

  /// <summary>
  /// Gets the texture returned by the call.<br/>
  /// This is set for picture only calls.
  /// </summary>
  /// <value>The texture returned.</value>
  Texture2D Texture { get; }
}

/// <summary>
/// Result of Group Create operation.
/// </summary>
public interface IGroupCreateResult : IResult {
  /// <summary>
  /// The unique ID of newly created Facebook Group
  /// </summary>
  string GroupId { get; }
}

/// <summary>
/// Result of Access Token Refresh.
/// </summary>
public interface IAccessTokenRefreshResult : IResult {
  /// <summary>
  /// Gets the refreshed access token.
  /// </summary>
  /// <value>The access token.</value>
  AccessToken AccessToken { get; }
}

/// <summary>
/// Result of Load payment dialog in online payments.
/// </summary>
public interface IPayResult : IResult {
  /// <summary>
  /// Gets the payment result codes.<br/>
  ///  1383016 INVALID_PRICE_PHP_CREDITS.
  ///  1383015 INVALID_PRODUCT_URL.
  ///  1383014 PRODUCT_LOCKED.
  ///  1383009 INVALID_PRODUCT_NETWORK_ERROR.
  ///  1383008 CLIENT_CLOSED_WITHOUT_FINISHING_PAYMENT_FLOW.
  ///  1383007 INVALID_PRODUCT_USER_ERROR.
  ///  1383006 IGNOREABLE_ERROR.
  ///  1383005 USER_CANCELLED_WEBVIEW.
  ///  1383004 USER_CANCELLED_INTERSTITIAL.
  ///  1383003 INVALID_JSON.
  ///  1383002 INVALID_STRING.
  ///  1383001 UNKNOWN.
  ///  1383000 OK.
  /// </summary>
  /// <value>The error code.</value>
  long ErrorCode { get; }
}
}
