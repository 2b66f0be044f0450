/*
 * On enable and on start, shows the observer object when the trackables controller reports an
 * interactive observer; it never hides it.
 */
using UnityEngine;

public class WebsiteButton : MonoBehaviour
{
	public GameObject websiteButtonObserver;

	private void OnEnable()
	{
		if (ApplicationManager.Instance.TrackablesEventController.IsObserverInteractive)
			websiteButtonObserver.SetActive(true);
	}

	void Start () 
	{
		if (ApplicationManager.Instance.TrackablesEventController.IsObserverInteractive)
			websiteButtonObserver.SetActive(true);
	}
}
