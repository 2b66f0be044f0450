/*
 * On enable and on start, deactivates the linked website button if it is active.
 */
using UnityEngine;

public class WebsiteButtonObserver : MonoBehaviour
{
	public GameObject websiteButton;

	private void OnEnable()
	{
		if (websiteButton.activeSelf)
			websiteButton.SetActive(false);
	}

	void Start () 
	{
		if (websiteButton.activeSelf)
			websiteButton.SetActive(false);
	}
}
