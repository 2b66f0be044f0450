/*
 * Forwards a mouse-down on this object to the controller's OpenTwitter.
 */
using UnityEngine;

public class Twitter : MonoBehaviour {
	public BusinessListingController controller;

	// Use this for initialization
	void Start () {
		
	}
	public void OnMouseDown()
	{	
		controller.OpenTwitter();
	}
}
