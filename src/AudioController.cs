using System;
using System.Collections;
using Lean.Localization;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;


public class AudioController : MonoBehaviour
{
	public Button english;
	public Button spanish;
	public Button french;
	public Button japanese;
	public Button portuguese;

	public string ClipURL;
	public string SpanishClip;
	public string FrenchClip;
	public string JapaneseClip;
	public string PortugueseClip;


    public AudioSource source;

	public GameObject Loader;

	public GameObject PlayPause;
	public GameObject PlayPauseContainer;
	public GameObject PlayPauseObserver;
	public GameObject MuteUnmute;
	/// <summary>
	/// True once a clip has started; it lets OnEnable replay without downloading, and OnDisable
	/// resets it.
	/// </summary>
	public bool AudioLoaded;
	/// <summary>
	/// Last position seen while playing; a rebuilt clip resumes from here, and each Play* method
	/// sets it to zero.
	/// </summary>
	private float playbackTime;
	AudioClip urlAudio;
	AudioClip urlAudioTemp;
	WWW www;
	/// <summary>
	/// Set by AudioPlayPause; while true, the load loop pauses the source every frame instead of
	/// rebuilding.
	/// </summary>
	public bool paused = false;
	public GameObject Controls;

	public GameObject WebsiteButton;
	public bool isWebsite;


    private void OnEnable()
    {

		english.interactable = false;
		spanish.interactable = true; 



		// For translation content, only English and one alternative language button end up
		// visible, with English starting non-interactable since ClipURL, the English clip, plays
		// first.
		if (SimpleCloudHandler.jsonResponse.type == "translation")
        {

			DectivateAllLanguages ();

			ActivateAppropritateLanguage ();
			SetAppropriateLanguage ();

			english.gameObject.SetActive (true);

        }


        Controls.SetActive(false);
        Utility.DisableMeshRenderer(true, gameObject);

		Loader.SetActive(true);

		if (AudioLoaded){

			source.Play();

			Loader.SetActive(false);

			Controls.SetActive(true);

            PlayPauseContainer.SetActive(true);
			if (ApplicationManager.Instance.TrackablesEventController.IsObserverInteractive) {
				PlayPauseContainer.SetActive (false);
				PlayPauseObserver.SetActive (true);
			}



			ApplicationManager.Instance.BackButton.SetActive (true);

		}
		else if (ClipURL != null){
			StartCoroutine (LoadAudioClip (ClipURL));
		}
		else{
			Debug.LogError("Audio URL Is Empty");
		}
	}

	void OnMouseDown()
	{

	}

	IEnumerator LoadAudioClip(string url){

		if (www != null){
			www.Dispose();
		}
		www = new WWW(url);

		// The one-second wait comes before any check; translation clips then wait for the whole
		// download, while other clips start from partial data.
		yield return new WaitForSeconds(1);

		if (SimpleCloudHandler.jsonResponse.type == "translation") {

			yield return www;
		}

		// The loop ends only on a download error or when the coroutine is stopped, which both
		// StopAllCoroutines and deactivating the object do.
		while (true){
			print (www.bytesDownloaded + " " + urlAudio);
			if (!paused){

				// No bytes yet: stop with an error if the request failed, otherwise try again next
				// frame.
				if (www.bytesDownloaded == 0){
					if (www.error != null){
						Debug.LogError("error: " + www.error);
						Loader.SetActive(false);
						yield break;
					}
					yield return null;
					continue;
				}

				// While the source plays, only its position is tracked. When it stops with no clip
				// or with the download unfinished, the clip is rebuilt as a stream from the bytes
				// so far and resumed at playbackTime; playback ending at 12.5 s of a partial file
				// restarts at 12.5 s on the longer clip.
				if (source.isPlaying){
					playbackTime = source.time;
				}else if (source.clip == null || !www.isDone){
					Debug.Log("Clip is reloading");

					Destroy(urlAudio);
					 urlAudio = www.GetAudioClip(false,true);
					source.clip = urlAudio;

					source.time = playbackTime;

					source.Play();

					Loader.SetActive(false);

					if (isWebsite){
						WebsiteButton.SetActive(true);
					}

					Controls.SetActive(true);

                    PlayPauseContainer.SetActive(true);
					if (ApplicationManager.Instance.TrackablesEventController.IsObserverInteractive) {
						PlayPauseContainer.SetActive (false);
						PlayPauseObserver.SetActive (true);
					}					AudioLoaded = true;

					ApplicationManager.Instance.BackButton.SetActive(true);

					if (DefaultTrackableEventHandler.isNewResult){
						DefaultTrackableEventHandler.isNewResult = false;
					}
				}
			}else{
				source.Pause();
			}
			yield return null;
		}


	}

	private void OnDisable(){

        AudioLoaded = false;



		if (Loader)
		{ Loader.SetActive (false);
		}

        PlayPauseContainer.SetActive(false);
        PlayPauseObserver.SetActive(false);

        source.clip=null;

	}

	public void GoToFullScreen()
	{




		Controls.layer = LayerMask.NameToLayer ("UI");

		Utility.OnFullScreenState(transform, false, PlayPause, MuteUnmute);


	}

    public void AttachToTrigger()
    {
        Controls.layer = LayerMask.NameToLayer("Default");

        Utility.OnMarkerState(transform, false, PlayPause, MuteUnmute);

    }
	#region PLAY in multiple languages

