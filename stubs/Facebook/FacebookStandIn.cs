// Stand-in for the Facebook SDK (Facebook.Unity): the stand-in's user (env FACEBOOK_STANDIN_USER or a test) and its graph answers.
using System;
using System.Collections.Generic;

namespace Facebook.Unity
{
    public static class FacebookStandIn
    {
        public class StandInUser
        {
            public string Id;
            public string FirstName;
            public string LastName;
            public string Email;
        }

        private static bool userSet;
        private static StandInUser user;

        // The user who signs in. Unset: from env FACEBOOK_STANDIN_USER ("First Last"); null: every login is cancelled.
        public static StandInUser User
        {
            get
            {
                if (!userSet)
                {
                    userSet = true;
                    user = FromName(Environment.GetEnvironmentVariable("FACEBOOK_STANDIN_USER"));
                }
                return user;
            }
            set
            {
                userSet = true;
                user = value;
            }
        }

        public static StandInUser FromName(string name)
        {
            if (string.IsNullOrEmpty(name))
            {
                return null;
            }
            string[] parts = name.Trim().Split(new[] { ' ' }, 2, StringSplitOptions.RemoveEmptyEntries);
            string first = parts[0];
            string last = parts.Length > 1 ? parts[1] : string.Empty;
            // A stable numeric id made from the name, as the graph's ids are numeric strings.
            ulong hash = 14695981039346656037UL;
            foreach (char c in name.Trim())
            {
                hash = (hash ^ c) * 1099511628211UL;
            }
            return new StandInUser
            {
                Id = (hash % 9000000000000000UL + 1000000000000000UL).ToString(),
                FirstName = first,
                LastName = last,
                Email = (first + (last.Length > 0 ? "." + last : string.Empty)).ToLowerInvariant().Replace(" ", ".") + "@example.com"
            };
        }

        // Answers "/me?fields=..." with the user's profile and "/me/friends..." with no friends.
        internal static GraphResult Answer(string query)
        {
            AccessToken token = AccessToken.CurrentAccessToken;
            StandInUser me = User;
            if (token == null || me == null || token.UserId != me.Id)
            {
                return new GraphResult(null, "An active access token must be used to query information about the current user.");
            }

            string path = query.Split('?')[0].Trim('/');
            if (path == "me")
            {
                Dictionary<string, object> profile = new Dictionary<string, object>();
                profile["id"] = me.Id;
                profile["first_name"] = me.FirstName;
                profile["last_name"] = me.LastName;
                profile["email"] = me.Email;
                profile["picture"] = new Dictionary<string, object>
                {
                    // The stand-in's user has no photo: a silhouette with no url to fetch.
                    { "data", new Dictionary<string, object> { { "is_silhouette", true } } }
                };
                return new GraphResult(profile, null);
            }
            if (path == "me/friends")
            {
                return new GraphResult(new Dictionary<string, object> { { "data", new List<object>() } }, null);
            }
            return new GraphResult(null, "Unknown path components: /" + path);
        }
    }
}
