/*
 * Fills a TextMesh or a UI Text on the same object with localized text looked up by key through
 * SmartLocalization's LanguageManager. The static Init picks the session language once and stores
 * it through BellariaUtils. On each enable, the component writes the text for its Key into
 * whichever text component the object has. Static helpers translate a key into a string, or into a
 * given TextMesh's object. ChangeText swaps the displayed text at run time. Where a UI Text is
 * present it takes precedence over the required TextMesh.
 */
using Bellaria;
using SmartLocalization;
using UnityEngine;
using UnityEngine.UI;

[RequireComponent (typeof(TextMesh))]
public class Translatable : MonoBehaviour
{
    private TextMesh translatedText;
    private Text translatedTextUI;

    public string Key = string.Empty;

    private static bool initialized = false;

    public string AdditionalText
    {
        get;
        set;
    }

    /// <summary>
    /// Runs its body once per session; later calls return at once. A saved non-empty language is
    /// kept; without one, English is used when no device culture is supported.
    /// </summary>
    public static void Init()
    {
        if (!initialized)
        {
            initialized = true;

            SmartCultureInfo information = LanguageManager.Instance.GetDeviceCultureIfSupported();

            if (information != null)
            {
                if (BellariaUtils.GetLanguageString() == string.Empty)
                {
                    // The device culture can be known to SmartLocalization yet still be rejected
                    // by BellariaUtils; in that case English is stored as well.
                    if (BellariaUtils.IsLanguageSupported(information.languageCode))
                    {
                        BellariaUtils.SetLanguage(information.languageCode);
                    }
                    else
                    {
                        BellariaUtils.SetLanguage("en");
                    }
                }
            }
            else if (BellariaUtils.GetLanguageString() == string.Empty)
            {
                BellariaUtils.SetLanguage("en");
            }
        }
    }

    /// <summary>
    /// Runs the session setup and then re-applies the Key text right away, for example after
    /// SetTranslation(GameObject) has changed Key.
    /// </summary>
    public void DoInit()
    {
        Init();
        OnEnable();
    }

    private void OnEnable()
    {
        // With an empty Key nothing is written, so the text set in the scene stays as it is.
        if (this.gameObject.GetComponent<Text>() == null)
        {
            translatedText = this.gameObject.GetComponent<TextMesh>();
            if (translatedText != null && Key != string.Empty)
            {
                translatedText.text = LanguageManager.Instance.GetTextValue(Key);
            }
        }
        else
        {
            translatedTextUI = this.gameObject.GetComponent<Text>();
            if (translatedTextUI != null && Key != string.Empty)
            {
                translatedTextUI.text = LanguageManager.Instance.GetTextValue(Key);
            }
        }
    }

    public static void SetTranslation(TextMesh textMesh, string key, bool upperCase = false)
    {
        string text = string.Empty;

        if (upperCase == true)
        {
            text = LanguageManager.Instance.GetTextValue(key).ToUpper ();            
        }
        else
        {
            text = LanguageManager.Instance.GetTextValue(key);
        }

        // The lookup runs before the null check, so a null textMesh still costs a lookup but
        // nothing is written.
        if (textMesh != null && textMesh.gameObject.GetComponent<Text>() == null)
        {
            textMesh.text = text;
        }
        else if (textMesh != null && textMesh.gameObject.GetComponent<Text>() != null)
        {
            textMesh.gameObject.GetComponent<Text>().text = text;
        }
    }

    public static void SetTranslation(GameObject go, string key, bool upperCase = false)
    {
        // Only stores Key; the displayed text changes on the next OnEnable or DoInit. With
        // upperCase the key string itself is upper-cased, not the translated text.
        if (go != null && go.GetComponent<Translatable>() != null)
        {
            if (upperCase == true)
            {
                go.GetComponent<Translatable>().Key = key.ToUpper();
            }
            else
            {
               go.GetComponent<Translatable>().Key = key;
            }
        }
    }

    public static string GetTranslation (string key, bool upperCase = false)
    {
        if (upperCase == true)
        {
            return LanguageManager.Instance.GetTextValue(key).ToUpper();
        }
        else
        {
            return LanguageManager.Instance.GetTextValue(key);
        }
    }

    /// <summary>
    /// Replaces every "{parameter}" (upper-cased with the text) after upper-casing, so the inserted
    /// value keeps its own case. With key text "Level {parameter}" and "3", the result is "Level 3".
    /// </summary>
    public static string GetTranslation (string key, string parameter, bool upperCase = false)
    {
        string text = string.Empty;

        if (upperCase == true)
        {
            text = LanguageManager.Instance.GetTextValue(key).ToUpper();
        }
        else
        {
            text = LanguageManager.Instance.GetTextValue(key);
        }
        return text.Replace(upperCase ? "{parameter}".ToUpper() : "{parameter}", parameter);
    }

    public void ChangeText (string key, bool upperCase = false)
    {
        string text = string.Empty;

        if (upperCase == true)
        {
            text = LanguageManager.Instance.GetTextValue(key).ToUpper ();            
        }
        else
        {
            text = LanguageManager.Instance.GetTextValue(key);
        }

        // References are fetched lazily because ChangeText can run before OnEnable has cached
        // them.
        if (this.gameObject.GetComponent<Text>() == null)
        {
            if (translatedText == null)
            {
                translatedText = this.gameObject.GetComponent<TextMesh>();
            }
            translatedText.text = text;
        }
        else
        {
            if (translatedTextUI == null)
            {
                translatedTextUI = this.gameObject.GetComponent<Text>();
            }
            translatedTextUI.text = text;
        }
    }

    void Update()
    {
        
    }
}
