/*
 * Sells the game's consumable in-app products through Unity IAP and grants their in-game rewards.
 * InitializePurchasing registers each general product id with its App Store and Google Play ids
 * and starts the asynchronous store setup. OnInitialized then stores the controller and extension
 * provider in static fields, which IsInitialized checks before the price, purchase and restore
 * methods touch the store. The Buy methods map a UI choice to a general id, log an analytics
 * attempt and call BuyProductID, which raises the purchase mask. The store answers through
 * ProcessPurchase, which runs the matching Claim method and hides the mask, or through
 * OnPurchaseFailed, which puts the mask into its failed state; the price methods pass localized
 * price strings to UI panels, and the tier methods choose which support product BuySupportUs buys.
 */
using Bellaria;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.Purchasing.Security;

namespace Bellaria.IAP
{
    /// <summary>
    /// Implements IStoreListener, so Unity IAP calls OnInitialized, OnInitializeFailed,
    /// ProcessPurchase and OnPurchaseFailed on the instance passed to UnityPurchasing.Initialize.
    /// The component reaches the rest of the game through static instances (UIManagerGame,
    /// PlayerProgression, GameManager, CharacterSettings) and through FindObjectOfType for the
    /// price panels. Those objects therefore have to exist in the scene when the matching method
    /// runs.
    /// </summary>
    public class Purchaser : MonoBehaviour, IStoreListener
    {

        #region EditorFillBecauseStoreDoesntCallMeBack

        /// <summary>
        /// Unity calls Start once before the first frame this component is active. Because the
        /// controller field is static, a Purchaser that starts after another instance has already
        /// initialized reuses that store connection instead of building a new catalog.
        /// </summary>
        void Start()
        {
            
            if(m_StoreController == null)
            {
                InitializePurchasing();
            }
        }


        #endregion

        #region supportID
        /// <summary>
        /// General product ids for the five support tiers. BuySupportUs picks one from currentTier
        /// 1 to 5, and GetFormattedPricesInMenuForSupport finds them by the substring "support", so
        /// a renamed id has to keep that word to stay in the price list.
        /// </summary>
        private static string kProductIDConsumableSupport1 = "consumable_support_1";
        private static string kProductIDConsumableSupport2 = "consumable_support_2";
        private static string kProductIDConsumableSupport3 = "consumable_support_3";
        private static string kProductIDConsumableSupport4 = "consumable_support_4";
        private static string kProductIDConsumableSupport5 = "consumable_support_5";

        #endregion

        #region chestID
        /// <summary>
        /// There is only one chest tier. BuyChest maps tier 1 to this id, and both ProcessPurchase
        /// and TryToClaimPurchase route it to ClaimChest.
        /// </summary>
        private static string kProductIDConsumableChest1 = "consumable_chest_1";
        #endregion

        #region carsID
        /// <summary>
        /// Car ids in the order BuyCar numbers them, 1 to 5. ProcessPurchase passes the same number
        /// to ClaimCar as an index into PlayerProgression.Vehicles, so this order, the switch in
        /// BuyCar and the vehicle indexes have to stay aligned. The car price filter matches "car",
        /// which no other registered general id contains.
        /// </summary>
        private static string kProductIdConsumableCarMonster = "consumable_car_monster";
        private static string kProductIdConsumableCarThunder = "consumable_car_thunder";
        private static string kProductIdConsumableCarRally = "consumable_car_rally";
        private static string kProductIdConsumableCarBuggy = "consumable_car_buggy";
        private static string kProductIdConsumableCarTriforce = "consumable_car_triforce";
        #endregion

        #region episodesID
        /// <summary>
        /// Episode ids in BuyEpisode's order, 1 to 5. ProcessPurchase passes that number to
        /// ClaimEpisode as an index into PlayerProgression.Episodes, and the episode price filter
        /// selects these ids by the substring "episode".
        /// </summary>
        private static string kProductIdConsumableEpisodeCanyon = "consumable_episode_canyon";
        private static string kProductIdConsumableEpisodeWinter = "consumable_episode_winter";
        private static string kProductIdConsumableEpisodeBeach = "consumable_episode_beach";
        private static string kProductIdConsumableEpisodeSuzhou = "consumable_episode_suzhou";
        private static string kProductIdConsumableEpisodeAfrica = "consumable_episode_africa";

        #endregion

        #region dashboardID
        /// <summary>
        /// Single dashboard product. BuyDashboard uses it directly, and the dashboard price filter
        /// finds it by "dashboard".
        /// </summary>
        private static string kProductIdConsumableDashboard = "consumable_dashboard";
        #endregion

        #region characterPartsID
        /// <summary>
        /// Single character-parts product. The price filter finds it by "characterparts", and
        /// ProcessPurchase routes it to ClaimCharacterParts.
        /// </summary>
        private static string kProductIdConsumableCharacterParts = "consumable_characterparts";
        #endregion

