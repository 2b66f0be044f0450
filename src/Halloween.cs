/*
 * Plays a clip on the sibling AudioSource whenever the component is enabled: the URL given to
 * SetAudioURL is downloaded and played if set, otherwise defaultClip plays. Disabling stops
 * playback and clears the URL, so a URL serves one enable only.
 */
using UnityEngine;
using System.Collections;

public class Halloween : MonoBehaviour
{
	public AudioClip defaultClip;
	AudioSource audioPlayer;
	string audioURL;

	void Awake()
	{
		audioPlayer = GetComponent<AudioSource>();
	}

	void OnEnable()
	{
		if (string.IsNullOrEmpty(audioURL))
			PlayAudio(defaultClip);
		else
			StartCoroutine(LoadAudioClip(audioURL));
	}

	void OnDisable()
	{
		audioPlayer.Stop();
		audioURL = null;
	}

	public void SetAudioURL(string audioURL)
	{
		this.audioURL = audioURL;
	}

	IEnumerator LoadAudioClip(string url)
	{
		WWW www = new WWW(url);
		yield return www;

		if (www.error != null)
		{
			Debug.LogError("Pumpkin audio not loaded: " + www.error);
			yield break;
		}

		PlayAudio(www.GetAudioClip(false, true));
	}

	void PlayAudio(AudioClip clip)
	{
		audioPlayer.clip = clip;
		audioPlayer.time = 0;
		audioPlayer.Play();
	}
}
