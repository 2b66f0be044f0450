/*
 * Opens whatever URL the caller passes, without Utility.ValidateUrl.
 */
using UnityEngine;

public class HeritageButtonController : MonoBehaviour {

    public void OpenURL(string url)
    {
        Application.OpenURL(url);
    }
}
