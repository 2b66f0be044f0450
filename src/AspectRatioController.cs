/*
 * Sizes the content surface to match a recognised target. On the target it scales this object's
 * plane; off the target it resizes the video RawImage to fit the canvas reference resolution. Zero
 * sizes fall back to fixed defaults.
 */
using UnityEngine;
using UnityEngine.Video;
using UnityEngine.UI;

public class AspectRatioController : MonoBehaviour
{
	public RawImage video;
	public float contentWidth;
	public float contentHeight;

	public float triggerWidth;
	public float triggerHeight;

	public GameObject canvasScaler;


	private float scaleX;
	private float scaleY;
	private float defaultWidthPlane = 0.101f;
	private float defaultHeightPlane = 0.0565f;
	private float defaultWidthRawImage = 3840f;
	private float defaultHeightRawImage = 2160f;
	private float scaleZ = 0.0001f;

	public void setScale (bool isOffTrigger)
    {
		if (isOffTrigger == false) 
		{
			// Any zero dimension selects the defaults, which also keeps the divisions below from
			// dividing by zero.
			if (triggerWidth != 0 && triggerHeight != 0 && contentWidth != 0 && contentHeight != 0) 
			{
				// Width maps to X and height to Z, with Y held at 0.0001; for example, content
				// 1920 on a trigger 1000 wide gives X = 1920 / 10000 = 0.192.
				scaleX = contentWidth / (triggerWidth * 10);
				scaleY = contentHeight / (triggerHeight * 10);
				transform.localScale = new Vector3 (scaleX, scaleZ, scaleY);
			} 
			else 
			{
				transform.localScale =new Vector3 (defaultWidthPlane, scaleZ, defaultHeightPlane);
			}
		} 
		else
		{
			if (triggerWidth != 0 && triggerHeight != 0 && contentWidth != 0 && contentHeight != 0) 
			{
				Set2DPlaneSize (contentWidth, contentHeight);
			} 
			else 
			{
				Set2DPlaneSize (defaultWidthRawImage, defaultHeightRawImage);
			}
		}
	}

	private void Set2DPlaneSize(float width, float height)
	{
		Utility.DisableMeshRenderer (true, gameObject);

		CanvasScaler scaler = canvasScaler.GetComponent<CanvasScaler> ();

		var referenceResolutionX = 0.0f;
		var referenceResolutionY = 0.0f;

		if(width > height)
		{
			referenceResolutionX = scaler.referenceResolution.x;
			referenceResolutionY = scaler.referenceResolution.y;
		}
		else
		{
			referenceResolutionX = scaler.referenceResolution.y;
			referenceResolutionY = scaler.referenceResolution.x;
		}

		var scaleX = referenceResolutionX / width;
		var scaleY = referenceResolutionY / height;

		// The smaller ratio fits both sides inside the reference area, then dividing by 1.15
		// shrinks it further; for example, 3840x2160 against 1920x1080 gives scale 0.5 and a size
		// of about 1669.6x939.1.
		var scale = scaleX < scaleY ? scaleX : scaleY;

		var new_width = width * scale/1.15f;
		var new_height = height * scale/1.15f;

		video.GetComponent<RectTransform>().sizeDelta = new Vector2(new_width,new_height);
	}
}
