/*
 * Keeps a UI Text in step with a localization key. Awake caches the Text, subscribes to the
 * manager's language-change event and draws the text once. After that, both a language change and
 * Refresh write BellariaLanguageManager.GetText(DefaultKey, parameters). OnDestroy removes the
 * subscription.
 */
using Bellaria.Localization;
using SmartLocalization;
using System;
using UnityEngine;
using UnityEngine.UI;

[RequireComponent (typeof(Text))]
// Простой скрипт позволяющий обновлять текстовый элемент интерфейса по заранее заданном ключу при смене языка
public class TranslatableItem : MonoBehaviour
{
    public string DefaultKey;

    /// <summary>
    /// A non-zero value replaces parameters with a one-item array on every redraw, overriding any
    /// list given earlier. With Parameter 3, ChangeDefaultKey("k", 5, "x") ends up showing the text
    /// for {3}. Zero leaves parameters as they are.
    /// </summary>
    public int Parameter;

    // Если необходимо вставить несколько параметров разных типов, например, More than {PARAMETER 1} than {PARAMETER 2} players
    private object[] parameters = null;
    private string ActiveKey;
    // Ссылка на компонент текстового элемента интерфейса unity
    private Text textItem = null;
    // Ссылка на синглтон класс менеджера локализации
    private LanguageManager languageManager = null;

    public bool UpperCase = true;

    private void Awake()
    {
        textItem = GetComponent<Text>();
        languageManager = LanguageManager.Instance;
        // Without a manager, language changes never redraw this item.
        if (languageManager != null) languageManager.OnChangeLanguage += OnChangeLanguage;

        Refresh();
    }

    private void OnDestroy()
    {
        // Goes through Instance only when HasInstance reports a manager, so destroying the item
        // after the manager is gone does not touch Instance.
        if (LanguageManager.HasInstance) LanguageManager.Instance.OnChangeLanguage -= OnChangeLanguage;
    }

    private void OnChangeLanguage(LanguageManager thisLanguageManager)
    {
        if (!String.IsNullOrEmpty(DefaultKey))
        {
            if (Parameter != 0) parameters = new object[] { Parameter };

            // Unlike Refresh, this does not re-fetch textItem, so it relies on Awake having cached
            // it.
            textItem.text = BellariaLanguageManager.GetText(DefaultKey, parameters);
        }
    }

    public void SetParameter (int parameter)
    {
        Parameter = parameter;
        Refresh();
    }

    public void ChangeDefaultKey (string key)
    {
        ChangeDefaultKey(key, true);
    }


    public void ChangeDefaultKey (string key, params object[] parameterList)
    {
        // Parameters are stored before the key changes, so the redraw triggered through the
        // one-argument overload already uses them.
        parameters = parameterList;
        ChangeDefaultKey(key);
    }

    /// <summary>
    /// Only stores the list; it shows up at the next Refresh or language change.
    /// </summary>
    public void ChangeDefaultParameters(params object[] parameterList)
    {
        parameters = parameterList;
    }

    /// <summary>
    /// Passing false sets the key without redrawing.
    /// </summary>
    public void ChangeDefaultKey (string key, bool refresh)
    {
        DefaultKey = key;
        if (refresh == true)
        {
            Refresh();
        }
    }

    private void Refresh()
    {
        // Public methods can call Refresh before Awake, so the Text is fetched here when still
        // missing.
        if (textItem == null)
        {
            textItem = GetComponent<Text>();
        }

        if (!String.IsNullOrEmpty(DefaultKey) && textItem != null)
        {
            if (Parameter != 0) parameters = new object[] { Parameter };

            textItem.text = BellariaLanguageManager.GetText(DefaultKey, parameters);
        }
    }
}
