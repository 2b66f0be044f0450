// Plain stand-in for the Lean Localization component: it keeps and prints the current language.
using UnityEngine;

namespace Lean.Localization
{
    public class LeanLocalization : MonoBehaviour
    {
        public string CurrentLanguage { get; private set; }

        public void SetCurrentLanguage(string newLanguage)
        {
            CurrentLanguage = newLanguage;
            Debug.Log("Language: " + newLanguage);
        }
    }
}
