/*
 * Wraps the Facebook Unity SDK for one scene object and keeps the player's profile, friends and
 * other users' pictures in static state. Start initializes the SDK. A restored session
 * (InitCallback) or a new login (LoginCallback) records the user id and sends two Graph requests.
 * Both answers go to FacebookProfilesCallback, which tells the player's profile from the friends
 * list by a top-level "id". PopulateUser fills Player or appends a friend, then starts a
 * FetchPicture coroutine that downloads the picture and raises the picture events. Static methods
 * need a FacebookUtil in the scene, because callbacks and coroutines run on that instance.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Facebook.Unity;
using System.Linq;
using System;
using UnityEngine.UI;

namespace Bellaria.Facebook
{
    public class FacebookUtil : MonoBehaviour
    {
        #region Events

        public delegate void UserInfoReadyEventHandler(User user);
        /// <summary>
        /// Raised with Player once the player's own profile response has been parsed into it.
        /// </summary>
        public static event UserInfoReadyEventHandler OnUserInfoReady;

        public delegate void FriendsReadyEventHandler();
        /// <summary>
        /// Carries no data; handlers read Friends, which is filled before this is raised.
        /// </summary>
        public static event FriendsReadyEventHandler OnFriendsReady;


        public delegate void LoginEventHandler(string facebookId);
        /// <summary>
        /// Raised right after PrepareData sets FacebookId, so the id is known but the profile and
        /// friends requests have not answered yet.
        /// </summary>
        public static event LoginEventHandler OnLogin;

        public delegate void LogoutEventHandler();
        public static event LogoutEventHandler OnLogout;

        public delegate void LoginFailEventHandler(string message);
        /// <summary>
        /// Raised only when FB.IsLoggedIn is false after a login attempt; the message is the SDK's
        /// error text, or a fixed text when there is no result.
        /// </summary>
        public static event LoginFailEventHandler OnLoginFail;

        public delegate void PictureFetchEventHandler(Sprite pictureSprite);
        /// <summary>
        /// Raised only for the logged-in player's own picture, never for friends or GlobalUser
        /// entries.
        /// </summary>
        public static event PictureFetchEventHandler OnPictureReady;


        #endregion

        #region Fields

        /// <summary>
        /// GlobalUser.PictureReady gives every created sprite this name.
        /// </summary>
        public const string FACEBOOK_AVATAR_ID = "FACEBOOK";
        /// <summary>
        /// Read permissions requested by Login.
        /// </summary>
        private static readonly string[] PERMISSIONS =
        {
                "public_profile", "user_friends",  "email"
            };
        private static FacebookUtil _instance;
        /// <summary>
        /// Shared by all instances. PopulateUser appends without looking for an existing entry, and
        /// only Logout clears it.
        /// </summary>
        private static List<User> _friends = new List<User>();
        /// <summary>
        /// Kept at 100 entries by AddGlobalUser, which drops the oldest first.
        /// </summary>
        private static List<GlobalUser> _randoms = new List<GlobalUser>();
        /// <summary>
        /// The 80x80 picture size here matches the 80 that PopulateUser passes to FetchPicture for
        /// the texture size.
        /// </summary>
        private const string MY_FIELDS = "id,first_name,last_name,gender,birthday,email,picture.width(80).height(80)";
        private const string FRIEND_FIELDS = "installed,id,first_name,last_name,picture.width(80).height(80)";

        // PlayerPrefs keys
        private const string DISCONNECTED = "DISCONNECTED";
        /// <summary>
        /// PlayerPrefs stores the flag as these strings, not as a bool.
        /// </summary>
        private const string TRUE = "TRUE";
        private const string FALSE = "FALSE";

        private static bool _connected = false;
        #endregion


        #region Properties

        // Access to the current instance of FacebookUtil
        public static FacebookUtil instance
        {
            // Looks the component up lazily and caches it once found; while none exists in the
            // scene it returns null and repeats the search on each access.
            get
            {
                if (_instance == null)
                {
                    _instance = FindObjectOfType<FacebookUtil>();
                }

                return _instance;
            }
        }

        /// <summary>
        /// Skips initializing when the SDK is already up, so several components do not call FB.Init
        /// again.
        /// </summary>
        private void Start()
        {
            if(!Initialized)
            {
                Initialize();
            }
        }

        public static bool DisconnectedBefore
        {
            get
            {
                bool disconnected = false;

                // A missing key, or any stored string other than "TRUE", reads as false.
                if (PlayerPrefs.GetString(FacebookUtil.DISCONNECTED, FacebookUtil.FALSE) == FacebookUtil.TRUE)
                    disconnected = true;
                else
                    disconnected = false;

                return disconnected;
            }
            // In this class only Logout writes it, and only with true.
            private set
            {
                if (value)
                    PlayerPrefs.SetString(FacebookUtil.DISCONNECTED, FacebookUtil.TRUE);
                else
                    PlayerPrefs.SetString(FacebookUtil.DISCONNECTED, FacebookUtil.FALSE);
            }
        }

        // Access to the Player's User object: Player.* 
        public static User Player
        {
            // Null until the first profile response creates it; Logout sets it back to null.
            get;
            private set;
        }

        // Access to a List of all the Player's FB friends.
        public static List<User> Friends
        {
            get { return _friends; }
            private set { _friends = value; }
        }


        public static List<GlobalUser> Randoms
        {
            get { return _randoms; }
            private set { _randoms = value; }
        }

        /// <summary>
        /// True only after FetchPicture has loaded the player's picture and PictureReady has built
        /// the sprite.
        /// </summary>
        public static bool PlayerProfilePictureReady
        {
            get
            {
                bool isSpriteReady = false;

                if (Player != null && Player.SpritePicture != null)
                {
                    isSpriteReady = true;
                }

                return isSpriteReady;
            }
        }

        // Access to the Player's connectivity status
        public static bool Connected
        {
            // Set true as soon as the init or login callback sees a session, before any profile
            // data has arrived; only Logout sets it false.
            get { return _connected; }
            private set { _connected = value; }
        }

        // Access to the current FB init state
        public static bool Initialized
        {
            get { return FB.IsInitialized; }
        }

        // Access to the currently logged in player's FB user ID.
        public static string FacebookId
        {
            // Taken from the access token in PrepareData. Logout does not clear it.
            get;
            private set;
        }
        #endregion

        #region Public Methods

        // Returns an string array with the FB user Ids for all of the Players FB friends. 
        public static string[] GetFriendsList(bool includeSelf = false)
        {
            // Returns null when the SDK is not initialized and an empty array when there are no
            // friends. With includeSelf, the player's id comes first, e.g. [me, A, B].
            string[] _output;

            if (FB.IsInitialized)
            {
                List<string> _friendsList = new List<string>();

                if (Friends != null)
                {
                    if (includeSelf)
                    {
                        // FacebookId can still be null here before any login, which puts a null
                        // entry in the array.
                        _friendsList.Add(FacebookId);
                    }

                    foreach (User friend in Friends)
                    {
                        _friendsList.Add(friend.FBId);
                    }

                    _output = _friendsList.ToArray();
                }
                else
                {
                    _output = _friendsList.ToArray();
                }
            }
            else
            {
                _output = null;
            }

            return _output;
        }

        // Returns a comma separated string with the FB user Ids for all of the Players FB friends. 
        public static string GetFriendsCommaSeparated(bool includeSelf = false)
        {
            string _output = string.Empty;
            string[] friendIds = GetFriendsList(includeSelf);

            // string.Join writes a null entry as empty text. A null FacebookId with friends A and
            // B therefore gives ",A,B", and an uninitialized SDK gives "".
            _output = GetCommaSeparatedFromList(friendIds != null ? friendIds.ToArray() : null);

            return _output;
        }
        #endregion

        #region Private Methods


        private static string GetCommaSeparatedFromList(string[] array)
        {
            if (array == null)
            {
                return string.Empty;
            }

            return string.Join(",", array);
        }

        /// <summary>
        /// The callback is bound to the scene instance, so a FacebookUtil must exist before this is
        /// called.
        /// </summary>
        public static void Initialize()
        {
            FB.Init(instance.InitCallback);
        }

        public static void Login()
        {
            if (!FB.IsLoggedIn)
            {
                // When the SDK is not yet initialized, the call does nothing and logs nothing.
                if (FB.IsInitialized)
                {
                    FB.LogInWithReadPermissions(PERMISSIONS, instance.LoginCallback);
                }
            }
            else
            {
                Debug.Log("You're already logged in!");
            }
        }

        public static void Logout()
        {
            if (FB.IsInitialized && FB.IsLoggedIn)
            {
                // Clears the local state before raising OnLogout, so handlers already see Player
                // as null and empty lists.
                Connected = false;
                FB.LogOut();

                Player = null;
                Randoms.Clear();
                Friends.Clear();

                FacebookUtil.DisconnectedBefore = true;



                if (FacebookUtil.OnLogout != null)
                {
                    FacebookUtil.OnLogout();
                }
            }
            else
            {
                Debug.LogError("You're not logged in!");
            }
        }
        #endregion

        #region Callbacks

        /// <summary>
        /// Runs once FB.Init finishes. When the SDK restored an earlier session, data is fetched
        /// without asking the user to log in.
        /// </summary>
        private void InitCallback()
        {
            if (FB.IsLoggedIn)
            {
                Connected = true;
                PrepareData();

                if (FacebookUtil.OnLogin != null)
                {
                    FacebookUtil.OnLogin(FacebookId);
                }
                // The requests just sent have not answered yet, so this fires only when Player
                // already holds a sprite from an earlier fetch; otherwise FetchPicture raises the
                // event later.
                if (Player != null && Player.SpritePicture != null && OnPictureReady != null)
                {
                    OnPictureReady(Player.SpritePicture);
                }
            }
            else
            {
                // Do not: Try to Log-In
            }
        }

        private void LoginCallback(ILoginResult result)
        {
            if (FB.IsLoggedIn)
            {
                Connected = true;

                // Even when logged in, data is requested and OnLogin raised only if there is no
                // error and the token has a user id; Connected is set true either way.
                if (string.IsNullOrEmpty(result.Error) && result.AccessToken != null && !string.IsNullOrEmpty(result.AccessToken.UserId))
                {
                    PrepareData();
                    if (FacebookUtil.OnLogin != null)
                    {
                        FacebookUtil.OnLogin(FacebookId);
                    }
                }
            }
            else
            {
                if(OnLoginFail != null)
                {
                    if (result != null)
                    {
                        OnLoginFail(result.Error);
                    }
                    else
                    {
                        OnLoginFail("Something went wrong when logging in to facebook...");
                    }
                }
            }
        }

        /// <summary>
        /// Needs AccessToken.CurrentAccessToken to be set. FacebookId is assigned before the
        /// requests go out, so PopulateUser can tell the player's entry from friends whichever
        /// answer arrives first.
        /// </summary>
        private void PrepareData()
        {
            FacebookId = AccessToken.CurrentAccessToken.UserId;
            FB.API(string.Format("/{0}?fields={1}", "me", MY_FIELDS), global::Facebook.Unity.HttpMethod.GET, FacebookProfilesCallback);
            // Asks for at most 100 friends; no further page is requested here.
            FB.API(string.Format("/{0}/friends?limit=100&fields={1}", "me", FRIEND_FIELDS), global::Facebook.Unity.HttpMethod.GET, FacebookProfilesCallback);
        }

        /// <summary>
        /// Subscribes the handler before the fetch starts, so it receives the sprite. Duplicate ids
        /// are allowed, and each gets its own entry and download.
        /// </summary>
        public GlobalUser AddGlobalUser(string facebookId, int pictureSize, GlobalUser.PictureFetchEventHandler handler = null)
        {
            GlobalUser _newUser = new GlobalUser { FBId = facebookId };
            if (handler != null)
            {
                _newUser.OnUserPictureReady += handler;
            }
            Randoms.Add(_newUser);
            // Adding the 101st entry removes index 0, which keeps the list at 100.
            if (Randoms.Count > 100)
            {
                Randoms.RemoveAt(0);
            }

            // FB Fetch profile image?!
            PopulateGlobalUser(facebookId, pictureSize);

            return _newUser;
        }

        private void FacebookProfilesCallback(IGraphResult result)
        {

            // A failed request returns silently: no event is raised and the state is unchanged.
            if (result.Error != null && result.Error.Length >0)
            {
                // Handle error
                return;
            }
            try
            {
                IDictionary<string, object> dict = result.ResultDictionary;

                string _fbId;
                // Only the player's own profile has "id" at the top level; the friends answer
                // wraps its profiles in "data".
                if (global::Facebook.Unity.Utilities.TryGetValue(dict, "id", out _fbId))
                {
                    // Me
                    // You could be here from InitCallback (user already logged in) or Login callback.
                    // Either case, you a new Player, so create the Player object to be populated.
                    if (Player == null)
                    {
                        // PopulateUser writes into Player when the id equals FacebookId, so Player
                        // must exist before that call.
                        Player = new User();
                    }

                    PopulateUser(dict as Dictionary<string, object>);

                    if (OnUserInfoReady != null)
                    {
                        OnUserInfoReady(Player);
                    }
                }
                else
                {
                    // Friends
                    // This callback is from the PrepareData > InitCallback since user was already logged in.
                    if (Friends == null)
                    {
                        Friends = new List<User>();
                    }

                    List<object> profiles;
                    if (global::Facebook.Unity.Utilities.TryGetValue(dict, "data", out profiles))
                    {
                        foreach (Dictionary<string, object> profile in profiles)
                        {
                            // Each profile is appended to Friends by PopulateUser, and its picture
                            // download starts there.
                            User friend = PopulateUser(profile);
                        }

                        if (OnFriendsReady != null)
                        {
                            OnFriendsReady();
                        }
                    }
                }
            }
            catch( System.Exception ex)
            {
            }
        }

        /// <summary>
        /// Expects a single profile with "id" and picture.data.url. A missing key throws, and the
        /// catch block swallows it.
        /// </summary>
        private void FacebookGlobalProfileCallback(IGraphResult result)
        {
            if (result.Error != null && result.Error.Length >0)
            {
                // Handle error
                return;
            }
            try
            {
                IDictionary<string, object> dict = result.ResultDictionary;
                PopulateGlobalUser(dict as Dictionary<string, object>);
            }
            catch(System.Exception ex)
            {

            }
        }
        #endregion

        #region Populaters

        /// <summary>
        /// Downloads the picture at the requested size into the newest entry with that id.
        /// </summary>
        private GlobalUser PopulateGlobalUser(string facebookId, int size = 80)
        {
            // The newest entry with this id: the one AddGlobalUser has just added.
            GlobalUser _global = Randoms.Where(x => x.FBId == facebookId).LastOrDefault();

            // Width and height both take size, so size 80 requests an 80x80 picture.
            string _pictureUrl = string.Format("http://graph.facebook.com/{0}/picture?width={1}&height={2}", facebookId, size, size);

            StartCoroutine(FetchPicture(_global, _pictureUrl, size));

            return _global;
        }

        private GlobalUser PopulateGlobalUser(Dictionary<string, object> data)
        {
            string fbId = (string)data["id"];
            // Takes the first entry with this id, while the other overload takes the last, so
            // duplicate ids can resolve to different entries.
            GlobalUser _global = Randoms.Where(x => x.FBId == fbId).FirstOrDefault();

            // picture
            Dictionary<string, object> _pictureData = data["picture"] as Dictionary<string, object>;
            Dictionary<string, object> _pData = _pictureData["data"] as Dictionary<string, object>;
            string _pictureUrl;
            if (global::Facebook.Unity.Utilities.TryGetValue(_pData, "url", out _pictureUrl))
            {
                // The texture size is fixed at 80 here, whatever size the response's picture has.
                StartCoroutine(FetchPicture(_global, _pictureUrl, 80));
            }

            return _global;
        }

        private User PopulateUser(Dictionary<string, object> data)
        {
            // A profile without "id" throws here, and the caller's catch block swallows the
            // exception.
            string _fbId = (string)data["id"];
            User user = null;
            // create User
            if (_fbId == FacebookId)
                user = Player;
            else
            {
                user = new User();
                Friends.Add(user);
            }


            user.FBId = _fbId;

            // name
            string _s;
            // Fields missing from the response leave the existing values in place, so a reused
            // Player keeps its earlier data.
            if (global::Facebook.Unity.Utilities.TryGetValue(data, "first_name", out _s))
            {
                user.FirstName = _s;
            }
            if (global::Facebook.Unity.Utilities.TryGetValue(data, "last_name", out _s))
            {
                user.LastName = _s;
            }
            // email
            if (global::Facebook.Unity.Utilities.TryGetValue(data, "email", out _s))
            {
                user.Email = _s;
            }
            // gender
            if (global::Facebook.Unity.Utilities.TryGetValue(data, "gender", out _s))
            {
                user.Gender = _s;
            }
            // birthday
            if (global::Facebook.Unity.Utilities.TryGetValue(data, "birthday", out _s))
            {
                user.Birthday = _s;
            }

            // picture; an entry without one keeps no picture, and the rest of the list is still read
            Dictionary<string, object> _pictureData, _pData;
            string _pictureUrl;
            // The conditions short-circuit, so a missing "picture" or "data" never reaches the
            // next lookup.
            if (global::Facebook.Unity.Utilities.TryGetValue(data, "picture", out _pictureData) && global::Facebook.Unity.Utilities.TryGetValue(_pictureData, "data", out _pData) && global::Facebook.Unity.Utilities.TryGetValue(_pData, "url", out _pictureUrl))
            {
                StartCoroutine(FetchPicture(user, _pictureUrl, 80));
            }

            return user;
        }

        private IEnumerator FetchPicture(GlobalUser user, string url, int size)
        {
            WWW fetchPicture = new WWW(url);



            while (!fetchPicture.isDone)
            {
                // Yields one frame per loop until the download finishes, so the coroutine spreads
                // over frames.
                yield return null;
            }
            try
            {
                if (string.IsNullOrEmpty(fetchPicture.error))
                {
                    // The texture is made size by size before loading; PictureReady then cuts a
                    // sprite of that same size from it.
                    user.Picture = new Texture2D(size, size);
                    fetchPicture.LoadImageIntoTexture(user.Picture);

                    user.PictureReady(size);

                    // Raised only when this user is the logged-in account and Player already has
                    // its sprite, so downloads for friends and GlobalUser entries never trigger
                    // it.
                    if (FB.IsLoggedIn && user.FBId == AccessToken.CurrentAccessToken.UserId && Player.SpritePicture != null && OnPictureReady != null)
                    {
                        OnPictureReady(user.SpritePicture);
                    }
                }
            }
            catch(System.Exception ex)
            {
            }
            // Runs after success, a download error or a swallowed exception alike, because the
            // catch block does not rethrow.
            fetchPicture.Dispose();
        }
        #endregion
    }

}
