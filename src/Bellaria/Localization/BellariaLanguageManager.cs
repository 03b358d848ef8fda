using SmartLocalization;
using UnityEngine;

namespace Bellaria.Localization
{
    /// <summary>
    /// The game's access to the language files: texts by key with their parameters, and the language
    /// choice, which is kept in PlayerPrefs "CURRENT_LANGUAGE_V2".
    /// </summary>
    public static class BellariaLanguageManager
    {
        internal const string CURRENT_LANGUAGE = "CURRENT_LANGUAGE_V2";

        private static bool storedLanguageApplied = false;

        /// <summary>
        /// The text of the key in the current language, with {0}, {1}... replaced by the args.
        /// A key missing from the language file gives the key itself.
        /// </summary>
        public static string GetText(string key, params object[] args)
        {
            ApplyStoredLanguage();

            string text = LanguageManager.Instance.GetTextValue(key);
            if (text == null)
            {
                return key;
            }
            if (args == null || args.Length == 0)
            {
                return text;
            }
            return string.Format(text, args);
        }

        /// <summary>
        /// Loads the language, tells every listener of LanguageManager.OnChangeLanguage, and stores the choice.
        /// </summary>
        public static void ChangeLanguage(string languageCode)
        {
            storedLanguageApplied = true;

            if (LanguageManager.Instance.IsLanguageSupported(languageCode))
            {
                LanguageManager.Instance.ChangeLanguage(languageCode);
                PlayerPrefs.SetString(CURRENT_LANGUAGE, languageCode);
            }
        }

        /// <summary>
        /// On first use the language saved by an earlier session is loaded.
        /// </summary>
        private static void ApplyStoredLanguage()
        {
            if (!storedLanguageApplied)
            {
                storedLanguageApplied = true;

                string stored = BellariaUtils.GetLanguageString();
                if (stored != string.Empty && stored != LanguageManager.Instance.CurrentlyLoadedCulture.languageCode)
                {
                    ChangeLanguage(stored);
                }
            }
        }
    }
}