	/// <summary>
	/// Each Play* method stops the source, zeroes playbackTime and clears the clip so the new
	/// coroutine's rebuild branch fires. StopAllCoroutines ends the previous loop first, so two
	/// loops never drive the source.
	/// </summary>
	public void PlayEnglish()
	{

		source.Stop ();

		playbackTime = 0;

		if (ClipURL != null) {
			
			source.clip = null;

			StopAllCoroutines ();

			StartCoroutine (LoadAudioClip (ClipURL));
		}else{
			Debug.LogError("Audio URL Is Empty");
		}	


		// After switching, the chosen language is non-interactable and only the other can be
		// pressed: English re-enables the alternative, and the alternatives re-enable English.
		SetAllLanguagesFalse ();

		SetAppropriateLanguage ();

    }

	public void PlaySpanish()
	{
		source.Stop ();

		playbackTime = 0;

		if (SpanishClip != null) {
			source.clip = null;

			StopAllCoroutines();

			StartCoroutine (LoadAudioClip (SpanishClip));
		}else{
			Debug.LogError("Audio URL Is Empty");
		}	

		SetAllLanguagesFalse ();
		english.interactable = true;

    }

	public void PlayFrench()
	{
		source.Stop ();

		playbackTime = 0;

		if (FrenchClip != null) {
			source.clip = null;

			StopAllCoroutines();

			StartCoroutine (LoadAudioClip (FrenchClip));
		}else{
			Debug.LogError("Audio URL Is Empty");
		}	

		SetAllLanguagesFalse ();
		english.interactable = true;

    }

	public void PlayJapanese()
	{
		source.Stop ();

		playbackTime = 0;

		if (JapaneseClip != null) {
			source.clip = null;

			StopAllCoroutines();

			StartCoroutine (LoadAudioClip (JapaneseClip));
		}else{
			Debug.LogError("Audio URL Is Empty");
		}	

		SetAllLanguagesFalse ();
		english.interactable = true;

    }

	public void PlayPortuguese()
	{
		source.Stop ();

		playbackTime = 0;

		if (PortugueseClip != null) {
			source.clip = null;

			StopAllCoroutines();

			StartCoroutine (LoadAudioClip (PortugueseClip));
		}else{
			Debug.LogError("Audio URL Is Empty");
		}

		SetAllLanguagesFalse ();
		english.interactable = true;

    }

	#endregion

	/// <summary>
	/// Starts a clip supplied by the caller with the same UI steps as the loader's rebuild branch,
	/// resuming at playbackTime.
	/// </summary>
	public void Play(AudioClip audioClip){
		source.clip = audioClip;
		source.time = playbackTime;

		source.Play();

		Loader.SetActive(false);

		if (isWebsite){
			WebsiteButton.SetActive(true);
		}

		Controls.SetActive(true);

        PlayPauseContainer.SetActive(true);
		if (ApplicationManager.Instance.TrackablesEventController.IsObserverInteractive) {
			PlayPauseContainer.SetActive (false);
			PlayPauseObserver.SetActive (true);
		}
		AudioLoaded = true;

		ApplicationManager.Instance.BackButton.SetActive(true);

		if (DefaultTrackableEventHandler.isNewResult){
			DefaultTrackableEventHandler.isNewResult = false;
		}
	}





	public void SetAllLanguagesFalse()
	{
		if (english) {
			english.interactable = false;
		}

		if (spanish) {
			spanish.interactable = false;
		}

		if (french) {
			french.interactable = false;
		}

		if (japanese) {
			japanese.interactable = false;
		}

		if (portuguese) {
			portuguese.interactable = false;
		}
	}


	public void SetAppropriateLanguage()
	{
		
		// The string "false" marks a language with no clip; only the first clip not equal to it,
		// in the order Spanish, French, Japanese, Portuguese, is enabled.
		if (SpanishClip != "false") {

			if (spanish) {
				spanish.interactable = true;
			}

		} else if (FrenchClip != "false") {
			if (french) {
				french.interactable =true;
			}
		} else if (JapaneseClip != "false") {
			if (japanese) {
				japanese.interactable = true;
			}
		} else if (PortugueseClip != "false") {
			if (portuguese) {
				portuguese.interactable = true;
			}
		} 
	}

	public void DectivateAllLanguages()
	{
		if (english) {
			english.gameObject.SetActive (false);
		}

		if (spanish) {
			spanish.gameObject.SetActive (false);
		}

		if (french) {
			french.gameObject.SetActive (false);
		}

		if (japanese) {
			japanese.gameObject.SetActive (false);
		}

		if (portuguese) {
			portuguese.gameObject.SetActive (false);
		}
	}

	/// <summary>
	/// Uses the same order and "false" marker as SetAppropriateLanguage, so the visible and
	/// interactable buttons match.
	/// </summary>
	public void ActivateAppropritateLanguage()
	{
		if (SpanishClip != "false") {

			if (spanish) {
				spanish.gameObject.SetActive(true);
			}

		} else if (FrenchClip != "false") {
			if (french) {
				french.gameObject.SetActive(true);
			}
		} else if (JapaneseClip != "false") {
			if (japanese) {
				japanese.gameObject.SetActive(true);
			}
		} else if (PortugueseClip != "false") {
			if (portuguese) {
				portuguese.gameObject.SetActive(true);
			}
		} 
	}
}
