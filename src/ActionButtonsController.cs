/*
 * Remembers the buy and learn URLs given to its Initialize methods and opens one through
 * Utility.ValidateUrl and Application.OpenURL; disabling it hides both buttons.
 */
using UnityEngine;

public class ActionButtonsController : MonoBehaviour {
	public GameObject buyButton;
	public GameObject learnButton;
	private string buyButtonUrl;
	private string learnButtonUrl;

	public void InitializeBuyButton(string buyUrl)
	{
		buyButtonUrl=buyUrl;
	}
	public void InitializeLearnButton(string learnUrl)
	{
		learnButtonUrl=learnUrl;
	}
	void OnDisable()
	{
		buyButton.SetActive(false);
		learnButton.SetActive(false);
	}
	public void OpenBuyButtonUrl()
	{
		Application.OpenURL(Utility.ValidateUrl(buyButtonUrl));

	}
	public void OpenLearnButtonUrl()
	{
		Application.OpenURL(Utility.ValidateUrl(learnButtonUrl));

	}

}
