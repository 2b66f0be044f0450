/*
 * Downloads an image into both this object's renderer material and a RawImage when enabled,
 * showing a loader until it is done. It then applies the response's rotation angle and shows the
 * application back button. Disabling destroys the texture and clears the loaded flag, so the next
 * enable downloads again. GoToFullScreen and AttachToTrigger hand this transform to Utility to move
 * between full-screen and marker states.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ImageController : MonoBehaviour
{
    public string ImageUrl;
    public GameObject Loader;
    public RawImage Image;
    public bool ImageLoaded;
    public GameObject WebsiteButton;
    public bool isWebsite;

    void OnEnable()
    {
        // DisableMeshRenderer is called with true whenever no texture is shown, on enable and on
        // disable, and with false once one is.
        Utility.DisableMeshRenderer(true, this.gameObject);
        Loader.SetActive(true);
        if (ImageLoaded)
        {
            Loader.SetActive(false);
            Utility.DisableMeshRenderer(false, this.gameObject);

            ApplicationManager.Instance.BackButton.SetActive(true);
        }

        else if (ImageUrl != null)
        {
            StartCoroutine(LoadImage(ImageUrl));
        }
        else
        {
            Debug.LogError("Image URL Is Empty");
        }
    }

    IEnumerator LoadImage(string url)
    {
        WWW www = new WWW(url);

        yield return www;

        if (www.error == null)
        {
            Utility.DisableMeshRenderer(false, this.gameObject);
            Texture2D texture = www.texture;
            this.GetComponent<Renderer>().material.mainTexture = texture;
            Image.texture = texture;
            Loader.SetActive(false);
            ImageLoaded = true;

            // A zero angle skips RotationController; any other value, such as 90, is passed to
            // setRotation.
            if (SimpleCloudHandler.jsonResponse.location.angle != 0.0)
            {
                float angle = SimpleCloudHandler.jsonResponse.location.angle;
                GetComponent<RotationController>().setRotation(transform, angle);
            }

             ApplicationManager.Instance.BackButton.SetActive(true);

            // Clears the tracker's new-result flag once the image is on screen.
            if (DefaultTrackableEventHandler.isNewResult)
                DefaultTrackableEventHandler.isNewResult = false;
        }
        else
        {
            Debug.Log("error: " + www.error);
        }
    }

    void OnDisable()
    {
        if (Loader)
        {
            Loader.SetActive(false);
        }

        ImageLoaded = false;
        Destroy(GetComponent<Renderer>().material.mainTexture);
        GetComponent<Renderer>().material.mainTexture = null;

        Utility.DisableMeshRenderer(true, this.gameObject);
    }

    public void GoToFullScreen()
    {
        Utility.OnFullScreenState(this.transform);
    }

    public void AttachToTrigger()
    {
        Utility.OnMarkerState(transform);
    }
}
