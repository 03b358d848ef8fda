// Stand-in for the Facebook SDK (Facebook.Unity): sign-in answers as cancelled unless the stand-in's user is set.
using System;
using System.Collections.Generic;

namespace Facebook.Unity
{
    public delegate void InitDelegate();
    public delegate void HideUnityDelegate(bool isUnityShown);
    public delegate void FacebookDelegate<T>(T result) where T : IResult;

    public enum HttpMethod
    {
        GET,
        POST,
        DELETE
    }

    public static class FB
    {
        public static bool IsInitialized { get; private set; }

        public static bool IsLoggedIn
        {
            get { return AccessToken.CurrentAccessToken != null; }
        }

        public static void Init(InitDelegate onInitComplete, HideUnityDelegate onHideUnity = null)
        {
            IsInitialized = true;
            if (onInitComplete != null)
            {
                onInitComplete();
            }
        }

        public static void LogInWithReadPermissions(IEnumerable<string> permissions, FacebookDelegate<ILoginResult> callback)
        {
            FacebookStandIn.StandInUser user = FacebookStandIn.User;
            LoginResult result;
            if (user == null)
            {
                result = new LoginResult(null, true, null);
            }
            else
            {
                AccessToken.CurrentAccessToken = new AccessToken(user.Id);
                result = new LoginResult(AccessToken.CurrentAccessToken, false, null);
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
        IDictionary<string, object> ResultDictionary { get; }
        string RawResult { get; }
        bool Cancelled { get; }
    }

    public interface ILoginResult : IResult
    {
        AccessToken AccessToken { get; }
    }

    public interface IGraphResult : IResult
    {
    }

    internal class LoginResult : ILoginResult
    {
        public string Error { get; private set; }
        public IDictionary<string, object> ResultDictionary { get; private set; }
        public string RawResult { get; private set; }
        public bool Cancelled { get; private set; }
        public AccessToken AccessToken { get; private set; }

        public LoginResult(AccessToken token, bool cancelled, string error)
        {
            AccessToken = token;
            Cancelled = cancelled;
            Error = error;
            ResultDictionary = new Dictionary<string, object>();
            if (cancelled)
            {
                ResultDictionary["cancelled"] = true;
            }
            if (token != null)
            {
                ResultDictionary["user_id"] = token.UserId;
            }
            RawResult = System.Text.Json.JsonSerializer.Serialize(ResultDictionary);
        }
    }

    internal class GraphResult : IGraphResult
    {
        public string Error { get; private set; }
        public IDictionary<string, object> ResultDictionary { get; private set; }
        public string RawResult { get; private set; }
        public bool Cancelled { get { return false; } }

        public GraphResult(Dictionary<string, object> result, string error)
        {
            ResultDictionary = result;
            Error = error;
            RawResult = result != null ? System.Text.Json.JsonSerializer.Serialize(result) : null;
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
