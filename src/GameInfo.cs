/*
 * Holds game-wide state in static members that any part of the program can read or change. The
 * nickname, saved event count, notification flag and Google Game Services flag persist through
 * PlayerPrefs. The episode and vehicle selections and the overtake and event values live only in
 * memory for the current run. When nothing has been chosen, the episode or vehicle falls back to a
 * random pick from PlayerProgression. The overtake count and target decide the event reward tier,
 * which is recalculated every time it is read.
 */
using UnityEngine;

public static class GameInfo
{
    public static bool Debugging;

    public const string NOTIFICATIONS_ENABLED = "NOTIFICATIONS_ENABLED";


    static string _nickname = null;

    public static string Nickname
    {
        // The getter uses the cached _nickname first, then the saved PlayerPrefs value. If both
        // are empty, it generates a nickname. A value found in PlayerPrefs is returned without
        // being stored in _nickname, so later reads look it up again.
        get
        {
            string nickname = _nickname;

            if (string.IsNullOrEmpty(_nickname))
            {
                nickname = PlayerPrefs.GetString("NICKNAME");

                if (string.IsNullOrEmpty(nickname)) // First time, not even in the PlayerPrefs
                {
                    nickname = BellariaUtils.GenerateNickName();

                    // Assigning through the property, not the field, both caches and saves the
                    // generated name, so later calls return the same name instead of generating a
                    // new one.
                    Nickname = nickname;
                }
            }

            return nickname;
        }
        set
        {
            _nickname = value;

            PlayerPrefs.SetString("NICKNAME", value);
        }
    }

    public static string UserId
    {
        get
        {
            return PlayerProgression.UserId;
        }
    }


    /// <summary>
    /// A valid index selects that episode and -1 selects a random one. Any other out-of-range index
    /// leaves the current selection unchanged. The cast with as gives null if the random result is
    /// not an Episode.
    /// </summary>
    public static void SetEpisode(int index)
    {
        if (index >= 0 && index < PlayerProgression.Episodes.Count)
            SelectedEpisode = PlayerProgression.Episodes[index];
        else if (index == -1)
            SelectedEpisode = PlayerProgression.GetRandomEpisode() as Episode;
    }

    /// <summary>
    /// This has the same rules as SetEpisode: a valid index selects that vehicle, -1 selects a
    /// random one, and any other index changes nothing.
    /// </summary>
    public static void SetVehicle(int index)
    {
        if (index >= 0 && index < PlayerProgression.Vehicles.Count)
            SelectedVehicle = PlayerProgression.Vehicles[index];
        else if (index == -1)
            SelectedVehicle = PlayerProgression.GetRandomVehicle() as Vehicle;
    }

    static Vehicle _selectedVehicle;

    /// <summary>
    /// The episode is chosen lazily: if the field is null when read, a random episode is stored and
    /// returned. Setting it to null makes the next read pick again.
    /// </summary>
    public static Episode SelectedEpisode
    {
        get
        {
            if (_selectedEpisode == null)
            {
                _selectedEpisode = PlayerProgression.GetRandomEpisode() as Episode;
            }
            return _selectedEpisode;
        }
        set
        {
            _selectedEpisode = value;
        }
    }

    public static Vehicle SelectedVehicle
    {
        get
        {
            if (_selectedVehicle == null)
            {
                _selectedVehicle = PlayerProgression.GetRandomVehicle() as Vehicle;
            }
            return _selectedVehicle;
        }
        set
        {
            _selectedVehicle = value;
        }
    }

    static Episode _selectedEpisode;

    static int _targetOvertakeAmount;
    /// <summary>
    /// The target is not validated. With a target of 0, an overtake count of 1 gives tier 1 and any
    /// higher count gives tier 3.
    /// </summary>
    public static int TargetOvertakeAmount
    {
        get
        {
            return _targetOvertakeAmount;
        }
        set
        {
            _targetOvertakeAmount = value;
        }
    }

    static int _overtakenAmount = 0;
    public static int OvertakenAmount
    {
        get
        {
            return _overtakenAmount;
        }
        set
        {
            // Negative counts are clamped to 0, so the reward tier never sees a negative value.
            if(value < 0)
                _overtakenAmount = 0;
            else
                _overtakenAmount = value;
        }
    }

    static bool _eventGoingOn = false;
    public static bool EventGoingOn
    {
        get
        {
            return _eventGoingOn;
        }
        set
        {
            _eventGoingOn = value;
        }
    }

