/*
 * Downloads one asset bundle from bundleURL, or reuses Unity's cached copy, and creates named
 * models from it under a shared dynamic transform. LoadFromCache starts the download coroutine.
 * The bundle and loading fields stop repeat downloads. PlaceModel clears the old model, then waits
 * for loading to clear before it reads bundle.
 */
using System.Collections;
using UnityEngine;

public class AssetBundleSample : GenericSingletonClass<AssetBundleSample>
{
	public bool isEnabled;
	public bool models_LoadOnTriggerDetect;
	public string bundleURL;
	/// <summary>
	/// LoadFromCacheOrDownload uses a cached copy only when this version matches, so raising it
	/// forces a new download.
	/// </summary>
	public int version = 1;

	AssetBundle bundle;
	bool loading;

	public void LoadFromCache()
	{
		// A loaded bundle or a download in flight returns at once, so callers that overlap share
		// one request.
		if (bundle != null || loading)
			return;

		loading = true;
		StartCoroutine(LoadBundle());
	}

	IEnumerator LoadBundle()
	{
		TutorialVideo tutorial = FindObjectOfType<TutorialVideo>();
		if (tutorial)
			tutorial.ShowPleaseWaitScreen();

		WWW www = WWW.LoadFromCacheOrDownload(bundleURL, version);
		yield return www;

		if (tutorial)
			tutorial.HidePleaseWaitScreen();

		if (www.error == null && www.assetBundle != null)
		{
			bundle = www.assetBundle;
			Debug.Log("Models bundle loaded: " + bundleURL);
		}
		else
		{
			Debug.LogError("Models bundle not loaded: " + (www.error ?? bundleURL));
			if (tutorial)
				tutorial.ShowErrorScreen();
		}
		// Cleared after success and failure alike, so waiting PlaceModel loops end; after a
		// failure bundle stays null and the next call tries again.
		loading = false;
	}

	public void GetModel(string modelName)
	{
		StartCoroutine(PlaceModel(modelName));
	}

	IEnumerator PlaceModel(string modelName)
	{
		Transform dynamic = ApplicationManager.Instance.TrackablesEventController.threeDModelsController.dynamic.transform;
		// Children are removed first so only the new model remains; Unity's Destroy takes effect
		// at the end of the frame.
		foreach (Transform child in dynamic)
			Destroy(child.gameObject);

		LoadFromCache();
		while (loading)
			yield return null;

		// A null bundle here means the download failed, so nothing is placed.
		if (bundle == null)
			yield break;

		GameObject model = bundle.LoadAsset<GameObject>(modelName);
		if (!model)
		{
			Debug.Log("Model " + modelName + " is not in the bundle.");
			yield break;
		}

		GameObject placed = Instantiate(model, dynamic);
		placed.name = modelName;
	}
}