        #region ApplePayID
        /// <summary>
        /// App Store ids. Each is passed with AppleAppStore.Name next to its general id in
        /// AddProduct, so purchases come back to this class under the general id and not under this
        /// text.
        /// </summary>
        private static string kProductNameApplePlayConsumableSupport1 = "com.bellaria.brakeorbreak.consumable_support_1";
        private static string kProductNameApplePlayConsumableSupport2 = "com.bellaria.brakeorbreak.consumable_support_2";
        private static string kProductNameApplePlayConsumableSupport3 = "com.bellaria.brakeorbreak.consumable_support_3";
        private static string kProductNameApplePlayConsumableSupport4 = "com.bellaria.brakeorbreak.consumable_support_4";
        private static string kProductNameApplePlayConsumableSupport5 = "com.bellaria.brakeorbreak.consumable_support_5";
        private static string kProductNameApplePlayConsumableChest1 = "com.bellaria.brakeorbreak.consumable_chest_1";
        private static string kProductNameApplePlayConsumableCarMonster = "com.bellaria.brakeorbreak.consumable_car_monster";
        private static string kProductNameApplePlayConsumableCarThunder = "com.bellaria.brakeorbreak.consumable_car_thunder";
        private static string kProductNameApplePlayConsumableCarRally = "com.bellaria.brakeorbreak.consumable_car_rally";
        private static string kProductNameApplePlayConsumableCarBuggy = "com.bellaria.brakeorbreak.consumable_car_buggy";
        private static string kProductNameApplePlayConsumableCarTriforce = "com.bellaria.brakeorbreak.consumable_car_triforce";
        private static string kProductNameApplePlayConsumableEpisodeCanyon = "com.bellaria.brakeorbreak.consumable_episode_canyon";
        private static string kProductNameApplePlayConsumableEpisodeWinter = "com.bellaria.brakeorbreak.consumable_episode_winter";
        private static string kProductNameApplePlayConsumableEpisodeBeach = "com.bellaria.brakeorbreak.consumable_episode_beach";
        private static string kProductNameApplePlayConsumableEpisodeSuzhou = "com.bellaria.brakeorbreak.consumable_episode_suzhou";
        private static string kProductNameApplePlayConsumableEpisodeAfrica = "com.bellaria.brakeorbreak.consumable_episode_africa";
        private static string kProductNameApplePlayConsumableDashboard = "com.bellaria.brakeorbreak.consumable_dashboard";
        private static string kProductNameApplePlayConsumableCharacterParts = "com.bellaria.brakeorbreak.consumable_characterparts";

        #endregion

        #region GooglePayID
        /// <summary>
        /// Google Play ids, registered with GooglePlay.Name. Each has the same text as its App
        /// Store counterpart, but the fields are separate, so one store's id can change without
        /// touching the other.
        /// </summary>
        private static string kProductNameGooglePlayConsumableSupport1 = "com.bellaria.brakeorbreak.consumable_support_1";
        private static string kProductNameGooglePlayConsumableSupport2 = "com.bellaria.brakeorbreak.consumable_support_2";
        private static string kProductNameGooglePlayConsumableSupport3 = "com.bellaria.brakeorbreak.consumable_support_3";
        private static string kProductNameGooglePlayConsumableSupport4 = "com.bellaria.brakeorbreak.consumable_support_4";
        private static string kProductNameGooglePlayConsumableSupport5 = "com.bellaria.brakeorbreak.consumable_support_5";
        private static string kProductNameGooglePlayConsumableChest1 = "com.bellaria.brakeorbreak.consumable_chest_1";
        private static string kProductNameGooglePlayConsumableCarMonster = "com.bellaria.brakeorbreak.consumable_car_monster";
        private static string kProductNameGooglePlayConsumableCarThunder = "com.bellaria.brakeorbreak.consumable_car_thunder";
        private static string kProductNameGooglePlayConsumableCarRally = "com.bellaria.brakeorbreak.consumable_car_rally";
        private static string kProductNameGooglePlayConsumableCarBuggy = "com.bellaria.brakeorbreak.consumable_car_buggy";
        private static string kProductNameGooglePlayConsumableCarTriforce = "com.bellaria.brakeorbreak.consumable_car_triforce";
        private static string kProductNameGooglePlayConsumableEpisodeCanyon = "com.bellaria.brakeorbreak.consumable_episode_canyon";
        private static string kProductNameGooglePlayConsumableEpisodeWinter = "com.bellaria.brakeorbreak.consumable_episode_winter";
        private static string kProductNameGooglePlayConsumableEpisodeBeach = "com.bellaria.brakeorbreak.consumable_episode_beach";
        private static string kProductNameGooglePlayConsumableEpisodeSuzhou = "com.bellaria.brakeorbreak.consumable_episode_suzhou";
        private static string kProductNameGooglePlayConsumableEpisodeAfrica = "com.bellaria.brakeorbreak.consumable_episode_africa";
        private static string kProductNameGooglePlayConsumableDashboard = "com.bellaria.brakeorbreak.consumable_dashboard";
        private static string kProductNameGooglePlayConsumableCharacterParts = "com.bellaria.brakeorbreak.consumable_characterparts";

        #endregion

        /// <summary>
        /// This field is static, so the connection outlives a destroyed component and is shared by
        /// every Purchaser. It stays null until OnInitialized runs, and this class never clears it.
        /// </summary>
        private static IStoreController m_StoreController;          // The Unity Purchasing system.
        /// <summary>
        /// Set in the same OnInitialized call as the controller. IsInitialized needs both fields,
        /// and RestorePurchases takes the Apple extension from this one.
        /// </summary>
        private static IExtensionProvider m_StoreExtensionProvider; // The store-specific Purchasing subsystems.

        /// <summary>
        /// Support tier set by ChangeTier or ChangeLureTier. It starts at 1, so BuySupportUs buys
        /// the first support product if no tier was ever chosen. A value of 0 sends BuySupportUs to
        /// the EkkuPanel branch instead of a purchase.
        /// </summary>
        private int currentTier = 1;
        /// <summary>
        /// General id of the last product ProcessPurchase handled. It starts empty and is written
        /// only after the reward for that id has been granted.
        /// </summary>
        private string itemOnPurchaseProcess = string.Empty;

        /// <summary>
        /// Builds the product catalog and starts Unity IAP. The call returns before the store
        /// answers, and the result arrives later through OnInitialized or OnInitializeFailed. Until
        /// then, the price and Buy methods still see IsInitialized as false.
        /// </summary>
        public void InitializePurchasing()
        {
            // Returns early once both store references are set, so the calls from Start and from
            // the retry in BuyProductID do not register the catalog again after success.
            if (IsInitialized())
            {
                return;
            }

            // StandardPurchasingModule selects the store for the running platform. The builder
            // collects the product definitions that UnityPurchasing.Initialize hands to it.
            var builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());

            // Each AddProduct registers a general id as Consumable, which lets the same product be
            // bought more than once. It also maps that general id to the id each store knows it
            // by, keyed by store name.
            builder.AddProduct(kProductIDConsumableChest1, ProductType.Consumable, new IDs
      {
        { kProductNameApplePlayConsumableChest1, AppleAppStore.Name },
        { kProductNameGooglePlayConsumableChest1, GooglePlay.Name },
      });

