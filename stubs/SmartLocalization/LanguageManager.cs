// Stand-in for SmartLocalization: a small working replacement that loads the language files Resources/Language.<code>.txt (key=value lines).
using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

namespace SmartLocalization
{
    public class SmartCultureInfo
    {
        public string languageCode;

        public SmartCultureInfo(string languageCode)
        {
            this.languageCode = languageCode;
        }
    }

    public class LanguageManager
    {
        public delegate void ChangeLanguageEventHandler(LanguageManager thisLanguageManager);
        public event ChangeLanguageEventHandler OnChangeLanguage;

        private const string DefaultLanguage = "en";

        private static LanguageManager instance;

        // The languages offered (the codes of Resources/Languages.txt, one "code=name" a line) and the loaded texts.
        private readonly List<SmartCultureInfo> cultures = new List<SmartCultureInfo>();
        private Dictionary<string, string> texts = new Dictionary<string, string>();

        public static LanguageManager Instance
        {
            get
            {
                if (instance == null)
                {
                    // Here the instance is a plain object, whereas in SmartLocalization the
                    // LanguageManager is a MonoBehaviour put on a GameObject created on first use.
                    instance = new LanguageManager();
                }
                return instance;
            }
        }

        public static bool HasInstance
        {
            get { return instance != null; }
        }

        public SmartCultureInfo CurrentlyLoadedCulture { get; private set; }

        private LanguageManager()
        {
            foreach (KeyValuePair<string, string> line in Read("Languages"))
            {
                cultures.Add(new SmartCultureInfo(line.Key));
            }
            Load(DefaultLanguage);
        }

        public bool IsLanguageSupported(string languageCode)
        {
            return Find(languageCode) != null;
        }

        public SmartCultureInfo GetDeviceCultureIfSupported()
        {
            CultureInfo device = CultureInfo.CurrentUICulture;
            SmartCultureInfo culture = Find(device.Name);
            if (culture == null)
            {
                // e.g. "ko" or "ko-KP" -> "ko-KR", "zh-Hans-CN" -> "zh-CHS"
                culture = cultures.Find(c => c.languageCode.Split('-')[0] == device.TwoLetterISOLanguageName);
            }
            return culture;
        }

        public void ChangeLanguage(string languageCode)
        {
            if (!Load(languageCode))
            {
                return;
            }
            if (OnChangeLanguage != null)
            {
                OnChangeLanguage(this);
            }
        }

        public string GetTextValue(string key)
        {
            string value;
            if (texts.TryGetValue(key, out value))
            {
                return value;
            }
            Debug.LogWarning("LanguageManager: no text for key " + key + " in language " + CurrentlyLoadedCulture.languageCode);
            return null;
        }

        private SmartCultureInfo Find(string languageCode)
        {
            return cultures.Find(c => c.languageCode == languageCode);
        }

        private bool Load(string languageCode)
        {
            SmartCultureInfo culture = Find(languageCode);
            if (culture == null)
            {
                Debug.LogError("LanguageManager: language not supported: " + languageCode);
                return false;
            }
            Dictionary<string, string> loaded = new Dictionary<string, string>();
            foreach (KeyValuePair<string, string> line in Read("Language." + languageCode))
            {
                loaded[line.Key] = line.Value;
            }
            texts = loaded;
            CurrentlyLoadedCulture = culture;
            return true;
        }

        // The "key=value" lines of a text resource; empty lines and lines starting with # are skipped.
        private static IEnumerable<KeyValuePair<string, string>> Read(string resource)
        {
            TextAsset asset = Resources.Load<TextAsset>(resource);
            if (asset == null)
            {
                Debug.LogError("LanguageManager: missing resource " + resource);
                yield break;
            }
            foreach (string raw in asset.text.Split('\n'))
            {
                string line = raw.TrimEnd('\r');
                int separator = line.IndexOf('=');
                if (line.Length == 0 || line[0] == '#' || separator <= 0)
                {
                    continue;
                }
                yield return new KeyValuePair<string, string>(line.Substring(0, separator).Trim(), line.Substring(separator + 1));
            }
        }
    }
}
