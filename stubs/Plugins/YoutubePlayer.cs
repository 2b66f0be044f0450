// Plain stand-in for the YouTube player asset: it plays youtubeUrl as it is through its VideoPlayer, on its own plane
// or full screen; the 2D view and its controls are the app's.
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Video;

public class YoutubePlayer : MonoBehaviour
{
    public string youtubeUrl;
    public bool isFullScreen;
    public bool is2DPlane;
    public bool showPlayerControls;
    public bool isVideoLoaded;
    public VideoPlayer videoPlayer;
    public RawImage Video2D;
    public GameObject VideoFullScreen;
    public GameObject mainControllerUi;
    public GameObject Youtube2DControls;
    public GameObject Youtube3DControls;

    bool shownFullScreen, shown2DPlane, shownControls;

    void OnEnable()
    {
        isVideoLoaded = false;
        // A YouTube page link goes to VideoPlayer unchanged and will not play, whereas the real
        // asset first resolves it to a playable stream.
        videoPlayer.url = youtubeUrl;
        videoPlayer.Play();
    }

    void Update()
    {
        if (!isVideoLoaded)
        {
            if (videoPlayer.isPrepared)
            {
                isVideoLoaded = true;
                ShowVideo();
            }
        }
        else if (shownFullScreen != isFullScreen || shown2DPlane != is2DPlane || shownControls != showPlayerControls)
        {
            ShowVideo();
        }
    }

    void OnDisable()
    {
        isVideoLoaded = false;
        videoPlayer.Stop();
    }

    void ShowVideo()
    {
        shownFullScreen = isFullScreen;
        shown2DPlane = is2DPlane;
        shownControls = showPlayerControls;
        Texture texture = videoPlayer.texture;
        MeshRenderer plane = GetComponent<MeshRenderer>();
        if (plane)
        {
            plane.material.mainTexture = texture;
        }
        Video2D.texture = texture;
        RawImage fullScreenImage = VideoFullScreen.GetComponentInChildren<RawImage>(true);
        if (fullScreenImage)
        {
            fullScreenImage.texture = texture;
        }

        VideoFullScreen.SetActive(isFullScreen);
        mainControllerUi.SetActive(isFullScreen && showPlayerControls);
        Youtube3DControls.SetActive(!isFullScreen && !is2DPlane && showPlayerControls);
        if (plane && !isFullScreen && !Video2D.gameObject.activeSelf)
        {
            plane.enabled = true;
        }
    }
}