            // The five support tiers are registered one by one, each with its own store ids, so
            // the store reports a separate localized price for each tier.
            builder.AddProduct(kProductIDConsumableSupport1, ProductType.Consumable, new IDs
      {
        { kProductNameApplePlayConsumableSupport1, AppleAppStore.Name },
        { kProductNameGooglePlayConsumableSupport1, GooglePlay.Name },
      });

            builder.AddProduct(kProductIDConsumableSupport2, ProductType.Consumable, new IDs
      {
        { kProductNameApplePlayConsumableSupport2, AppleAppStore.Name },
        { kProductNameGooglePlayConsumableSupport2, GooglePlay.Name },
      });

            builder.AddProduct(kProductIDConsumableSupport3, ProductType.Consumable, new IDs
      {
        { kProductNameApplePlayConsumableSupport3, AppleAppStore.Name },
        { kProductNameGooglePlayConsumableSupport3, GooglePlay.Name },
      });

            builder.AddProduct(kProductIDConsumableSupport4, ProductType.Consumable, new IDs
      {
        { kProductNameApplePlayConsumableSupport4, AppleAppStore.Name },
        { kProductNameGooglePlayConsumableSupport4, GooglePlay.Name },
      });

            builder.AddProduct(kProductIDConsumableSupport5, ProductType.Consumable, new IDs
      {
        { kProductNameApplePlayConsumableSupport5, AppleAppStore.Name },
        { kProductNameGooglePlayConsumableSupport5, GooglePlay.Name },
      });

            // The cars follow, registered with the same pattern and using the general ids that
            // BuyCar selects by number.
            builder.AddProduct(kProductIdConsumableCarMonster, ProductType.Consumable, new IDs
      {
        { kProductNameApplePlayConsumableCarMonster, AppleAppStore.Name },
        { kProductNameGooglePlayConsumableCarMonster, GooglePlay.Name },
      });

            builder.AddProduct(kProductIdConsumableCarThunder, ProductType.Consumable, new IDs
      {
        { kProductNameApplePlayConsumableCarThunder, AppleAppStore.Name },
        { kProductNameGooglePlayConsumableCarThunder, GooglePlay.Name },
      });

            builder.AddProduct(kProductIdConsumableCarRally, ProductType.Consumable, new IDs
      {
        { kProductNameApplePlayConsumableCarRally, AppleAppStore.Name },
        { kProductNameGooglePlayConsumableCarRally, GooglePlay.Name },
      });

            builder.AddProduct(kProductIdConsumableCarBuggy, ProductType.Consumable, new IDs
      {
        { kProductNameApplePlayConsumableCarBuggy, AppleAppStore.Name },
        { kProductNameGooglePlayConsumableCarBuggy, GooglePlay.Name },
      });

            builder.AddProduct(kProductIdConsumableCarTriforce, ProductType.Consumable, new IDs
      {
        { kProductNameApplePlayConsumableCarTriforce, AppleAppStore.Name },
        { kProductNameGooglePlayConsumableCarTriforce, GooglePlay.Name },
      });

            // The five episodes, whose general ids BuyEpisode selects by number and
            // ProcessPurchase matches when a purchase completes.
            builder.AddProduct(kProductIdConsumableEpisodeCanyon, ProductType.Consumable, new IDs
      {
        { kProductNameApplePlayConsumableEpisodeCanyon, AppleAppStore.Name },
        { kProductNameGooglePlayConsumableEpisodeCanyon, GooglePlay.Name },
      });

            builder.AddProduct(kProductIdConsumableEpisodeWinter, ProductType.Consumable, new IDs
      {
        { kProductNameApplePlayConsumableEpisodeWinter, AppleAppStore.Name },
        { kProductNameGooglePlayConsumableEpisodeWinter, GooglePlay.Name },
      });

            builder.AddProduct(kProductIdConsumableEpisodeBeach, ProductType.Consumable, new IDs
      {
        { kProductNameApplePlayConsumableEpisodeBeach, AppleAppStore.Name },
        { kProductNameGooglePlayConsumableEpisodeBeach, GooglePlay.Name },
      });

            builder.AddProduct(kProductIdConsumableEpisodeSuzhou, ProductType.Consumable, new IDs
      {
        { kProductNameApplePlayConsumableEpisodeSuzhou, AppleAppStore.Name },
        { kProductNameGooglePlayConsumableEpisodeSuzhou, GooglePlay.Name },
      });

            builder.AddProduct(kProductIdConsumableEpisodeAfrica, ProductType.Consumable, new IDs
      {
        { kProductNameApplePlayConsumableEpisodeAfrica, AppleAppStore.Name },
        { kProductNameGooglePlayConsumableEpisodeAfrica, GooglePlay.Name },
      });

            // Dashboard and character parts are single products. Their prices are read through
            // their own filters, each of which yields one entry.
            builder.AddProduct(kProductIdConsumableDashboard, ProductType.Consumable, new IDs
      {
        { kProductNameApplePlayConsumableDashboard, AppleAppStore.Name },
        { kProductNameGooglePlayConsumableDashboard, GooglePlay.Name },
      });

            builder.AddProduct(kProductIdConsumableCharacterParts, ProductType.Consumable, new IDs
      {
        { kProductNameApplePlayConsumableCharacterParts, AppleAppStore.Name },
        { kProductNameGooglePlayConsumableCharacterParts, GooglePlay.Name },
      });

            //http://docs.unity3d.com/Documentation/Manual/UnityIAPPricingStrings.html
            UnityPurchasing.Initialize(this, builder);
        }

        /// <summary>
        /// True only after OnInitialized has stored both references. Before that, and after a
        /// failed initialization, it stays false.
        /// </summary>
        public bool IsInitialized()
        {

            return m_StoreController != null && m_StoreExtensionProvider != null;
        }

