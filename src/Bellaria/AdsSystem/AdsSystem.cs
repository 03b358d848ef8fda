using System;
using UnityEngine;

namespace Bellaria.AdsSystem
{
    /// <summary>
    /// Shows Supersonic ads and grants the reward of the ad type set before the ad: the run's boxes
    /// doubled, the box timer reset, or three boxes to open.
    /// </summary>
    public class AdsSystem : MonoBehaviour
    {
        public enum AdType
        {
            DoubleBoxes,
            ResetTimer,
            BoxReward
        }

        const string REWARDED_VIDEO_PLACEMENT = "DefaultRewardedVideo";
        const string INTERSTITIAL_PLACEMENT = "DefaultInterstitial";
        const int BOX_REWARD_COUNT = 3;

        public static AdsSystem adsSystem;
        public static AdType currentType;

        public string AppKey;

        /// <summary>
        /// Whether the box reward is a rewarded video (true) or an interstitial (false).
        /// </summary>
        public bool BoxRewardVideo;

        void Awake()
        {
            adsSystem = this;
        }

        void OnEnable()
        {
            SupersonicEvents.onRewardedVideoAdRewardedEvent += RewardedVideoAdRewardedEvent;
            SupersonicEvents.onInterstitialCloseEvent += InterstitialCloseEvent;
        }

        void OnDisable()
        {
            SupersonicEvents.onRewardedVideoAdRewardedEvent -= RewardedVideoAdRewardedEvent;
            SupersonicEvents.onInterstitialCloseEvent -= InterstitialCloseEvent;
        }

        void Start()
        {
            Supersonic.Agent.start(AppKey);
            Supersonic.Agent.initRewardedVideo(AppKey, GameInfo.UserId);
            Supersonic.Agent.initInterstitial(AppKey, GameInfo.UserId);
            Supersonic.Agent.loadInterstitial();
        }

        public bool IsInterstitialAvailable()
        {
            return Supersonic.Agent.isInterstitialReady();
        }

        public bool RewardVideosAvailable()
        {
            return Supersonic.Agent.isRewardedVideoAvailable();
        }

        /// <summary>
        /// The reward of currentType is granted when the SDK reports the video watched.
        /// </summary>
        public void ShowRewardedAd()
        {
            if (RewardVideosAvailable())
                Supersonic.Agent.showRewardedVideo(REWARDED_VIDEO_PLACEMENT);
        }

        public void ShowBoxRewardAd()
        {
            currentType = AdType.BoxReward;
            if (BoxRewardVideo)
                ShowRewardedAd();
            else if (IsInterstitialAvailable())
                Supersonic.Agent.showInterstitial(INTERSTITIAL_PLACEMENT);
        }

        void RewardedVideoAdRewardedEvent(SupersonicPlacement placement)
        {
            GiveReward();
        }

        void InterstitialCloseEvent()
        {
            if (currentType == AdType.BoxReward && !BoxRewardVideo)
                GiveReward();
            Supersonic.Agent.loadInterstitial();
        }

        void GiveReward()
        {
            InAppNotification notification = UIManagerGame.instance.IANotification.GetComponent<InAppNotification>();
            switch (currentType)
            {
                case AdType.DoubleBoxes:
                    // Once per run: the boxes collected are added again.
                    if (Car.instance.DoubleBoxes)
                        return;
                    Car.instance.DoubleBoxes = true;
                    PlayerProgression.PacketCount += Car.instance.CollectedBoxesThisSession;
                    GameOverPanelScript.instance.CheckThisSessionBoxCount();
                    notification.ShowInAppNotification(Enums.InAppPurchase.DoubleBoxes);
                    FindObjectOfType<ItemDoubleBoxes>().UpdateText();
                    break;
                case AdType.ResetTimer:
                    PlayerProgression.LastPacketSession = DateTime.MinValue;
                    notification.ShowInAppNotification(Enums.InAppPurchase.ResetTimer);
                    break;
                case AdType.BoxReward:
                    // The boxes go to the sack and are opened at once, as three video boxes.
                    PlayerProgression.PacketCount += BOX_REWARD_COUNT;
                    UIManagerGame.instance.packetButton.GetComponent<PacketButton>().SetBoxRewardOpen();
                    AnimationManager.instance.PlayPackets(true);
                    UIManagerGame.instance.packetButton.SetActive(true);
                    break;
            }
            UIManagerGame.instance.UpdateMenuTexts();
            BellariaUtils.SaveBOBPlayerData(null);
        }
    }
}
