using UnityEngine;
using UnityEngine.UI;

namespace SmartLocalization.Editor
{
    [RequireComponent(typeof(Text))]
    public class LocalizedText : MonoBehaviour
    {
        private Text textObject;

        public string localizedKey = "INSERT_KEY_HERE";

        void Start()
        {
            textObject = GetComponent<Text>();

            // Call language manager to use as events receiver.
            LanguageManager languageManager = LanguageManager.Instance;

            // The subscription picks up later language switches. The manual call below fills in
            // the text for the language already active.
            languageManager.OnChangeLanguage += OnChangeLanguage;

            // Fire our own event manually to initialize text fields when this class start.
            OnChangeLanguage(languageManager);
        }

        void OnDestroy()
        {
            // Unsubscribe events in OnDestroy to prevent any exception or memory leak.    
            if (LanguageManager.HasInstance)
                LanguageManager.Instance.OnChangeLanguage -= OnChangeLanguage;
        }

        void OnChangeLanguage(LanguageManager languageManager)
        {
            // The text is read through LanguageManager.Instance, not the passed argument.
            // textObject is set in Start before this handler is subscribed.
            textObject.text = LanguageManager.Instance.GetTextValue(localizedKey);
        }
    }
}