        /// <summary>
        /// Collects the localized price string of every product the controller knows, without
        /// filtering, and hands the list to IAPStoreFormatter.ChangePrices. The list carries no
        /// ids, so only its position in products.all identifies which price belongs to which
        /// product. Before initialization the method does nothing, and the menu keeps whatever
        /// prices it showed.
        /// </summary>
        public void GetFormatedsPricesInMenu()
        {
            if (IsInitialized())
            {
                List<string> prices = new List<string>();
                foreach (Product item in m_StoreController.products.all)
                {
                    //https://docs.unity3d.com/ScriptReference/Purchasing.ProductMetadata.html
                    prices.Add(item.metadata.localizedPriceString.ToString());
                }


                //https://docs.unity3d.com/ScriptReference/Purchasing.ProductMetadata-localizedPrice.html
                FindObjectOfType<IAPStoreFormatter>().ChangePrices(prices);
            }
        }

        /// <summary>
        /// Keeps only products whose general id contains "support", which with the registered ids
        /// selects the five tiers. It also passes currentTier, so the formatter receives both the
        /// tier prices and the selected tier in one call.
        /// </summary>
        public void GetFormattedPricesInMenuForSupport()
        {
            if (IsInitialized())
            {
                List<string> prices = new List<string>();
                foreach (Product item in m_StoreController.products.all)
                {
                    // string.Contains is an ordinal, case-sensitive match. It is applied to
                    // definition.id, the general id, so the store-specific ids play no part in the
                    // filter.
                    if (item.definition.id.Contains("support"))
                        prices.Add(item.metadata.localizedPriceString.ToString());
                }

                //https://docs.unity3d.com/ScriptReference/Purchasing.ProductMetadata-localizedPrice.html
                FindObjectOfType<IAPStoreFormatter>().ChangePricesSupport(prices, currentTier);
            }
        }

        /// <summary>
        /// Gathers the prices of the five car products and passes them to the
        /// VehicleInfoPanelScript found in the scene. FindObjectOfType only finds active objects,
        /// so that panel has to be active when this runs.
        /// </summary>
        public void GetFormattedPricesForCars()
        {
            if (IsInitialized())
            {
                List<string> prices = new List<string>();
                foreach (Product item in m_StoreController.products.all)
                {
                    if (item.definition.id.Contains("car"))
                        prices.Add(item.metadata.localizedPriceString.ToString());
                }


                FindObjectOfType<VehicleInfoPanelScript>().ChangePricesCar(prices);
            }
        }

        /// <summary>
        /// Same pattern for the five episode products. The result goes to the active
        /// HallOfFamePanel rather than to IAPStoreFormatter.
        /// </summary>
        public void GetFormattedPricesForEpisodes()
        {
            if (IsInitialized())
            {
                List<string> prices = new List<string>();
                foreach (Product item in m_StoreController.products.all)
                {
                    if (item.definition.id.Contains("episode"))
                        prices.Add(item.metadata.localizedPriceString.ToString());
                }


                FindObjectOfType<HallOfFamePanel>().ChangePricesEpisode(prices);
            }
        }

        /// <summary>
        /// Still builds a list even though only the dashboard id contains "dashboard", because
        /// ChangePricesDashboard takes a list. Before initialization the list is not built at all.
        /// </summary>
        public void GetFormattedPriceForDashboard()
        {

            if (IsInitialized())
            {
                List<string> prices = new List<string>();
                foreach (Product item in m_StoreController.products.all)
                {
                    if (item.definition.id.Contains("dashboard"))
                        prices.Add(item.metadata.localizedPriceString.ToString());
                }

                //https://docs.unity3d.com/ScriptReference/Purchasing.ProductMetadata-localizedPrice.html
                FindObjectOfType<IAPStoreFormatter>().ChangePricesDashboard(prices);
            }
        }

        /// <summary>
        /// Same single-product pattern for character parts, with the price passed to
        /// IAPStoreFormatter.ChangePricesCharacterParts.
        /// </summary>
        public void GetFormattedPriceForCharacterParts()
        {

            if (IsInitialized())
            {
                List<string> prices = new List<string>();
                foreach (Product item in m_StoreController.products.all)
                {
                    if (item.definition.id.Contains("characterparts"))
                        prices.Add(item.metadata.localizedPriceString.ToString());
                }

                //https://docs.unity3d.com/ScriptReference/Purchasing.ProductMetadata-localizedPrice.html
                FindObjectOfType<IAPStoreFormatter>().ChangePricesCharacterParts(prices);
            }
        }

        /// <summary>
        /// Buys the support tier held in currentTier. When the tier is 0, it moves EkkuPanel to its
        /// Foo state and starts no purchase. Tiers 1 to 5 map to the support ids; any other tier
        /// leaves tierToBuy empty, so analytics logs just "Support_" and BuyProductID gets an id
        /// that no registered product uses, which ends in the mask's failed state.
        /// </summary>
        public void BuySupportUs()
        {
            // Buy the consumable product using its general identifier. Expect a response either 
            // through ProcessPurchase or OnPurchaseFailed asynchronously.
            // Notice how we use the general product identifier in spite of this ID being mapped to
            // custom store-specific identifiers above.

            if (currentTier == 0)
            {
                FindObjectOfType<EkkuPanel>().NextState(EkkuPanel.States.Foo);
            }
            else
            {
                string tierToBuy = string.Empty;

                // Example: ChangeTier(3.0f) sets currentTier to 3. This switch then picks
                // consumable_support_3, and analytics receives "Support_consumable_support_3".
                switch (currentTier)
                {
                    case 1:
                        tierToBuy = kProductIDConsumableSupport1;
                        break;
                    case 2:
                        tierToBuy = kProductIDConsumableSupport2;
                        break;
                    case 3:
                        tierToBuy = kProductIDConsumableSupport3;
                        break;
                    case 4:
                        tierToBuy = kProductIDConsumableSupport4;
                        break;
                    case 5:
                        tierToBuy = kProductIDConsumableSupport5;
                        break;
                    default:
                        break;
                }

                //Analytics
                Bellaria.AnalyticsSystem.CustomAnalyticEvents.SendCustomData("StoreEvent", "purchase_try", "Support_"
                                                                                                        + tierToBuy);

                // The outcome is not returned here. It arrives later through ProcessPurchase or
                // OnPurchaseFailed.
                BuyProductID(tierToBuy);
            }
        }

