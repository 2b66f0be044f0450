/*
 * Drives an animated character that speaks a clip when enabled. With no audio URL it plays the
 * default clip; otherwise it reuses the cached clip if its name matches the URL's file name, or
 * downloads the clip first. Its renderers stay hidden and the shared loading bar stays visible
 * until a clip starts. Each frame the Animator's "Talk" and "Taunt" bools are set from playback
 * and an idle timer, and Invoke-scheduled Idle calls clear them after each animation's length.
 */
using UnityEngine;
using System.IO;
using System.Collections;

public class Turkey : MonoBehaviour
{
	Animator anim;
	AudioSource audioPlayer;
	public AudioClip defaultClip;
	AudioClip audioClip;
	string audioURL;
	float tauntTimer;
	GameObject loadingBar;
	bool talking;

	void Reset()
	{
		// Hides the renderers and sets talking to true, so clicks are ignored until an Idle call
		// clears it.
		SetVisibility(false);
		talking = true;
	}

	void Awake()
	{
		anim = GetComponent<Animator>();
		audioPlayer = GetComponent<AudioSource>();
		// The loading bar belongs to another object's video controller, so
		// ApplicationManager.Instance must exist by the time Awake runs.
		loadingBar = ApplicationManager.Instance.TrackablesEventController.videoController.Loader;
	}

	void OnEnable()
	{
		Debug.Log(Path.GetFileName(audioURL) + " | clip: " + (audioClip ? audioClip.name : "No clip ever loaded."));

		Reset();
		if (string.IsNullOrEmpty(audioURL))
		{
			anim.SetBool("HasAudio", false);
			PlayDefaultAudio();
			return;
		}

		anim.SetBool("HasAudio", true);
		// Downloaded clips are named after the URL's file name, so a clip named "hello.wav"
		// matches any URL ending in "/hello.wav" and is replayed without a new download.
		if (audioClip && audioClip.name == Path.GetFileName(audioURL))
		{
			PlayAudio(audioClip);
			SetVisibility(true);
		}
		else
			StartCoroutine(LoadAudioClip(audioURL));
	}

	void Update()
	{
		Debug.Log("Talking: " + talking);

		if (!anim.GetBool("Talk") && !anim.GetBool("Taunt"))
		{ // taunt only when the turkey is idle
			// The timer only advances while neither bool is set. After more than 20 seconds of
			// idling it resets to zero and a taunt starts.
			tauntTimer += Time.deltaTime;
			if (tauntTimer > 20)
			{
				tauntTimer = 0;
				Taunt();
			}
		}

		if (anim.GetBool("HasAudio")) // check if the file was loaded to know whether to talk or look at the user
		{
			// A playing clip counts as speech only while AudioMeasure reports a nonzero pitch, so
			// silent stretches fall back to Idle.
			if (audioPlayer.isPlaying && GetComponent<AudioMeasure>().PitchValue != 0)
				Talk();
			else if (!anim.GetBool("Taunt"))
				Idle();
		}
	}

	void Idle()
	{
		anim.SetBool("Talk", false);
		anim.SetBool("Taunt", false);
		talking = false;
	}

	void Talk()
	{
		// Talk runs every frame during speech, so cancelling first keeps a single Idle call
		// scheduled 10.28 seconds after the latest one.
		CancelInvoke("Idle"); // cancel any scheduled idle call

		anim.SetBool("Talk", true);
		anim.SetBool("Taunt", false);
		Invoke("Idle", 10.28f); // Important: Make sure the clip length is 10.28 sec. 

		talking = true;
	}

	void Taunt()
	{
		anim.SetBool("Talk", false);
		anim.SetBool("Taunt", true);
		Invoke("Idle", 5.22f); // Important: Make sure the clip length is 5.22 sec. 

		talking = false;
	}

	void OnMouseDown()
	{
		// Do nothing if Talk is true, it means it's talking
		if (talking) return;

		Talk();
		PlayAudio(audioClip);
	}

	void PlayAudio()
	{
		GetComponent<AudioSource>().enabled = true;
		GetComponent<AudioSource>().Play();
	}

	void StopAudio()
	{
		GetComponent<AudioSource>().Stop();
		GetComponent<AudioSource>().enabled = false;
	}

	void OnDisable()
	{
		loadingBar.SetActive(false);
		// Clearing the URL means the next enable plays the default clip unless SetAudioURL is
		// called again first.
		audioURL = null;
	}

	/// <summary>
	/// Call this before the object is enabled, because OnEnable reads the URL at that point.
	/// </summary>
	public void SetAudioURL(string audioURL)
	{
		this.audioURL = audioURL;
	}

	public void PlayDefaultAudio()
	{
		audioClip = defaultClip;
		PlayAudio(audioClip);
		SetVisibility(true);
	}

	IEnumerator LoadAudioClip(string audioURL)
	{
		WWW www = new WWW(audioURL);
		yield return www;

		// If the download fails, HasAudio is cleared and the default clip plays instead.
		if (www.error != null)
		{
			Debug.LogError("error: " + www.error);
			www.Dispose();
			anim.SetBool("HasAudio", false);
			PlayDefaultAudio();
			yield break;
		}

		audioClip = www.GetAudioClip(false, true);
		// The clip is named after the file so the check in OnEnable can recognise it next time.
		audioClip.name = Path.GetFileName(audioURL);
		www.Dispose();

		PlayAudio(audioClip);
		SetVisibility(true);
	}

	void PlayAudio(AudioClip clip)
	{
		audioPlayer.clip = clip;
		audioPlayer.time = 0;
		audioPlayer.Play();
	}

	void SetVisibility(bool value)
	{
		// Showing the character hides the loading bar, and hiding it shows the bar.
		if (loadingBar)
			loadingBar.SetActive(!value);
		// Toggles both skinned and plain mesh renderers on this object and its children, so the
		// whole model appears or disappears together.
		var skinnedRenderer = GetComponent<SkinnedMeshRenderer>();
		var childSkinnedRenderers = GetComponentsInChildren<SkinnedMeshRenderer>();
		if (skinnedRenderer)
			skinnedRenderer.enabled = value;
		if (childSkinnedRenderers.Length > 0)
			foreach (var r in childSkinnedRenderers)
				if (r)
					r.enabled = value;
		var meshRenderer = GetComponent<MeshRenderer>();
		var childMeshRenderers = GetComponentsInChildren<MeshRenderer>();
		if (meshRenderer)
			meshRenderer.enabled = value;
		if (childMeshRenderers.Length > 0)
			foreach (var m in childMeshRenderers)
				if (m)
					m.enabled = value;
	}
}
