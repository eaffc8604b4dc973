// Stand-in for the Facebook SDK for Unity (Facebook.Unity): only the AccessToken type that the
// SDK's result interfaces kept in src/Facebook/Unity/ResultInterfaces.cs name. Nobody is signed
// in here, so no token is ever made.
namespace Facebook.Unity
{
    public class AccessToken
    {
    }
}
