/*
 * Applies the saved language when the object is enabled, and switches the localization language
 * when the dropdown changes. OnEnable reads the "LANG" preference, writing "Eng" first if it is
 * missing. It then passes "English" or "Spanish" to the localization script on the application
 * manager singleton and shows the matching English or Spanish copy of three UI objects.
 * DoChangeLanguage maps the dropdown index to a language name and passes it to the same script,
 * without writing "LANG".
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class LanguageDropDownController : MonoBehaviour
{
    /// <summary>
    /// Its value index picks the language in DoChangeLanguage, so the option order in the dropdown
    /// must match the index chain there.
    /// </summary>
    public Dropdown languageChooser;

    /// <summary>
    /// English and Spanish copies of each UI element; after OnEnable only one of each pair is
    /// active, and the Spanish copy may be left unassigned.
    /// </summary>
    public GameObject backButton,spanishBackButton;
    public GameObject settingsText,spanishSettingsText;
    public GameObject releaseText,spanishReleaseText;
    /// <summary>
    /// Runs on every enable, so the toggles follow any change to "LANG" made while the object was
    /// disabled.
    /// </summary>
    void OnEnable()
    {
        //  Set English By Default
        if (!PlayerPrefs.HasKey("LANG"))
        {
            PlayerPrefs.SetString("LANG", "Eng");
        }

         // A stored value other than "Eng" or "Spa" matches neither branch, which leaves the
         // language and the toggles unchanged.
         if(PlayerPrefs.GetString("LANG").Equals("Eng"))
         {
             
             GenericSingletonClass<ApplicationManager>.Instance.localizationScript.SetCurrentLanguage("English");

             // Each pair is switched only when its Spanish copy is assigned; the English copy is
             // then used without its own check.
             if (spanishBackButton)
             {
                 backButton.SetActive(true);
                 spanishBackButton.SetActive(false);
             }

             if (spanishSettingsText)
             {
                 settingsText.SetActive(true);
                 spanishSettingsText.SetActive(false);
             }
             
             if (spanishReleaseText)
             {
                 releaseText.SetActive(true);
                 spanishReleaseText.SetActive(false);
             }
             
         }
         else if (PlayerPrefs.GetString("LANG").Equals("Spa"))
         {
             GenericSingletonClass<ApplicationManager>.Instance.localizationScript.SetCurrentLanguage("Spanish");
             if (spanishBackButton)
             {
                 backButton.SetActive(false);
                 spanishBackButton.SetActive(true);
             }
             
             if (spanishSettingsText)
             {
                 settingsText.SetActive(false);
                 spanishSettingsText.SetActive(true);
             }
             
             if (spanishReleaseText)
             {
                 releaseText.SetActive(false);
                 spanishReleaseText.SetActive(true);
             }
         }
    }
  /// <summary>
  /// Index 0 to 8 maps to a language name; for example, value 3 passes "French". Any other index
  /// changes nothing.
  /// </summary>
  public void DoChangeLanguage()
  {
      //English
      if (languageChooser.value == 0)
      { 
          GenericSingletonClass<ApplicationManager>.Instance.localizationScript.SetCurrentLanguage("English");
      }
      //Spanish
      else if (languageChooser.value == 1)
      {
          GenericSingletonClass<ApplicationManager>.Instance.localizationScript.SetCurrentLanguage("Spanish");
      }
      //Japanese
      else if (languageChooser.value == 2)
      {
          GenericSingletonClass<ApplicationManager>.Instance.localizationScript.SetCurrentLanguage("Japanese");
      }
      //French
      else if (languageChooser.value == 3)
      {
          GenericSingletonClass<ApplicationManager>.Instance.localizationScript.SetCurrentLanguage("French");
      }
      //German
      else if (languageChooser.value == 4)
      {
          GenericSingletonClass<ApplicationManager>.Instance.localizationScript.SetCurrentLanguage("German");
      }
      //Arabic
      else if (languageChooser.value == 5)
      {
          GenericSingletonClass<ApplicationManager>.Instance.localizationScript.SetCurrentLanguage("Arabic");
      }
      //Chinese
      else if (languageChooser.value == 6)
      {
          GenericSingletonClass<ApplicationManager>.Instance.localizationScript.SetCurrentLanguage("Chinese");
      }
      //Dutch
      else if (languageChooser.value == 7)
      {
          GenericSingletonClass<ApplicationManager>.Instance.localizationScript.SetCurrentLanguage("Dutch");
      }
      //Russian
      else if (languageChooser.value == 8)
      {
          GenericSingletonClass<ApplicationManager>.Instance.localizationScript.SetCurrentLanguage("Russian");
      }
  }
}
