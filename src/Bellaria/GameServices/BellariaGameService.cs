/*
 * Connects the game to Google Play game services through a scene singleton and forwards
 * achievement, leaderboard and score calls to the plugin managers. Start reconnects when GameInfo
 * reports an earlier connection. Connect works as a toggle: it disconnects when already connected,
 * otherwise it subscribes to the connection result and connects. Each branch writes a PlayerPrefs
 * flag. Connection outcomes and disconnects are passed to GameEvents as a bool. Showing
 * achievements first re-sends the achievements whose stats in PlayerProgression.Statsit meet their
 * targets.
 */
using UnityEngine;
using Newtonsoft.Json;

namespace Bellaria.GameServices
{
    public class BellariaGameService : MonoBehaviour
    {
        #region Singleton

        private static BellariaGameService _instance;
        /// <summary>
        /// Found lazily with FindObjectOfType and cached once found; while no object exists it
        /// returns null.
        /// </summary>
        public static BellariaGameService Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = FindObjectOfType<BellariaGameService>();
                }

                return _instance;
            }
        }

        #endregion

        #region IDs

        // Achievement ids
        public const string ACHIEVEMENT_OPEN_100_GIFT_BOXES = "<ACHIEVEMENT_ID_OPEN_100_GIFT_BOXES>";
        /// <summary>
        /// These three ids, with the gift box one above, go through IncrementAchievementById with a
        /// step value rather than a one-shot unlock.
        /// </summary>
        public const string ACHIEVEMENT_DRIVE_10000_METERS = "<ACHIEVEMENT_ID_DRIVE_10000_METERS>";
        public const string ACHIEVEMENT_5000_METERS_IN_AIR = "<ACHIEVEMENT_ID_5000_METERS_IN_AIR>";

        /// <summary>
        /// This id and those up to Africa are unlocked in one step. Triforce is reached only
        /// through OpenAchievement, because UpdateAchievements has no check for it.
        /// </summary>
        public const string ACHIEVEMENT_UNLOCK_MONSTER = "<ACHIEVEMENT_ID_UNLOCK_MONSTER>";
        public const string ACHIEVEMENT_UNLOCK_THUNDER = "<ACHIEVEMENT_ID_UNLOCK_THUNDER>";
        public const string ACHIEVEMENT_UNLOCK_RALLY = "<ACHIEVEMENT_ID_UNLOCK_RALLY>";
        public const string ACHIEVEMENT_UNLOCK_BUGGY = "<ACHIEVEMENT_ID_UNLOCK_BUGGY>";
        public const string ACHIEVEMENT_UNLOCK_TRIFORCE = "<ACHIEVEMENT_ID_UNLOCK_TRIFORCE>";
        public const string ACHIEVEMENT_UNLOCK_CANYON = "<ACHIEVEMENT_ID_UNLOCK_CANYON>";
        public const string ACHIEVEMENT_UNLOCK_WINTER = "<ACHIEVEMENT_ID_UNLOCK_WINTER>";
        public const string ACHIEVEMENT_UNLOCK_BEACH = "<ACHIEVEMENT_ID_UNLOCK_BEACH>";
        public const string ACHIEVEMENT_UNLOCK_SUZHOU = "<ACHIEVEMENT_ID_UNLOCK_SUZHOU>";
        public const string ACHIEVEMENT_UNLOCK_AFRICA = "<ACHIEVEMENT_ID_UNLOCK_AFRICA>";
       

        // Bellaria leaderboard ID
        public const string LEADERBOARD_LEVEL = "<LEADERBOARD_ID_LEVEL>";
        #endregion

        #region Fields

        #endregion 

        #region Unity


        private void Start()
        {

            // Runs the toggle in Connect, so it only connects when the plugin is not connected
            // already.
            if (GameInfo.GoogleGameServiceConnected)
            {
                ConnectToService();
            }
        }

        #endregion

        #region Unity Game Service Methods

        /// <summary>
        /// Connects to Game Service, or disconnects if already connected.
        /// </summary>
        public void ConnectToService()
        {
            // Through Connect's toggle, a call while connected also stores "FALSE" in PlayerPrefs.
            Connect();
        }

        /// <summary>
        /// Logout from Game Service explicitly.
        /// </summary>
        public void DisconnectFromService()
        {
            // Calls Disconnect directly, so unlike the toggle in Connect it leaves the PlayerPrefs
            // flag unchanged.
            Disconnect();
        }

        public void DisplayAchievements()
        {
            ShowAchievements();
        }

        public void DisplayLeaderboards()
        {
            ShowLeaderboards();
        }

        
        /// <summary>
        /// Starts at 0, so posting 0 first is skipped. Only a change is sent: posting 120, 120, 90
        /// submits 120 and then 90, even though 90 is lower.
        /// </summary>
        long postedScore;
        public void PostToLeaderBoard(long score)
        {
            if(postedScore != score)
            {
                postedScore = score;
                SubmitScore(score);
            }
        }

        private void SubmitScore(long score)
        {
            
            // No completion handler is subscribed here; the submission is fire and forget.
            GooglePlayManager.Instance.SubmitScoreById(BellariaGameService.LEADERBOARD_LEVEL, score);

            
        }

        private void OnScoreSubmited(GP_LeaderboardResult result)
        {
            // Unsubscribes itself first, so any subscription handles exactly one result.
            GooglePlayManager.ActionScoreSubmited -= OnScoreSubmited;

            string leaderboardId = result.Leaderboard.Id;
            string message = result.Message;
        }

        #endregion


        #region Public Achievement Timing Methods

        /// <summary>
        /// Unlocks by raw id in one step; use AddIncrementAchievement for incremental ids.
        /// </summary>
        public void OpenAchievement(string id)
        {
            UnlockAchievementById(id);
        }

        public void AddIncrementAchievement(string id, int value)
        {
            UnlockIncrementAchievementId(id, value);
        }
		#endregion 

		#region Public Enums Methods, you can use these methods to add your own achievements to enum

		/// <summary>
		/// Open the achievemnet that specified in the parameters which are achievement type and value
		/// </summary>
		public void OpenAchievement(AchieventType aType, int value = 1)
        {
            // Only the first three cases use value, e.g. (Drive10000Meters, 250) adds 250 steps;
            // the others ignore it, and unknown enum values do nothing.
            switch (aType)
            {
                case AchieventType.Open100Boxes:

                    UnlockIncrementAchievementId(ACHIEVEMENT_OPEN_100_GIFT_BOXES, value);
                    break;
                case AchieventType.Drive10000Meters:
                    UnlockIncrementAchievementId(ACHIEVEMENT_DRIVE_10000_METERS, value);
                    break;
                case AchieventType.Fly5000Meters:
                    UnlockIncrementAchievementId(ACHIEVEMENT_5000_METERS_IN_AIR, value);
                    break;
                case AchieventType.Monster:
                    UnlockAchievementById(ACHIEVEMENT_UNLOCK_MONSTER);
                    break;
                case AchieventType.Thunder:
                    UnlockAchievementById(ACHIEVEMENT_UNLOCK_THUNDER);
                    break;
                case AchieventType.Rally:
                    UnlockAchievementById(ACHIEVEMENT_UNLOCK_RALLY);
                    break;
                case AchieventType.Buggy:
                    UnlockAchievementById(ACHIEVEMENT_UNLOCK_BUGGY);
                    break;
                case AchieventType.Triforce:
                    UnlockAchievementById(ACHIEVEMENT_UNLOCK_TRIFORCE);
                    break;
                case AchieventType.Canyon:
                    UnlockAchievementById(ACHIEVEMENT_UNLOCK_CANYON);
                    break;
                case AchieventType.Winter:
                    UnlockAchievementById(ACHIEVEMENT_UNLOCK_WINTER);
                    break;
                case AchieventType.Beach:
                    UnlockAchievementById(ACHIEVEMENT_UNLOCK_BEACH);
                    break;
                case AchieventType.Suzhou:
                    UnlockAchievementById(ACHIEVEMENT_UNLOCK_SUZHOU);
                    break;
                case AchieventType.Africa:
                    UnlockAchievementById(ACHIEVEMENT_UNLOCK_AFRICA);
                    break;
                default:
                    break;
            }
        }
		#endregion 

		private void UnlockIncrementAchievementId(string id, int value)
        {
            GooglePlayManager.Instance.IncrementAchievementById(id, value);
        }

        private void ShowLeaderboards()
        {
            GooglePlayManager.Instance.ShowLeaderBoardsUI();
        }

        private void UnlockAchievementById(string id)
        {
            GooglePlayManager.Instance.UnlockAchievementById(id);
        }
        private void ShowAchievements()
        {
            // Re-sends the stat-based achievements before opening the UI, so the list it shows
            // includes them.
            UpdateAchievements();
            GooglePlayManager.Instance.ShowAchievementsUI();
        }


        /// <summary>
        /// Checks only the current stats, not the *AchCompleted flags it sets. Each met condition
        /// is re-sent on every call, so the three incremental achievements gain one step each time
        /// achievements are shown.
        /// </summary>
        private void UpdateAchievements()
        {
            // 5000 meters jumped or more maps to the Fly5000Meters achievement.
            if (PlayerProgression.Statsit.MetersJumped >= 5000f)
            {
                PlayerProgression.Statsit.MetersJumpedAchCompleted = true;
                Instance.OpenAchievement(AchieventType.Fly5000Meters, 1);
            }
            if (PlayerProgression.Statsit.MetersTravelled >= 10000f)
            {
                PlayerProgression.Statsit.MetersTravelledAchCompleted = true;
                Instance.OpenAchievement(AchieventType.Drive10000Meters, 1);
            }
            if (PlayerProgression.Statsit.OpenedPackets >= 100)
            {
                PlayerProgression.Statsit.OpenedPacketsAchCompleted = true;
                Instance.OpenAchievement(AchieventType.Open100Boxes, 1);
            }
            if (PlayerProgression.Statsit.UnlockCanyon)
            {
                PlayerProgression.Statsit.UnlockCanyonAchCompleted = true;
                Instance.OpenAchievement(AchieventType.Canyon, 1);
            }
            if (PlayerProgression.Statsit.UnlockWinter)
            {
                PlayerProgression.Statsit.UnlockWinterAchCompleted = true;
                Instance.OpenAchievement(AchieventType.Winter, 1);
            }
            if (PlayerProgression.Statsit.UnlockBeach)
            {
                PlayerProgression.Statsit.UnlockBeachAchCompleted = true;
                Instance.OpenAchievement(AchieventType.Beach, 1);
            }
            if (PlayerProgression.Statsit.UnlockSuzhou)
            {
                PlayerProgression.Statsit.UnlockSuzhouAchCompleted = true;
                Instance.OpenAchievement(AchieventType.Suzhou, 1);
            }
            if (PlayerProgression.Statsit.UnlockAfrica)
            {
                PlayerProgression.Statsit.UnlockAfricaAchCompleted = true;
                Instance.OpenAchievement(AchieventType.Africa, 1);
            }
            if (PlayerProgression.Statsit.UnlockMonster)
            {
                PlayerProgression.Statsit.UnlockMonsterAchCompleted = true;
                Instance.OpenAchievement(AchieventType.Monster, 1);
            }
            if (PlayerProgression.Statsit.UnlockThunder)
            {
                PlayerProgression.Statsit.UnlockThunderAchCompleted = true;
                Instance.OpenAchievement(AchieventType.Thunder, 1);
            }
            if (PlayerProgression.Statsit.UnlockRally)
            {
                PlayerProgression.Statsit.UnlockRallyAchCompleted = true;
                Instance.OpenAchievement(AchieventType.Rally, 1);
            }
            // The beach buggy unlock maps to the Buggy achievement.
            if (PlayerProgression.Statsit.UnlockBeachBuggy)
            {
                PlayerProgression.Statsit.UnlockBeachBuggyAchCompleted = true;
                Instance.OpenAchievement(AchieventType.Buggy, 1);
            }

        }

        private void Connect()
        {
            if (GooglePlayConnection.Instance.IsConnected)
            {
                Disconnect();
                // Written after Disconnect has reported false to GameEvents.
                PlayerPrefs.SetString("GOOGLEGAMESERVICECONNECTED", "FALSE");
            }
            else
            {
                // Removing before adding keeps repeated calls from stacking handlers, so each
                // result is handled once.
                GooglePlayConnection.ActionConnectionResultReceived -= ActionConnectionResultReceived;
                GooglePlayConnection.ActionConnectionResultReceived += ActionConnectionResultReceived;
                GooglePlayConnection.Instance.Connect();

                // Written before any result arrives, so a failed connection still leaves "TRUE"
                // stored.
                PlayerPrefs.SetString("GOOGLEGAMESERVICECONNECTED", "TRUE");
            }
        }

        private void Disconnect()
        {
            // Clears the default account before unsubscribing and telling GameEvents the service
            // is off.
            GooglePlusAPI.Instance.ClearDefaultAccount();

            GooglePlayConnection.ActionConnectionResultReceived -= ActionConnectionResultReceived;

            

            GameEvents.instance.OnPlayGameServicesSwitchClick(false);
        }

        private void ActionConnectionResultReceived(GooglePlayConnectionResult result)
        {

            // Success and failure both go to GameEvents as the switch state, true or false.
            if (result.IsSuccess)
            {
                GameEvents.instance.OnPlayGameServicesSwitchClick(true);
            }
            else
            {
                GameEvents.instance.OnPlayGameServicesSwitchClick(false);
            }
        }

    }
}
