/*
 * Shows a web image full screen each time the object is enabled: the image is hidden and a loader
 * shown, a coroutine downloads ImageUrl, fits the aspect ratio and reveals it, then shows either a
 * top-panel button (website mode) or the app's back button. Disabling resets the flags, panel,
 * zoom and scroll position so the next enable starts clean. The scroll rect is clamped while two
 * or more fingers touch and unrestricted otherwise.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class FullScreenImageController : MonoBehaviour
{
    public GameObject Loader;
    public bool ImageLoaded;
    public string ImageUrl;
    public AspectRatioFitter fitter;
    public GameObject SettingsButton;
    public GameObject ScanButton;
    public GameObject TopPannel;
    public bool isWebsite;
    Transform trans;
    public GameObject fullScreenImage;
    bool deviceIsIphoneX = false;

    /// <summary>
    /// Hides or shows the image through the alpha of the first child RawImage, keeping its colour.
    /// </summary>
    void DisableAlpha(bool isDisable)
    {
        Color color = GetComponentInChildren<RawImage>().color;
        if (isDisable)
        {
            color.a = 0f;
        }
        else
        {
            color.a = 1f;
        }

        GetComponentInChildren<RawImage>().color = color;

    }

    void OnEnable()
    {
        // ImageUrl and isWebsite must be set before enabling, since they are read here and in
        // LoadImage.
        DisableAlpha(true);
        Loader.SetActive(true);
        StartCoroutine(LoadImage(ImageUrl));
    }

    void Update()
    {
        if (Input.touchCount >= 2)
        {
            GetComponentInChildren<ScrollRect>().movementType = ScrollRect.MovementType.Clamped;
        }
        else if (Input.touchCount <= 1)
        {
            GetComponentInChildren<ScrollRect>().movementType = ScrollRect.MovementType.Unrestricted;
        }
    }

    IEnumerator LoadImage(string url)
    {
        WWW www = new WWW(url);
        yield return www;
        if (www.error == null)
        {
            SettingsButton.SetActive(false);
            ScanButton.SetActive(false);

            DisableAlpha(false);
            GetComponentInChildren<Image>().enabled = true;
            Texture2D texture = www.texture;
            // Aspect ratio is width over height, e.g. 1200 by 800 gives 1.5.
            fitter.aspectRatio = (float)texture.width / (float)texture.height;
            Destroy(GetComponentInChildren<RawImage>().texture);
            GetComponentInChildren<RawImage>().texture = texture;
            Loader.SetActive(false);
            ImageLoaded = true;
            if (isWebsite)
            {
                TopPannel.SetActive(true);
                trans = TopPannel.transform.GetChild(1).GetChild(0);
                trans.gameObject.SetActive(true);
            }
            else
            {
                ApplicationManager.Instance.BackButton.SetActive(true);
            }

        }
        else
        {
            // On failure the loader stays visible and ImageLoaded stays false.
            Debug.Log("error: " + www.error);
        }
        www.Dispose();

    }

    void OnDisable()
    {
        ImageLoaded = false;
        GetComponentInChildren<Image>(true).enabled = false;
        if (Loader)
        {
            Loader.SetActive(false);
        }

        if (TopPannel)
        {
            TopPannel.SetActive(false);
            TopPannel.transform.GetChild(1).GetChild(0).gameObject.SetActive(false);
        }

        // Cleared so that a later plain image does not show the top panel.
        isWebsite = false;

        if (deviceIsIphoneX && trans)
        {
            trans.localPosition = new Vector3(-90, 0, 0);
        }

        fullScreenImage.transform.localScale= Vector3.one;

        GetComponentInChildren<ScrollRect>(true).normalizedPosition = new Vector2(0, 1f);
        GetComponentInChildren<ScrollRect>(true).horizontalNormalizedPosition = 0f;
        GetComponentInChildren<ScrollRect>(true).verticalNormalizedPosition = 1f;
    }

    string LineBreak(string firstLine, string secondLine)
    {
        firstLine = firstLine + "\n" + secondLine;
        return firstLine;

    }


}
