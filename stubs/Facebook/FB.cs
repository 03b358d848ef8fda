// Stand-in for the Facebook SDK (Facebook.Unity): sign-in answers as cancelled unless the stand-in's user is set.
using System.Collections.Generic;

namespace Facebook.Unity
{
    public delegate void InitDelegate();
    public delegate void FacebookDelegate<T>(T result) where T : IResult;

    public enum HttpMethod
    {
        GET
    }

    public static class FB
    {
        public static bool IsInitialized { get; private set; }

        public static bool IsLoggedIn
        {
            get { return AccessToken.CurrentAccessToken != null; }
        }

        public static void Init(InitDelegate onInitComplete)
        {
            IsInitialized = true;
            if (onInitComplete != null)
            {
                onInitComplete();
            }
        }

        public static void LogInWithReadPermissions(IEnumerable<string> permissions, FacebookDelegate<ILoginResult> callback)
        {
            // The permissions argument is ignored and FB.Init need not come first here, whereas
            // the Facebook SDK asks for the listed permissions and must be initialized before
            // login.
            FacebookStandIn.StandInUser user = FacebookStandIn.User;
            LoginResult result;
            if (user == null)
            {
                result = new LoginResult(null);
            }
            else
            {
                AccessToken.CurrentAccessToken = new AccessToken(user.Id);
                result = new LoginResult(AccessToken.CurrentAccessToken);
            }
            if (callback != null)
            {
                callback(result);
            }
        }

        public static void LogOut()
        {
            AccessToken.CurrentAccessToken = null;
        }

        public static void API(string query, HttpMethod method, FacebookDelegate<IGraphResult> callback)
        {
            // The HTTP method argument is ignored here, unlike the SDK, which sends the query with
            // that method.
            GraphResult result = FacebookStandIn.Answer(query);
            if (callback != null)
            {
                callback(result);
            }
        }
    }

    public class AccessToken
    {
        public static AccessToken CurrentAccessToken { get; internal set; }

        public string UserId { get; private set; }

        internal AccessToken(string userId)
        {
            UserId = userId;
        }
    }

    public interface IResult
    {
        string Error { get; }
    }

    public interface ILoginResult : IResult
    {
        AccessToken AccessToken { get; }
    }

    public interface IGraphResult : IResult
    {
        IDictionary<string, object> ResultDictionary { get; }
    }

    // A cancelled login has no token and no error.
    internal class LoginResult : ILoginResult
    {
        public string Error { get { return null; } }
        public AccessToken AccessToken { get; private set; }

        public LoginResult(AccessToken token)
        {
            AccessToken = token;
        }
    }

    internal class GraphResult : IGraphResult
    {
        public string Error { get; private set; }
        public IDictionary<string, object> ResultDictionary { get; private set; }

        public GraphResult(Dictionary<string, object> result, string error)
        {
            ResultDictionary = result;
            Error = error;
        }
    }

    public static class Utilities
    {
        public static bool TryGetValue<T>(IDictionary<string, object> dictionary, string key, out T value)
        {
            object found;
            if (dictionary != null && dictionary.TryGetValue(key, out found) && found is T)
            {
                value = (T)found;
                return true;
            }
            value = default(T);
            return false;
        }
    }
}