        /// <summary>
        /// The analytics event is sent before the tier is checked, so an unknown tier still counts
        /// as a try. Only tier 1 maps to a product; any other tier leaves the id empty, and the
        /// purchase ends in the mask's failed state.
        /// </summary>
        public void BuyChest(int tier)
        {
            //Analytics
            Bellaria.AnalyticsSystem.CustomAnalyticEvents.SendCustomData("StoreEvent", "purchase_try", "Chest");


            string tierToBuy = string.Empty;
            switch (tier)
            {
                case 1:
                    tierToBuy = kProductIDConsumableChest1;
                    break;
                default:
                    break;
            }

            BuyProductID(tierToBuy);
        }

        /// <summary>
        /// Maps carId 1 to 5 to Monster, Thunder, Rally, Buggy and Triforce. Example: BuyCar(4)
        /// buys consumable_car_buggy, and when the store confirms, ProcessPurchase calls
        /// ClaimCar(4) and sets UnlockBeachBuggy. Any other carId leaves the id empty and ends in
        /// the failed mask.
        /// </summary>
        public void BuyCar(int carId)
        {
            //Analytics
            Bellaria.AnalyticsSystem.CustomAnalyticEvents.SendCustomData("StoreEvent", "purchase_try", "Car");


            string carToBuy = string.Empty;
            switch (carId)
            {
                case 1:
                    carToBuy = kProductIdConsumableCarMonster;
                    break;
                case 2:
                    carToBuy = kProductIdConsumableCarThunder;
                    break;
                case 3:
                    carToBuy = kProductIdConsumableCarRally;
                    break;
                case 4:
                    carToBuy = kProductIdConsumableCarBuggy;
                    break;
                case 5:
                    carToBuy = kProductIdConsumableCarTriforce;
                    break;
                default:
                    break;
            }

            BuyProductID(carToBuy);
        }

        /// <summary>
        /// Maps episodeId 1 to 5 to Canyon, Winter, Beach, Suzhou and Africa. Example:
        /// BuyEpisode(2) buys consumable_episode_winter, and ProcessPurchase answers with
        /// ClaimEpisode(2) and UnlockWinter.
        /// </summary>
        public void BuyEpisode(int episodeId)
        {
            //Analytics
            Bellaria.AnalyticsSystem.CustomAnalyticEvents.SendCustomData("StoreEvent", "purchase_try", "Episode");


            string episodeToBuy = string.Empty;
            switch (episodeId)
            {
                case 1:
                    episodeToBuy = kProductIdConsumableEpisodeCanyon;
                    break;
                case 2:
                    episodeToBuy = kProductIdConsumableEpisodeWinter;
                    break;
                case 3:
                    episodeToBuy = kProductIdConsumableEpisodeBeach;
                    break;
                case 4:
                    episodeToBuy = kProductIdConsumableEpisodeSuzhou;
                    break;
                case 5:
                    episodeToBuy = kProductIdConsumableEpisodeAfrica;
                    break;
                default:
                    break;
            }

            BuyProductID(episodeToBuy);
        }

        /// <summary>
        /// A single product, so the general id goes straight to BuyProductID without a mapping
        /// step.
        /// </summary>
        public void BuyDashboard()
        {
            //Analytics
            Bellaria.AnalyticsSystem.CustomAnalyticEvents.SendCustomData("StoreEvent", "purchase_try", "Dashboard");


            BuyProductID(kProductIdConsumableDashboard);
        }

        public void BuyCharacterParts()
        {
            //Analytics
            Bellaria.AnalyticsSystem.CustomAnalyticEvents.SendCustomData("StoreEvent", "purchase_try", "characterparts");


            BuyProductID(kProductIdConsumableCharacterParts);
        }

        public void BuyNonConsumable()
        {
        }


        public void BuySubscription()
        {
        }


        /// <summary>
        /// The single purchase path behind every Buy method. It shows the IAMask overlay first.
        /// Each branch then either starts a store purchase, whose result later reaches
        /// ProcessPurchase (which hides the mask) or OnPurchaseFailed, or calls InAppMask.Failed
        /// immediately.
        /// </summary>
        void BuyProductID(string productId)
        {


            // Raised outside the try and before any check, so each failure branch below has an
            // active mask to switch into its failed state.
            UIManagerGame.instance.IAMask.SetActive(true);

            // If Purchasing has been initialized ...
            try
            {
                // The lookup below dereferences the static controller, which is null until
                // OnInitialized runs, so this check comes first.
                if (IsInitialized())
                {
                    // ... look up the Product reference with the general product identifier and the Purchasing 
                    // system's products collection.
                    Product product = m_StoreController.products.WithID(productId);

                    // If the look up found a product for this device's store and that product is ready to be sold ... 
                    if (product != null && product.availableToPurchase)
                    {
                        // ... buy the product. Expect a response either through ProcessPurchase or OnPurchaseFailed 
                        // asynchronously.
                        m_StoreController.InitiatePurchase(product);
                    }
                    // Otherwise ...
                    else
                    {
                        // ... report the product look-up failure situation  
                        UIManagerGame.instance.IAMask.GetComponent<InAppMask>().Failed();
                    }
                }
                // Otherwise ...
                else
                {
                    // ... report the fact Purchasing has not succeeded initializing yet and retry initialization.
                    UIManagerGame.instance.IAMask.GetComponent<InAppMask>().Failed();
                    // Reports this attempt as failed and restarts initialization. The purchase
                    // itself is not retried, so the player has to buy again once OnInitialized has
                    // run.
                    InitializePurchasing();
                }
            }
            catch (Exception)
            {
                // Any exception from the lookup or from InitiatePurchase ends here. It is reported
                // the same way as an unavailable product, and the exception object is not used.
                UIManagerGame.instance.IAMask.GetComponent<InAppMask>().Failed();
            }
        }

