/*
 * Fades out a UI element each time it is enabled. It restores the Image and child Text colours
 * captured in Awake, waits the configured delay, then lowers alpha by fadeFactor about every 0.01
 * seconds until it reaches zero and deactivates the object.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UIFade : MonoBehaviour
{
	private Color imageColor;
	private Color textColor;
	private float alpha = 1;
	public UIFadeComponentData component;

	void Awake()
	{
		imageColor = GetComponent<Image>().color;
		textColor = GetComponentInChildren<Text>().color;
	}

	void OnEnable()
	{
		// A previous fade left alpha at zero, so the original colours are restored before fading
		// again.
		Reset();
		StartCoroutine(FadeOut());
	}

	void Reset()
	{
		alpha = 1;
		GetComponent<Image>().color = imageColor;
		GetComponentInChildren<Text>().color = textColor;
	}

	IEnumerator FadeOut()
	{
		yield return new WaitForSeconds(component.delay);
		// For example, a fadeFactor of 0.25 steps alpha through 0.75, 0.5, 0.25 and 0, then stops.
		while (alpha > 0)
		{
			alpha -= component.fadeFactor;
			SetImageFade(alpha);
			SetTextFade(alpha);
			yield return new WaitForSeconds(0.01f);
		}
		gameObject.SetActive(false);
	}

	void SetImageFade(float a)
	{
		Color newColor = GetComponent<Image>().color;
		newColor.a = a;
		GetComponent<Image>().color = newColor;
	}

	void SetTextFade(float a)
	{
		Color newColor = GetComponentInChildren<Text>().color;
		newColor.a = a;
		GetComponentInChildren<Text>().color = newColor;
	}
}