    static bool _eventTargetReached = false;
    public static bool EventTargetReached
    {
        get
        {
            return _eventTargetReached;
        }
        set
        {
            _eventTargetReached = value;
        }
    }

    static int _eventRewardAmount = 0;
    public static int EventRewardAmount
    {
        // The tier comes from integer halving of the target. With target 10: a count of 0 gives 0,
        // 1 to 4 gives 1, 5 to 9 gives 2, and 10 or more gives 3. The check for exactly 1 wins
        // over the others: with target 1, a count of 1 gives tier 1, not 3.
        get
        {
            if (OvertakenAmount < 1)
                _eventRewardAmount = 0;
            else if (OvertakenAmount == 1 || OvertakenAmount < TargetOvertakeAmount / 2)
                _eventRewardAmount = 1;
            else if (OvertakenAmount >= TargetOvertakeAmount / 2 && OvertakenAmount < TargetOvertakeAmount)
                _eventRewardAmount = 2;
            else if (OvertakenAmount >= TargetOvertakeAmount)
                _eventRewardAmount = 3;

            return _eventRewardAmount;
        }
        set
        {
            // The assigned value is ignored. The setter only recalculates the same tier into the
            // field.
            if (OvertakenAmount < 1)
                _eventRewardAmount = 0;
            else if (OvertakenAmount == 1 || OvertakenAmount < TargetOvertakeAmount / 2)
                _eventRewardAmount = 1;
            else if (OvertakenAmount >= TargetOvertakeAmount / 2 && OvertakenAmount < TargetOvertakeAmount)
                _eventRewardAmount = 2;
            else if (OvertakenAmount >= TargetOvertakeAmount)
                _eventRewardAmount = 3;
        }
    }


    // Stores EventRewardAmount
    static int _eventAmount = 0;
    public static int EventAmount
    {
        get
        {
            // The saved value is read fresh on every access, so the field only mirrors the most
            // recent read.
            _eventAmount = PlayerPrefs.GetInt("EVENTAMOUNT", 0);

            return _eventAmount;
        }
        // Any negative value takes exactly one off the saved count (not below 0); a non-negative
        // value is stored, capped at 3.
        set
        {
            int currentEventAmount = PlayerPrefs.GetInt("EVENTAMOUNT", 0);

            // For example, if 2 is saved and -5 is assigned, 1 is stored. If 0 is saved and -1 is
            // assigned, 0 is stored. Assigning 7 stores 3.
            if (value < 0)
            {
                currentEventAmount -= 1;
                if (currentEventAmount < 0)
                    currentEventAmount = 0;
            }
            else
            {
                currentEventAmount = value;
                if (currentEventAmount > 3)
                    currentEventAmount = 3;
            }

            PlayerPrefs.SetInt("EVENTAMOUNT", currentEventAmount);
        }
    }


    public static bool NotificationsEnabled
    {
        get
        {
            // If the key is missing, "TRUE" is written and true is returned, so notifications
            // start enabled. Any stored string other than exactly "TRUE" reads as disabled.
            bool hasValue = PlayerPrefs.HasKey(NOTIFICATIONS_ENABLED);

            if (hasValue)
            {
                bool enabled = PlayerPrefs.GetString(NOTIFICATIONS_ENABLED).Equals("TRUE");

                if (enabled)
                    return true;
                else
                    return false;
            }
            else
            {
                PlayerPrefs.SetString(NOTIFICATIONS_ENABLED, "TRUE");

                return true;
            }
        }
        set
        {
            if (value)
                PlayerPrefs.SetString(NOTIFICATIONS_ENABLED, "TRUE");
            else
                PlayerPrefs.SetString(NOTIFICATIONS_ENABLED, "FALSE");
        }
    }

    static bool _musicEnabled = true;
    static bool _sfxEnabled = true;


    public static bool GoogleGameServiceConnected
    {
        get
        {
            // Unlike the notification flag, a missing key returns false and nothing is written.
            bool hasValue = PlayerPrefs.HasKey("GOOGLEGAMESERVICECONNECTED");

            if (hasValue)
            {
                bool connected = PlayerPrefs.GetString("GOOGLEGAMESERVICECONNECTED").Equals("TRUE");

                if (connected)
                    return true;
                else
                    return false;
            }
            else
            {
                return false;
            }
        }
        set
        {
            if (value)
                PlayerPrefs.SetString("GOOGLEGAMESERVICECONNECTED", "TRUE");
            else
                PlayerPrefs.SetString("GOOGLEGAMESERVICECONNECTED", "FALSE");
        }
    }
}
