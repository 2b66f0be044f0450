/*
 * Logs the active scene as a screen view to analytics and keeps the screen in portrait while
 * "mainscene" loads in the background. Auto-rotation comes back once loading finishes or this
 * component is disabled.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System.Collections;
using System.Collections.Generic;

public class SwitchScene : MonoBehaviour
{
	// Use this for initialization
	void Start () {
		if(GoogleAnalyticsV4.instance)
			GoogleAnalyticsV4.instance.LogScreen(SceneManager.GetActiveScene().name);
		Dictionary<string, object> parameters = new Dictionary<string, object> ();
		parameters.Add ("screen", SceneManager.GetActiveScene().name);
		parameters.Add ("time", Time.time);
		UnityEngine.Analytics.Analytics.CustomEvent("ScreenLoaded", parameters);
		StartCoroutine (LoadYourAsyncScene ());
	}

	private void Awake()
	{
		Screen.orientation = ScreenOrientation.Portrait;
	}

	private void OnDisable()
	{
		Screen.orientation = ScreenOrientation.AutoRotation;
	}

	private void Update()
	{
		// Portrait is set again every frame, not only in Awake, so it holds for as long as this
		// component keeps updating.
		Screen.orientation = ScreenOrientation.Portrait;
	}

	IEnumerator LoadYourAsyncScene()
	{
		AsyncOperation asyncLoad = SceneManager.LoadSceneAsync ("mainscene");

		// Waits one frame per pass until the load is done, and the orientation stays portrait
		// until then.
		while (!asyncLoad.isDone) {
			yield return null;
		}

		Screen.orientation = ScreenOrientation.AutoRotation;
	}
}
