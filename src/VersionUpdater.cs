/*
 * Checks at start whether a newer release exists by fetching a version string for this app's
 * identifier and comparing it with Application.version. If the remote version is higher, it shows
 * the update screen on the canvas, and OpenProductPage opens the store listing for the same
 * identifier. Network errors and unparsable replies are logged and nothing is shown.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.UI;
using Image = UnityEngine.UI.Image;

public class VersionUpdater : MonoBehaviour
{
	public Canvas canvas;
	public GameObject versionScreen;
	public TutorialVideo tutorialVideo;
	public Text containerText;

    string appId;
	float delay;
	bool refresh = true;

	#region UNITY_CALLBACKS
	void Start()
	{
		CheckForUpdates();
	}

	void Update()
	{
	}
	#endregion UNITY_CALLBACKS

	#region PRIVATE_METHODS
    public void CheckForUpdates()
    {
		
		StartCoroutine(GetProductOnAppstore());
    }

	IEnumerator GetProductOnAppstore()
	{
		bool isNewVersionAvailable = false;
		string url = "http://version-check.example/html/vchecker/?bundle=";
        Debug.LogError("url: "+url);
        
		using (UnityWebRequest www = UnityWebRequest.Get(url + Application.identifier))
		{
       
            
			yield return www.SendWebRequest();
			if (www.isNetworkError || www.isHttpError)
			{
				Debug.Log(www.error);
				isNewVersionAvailable = false;
			}
			else
			{
               
				// Parsing happens inside the try, so a non-numeric part or a reply with too few
				// parts is logged by the catch and no dialog appears.
				try {
					var version = www.downloadHandler.text;
						                    Debug.LogError(version);

					string runningVersion = Application.version;

					// Parts are compared as major, minor, then patch, and the first part that
					// differs decides. For example, running 1.2.9 against remote 1.3.0 is an
					// update, while 1.4.0 against 1.3.9 is not.
					var w = version.Split('.');
					var r = runningVersion.Split('.');
					// Versions with different part counts, such as "1.2" against "1.2.3", never
					// count as newer.
					if(r.Length == w.Length)
					{
						if(int.Parse(r[0])==int.Parse(w[0]))
						{
							if(int.Parse(r[1])==int.Parse(w[1]))
							{
								if(int.Parse(r[2])<int.Parse(w[2]))
								{
									isNewVersionAvailable = true;
								}else
								isNewVersionAvailable = false;
							}
							else
							if(int.Parse(r[1])<int.Parse(w[1]))
							{
								isNewVersionAvailable = true;
							}
							else
							isNewVersionAvailable = false;
						}else
						if(int.Parse(r[0])<int.Parse(w[0]))
						{
							isNewVersionAvailable = true;
						}
						else
						isNewVersionAvailable = false;

					}else
					isNewVersionAvailable = false;
					


					if (isNewVersionAvailable)
					{
						Debug.Log("A new version of the app is available on the Appstore!");
						ShowUpdateDialog();
					}

				} catch (System.Exception e) {
					Debug.LogError(e);
				}

			}
		}
	}

	void ShowUpdateDialog()
	{
		versionScreen.SetActive(true);
		containerText.text = "An update is available on the Play Store, please update to the latest version for improvements.";
		canvas.enabled = true;
		// The Canvas is turned on with its background Image off, so only the version screen shows.
		canvas.GetComponent<Image>().enabled = false;
	}

	public void OpenProductPage()
	{
		string appStoreLink = "market://details?id=" + Application.identifier;
		Application.OpenURL(appStoreLink);
	}
	#endregion PRIVATE_METHODS
}
