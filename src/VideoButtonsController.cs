/*
 * Holds a video and a website URL; ExpandVideo activates the fullscreen video object from the
 * app's TrackablesController and points its website button at websiteUrl.
 */
using UnityEngine;

public class VideoButtonsController : MonoBehaviour
{
    public string videoUrl;
    public string websiteUrl;

    public void InitializeVideoUrls(string videoUrl, string websiteUrl)
    {
        this.videoUrl = videoUrl;
        this.websiteUrl = websiteUrl;
    }

    public void ExpandVideo()
    {
        TrackablesController trackables = ApplicationManager.Instance.TrackablesEventController;
        trackables.FullscreenVideo.SetActive(true);

        WebsiteButtonController websiteButton = trackables.FullscreenVideo.GetComponentInChildren<WebsiteButtonController>(true);
        if (websiteButton)
        {
            websiteButton.url = websiteUrl;
            // The button is hidden when websiteUrl is null or empty.
            websiteButton.gameObject.SetActive(!string.IsNullOrEmpty(websiteUrl));
        }
    }
}
