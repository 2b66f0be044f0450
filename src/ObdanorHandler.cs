/*
 * Opens a logo's link after Utility.ValidateUrl processes it.
 */
using UnityEngine;

public class ObdanorHandler : MonoBehaviour {

	public void LogoClicked(string url)
	{
		Application.OpenURL(Utility.ValidateUrl(url));
	}

}