        // Restore purchases previously made by this customer. Some platforms automatically restore purchases, like Google. 
        // Apple currently requires explicit purchase restoration for IAP, conditionally displaying a password prompt.
        public void RestorePurchases()
        {
            // If Purchasing has not yet been set up ...
            if (!IsInitialized())
            {
                // ... stop restoring.
                return;
            }

            // If we are running on an Apple device ... 
            if (Application.platform == RuntimePlatform.IPhonePlayer ||
                Application.platform == RuntimePlatform.OSXPlayer)
            {
                // Fetch the Apple store-specific subsystem.
                var apple = m_StoreExtensionProvider.GetExtension<IAppleExtensions>();
                // Begin the asynchronous process of restoring purchases. Previously purchased products
                // are delivered through ProcessPurchase.
                apple.RestoreTransactions((result) => {
                });
            }
            // Otherwise ...
            else
            {
                // We are not running on an Apple device. No work is necessary to restore purchases.
            }
        }

        //  
        // --- IStoreListener
        //

        public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
        {
            // Purchasing has succeeded initializing. Collect our Purchasing references.

            // Overall Purchasing system, configured with products for this application.
            m_StoreController = controller;
            // Store specific subsystem, for accessing device-specific store features.
            m_StoreExtensionProvider = extensions;
        }


        /// <summary>
        /// Leaves both static fields null, so IsInitialized stays false and the next BuyProductID
        /// call starts initialization again.
        /// </summary>
        public void OnInitializeFailed(InitializationFailureReason error)
        {
        }


