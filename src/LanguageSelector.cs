/*
 * Lets the player preview languages and confirm one. Picking a button applies its language at once
 * and disables that button. Save stores the choice, refreshes menu texts and flags, and closes the
 * panel. Disabling the panel by any route reapplies activeLanguage, so an unsaved preview is
 * reverted.
 */
using Bellaria.Localization;
using UnityEngine;
using UnityEngine.UI;

public class LanguageSelector : MonoBehaviour
{
  public Button ButtonSave;

  private LanguageButton[] languageButtons;
  private int index;
  private string activeLanguage;
  private string cacheLanguage;
  
  public void OnEnable()
  {
    languageButtons = GetComponentsInChildren<LanguageButton>();
    
    // Both fields start from the stored preference, so a previous unsaved preview doesn't carry
    // over.
    activeLanguage = PlayerPrefs.GetString("CURRENT_LANGUAGE_V2");
    cacheLanguage = activeLanguage;
    
    RefreshButtonStates();
  }

  void OnDisable()
  {
    BellariaLanguageManager.ChangeLanguage(activeLanguage);
  }

  public void SetActiveLanguage(LanguageButton sender)
  {
    cacheLanguage = sender.LanguageCode;
    BellariaLanguageManager.ChangeLanguage(sender.LanguageCode);

    RefreshButtonStates();
  }

  public void btnSaveClick()
  {
    activeLanguage = cacheLanguage;

    BellariaLanguageManager.ChangeLanguage(activeLanguage);
    UIManagerGame.instance.UpdateMenuTexts();
    UIManagerGame.instance.HandleFlags(activeLanguage);

    // Deactivating runs OnDisable, which applies the just-saved language once more.
    this.gameObject.SetActive(false);
  }

  private void RefreshButtonStates()
  {
    foreach (LanguageButton lb in languageButtons)
    {
      if (lb.LanguageCode == cacheLanguage)
      {
        lb.GetComponent<Button>().interactable = false;
      }
      else
      {
        lb.GetComponent<Button>().interactable = true;
      }
    }
  }
}
