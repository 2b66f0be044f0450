/*
 * A clickable mesh that toggles an AudioSource between silent and full volume, treating any
 * non-zero volume as audible. Its material shows what a click will do, MuteMat while audible.
 * Enabling it snaps it to Anchor.
 */
using UnityEngine;

public class AudioMuteUnmute : MonoBehaviour {

	public Material MuteMat;
	public Material UnMuteMat;
	public AudioSource AS;
	bool muted;


    public Transform Anchor;
	void OnEnable()
	{

        transform.position = Anchor.position;

        if (AS.volume != 0) {
			GetComponent<MeshRenderer>().material = MuteMat;
		}else{
			GetComponent<MeshRenderer>().material = UnMuteMat;
		}
	}



	void OnMouseDown()
	{

			
		if(AS.volume!=0)
		{
			AS.volume=0;
			GetComponent<MeshRenderer>().material = UnMuteMat;
			muted = true;
		}else{
			AS.volume=1;
			GetComponent<MeshRenderer>().material = MuteMat;
			muted = false;
		}
	}
}
