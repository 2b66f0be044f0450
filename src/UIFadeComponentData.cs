/*
 * Inspector settings read by UIFade: the delay in seconds before fading starts, and the alpha
 * removed per step.
 */
using UnityEngine;

public class UIFadeComponentData : MonoBehaviour
{
	public Color errorColor;
	public Color successColor;
	public float delay;
	public float fadeFactor;
}
