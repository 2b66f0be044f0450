/*
 * Manages the first-run tutorial and records installs and updates in PlayerPrefs. On first launch,
 * when "TutorialShown" isn't 100, it schedules an install record after 5 seconds, stores the
 * running version and marks the tutorial shown. Six seconds after every start it compares the
 * stored version with the running one; if they differ, it builds an update record and stores the
 * new version. The button handlers open the configured links, log analytics and mark the tutorial
 * shown.
 */
using System.Collections.Generic;
using UnityEngine;
using Ektishaf;
using UnityEngine.SceneManagement;
using System;
using Constants = UnitySampleAssets.Utility.Constants;

public class TutorialController : MonoBehaviour
{

	[Header("Links")]
    public string LibraryURL = string.Empty;

    public string CreateURL = string.Empty;

	// Use this for initialization
	void Awake () {

		// The default of 1 is written only when the key is missing, so later launches keep
		// whatever value is stored.
		if (!PlayerPrefs.HasKey (Constants.Is_Recording_Controls_Enabled)) {
           
                          
			PlayerPrefs.SetInt (Constants.Is_Recording_Controls_Enabled, 1);

		
		}

       

	}

    private void Start()
	{
		Screen.orientation = ScreenOrientation.AutoRotation;
		// On a first launch the current version is already stored by the time this runs, so a
		// fresh install isn't also counted as an update.
		Invoke("AppUpdate", 6);
        // 100 is the marker written here and by the buttons; a missing key reads as 0, so it
        // counts as a first run.
        if(PlayerPrefs.GetInt("TutorialShown") != 100)
        {
            Invoke("FirebaseInitialization", 5);
        
            PlayerPrefs.SetString("version", Application.version);
            PlayerPrefs.SetInt("TutorialShown", 100);
        }
	}

    void AppUpdate()
    {
         if(PlayerPrefs.GetInt("TutorialShown") == 100)
        {
            var previousUse = PlayerPrefs.GetString("version");
             Debug.Log("Previous version: "+previousUse + " | Installed version: "+Application.version);
            if(previousUse!=Application.version)
            {
                UserData analyticsUserData = new UserData(SystemInfo.deviceUniqueIdentifier, Application.platform.ToString(), "updates", "", 0,"");
                PlayerPrefs.SetString("version", Application.version);
                Debug.Log("App Updated");
            }

        }
    }

    public void FirebaseInitialization()
    {
        UserData analyticsUserData = new UserData(SystemInfo.deviceUniqueIdentifier ,Application.platform.ToString(), "installation", "", 0,"");

    }
    public void LibraryClick()
    {
        // Analytics failures are logged but don't stop the link from opening.
        try {
			if(GoogleAnalyticsV4.instance)
				// Category, Action, Label, Value
				GoogleAnalyticsV4.instance.LogEvent("UI", "Press", "Online Trigger Gallery", (int)Time.time);

			UnityEngine.Analytics.Analytics.CustomEvent("UIPress", new Dictionary<string, object> {
				{ "button", "Online Trigger Gallery"},
				{ "time", Time.time }
			});
		}catch(Exception e) {
			Debug.LogException(e, this);
		}
		Application.OpenURL(LibraryURL);
        Debug.LogError("Library");
       
       PlayerPrefs.SetInt("TutorialShown", 100);
       HideTutorial();
    }

    public void CreateClick()
    {
        Application.OpenURL(CreateURL);
         Debug.LogError("Create Trigerr");
       
       PlayerPrefs.SetInt("TutorialShown", 100);
       gameObject.SetActive(false);
       
    }
    public void SkipClick()
    {
        PlayerPrefs.SetInt("TutorialShown", 100);
       gameObject.SetActive(false);
    }

    public void ShowTutorial()
    {
        var tutorial = Hierarchy.FindRoot("Tutorial");
	   if (tutorial)
	   {
		   if (!tutorial.activeSelf) tutorial.SetActive(true);
		   tutorial.GetComponent<Canvas>().enabled = true;
		   tutorial.transform.Find("TriggerScreen").gameObject.SetActive(true);
	   }
    }
   public void HideTutorial()
	{
		var tutorial = Hierarchy.FindRoot("Tutorial");
		if (tutorial)
		{
			// The root is activated first so Find can reach TriggerScreen; the tutorial is then
			// hidden by its Canvas, while the root stays active.
			if (!tutorial.activeSelf) tutorial.SetActive(true);
			tutorial.GetComponent<Canvas>().enabled = false;
		    tutorial.transform.Find("TriggerScreen").gameObject.SetActive(false);
		}
	}
}
