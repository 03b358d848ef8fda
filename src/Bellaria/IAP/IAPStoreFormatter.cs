/*
 * Copies store price strings into UI Text fields. The index of each list chosen by the caller maps
 * to a Text field or slider tier. Purchaser is found on Start, and ChangePrices writes only after
 * it is initialized. ChangePricesSupport keeps its list, which the slider handlers SetNewPrice and
 * SetNewLurePrice read later. Bad indexes and missing objects throw, the exceptions are swallowed,
 * and the text stays as it was.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

namespace Bellaria.IAP
{
    public class IAPStoreFormatter : MonoBehaviour
    {

        #region Fields

        public Text[] IAPPrices;
        public Text SliderPrice;
        public Text DashBoardText;
        public Text UnlockCharParts;

        private Purchaser purchaser;
        /// <summary>
        /// Set only by ChangePricesSupport; until then it is null, and the slider handlers fail
        /// silently.
        /// </summary>
        List<string> prices;
        #endregion

        #region Public

        void Start()
        {


            purchaser = FindObjectOfType<Purchaser>();
        }
        #endregion


        #region Internal

        internal void ChangePrices(System.Collections.Generic.List<string> prices)
        {
            if (purchaser.IsInitialized())
            {

                // IAPPrices[i] takes prices[i], so a shorter list leaves the remaining texts
                // unchanged.
                for (int i = 0; i < IAPPrices.Length; i++)
                {
                    try
                    {
                        IAPPrices[i].text = prices[i];
                    }
                    catch (System.Exception e)
                    {
                        
                    }
                }
            }
        }

        internal void ChangePricesSupport(List<string> prices, int cTier)
        {
            this.prices = prices;

            // Tiers above 4 use the fifth price, e.g. cTier 6 shows prices[4]; negative tiers are
            // not clamped and throw.
            if(cTier > 4)
            {
                cTier = 4;
            }
            try
            {
                SliderPrice.text = prices[cTier];
            }
            catch (System.Exception e)
            {
            }
        }

        public void SetNewPrice(float tier)
        {
            try
            {
                // The slider tier starts at 1 and the float is truncated: tier 3 uses sprite and
                // price index 2, and 2.7 counts as 2.
                UIManagerGame.instance.CurrentSupportSprite.GetComponent<Image>().sprite = UIManagerGame.instance.SupportCoffees[(int)tier -1];
                SliderPrice.text = prices[(int)tier-1].ToString();
            }
            catch (System.Exception e)
            {
            }
        }

        public void SetNewLurePrice(float tier)
        {
            try
            {
                // The sprite index is the tier itself and the price index is tier minus 1, so tier
                // 0 shows the first sprite with the localized "Common.None" text instead of a
                // price.
                FindObjectOfType<EkkuPanel>().Ekku.sprite = FindObjectOfType<EkkuPanel>().EkkuSprites[(int)tier];
                if (tier > 0)
                {
                    FindObjectOfType<EkkuPanel>().PriceText.text = prices[(int)tier - 1].ToString();
                }
                else
                {
                    {
                        FindObjectOfType<EkkuPanel>().PriceText.text = Localization.BellariaLanguageManager.GetText("Common.None");
                    }
                }
            }
            catch (System.Exception e)
            {
            }
        }

        

        public void ChangePricesDashboard(List<string> prices)
        {
            try
            {
                // Only the first price in the list is shown; an empty list leaves the text
                // unchanged.
                DashBoardText.text = prices[0];

            }
            catch (System.Exception e)
            {
            }
        }

        public void ChangePricesCharacterParts(List<string> prices)
        {
            try
            {
                UnlockCharParts.text = prices[0];

            }
            catch (System.Exception e)
            {
            }
        }

        #endregion

        #region Private

        #endregion
    }
}
