/*
 * On Result, flags isFirstLaunch on the trackables controller, then resets all displayed content
 * through ApplicationManager.
 */
using UnityEngine;

public class AndroidVideoResult : MonoBehaviour {
	public TrackablesController trackablesController;
	public ApplicationManager applicationManager;
	void Result(string result)
	{

		trackablesController.isFirstLaunch = true;
		applicationManager.ResetContent ();

	}
}
