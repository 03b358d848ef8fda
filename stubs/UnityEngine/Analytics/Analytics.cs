// Stand-in for Unity Analytics (UnityEngine.Analytics): sends nothing, records the events and user attributes.
using System.Collections.Generic;

namespace UnityEngine.Analytics
{
    public enum Gender
    {
        Male,
        Female,
        Unknown
    }

    public enum AnalyticsResult
    {
        Ok,
        InvalidData
    }

    public static class Analytics
    {
        // What was recorded, for tests to read.
        public static readonly List<KeyValuePair<string, IDictionary<string, object>>> Events = new List<KeyValuePair<string, IDictionary<string, object>>>();
        public static Gender UserGender = Gender.Unknown;
        public static int UserBirthYear;

        public static AnalyticsResult CustomEvent(string customEventName, IDictionary<string, object> eventData)
        {
            // There is no cap on the number of parameters here, unlike Unity Analytics, which
            // answers TooManyItems for an event with more than ten.
            if (string.IsNullOrEmpty(customEventName))
            {
                return AnalyticsResult.InvalidData;
            }
            Events.Add(new KeyValuePair<string, IDictionary<string, object>>(customEventName,
                eventData != null ? new Dictionary<string, object>(eventData) : new Dictionary<string, object>()));
            return AnalyticsResult.Ok;
        }

        public static AnalyticsResult SetUserGender(Gender gender)
        {
            UserGender = gender;
            return AnalyticsResult.Ok;
        }

        public static AnalyticsResult SetUserBirthYear(int birthYear)
        {
            UserBirthYear = birthYear;
            return AnalyticsResult.Ok;
        }
    }
}
