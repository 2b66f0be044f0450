/*
 * Forwards a mouse-down on this object to the controller's OpenBusinessWebsite method.
 */
using UnityEngine;

public class Website : MonoBehaviour {
	public BusinessListingController controller;

	// Use this for initialization
	void Start () {
		
	}
	public void OnMouseDown()
	{	
		controller.OpenBusinessWebsite();
	}
}
