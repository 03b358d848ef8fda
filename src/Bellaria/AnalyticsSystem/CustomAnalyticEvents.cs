using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Analytics;

namespace Bellaria.AnalyticsSystem
{
    public class CustomAnalyticEvents
    {
        public static void SendCustomData(string customEventName, Dictionary<string, object> eventData)
        {
			// Events are only sent on mobile builds, so editor and desktop runs record nothing.
			if (Application.isMobilePlatform)
			{
				Analytics.CustomEvent(customEventName, eventData);
			}
        }

        /// <summary>
        /// Sends the custom data.
        /// </summary>
        /// <param name="customEventName">The custom event name</param>
        /// <param name="param">The parameter's name</param>
        /// <param name="value">The parameter's value</param>
        public static void SendCustomData(string customEventName, string param, string value)
        {
			// Same mobile-only rule as the dictionary overload, wrapping one parameter into a
			// dictionary.
			if (Application.isMobilePlatform)
			{
				Analytics.CustomEvent(customEventName, new Dictionary<string, object>
				{
					{ param, value }
				});
			}
        }

        /// <summary>
        /// Updates the user attributes. Then you can use it as filter on Dashboards
        /// </summary>
        /// <param name="gender">Gender.</param>
        /// <param name="date">Date.</param>
        public static void SendUserAtributes(string gender, string date)
        {
			if (Application.isMobilePlatform)
			{
				// A null gender leaves the stored gender untouched, while any other unmatched text
				// sets it to unknown.
				if (gender != null)
				{
					// "emale" is tested first because "Female" also contains "ale" and would
					// otherwise be reported as male.
					if (gender.Contains("emale"))
					{
						Analytics.SetUserGender(Gender.Female);
					}
					else if(gender.Contains("ale"))
					{
						Analytics.SetUserGender(Gender.Male);
					}
					else
					{
						Analytics.SetUserGender(Gender.Unknown);
					}
				}

				if (date != null)
				{
					// Expects a slash-separated date with the year third, e.g. "04/12/1990" gives
					// 1990.
					string[] year = date.Split('/');

					// Just used the year since Unity Analytics is limited.
					if (year.Length > 2 && year[2] != null)
					{
						Analytics.SetUserBirthYear(int.Parse(year[2]));
					}
				}
			}
        }

        /// <summary>
        /// Currencies should be VALID and CODED IN ISO 4217 standards, see https://en.wikipedia.org/wiki/ISO_4217
        /// Amount should be in DECIMAL FORMAT.
        /// </summary>
        /// <param name="productId">Product Identifier</param>
        /// <param name="amount">The price</param>
        /// <param name="currency">The Currency</param>
        /// <param name="receiptPurchaseData">The receipt obtained when purchase is successful</param>
        /// <param name="signature">The signature of Google in Android Transactions</param>
        public static void VerifyPurchase(string productId, decimal amount, string currency, string receiptPurchaseData, string signature)
        {
        }
    }
}
