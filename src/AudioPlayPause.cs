/*
 * A clickable mesh that pauses and resumes an AudioSource, copying the state into
 * AudioController.paused so the load loop keeps the source paused. The AudioSource's object must
 * carry SpriteAnimation and AudioController components.
 */
using UnityEngine;

public class AudioPlayPause : MonoBehaviour {

	public Material PauseMat;
	public Material PlayMat;
	public AudioSource AS;
	bool paused;
	void OnEnable()
	{
		if (!paused) {
			GetComponent<MeshRenderer>().material = PauseMat;
		}else{
			GetComponent<MeshRenderer>().material = PlayMat;
		}
	}


	/// <summary>
	/// Disabling resets the button to unpaused, so it shows PauseMat when next enabled.
	/// </summary>
	void OnDisable(){
		paused = false;
	}

	void OnMouseDown()
	{

		if(!paused){

			AS.gameObject.GetComponent<SpriteAnimation> ().enabled = false;//Controller UI Sprite Sheey disable

			AS.Pause ();
			GetComponent<MeshRenderer>().material = PlayMat;
			paused = true;
			AS.gameObject.GetComponent<AudioController>().paused = true;
		}
		else
		{

			AS.gameObject.GetComponent<SpriteAnimation> ().enabled = true;
			AS.Play ();
			GetComponent<MeshRenderer>().material = PauseMat;
			paused = false;
			AS.gameObject.GetComponent<AudioController>().paused = false;
			// Resuming also hides this button's own object.
			this.gameObject.SetActive (false);
		}
	}
}
