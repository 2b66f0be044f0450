using UnityEngine;

public class ImageAnimation : MonoBehaviour {
	
	public Sprite[] frames;

	public int framesPerSecond = 10;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {

		int index = (int)(Time.time * framesPerSecond) % frames.Length;
		GetComponent<UnityEngine.UI.Image> ().sprite = frames [index];
	}
}
