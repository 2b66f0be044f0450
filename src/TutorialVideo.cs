/*
 * Coordinates the tutorial canvas and its overlay screens. On start it shows a static tutorial
 * screen or a video on first run, when there is no "Tutorial" pref. On later runs with asset
 * bundles enabled, it asks the user to download if the prompt was never shown, or loads the cached
 * bundle if an update was requested. Each Show method hides the canvas background Image and
 * enables the Canvas; each Hide method reverses that. Once no screen is active, the tap-to-scan
 * hint appears once.
 */
using UnityEngine;
using UnityEngine.UI;

public class TutorialVideo : MonoBehaviour
{
	public GameObject tutorial;
	public GameObject screenObject;
	public RawImage videoObject;

	public GameObject promptScreen;
	public GameObject assetBundleScreen;
	public GameObject pleaseWaitScreen;
	public GameObject errorScreen;
	public GameObject lowMemoryScreen;

	public GameObject tapToScan;

	public AssetBundleSample assetBundle;

	public bool isVideoTutorial;
   private bool showTapToScan;
	

	void Start()
	{
		Screen.orientation = ScreenOrientation.AutoRotation;
		ActivateTutorial(isVideoTutorial);
	}

	void ActivateTutorial(bool isVideo)
	{
		// Everything starts hidden, so only the branch taken below turns anything back on.
		videoObject.gameObject.SetActive(false);
		screenObject.SetActive(false);
		tutorial.GetComponent<Canvas>().enabled = false;

		if (!PlayerPrefs.HasKey("Tutorial"))
		{
			if (!isVideo)
			{
				tutorial.GetComponent<Image>().enabled = true;
				tutorial.GetComponent<Canvas>().enabled = true;
				screenObject.SetActive(true);
			}
			else
			{
				tutorial.GetComponent<Canvas>().enabled = true;
				videoObject.gameObject.SetActive(true);
			}

			// The hint waits until Busy returns false, that is, until the tutorial screen or video
			// has been dismissed.
			showTapToScan = true;
		}
		else
		{
			if (AssetBundleSample.Instance.isEnabled)
			{
				if (!PlayerPrefs.HasKey("PromptShown"))
				{
					AskUserToDownload();
				}
				else
				if (PlayerPrefs.GetInt("UpdateBundle") == 1)
				{
					// "UpdateBundle" is set by UpdateBundle(); the cached bundle loads with the
					// background Image off.
					tutorial.GetComponent<Image>().enabled = false;
					assetBundle.LoadFromCache();
				}
			}
		}
	}

   private void Update()
   {
       if(!Busy())
       {
         if(showTapToScan)
        {
            // Cleared before showing, so the hint is activated at most once per scene load.
            showTapToScan = false;
           
            tapToScan.SetActive(true);
        }
       }
   }

	public bool Busy()
	{
		// True while any of the seven screens, including the tutorial screen and video, is active.
		var busy = screenObject.activeSelf || videoObject.gameObject.activeSelf
		           || promptScreen.activeSelf || assetBundleScreen.activeSelf 
		           || pleaseWaitScreen.activeSelf || errorScreen.activeSelf || lowMemoryScreen.activeSelf;
		return busy;
	}

	/// <summary>
	/// Leaves screenObject, the video and the Canvas as they are.
	/// </summary>
	public void HideAllScreens()
	{
		promptScreen.SetActive(false);
		assetBundleScreen.SetActive(false);
		pleaseWaitScreen.SetActive(false);
		errorScreen.SetActive(false);
		lowMemoryScreen.SetActive(false);
	}

	public void ShowAssetBundleScreen()
	{
		tutorial.GetComponent<Image>().enabled = false;
		tutorial.GetComponent<Canvas>().enabled = true;
		assetBundleScreen.SetActive(true);
	}

	public void HideAssetBundleScreen()
	{
		assetBundleScreen.SetActive(false);
		tutorial.GetComponent<Image>().enabled = true;
		tutorial.GetComponent<Canvas>().enabled = false;
	}

	public void ShowPleaseWaitScreen()
	{
		tutorial.GetComponent<Image>().enabled = false;
		tutorial.GetComponent<Canvas>().enabled = true;
		pleaseWaitScreen.SetActive(true);
	}

	public void HidePleaseWaitScreen()
	{
		pleaseWaitScreen.SetActive(false);
		tutorial.GetComponent<Image>().enabled = true;
		tutorial.GetComponent<Canvas>().enabled = false;
	}

	public void ShowPromptScreen()
	{
		if (AssetBundleSample.Instance.isEnabled)
		{
			// "Prompt" is set when the prompt is shown, so this path shows it at most once per
			// install; it is a separate key from "PromptShown", which ActivateTutorial checks.
			if (PlayerPrefs.GetInt("Prompt") == 1) return;

			tutorial.GetComponent<Image>().enabled = false;
			tutorial.GetComponent<Canvas>().enabled = true;
			promptScreen.SetActive(true);
			PlayerPrefs.SetInt("Prompt", 1);
		}
	}

	public void HidePromptScreen()
	{
		promptScreen.SetActive(false);
		tutorial.GetComponent<Image>().enabled = true;
		tutorial.GetComponent<Canvas>().enabled = false;
	}

	public void ShowErrorScreen()
	{
		tutorial.GetComponent<Image>().enabled = false;
		tutorial.GetComponent<Canvas>().enabled = true;
		errorScreen.SetActive(true);
	}

	public void HideErrorScreen()
	{
		errorScreen.SetActive(false);
		tutorial.GetComponent<Image>().enabled = true;
		tutorial.GetComponent<Canvas>().enabled = false;
	}

	public void ShowLowMemoryWarningScreen()
	{
	}

	public void UpdateBundle()
	{
		PlayerPrefs.SetInt("UpdateBundle", 1);
	}

	public void TutorialShown()
	{
        
		// Once this is set, later starts skip the tutorial and go to the asset bundle branch.
		PlayerPrefs.SetInt("Tutorial", 1);
	}

	public void PromptShown()
	{
		PlayerPrefs.SetInt("PromptShown", 1);
	}

	public void AskUserToDownload()
	{
		tutorial.GetComponent<Image>().enabled = false;
		tutorial.GetComponent<Canvas>().enabled = true;
		promptScreen.SetActive(true);
	}
}