        /// <summary>
        /// Compares the general id ordinally against each known id and grants the matching reward.
        /// The support tiers only show a notification. Cars and episodes call ClaimCar or
        /// ClaimEpisode with their number from 1 to 5 and set the matching unlock flag on
        /// PlayerProgression.Statsit. The chest, dashboard and character parts each have their own
        /// Claim method. An id that matches none of these grants nothing, but still passes through
        /// the rest of the method.
        /// </summary>
        public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs args)
        {
            // A consumable product has been purchased by this user.
            if (String.Equals(args.purchasedProduct.definition.id, kProductIDConsumableSupport1, StringComparison.Ordinal))
            {
                // All five support tiers show the same SupportDevs notification. The tier only
                // decided which product, and so which price, the store charged.
                UIManagerGame.instance.IANotification.GetComponent<InAppNotification>().ShowInAppNotification(Enums.InAppPurchase.SupportDevs);
            }
            else if (String.Equals(args.purchasedProduct.definition.id, kProductIDConsumableSupport2, StringComparison.Ordinal))
            {
                UIManagerGame.instance.IANotification.GetComponent<InAppNotification>().ShowInAppNotification(Enums.InAppPurchase.SupportDevs);
            }
            else if (String.Equals(args.purchasedProduct.definition.id, kProductIDConsumableSupport3, StringComparison.Ordinal))
            {
                UIManagerGame.instance.IANotification.GetComponent<InAppNotification>().ShowInAppNotification(Enums.InAppPurchase.SupportDevs);
            }
            else if (String.Equals(args.purchasedProduct.definition.id, kProductIDConsumableSupport4, StringComparison.Ordinal))
            {
                UIManagerGame.instance.IANotification.GetComponent<InAppNotification>().ShowInAppNotification(Enums.InAppPurchase.SupportDevs);
            }
            else if (String.Equals(args.purchasedProduct.definition.id, kProductIDConsumableSupport5, StringComparison.Ordinal))
            {
                UIManagerGame.instance.IANotification.GetComponent<InAppNotification>().ShowInAppNotification(Enums.InAppPurchase.SupportDevs);
            }
            else if (String.Equals(args.purchasedProduct.definition.id, kProductIDConsumableChest1, StringComparison.Ordinal))
            {
                // ClaimChest shows its own notification, adds the packets and saves player data.
                ClaimChest();
            }
            else if (String.Equals(args.purchasedProduct.definition.id, kProductIdConsumableCarMonster, StringComparison.Ordinal))
            {
                // ClaimCar(1) marks Vehicles[1] as bought and refreshes the vehicle UI before the
                // Statsit unlock flag is set.
                ClaimCar(1);
                PlayerProgression.Statsit.UnlockMonster = true;
            }
            else if (String.Equals(args.purchasedProduct.definition.id, kProductIdConsumableCarThunder, StringComparison.Ordinal))
            {
                ClaimCar(2);
                PlayerProgression.Statsit.UnlockThunder = true;
            }
            else if (String.Equals(args.purchasedProduct.definition.id, kProductIdConsumableCarRally, StringComparison.Ordinal))
            {
                ClaimCar(3);
                PlayerProgression.Statsit.UnlockRally = true;
            }
            else if (String.Equals(args.purchasedProduct.definition.id, kProductIdConsumableCarBuggy, StringComparison.Ordinal))
            {
                ClaimCar(4);
                PlayerProgression.Statsit.UnlockBeachBuggy = true;
            }
            else if (String.Equals(args.purchasedProduct.definition.id, kProductIdConsumableCarTriforce, StringComparison.Ordinal))
            {
                ClaimCar(5);
                PlayerProgression.Statsit.UnlockTriforce = true;
            }
            else if (String.Equals(args.purchasedProduct.definition.id, kProductIdConsumableEpisodeCanyon, StringComparison.Ordinal))
            {
                // ClaimEpisode(1) marks Episodes[1] as bought, and the Statsit flag for the same
                // episode is set right after.
                ClaimEpisode(1);
                PlayerProgression.Statsit.UnlockCanyon = true;
            }
            else if (String.Equals(args.purchasedProduct.definition.id, kProductIdConsumableEpisodeWinter, StringComparison.Ordinal))
            {
                ClaimEpisode(2);
                PlayerProgression.Statsit.UnlockWinter = true;
            }
            else if (String.Equals(args.purchasedProduct.definition.id, kProductIdConsumableEpisodeBeach, StringComparison.Ordinal))
            {
                ClaimEpisode(3);
                PlayerProgression.Statsit.UnlockBeach = true;
            }
            else if (String.Equals(args.purchasedProduct.definition.id, kProductIdConsumableEpisodeSuzhou, StringComparison.Ordinal))
            {
                ClaimEpisode(4);
                PlayerProgression.Statsit.UnlockSuzhou = true;
            }
            else if (String.Equals(args.purchasedProduct.definition.id, kProductIdConsumableEpisodeAfrica, StringComparison.Ordinal))
            {
                ClaimEpisode(5);
                PlayerProgression.Statsit.UnlockAfrica = true;
            }
            else if (String.Equals(args.purchasedProduct.definition.id, kProductIdConsumableDashboard, StringComparison.Ordinal))
            {
                ClaimDashboard();
            }
            else if (String.Equals(args.purchasedProduct.definition.id, kProductIdConsumableCharacterParts, StringComparison.Ordinal))
            {
                ClaimCharacterParts();
            }

            // Recorded after the grant, for every purchased id, including ids that matched no
            // branch.
            itemOnPurchaseProcess = args.purchasedProduct.definition.id;

            // Return a flag indicating whether this product has completely been received, or if the application needs 
            // to be reminded of this purchase at next app launch. Use PurchaseProcessingResult.Pending when still 
            // saving purchased products to the cloud, and when that save is delayed. 
            UIManagerGame.instance.IAMask.SetActive(false);
            // Complete tells Unity IAP the purchase is finished and need not be delivered again.
            // The reward has already been applied in memory above. Of the claims reached here,
            // only the chest, dashboard and character-parts ones call SaveBOBPlayerData.
            return PurchaseProcessingResult.Complete;
        }

        /// <summary>
        /// Marks the car at index carId as bought and raises its packet count to PacketsNeeded.
        /// Example: PacketsNeeded 10 and PacketCount 3 end as 10. carId is used directly as the
        /// Vehicles index. The method then refreshes the play button and vehicle buttons and
        /// refocuses the vehicles panel after 0.5 seconds.
        /// </summary>
        void ClaimCar(int carId)
        {
            PlayerProgression.Vehicles[carId].Bought = true;
            PlayerProgression.Vehicles[carId].PacketCount = PlayerProgression.Vehicles[carId].PacketsNeeded;
            UIManagerGame.instance.PlayButtonEnabler();
            UIManagerGame.instance.vehiclesPanel.GetComponent<SwipeScrollSnapMenu>().VehicleButtonController();

            UIManagerGame.instance.vehiclesPanel.GetComponent<GetFocus>().GetFocusDelay(0.5f);
        }

        /// <summary>
        /// Same grant for an episode: bought flag, packet count raised to PacketsNeeded, play
        /// button refreshed and episodes panel refocused after 0.5 seconds. It has no equivalent of
        /// the vehicle button refresh.
        /// </summary>
        void ClaimEpisode(int episodeId)
        {
            PlayerProgression.Episodes[episodeId].Bought = true;
            PlayerProgression.Episodes[episodeId].PacketCount = PlayerProgression.Episodes[episodeId].PacketsNeeded;
            UIManagerGame.instance.PlayButtonEnabler();

            UIManagerGame.instance.episodesPanel.GetComponent<GetFocus>().GetFocusDelay(0.5f);
        }

        /// <summary>
        /// Grants a chest. It unpauses, shows the BuyChest notification, returns camera settings to
        /// the menu state, adds 5 packets, saves, closes settings and refreshes the packet buttons.
        /// ProcessPurchase calls it, and so does TryToClaimPurchase for a pending chest.
        /// </summary>
        public void ClaimChest()
        {
            GameManager.IsPaused = false;
            UIManagerGame.instance.IANotification.GetComponent<InAppNotification>().ShowInAppNotification(Enums.InAppPurchase.BuyChest);
            CharacterSettings.instance.changeCameraSettings(Enums.UIState.Menu);
            UIManagerGame.instance.mainCamera.enabled = true;
            CharacterSettings.instance.camera.enabled = true;
         
            // Example: a player with 12 packets ends with 17. The count is raised before
            // UpdateMenuTexts and SaveBOBPlayerData, so both see the new value.
            PlayerProgression.PacketCount += 5;
            UIManagerGame.instance.UpdateMenuTexts();
            // Set to DateTime.MinValue, the earliest value a DateTime can hold, before the save
            // below, so that value is what gets stored.
            PlayerProgression.LastPacketSession = DateTime.MinValue;
            BellariaUtils.SaveBOBPlayerData(null);
            UIManagerGame.instance.settingsPanel.SetActive(false);
            // Recomputed after the new packets are added and before the packet buttons are
            // refreshed.
            UIManagerGame.instance.howMany = BellariaUtils.HowManyItemsThereAreLeftToUnlock();
            UIManagerGame.instance.PacketsButtonAndBuy10PackButtonEnabler();

            // Opens the packets flow only while something is left to unlock. ClaimComeBackChest
            // calls it without this check.
            if (BellariaUtils.IsThereAnyThingLeftToUnlock())
                GameEvents.instance.OnPacketsButtonClick();

            GameManager.DashboardOneShot = true;




        }

        /// <summary>
        /// Gives the same 5-packet grant, save and button refresh as ClaimChest, but with the
        /// ComeBackChest notification. Unlike ClaimChest, it always calls OnPacketsButtonClick and
        /// does not set DashboardOneShot. No product id in ProcessPurchase routes here.
        /// </summary>
        public void ClaimComeBackChest()
        {
            GameManager.IsPaused = false;
            UIManagerGame.instance.IANotification.GetComponent<InAppNotification>().ShowInAppNotification(Enums.InAppPurchase.ComeBackChest);
            CharacterSettings.instance.changeCameraSettings(Enums.UIState.Menu);
            UIManagerGame.instance.mainCamera.enabled = true;
            CharacterSettings.instance.camera.enabled = true;
           
            PlayerProgression.PacketCount += 5;
            UIManagerGame.instance.UpdateMenuTexts();
            PlayerProgression.LastPacketSession = DateTime.MinValue;
            BellariaUtils.SaveBOBPlayerData(null);
            UIManagerGame.instance.settingsPanel.SetActive(false);
            UIManagerGame.instance.howMany = BellariaUtils.HowManyItemsThereAreLeftToUnlock();
            UIManagerGame.instance.PacketsButtonAndBuy10PackButtonEnabler();

            GameEvents.instance.OnPacketsButtonClick();
           


        }

        /// <summary>
        /// Grants the dashboard. It sets IsDashboardBought and makes the dashboard buy button
        /// non-interactable, returns the camera to the menu state, activates the Dashboard object
        /// and then saves.
        /// </summary>
        public void ClaimDashboard()
        {
            GameManager.IsPaused = false;
            GameManager.IsDashboardBought = true;
            UIManagerGame.instance.IANotification.GetComponent<InAppNotification>().ShowInAppNotification(Enums.InAppPurchase.Dashboard);

            UIManagerGame.instance.DashboardButton.interactable = false;

            CharacterSettings.instance.changeCameraSettings(Enums.UIState.Menu);
            UIManagerGame.instance.mainCamera.enabled = true;

            UIManagerGame.instance.Dashboard.SetActive(true);
            BellariaUtils.SaveBOBPlayerData(null);
        }

        /// <summary>
        /// Grants character parts. It sets CharacterPartsBought, disables their buy button and
        /// marks every entry in PlayerProgression.CharacterParts as owned. The save comes after the
        /// loop, so it includes the owned flags.
        /// </summary>
        public void ClaimCharacterParts()
        {
            GameManager.IsPaused = false;

            GameManager.CharacterPartsBought = true;

            UIManagerGame.instance.IANotification.GetComponent<InAppNotification>().ShowInAppNotification(Enums.InAppPurchase.CharacterParts);

            UIManagerGame.instance.CharacterPartsButton.interactable = false;

            CharacterSettings.instance.changeCameraSettings(Enums.UIState.Menu);
            UIManagerGame.instance.mainCamera.enabled = true;
          
            // Every part is set to owned regardless of its earlier state; an empty collection
            // leaves nothing to change.
            foreach (var item in PlayerProgression.CharacterParts)
                item.Owned = true;
            BellariaUtils.SaveBOBPlayerData(null);


        }

        /// <summary>
        /// Reads a pending purchase id from PlayerPrefs. Both the key and the value are stored in
        /// Base64, so the value is decoded before matching. A missing key yields the empty default,
        /// and nothing is claimed.
        /// </summary>
        internal void CheckAndClaimPending()
        {
            // The key text goes through BaseCoder, so whatever writes this entry has to encode the
            // key the same way.
            string purchase = PlayerPrefs.GetString(BaseCoder("IAPWAITING"), string.Empty);
            // A stored value that is not valid Base64 makes BaseDecoder throw a FormatException,
            // and nothing here catches it.
            if (purchase != string.Empty)
                TryToClaimPurchase(BaseDecoder(purchase));


        }

        /// <summary>
        /// Unity IAP calls this when a purchase started by InitiatePurchase fails or is cancelled.
        /// The product and the reason are not used, and the mask shows the same failed state as a
        /// lookup failure.
        /// </summary>
        public void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason)
        {
            UIManagerGame.instance.IAMask.GetComponent<InAppMask>().Failed();
        }

        /// <summary>
        /// Stores the tier as an int and asks IAPStoreFormatter to show its price. The cast
        /// truncates toward zero, so 2.9 becomes 2 and -0.5 becomes 0, which is the value that
        /// makes BuySupportUs skip the purchase.
        /// </summary>
        public void ChangeTier(float tier)
        {
            currentTier = (int)tier;
            FindObjectOfType<IAPStoreFormatter>().SetNewPrice(currentTier);
        }

        /// <summary>
        /// Updates the tier the same way, but rebuilds the support price list with that tier before
        /// SetNewLurePrice. The formatter therefore already holds the current prices when the lure
        /// price is set.
        /// </summary>
        public void ChangeLureTier(float tier)
        {
            currentTier = (int)tier;
            GetFormattedPricesInMenuForSupport();
            FindObjectOfType<IAPStoreFormatter>().SetNewLurePrice(currentTier);
        }

        /// <summary>
        /// Matches a decoded pending id ordinally. Only the chest id leads to a grant; any other
        /// value, known or not, does nothing.
        /// </summary>
        void TryToClaimPurchase(string purchase)
        {
            if (String.Equals(purchase, kProductIDConsumableSupport1, StringComparison.Ordinal))
            {
            }
            else if (String.Equals(purchase, kProductIDConsumableSupport2, StringComparison.Ordinal))
            {
            }
            else if (String.Equals(purchase, kProductIDConsumableSupport3, StringComparison.Ordinal))
            {
            }
            else if (String.Equals(purchase, kProductIDConsumableChest1, StringComparison.Ordinal))
            {
                ClaimChest();
            }
        }

        /// <summary>
        /// Turns the text into UTF-8 bytes and then into Base64. Example: "AB" gives bytes 0x41
        /// 0x42 and the string "QUI=", where "=" pads the two bytes up to a three-byte group.
        /// </summary>
        public static string BaseCoder(string source)
        {
            byte[] bytes = System.Text.Encoding.UTF8.GetBytes(source);
            return Convert.ToBase64String(bytes);
        }

        /// <summary>
        /// Reverses BaseCoder, so BaseDecoder("QUI=") returns "AB". Input that is not valid Base64
        /// throws FormatException, and invalid UTF-8 bytes are replaced with U+FFFD rather than
        /// rejected.
        /// </summary>
        public static string BaseDecoder(string source)
        {
            byte[] fromBase64String = Convert.FromBase64String(source);
            return System.Text.Encoding.UTF8.GetString(fromBase64String);
        }

    }
}
