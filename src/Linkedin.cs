/*
 * Forwards a mouse-down on this object to the controller's OpenLinkedin.
 */
using UnityEngine;

public class Linkedin : MonoBehaviour {
	public BusinessListingController controller;

	// Use this for initialization
	void Start () {
		
	}
	public void OnMouseDown()
	{	
		controller.OpenLinkedin();
	}
}
