/*
 * Routes cloud-recognition results to the AR content controllers that show them. OnTrackingFound
 * sets the scan and recording UI from a PlayerPrefs flag, then switches on the response's type to
 * an Enable method. That method fills in the matching controller's URL, scale, website or custom
 * button, and then turns its GameObject on. OnTrackingLost switches on the same type to a Disable
 * method. If the controller reports its media as loaded, the content stays up in a 2D or
 * full-screen state; otherwise it is hidden and the scan button comes back. Each lost call needs a
 * response of the same type, and for cards the same video field, as the found call it undoes,
 * since both switches branch on those values.
 */
using UnityEngine;
using Constants = UnitySampleAssets.Utility.Constants;

public class TrackablesController : MonoBehaviour {

    /// <summary>
    /// Plays the clip at arContentUrl for "audio" responses; on loss it goes full screen if the
    /// clip has loaded, otherwise it is hidden.
    /// </summary>
    public AudioController audioController;
    /// <summary>
    /// A second AudioController used for "translation" responses; it holds one clip URL per
    /// language instead of a single clip.
    /// </summary>
    public AudioController translationController;
    public ImageController imageController;
    /// <summary>
    /// Shared by video, image_gif, movie, card, local and full-screen video content, so only one of
    /// these can be on screen at a time.
    /// </summary>
    public Strata.VideoController videoController;
    /// <summary>
    /// For youtube_video responses this class uses it only for its website button and VideoLoaded
    /// state; playback itself goes through youtubePlayer.
    /// </summary>
    public Strata.YoutubeVideoController YouTubevideoController;
    public MovieListingController movieListingController;
    /// <summary>
    /// Used for cards when IsObserverInteractive is false; businessListingControllerObserver
    /// replaces it when that flag is true.
    /// </summary>
    public BusinessListingController businessListingController;
    public BusinessListingController businessListingControllerObserver;
    public ActionButtonsController actionBtnController;
    public CustomButtonController customButtonsController;
    public ThreeDModelsController threeDModelsController;
    public RecordingController recordingController;
    public RecordingController recordingControllerMinimized;
    public VideoButtonsController videoButtonsController;

    /// <summary>
    /// RecordingControls, RecordingControlsMinimized and ScanButton are toggled as a group by the
    /// four recording-control methods below.
    /// </summary>
    public GameObject RecordingControls;
    public GameObject RecordingControlsMinimized;
    public GameObject ScanButton;
    /// <summary>
    /// Shown in place of the listing panel when a card response has no video; the Observer variant
    /// is used when IsObserverInteractive is true.
    /// </summary>
    public GameObject BusinessListing3DButtons;
    public GameObject BusinessListing3DButtonsObserver;
    /// <summary>
    /// Extra buttons shown while IsHeritageAR is true for any content type except "card" and
    /// "movie".
    /// </summary>
    public GameObject heritageButtons;
    public GameObject FullscreenVideo;
    public LocalModelsController localModelsController;
    public FullScreenImageController fullScreenImageController;
    /// <summary>
    /// Instantiated under the scene object named "Canvas" by EnableGallery, at most once while
    /// galleryExists stays true.
    /// </summary>
    public GameObject galleryPrefab;
    public bool isFirstLaunch = true;
    public bool isFirstLaunchiOS = true;
    /// <summary>
    /// Stops EnableGallery from creating a second gallery; only HideGallery sets it back to false.
    /// </summary>
    private bool galleryExists = false;
    public static string triggerId;
    /// <summary>
    /// Picks which pair of business listing objects EnableBusinessListing and
    /// DisableBusinessListing work on.
    /// </summary>
    public bool IsObserverInteractive = false;
    public bool IsHeritageAR = false;
    public GameObject learnMoreButton;
    /// <summary>
    /// Plays youtube_video and youtube_video_full_screen content; its isVideoLoaded flag decides
    /// whether a lost target switches to the 2D player or hides it.
    /// </summary>
    public YoutubePlayer youtubePlayer;



    /// <summary>
    /// Clears only the flag, so the next image_gallery response builds a fresh gallery; this method
    /// does not destroy the gallery object that already exists.
    /// </summary>
    public void HideGallery()
    {
        galleryExists = false;

    }

    /// <summary>
    /// Shows the full recording controls and hides the scan button; the two are treated as mutually
    /// exclusive.
    /// </summary>
    public void EnableRecordingControls()
    {
        RecordingControls.SetActive(true);
        ScanButton.SetActive(false);
    }

    /// <summary>
    /// Many Disable paths call this when no media has loaded, so losing the target puts the user
    /// back at the scan button.
    /// </summary>
    public void DisableRecordingControls()
    {
        RecordingControls.SetActive(false);
        ScanButton.SetActive(true);
    }


    /// <summary>
    /// Hides both the full controls and the scan button, so only the minimized set is visible.
    /// </summary>
    public void EnableMinimizedRecordingControls()
    {
        RecordingControlsMinimized.SetActive(true);
        RecordingControls.SetActive(false);
        ScanButton.SetActive(false);
    }

    /// <summary>
    /// Leaves the scan button untouched; callers pair it with DisableRecordingControls, which is
    /// the call that brings the scan button back.
    /// </summary>
    public void DisableMinimizedRecordingControls()
    {
        RecordingControlsMinimized.SetActive(false);
    }

    /// <summary>
    /// Starts at 1 and is reset to 0 by every OnTrackingFound.
    /// </summary>
    public int order = 1;

    /// <summary>
    /// Entry point when a target is recognised. PlayerPrefs.GetInt returns 0 for a missing key, so
    /// a device that never stored the flag takes the first branch. Any value other than 0 or 1
    /// changes no controls before dispatch.
    /// </summary>
    public void OnTrackingFound(JsonResponse jsonResponse) {
        order = 0;
        // Flag 0 only hides the scan button; flag 1 switches to the minimized recording controls.
        if (PlayerPrefs.GetInt(Constants.Is_Recording_Controls_Enabled) == 0)
        {
            ScanButton.SetActive(false);

        }
        else if (PlayerPrefs.GetInt(Constants.Is_Recording_Controls_Enabled) == 1)
        {
            EnableMinimizedRecordingControls();

        }
        ActivateObjects(jsonResponse);
       
    }

    /// <summary>
    /// Entry point when the target leaves view; all undo work is done per type in
    /// DeactivateObjects.
    /// </summary>
    public void OnTrackingLost(JsonResponse jsonResponse) {
        DeactivateObjects(jsonResponse);
    }

    /// <summary>
    /// Returns early on a null response. When IsHeritageAR is set, type is compared with Equals
    /// before the switch, so a null type would throw there.
    /// </summary>
    void ActivateObjects(JsonResponse response)
    {
        if (response == null)
            return;

        if (IsHeritageAR)
        {
            if (!response.type.Equals("card") && !response.type.Equals("movie"))
            {
                heritageButtons.SetActive(true);
            }
        }
        // An unrecognised type falls through with nothing shown. "contest" is a no-op here.
        // image_gif reuses the attached-video path. image_gif_fullscreen and video_full_screen
        // share the full-screen video path.
        switch (response.type)
        {
            case "contest":
                break;
            case "audio":
                EnableAudio(response);
                break;
            case "translation":
                EnableTranslation(response);
                break;
            case "image":
                EnableImage(response);
                break;
            case "image_gif":
                EnableVideo(response);
                break;
            case "image_gif_fullscreen":
                EnableFullScreenVideo(response);
                break;
            case "video":
                EnableVideo(response);
                break;
            case "youtube_video":
                EnableYoutubeVideo(response);
                break;
            case "youtube_video_full_screen":
                EnableYoutubeFull(response);
                break;
            case "movie":
                EnableMovieListing(response);
                break;
            case "website":
                EnableWebsite(response.website);
                break;
            case "image_full_screen":
                EnableImageFullScreen(response);
                break;
            // A "valentine" model skips every asset bundle check and goes straight to the back
            // button and Enable3D.
            case "3d":
                if (response.model == "valentine")
                {
                }
                else if(AssetBundleSample.Instance.isEnabled)
                {
                    // With bundles enabled, unless UpdateBundle is 1 the user is asked to download
                    // and the content is reset. The return then skips the back button and
                    // Enable3D.
                    if (PlayerPrefs.GetInt("UpdateBundle") != 1)
                    {
                        TutorialVideo tutorialController = GameObject.Find("TutorialController").GetComponent<TutorialVideo>();
                        tutorialController.AskUserToDownload();
                        GenericSingletonClass<ApplicationManager>.Instance.ResetContent();
                        return;
                    }
                    if (AssetBundleSample.Instance.models_LoadOnTriggerDetect && response.model != null)
                    {
                        // The model name is lowercased only for the bundle request. For example
                        // "Leprechaun" is requested as "leprechaun", while Enable3D still matches
                        // the original casing.
                        AssetBundleSample.Instance.GetModel(response.model.ToLower());
                    }

                }

                GenericSingletonClass<ApplicationManager>.Instance.BackButton.SetActive(true);
                Enable3D(response);
                break;
            case "button":
                // An action of "custom" goes to the custom button path; any other action value
                // goes to EnableActionButtons. A null action would throw on Equals.
                if (response.action.Equals("custom"))
                {
                    EnableCustomButtons(response);
                }

                else{
                    EnableActionButtons(response);
                }

                break;
            case "video_full_screen":
                EnableFullScreenVideo(response);
                break;
            case "card":
                // The back button is turned on before the listing is built, so it is visible even
                // when the card has no video.
                GenericSingletonClass<ApplicationManager>.Instance.BackButton.SetActive(true);
                EnableBusinessListing(response);
                break;
            case "local":
                EnableLocalModels(response);
                break;
            case "image_gallery":
                EnableGallery(response);
                break;


        }
    }


    /// <summary>
    /// Mirrors ActivateObjects. Returns early on null, and with IsHeritageAR set a null type would
    /// throw on Equals.
    /// </summary>
    void DeactivateObjects(JsonResponse response)
    {
        if (response == null)
            return;
        if (IsHeritageAR)
        {
            if (!response.type.Equals("card") && !response.type.Equals("movie"))
            {
                // Heritage buttons stay visible while the back button is active, so content that
                // turned the back button on keeps them after the target is lost.
                if (!GenericSingletonClass<ApplicationManager>.Instance.BackButton.activeSelf)
                {
                    heritageButtons.SetActive(false);
                }
            }
        }
        // Each case undoes the matching ActivateObjects case. Several Disable methods keep content
        // on screen when their controller reports its media as loaded.
        switch (response.type)
        {
            case "contest":
                DisableContest();
                break;
            case "audio":
                DisableAudio();
                break;
            case "translation":
                DisableTranslation();
                break;
            case "image":
                DisableImage();
                break;
            case "image_gif":
                DisableVideo();
                break;
            case "image_gif_fullscreen":
                DeInitializeVideo();
                break;
            case "video":
                DisableVideo();
                break;
            case "youtube_video":
                DisableYoutubeVideo();
                break;
            case "youtube_video_full_screen":
                DeInitializeYouTubeVideo();
                break;
            case "movie":
                DisableMovieListing();
                break;
            // Nothing to undo: EnableWebsite only opened a URL outside the app and reset tracking.
            case "website":
                DisableWebsite();
                break;
            case "image_full_screen":
                DisableImageFullScreen();
                break;
            case "3d":
                Disable3D();
                break;
            case "button":
                // DisableActionButtons has no body, so action and custom buttons stay visible
                // after the target is lost.
                DisableActionButtons();
                break;
            case "video_full_screen":
                DeInitializeVideo();
                break;
            case "card":
                DisableBusinessListing(response); 
                break;
            case "local":
                DisableLocalModels();
                break;
            case "image_gallery":
                DisableImageGallery();
                break;
        }
    }

    void DisableContest()
    {

    }

    #region New Implementation

    /// <summary>
    /// The type check repeats the switch case that calls this method. arContentUrl picks one of
    /// five objects, for example "Stop2" activates DrSyvaLia. An unmatched value shows no model,
    /// although the back button is already on, and a null arContentUrl would throw on Equals.
    /// </summary>
    void EnableLocalModels(JsonResponse response)
    {
        if (response.type.Equals("local"))
        {
            GenericSingletonClass<ApplicationManager>.Instance.BackButton.SetActive(true);

            if (response.arContentUrl.Equals("obdanor"))
            {
                localModelsController.Obdanor.SetActive(true);
            }

            else if (response.arContentUrl.Equals("Stop2"))
            {
                localModelsController.DrSyvaLia.SetActive(true);
            }
            else if (response.arContentUrl.Equals("boom"))
            {
                localModelsController.BoomChikaPop.SetActive(true);
            }
            else if (response.arContentUrl.Equals("george"))
            {
                localModelsController.George.SetActive(true);
            }
            else if (response.arContentUrl.Equals("firework"))
            {
                localModelsController.Fireworks.SetActive(true);
            }



        }
    }

    /// <summary>
    /// Hides both recording control sets, passes the image URL to the full-screen controller, then
    /// activates it.
    /// </summary>
    void EnableImageFullScreen(JsonResponse response)
    {
        DisableRecordingControls();
        DisableMinimizedRecordingControls();
        fullScreenImageController.ImageUrl = response.arContentUrl;
        fullScreenImageController.gameObject.SetActive(true);
        if (response.website != null)
        {
            // Relies on the TopPannel hierarchy: its second child's first child must carry a
            // WebsiteButtonController, or GetChild or GetComponent fails.
            fullScreenImageController.TopPannel.transform.GetChild(1).GetChild(0).gameObject.GetComponent<WebsiteButtonController>().url = response.website;
            fullScreenImageController.isWebsite = true;
        }
        ScanButton.SetActive(false);
    }

    /// <summary>
    /// Looks up "Canvas" by name on every call, even when the gallery already exists. The scan
    /// button is hidden in both cases.
    /// </summary>
    void EnableGallery(JsonResponse response)
    {
        DisableRecordingControls();
        DisableMinimizedRecordingControls();
        RectTransform Panel = GameObject.Find("Canvas").GetComponent<RectTransform>();
        if (!galleryExists)
        {
            GameObject CurrentGalleryGO = Instantiate(galleryPrefab, Vector3.zero, Quaternion.identity);
            // SetParent keeps the world position by default, which can distort scale and position
            // under a canvas. The four RectTransform resets after it align the gallery with its
            // parent according to the prefab's anchors.
            CurrentGalleryGO.transform.SetParent(Panel);
            CurrentGalleryGO.GetComponent<RectTransform>().localScale = Vector3.one;
            CurrentGalleryGO.GetComponent<RectTransform>().localPosition = Vector3.zero;
            CurrentGalleryGO.GetComponent<RectTransform>().anchoredPosition = Vector3.zero;
            CurrentGalleryGO.GetComponent<RectTransform>().sizeDelta = Vector2.zero;

            // The response goes to the new gallery. Its website link is written into the
            // full-screen image controller's top panel, so the gallery and full-screen image share
            // that button.
            CurrentGalleryGO.GetComponent<GalleryManager>().Add(response);
            if (response.website != null)
            {
                fullScreenImageController.TopPannel.transform.GetChild(1).GetChild(0).gameObject.GetComponent<WebsiteButtonController>().url = response.website;
                fullScreenImageController.isWebsite = true;
            }
            // Later image_gallery triggers reuse this gallery until HideGallery clears the flag.
            galleryExists = true;
        }
        ScanButton.SetActive(false);

    }

    /// <summary>
    /// A loaded image stays up after the target is lost. Only an unloaded one is hidden and has its
    /// website flag cleared.
    /// </summary>
    void DisableImageFullScreen()
    {

        if (fullScreenImageController.ImageLoaded)
        {

        }
        else
        {
            fullScreenImageController.gameObject.SetActive(false);
            fullScreenImageController.isWebsite = false;
        }
    }

    /// <summary>
    /// Uses the same full-screen image state as DisableImageFullScreen; the instantiated gallery
    /// object itself is not touched here.
    /// </summary>
    void DisableImageGallery()
    {
        if (fullScreenImageController.ImageLoaded)
        {

        }
        else
        {
            fullScreenImageController.gameObject.SetActive(false);
            fullScreenImageController.isWebsite = false;
        }
    }

    /// <summary>
    /// A loaded video resets tracking through the cloud handler instead of being deinitialised;
    /// otherwise DeInitializeVideo hides it.
    /// </summary>
    void DisableLocalModels()
    {
        if (videoController.VideoLoaded)
        {
            GenericSingletonClass<ApplicationManager>.Instance.SimpleCloudHandlerScript.EnableOnlyTracking();
            GenericSingletonClass<ApplicationManager>.Instance.SimpleCloudHandlerScript.DisableOnlyTracking();

        }
        else
        {
            DeInitializeVideo();
        }

        // All five local models are hidden, not only the one that was shown, so the caller does
        // not need to know which arContentUrl was active.
        localModelsController.Obdanor.SetActive(false);
        localModelsController.DrSyvaLia.SetActive(false);
        localModelsController.BoomChikaPop.SetActive(false);
        localModelsController.George.SetActive(false);
        localModelsController.Fireworks.SetActive(false);


        DisableRecordingControls();
        DisableMinimizedRecordingControls();

    }


    #endregion

    /// <summary>
    /// InitializeVideo runs first so the clip URL, scale and controls are set before any button is
    /// wired. Custom or website buttons are considered only when website is non-null, and
    /// custom_button_meta must then be non-null because its text is read.
    /// </summary>
    void EnableVideo(JsonResponse response)
    {
        InitializeVideo(response);
        if (response.website != null)
        {
            if (response.custom_button_meta.text != null)
            {
                Debug.Log("custome_button_meta");
                EnableCustomButtons(response);
            }
            else
            {
                Debug.Log("learn_more");

                // Without custom button text, the website is wired to the video's own website
                // button and isWebsite lets DisableVideo know to clear it.
                videoController.WebsiteButton.GetComponent<WebsiteButtonController>().url = response.website;
                videoController.isWebsite = true;
            }
        
        }
    }

    /// <summary>
    /// Configures the player as an on-target 2D plane without controls.
    /// </summary>
    void EnableYoutubeVideo(JsonResponse response)
    {

        youtubePlayer.youtubeUrl = response.arContentUrl;
        youtubePlayer.isFullScreen = false;
        youtubePlayer.is2DPlane = true;
        youtubePlayer.showPlayerControls = false;
        // When the video has already loaded, the 2D video and its 2D controls are hidden so
        // playback returns to the target. The flag passed to DisableMeshRenderer is the opposite
        // of what DisableYoutubeVideo passes in the same loaded state.
        if (youtubePlayer.isVideoLoaded)
        {
            Utility.DisableMeshRenderer(false, youtubePlayer.gameObject);
            youtubePlayer.Video2D.gameObject.SetActive(false);
            youtubePlayer.Youtube2DControls.SetActive(false);
        }
        else
        {
            Utility.DisableMeshRenderer(true, youtubePlayer.gameObject);
        }
        // Scale and position come from the response before the object is activated.
        // setScale(false) here pairs with setScale(true) when DisableYoutubeVideo switches to 2D.
        Utility.setScaleAndPositionValues(response, youtubePlayer.gameObject);
        youtubePlayer.gameObject.GetComponent<AspectRatioController>().setScale(false);
        youtubePlayer.gameObject.SetActive(true);


        // Same button rule as EnableVideo, but the website link goes to YouTubevideoController,
        // whose VideoLoaded state later decides whether the link is cleared.
        if (response.website != null)
        {
            if (response.custom_button_meta.text != null)
            {
                Debug.Log("custome_button_meta");
                EnableCustomButtons(response);
            }
            else
            {

                Debug.Log("learn_more");

                YouTubevideoController.WebsiteButton.GetComponent<WebsiteButtonController>().url = response.website;
                YouTubevideoController.isWebsite = true;
            }
        }

    }

    /// <summary>
    /// A loaded video moves to the 2D player with its 2D controls. An unloaded one is deactivated
    /// and both recording control sets are hidden, which brings the scan button back.
    /// </summary>
    void DisableYoutubeVideo()
    {
        if (youtubePlayer.isVideoLoaded)
        {
            Utility.DisableMeshRenderer(true, youtubePlayer.gameObject);
            
            youtubePlayer.Youtube3DControls.SetActive(false);
            youtubePlayer.gameObject.GetComponent<AspectRatioController>().setScale(true);
            youtubePlayer.Video2D.gameObject.SetActive(true);
            youtubePlayer.Youtube2DControls.SetActive(true);
        }
        else
        {
            youtubePlayer.gameObject.SetActive(false);
            Utility.DisableMeshRenderer(false, youtubePlayer.gameObject);
            youtubePlayer.Youtube3DControls.SetActive(false);
            DisableRecordingControls();
            DisableMinimizedRecordingControls();
        }
        // The website state is cleared according to YouTubevideoController.VideoLoaded, not
        // youtubePlayer.isVideoLoaded, so the two flags can lead to different outcomes.
        if (YouTubevideoController.VideoLoaded)
        {

        }
        else
        {
            YouTubevideoController.isWebsite = false;
            YouTubevideoController.WebsiteButton.SetActive(false);
        }
    }
    /// <summary>
    /// DeInitializeVideo handles the video object itself. This method only clears the website
    /// button when the video has not loaded.
    /// </summary>
    void DisableVideo()
    {
        DeInitializeVideo();
        if (videoController.VideoLoaded)
        {

        }
        else
        {
            videoController.isWebsite = false;
            videoController.WebsiteButton.SetActive(false);
        }
    }
    /// <summary>
    /// The controller is activated and its buy button given the URL before the action is checked.
    /// "buy" shows only the buy button and "learn" shows only the learn button. Any other action
    /// changes neither button's visibility.
    /// </summary>
    void EnableActionButtons(JsonResponse response)
    {
        actionBtnController.gameObject.SetActive(true);
        actionBtnController.InitializeBuyButton(response.url);
        if (response.action.Equals("buy"))
        {
            actionBtnController.InitializeBuyButton(response.url);
            actionBtnController.buyButton.SetActive(true);
            actionBtnController.learnButton.SetActive(false);
        }
        else if (response.action.Equals("learn"))
        {
            actionBtnController.InitializeLearnButton(response.url);
            actionBtnController.buyButton.SetActive(false);
            actionBtnController.learnButton.SetActive(true);
        }

        GenericSingletonClass<ApplicationManager>.Instance.BackButton.SetActive(true);
    }

    /// <summary>
    /// Media types take the link from website, while "button" responses take it from url. For other
    /// types, such as card or movie, the controller keeps the URL it had. changeShape and the back
    /// button follow in every case.
    /// </summary>
    void EnableCustomButtons(JsonResponse response)
    {
        if (response.type == "youtube_video")
        {
            customButtonsController.url = response.website;
        }
        if (response.type == "video" || response.type == "image_gif")
        {
            customButtonsController.url = response.website;
        }
        if (response.type == "audio")
        {
            customButtonsController.url = response.website;
        }
        if (response.type == "3d")
        {
            customButtonsController.url = response.website;
        }
        if (response.type == "image")
        {
            customButtonsController.url = response.website;
        }
        if (response.type == "button")
        {
            customButtonsController.url = response.url;
        }
        Debug.Log("in custom button");
        customButtonsController.changeShape();
        GenericSingletonClass<ApplicationManager>.Instance.BackButton.SetActive(true);
    }

    void DisableActionButtons()
    {

    }

    /// <summary>
    /// The contact fields go to whichever listing controller IsObserverInteractive selects. A null
    /// or empty video shows the 3D buttons instead of the panel. With a video, the panel is hidden
    /// and the video switched to listing mode only once it has loaded.
    /// </summary>
    void EnableBusinessListing(JsonResponse response)
    {
        if (!IsObserverInteractive)
        {
            businessListingController.InitializeBusinessListing(response.businessAddress, response.emalAddress,
                response.phoneNumber, response.linkedInLink, response.twitter, response.fname, response.lname, response.company);

            if (response.video == null || response.video.Equals(string.Empty))
            {
                businessListingController.gameObject.SetActive(false);
                BusinessListing3DButtons.SetActive(true);

            }
            else
            {

                InitializeVideo(response);

                // isBusinessListing is set after InitializeVideo, so it already applies when
                // VideoLoaded is checked just below.
                videoController.isBusinessListing = true;

                if (videoController.VideoLoaded)
                {
                    videoController.EnableBusinessListing();
                    businessListingController.gameObject.SetActive(false);
                }
            }
        }
        else
        {
            businessListingControllerObserver.InitializeBusinessListing(response.businessAddress, response.emalAddress,
                response.phoneNumber, response.linkedInLink, response.twitter, response.fname, response.lname, response.company);

            if (response.video == null || response.video.Equals(string.Empty))
            {
                businessListingControllerObserver.gameObject.SetActive(false);
                BusinessListing3DButtonsObserver.SetActive(true);

            }
            else
            {

                InitializeVideo(response);

                videoController.isBusinessListing = true;

                if (videoController.VideoLoaded)
                {
                    videoController.EnableBusinessListing();
                    businessListingControllerObserver.gameObject.SetActive(false);
                }
            }
        }

    }

    /// <summary>
    /// Uses the same video test as EnableBusinessListing, so the response passed on loss must carry
    /// the same video value to take the matching branch.
    /// </summary>
    void DisableBusinessListing(JsonResponse response)
    {
        if (!IsObserverInteractive)
        {
            // Without a video, losing the target brings the listing panel up and hides the 3D
            // buttons, so the panel stays on screen after the card leaves view.
            if (response.video == null || response.video.Equals(string.Empty))
            {
                businessListingController.gameObject.SetActive(true);
                BusinessListing3DButtons.SetActive(false);

            }
            else
            {

                // DeInitializeVideo runs first. If the video has loaded, the panel stays visible
                // next to the 2D video; if not, the panel and listing flag are cleared and the
                // scan button returns.
                DeInitializeVideo();

                if (videoController.VideoLoaded)
                {
                    businessListingController.gameObject.SetActive(true);
                    videoController.DisableBusinessListing();
                }
                else
                {
                    businessListingController.gameObject.SetActive(false);
                    videoController.isBusinessListing = false;
                    DisableRecordingControls();
                    DisableMinimizedRecordingControls();                  
                }
            }
        }
        else
        {
            // Same steps as the branch above, applied to the observer panel and observer 3D
            // buttons.
            if (response.video == null || response.video.Equals(string.Empty))
            {
                businessListingControllerObserver.gameObject.SetActive(true);
                BusinessListing3DButtonsObserver.SetActive(false);

            }
            else
            {

                DeInitializeVideo();

                if (videoController.VideoLoaded)
                {
                    businessListingControllerObserver.gameObject.SetActive(true);
                    videoController.DisableBusinessListing();
                }
                else
                {
                    businessListingControllerObserver.gameObject.SetActive(false);
                    videoController.isBusinessListing = false;
                    DisableRecordingControls();
                    DisableMinimizedRecordingControls();                
                }
            }
        }
    }

    /// <summary>
    /// Listing data and isMovieListing are set before InitializeVideo so the video controller sees
    /// movie mode. The listing panel is shown only if the video has already loaded.
    /// </summary>
    void EnableMovieListing(JsonResponse response)
    {

        movieListingController.InitializeMovieListing(response.rating, response.tomatometer, response.ticketsURL, response.rtURL);
        videoController.isMovieListing = true;
        InitializeVideo(response);
        if (videoController.VideoLoaded)
        {
            movieListingController.gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// After DeInitializeVideo, a loaded video keeps the listing. Otherwise the panel is hidden and
    /// movie mode is cleared.
    /// </summary>
    void DisableMovieListing()
    {
        DeInitializeVideo();
        if (videoController.VideoLoaded)
        {

        }
        else
        {
            movieListingController.gameObject.SetActive(false);
            videoController.isMovieListing = false;
        }
    }

    /// <summary>
    /// Custom button text takes precedence, and unlike EnableVideo this check does not require a
    /// website. custom_button_meta must be non-null. The clip URL is set before activation and
    /// AttachToTrigger runs once the object is active.
    /// </summary>
    void EnableAudio(JsonResponse response)
    {
        if (response.custom_button_meta.text != null)
        {
            Debug.Log("custome_button_meta");
            EnableCustomButtons(response);
        }
        else if (response.website != null)
        {
            audioController.WebsiteButton.GetComponent<WebsiteButtonController>().url = response.website;
            audioController.isWebsite = true;
        }

        audioController.ClipURL = response.arContentUrl;
        audioController.gameObject.SetActive(true);

        audioController.AttachToTrigger();

       
    }

    /// <summary>
    /// A loaded clip switches to full screen and keeps playing. An unloaded one is hidden, its
    /// website flag cleared and the scan button restored.
    /// </summary>
    void DisableAudio()
    {
        if (audioController.AudioLoaded)
        {
            audioController.GoToFullScreen();
        }
        else
        {
            audioController.gameObject.SetActive(false);
            audioController.isWebsite = false;
            DisableRecordingControls();
            DisableMinimizedRecordingControls();
        }
    }

    /// <summary>
    /// The English clip goes into ClipURL, the same field the audio path uses, and the four other
    /// languages get their own fields. There is no custom button path here.
    /// </summary>
    void EnableTranslation(JsonResponse response)
    {
        if (response.website != null)
        {
            translationController.WebsiteButton.GetComponent<WebsiteButtonController>().url = response.website;
            translationController.isWebsite = true;
        }
       
        Debug.Log("TCheck");
        Debug.Log(response.english);
        Debug.Log(response.spanish);
        Debug.Log(response.french);
        Debug.Log(response.japanese);
        Debug.Log(response.portuguese);
        Debug.Log("TCheck1");

        // Each language clip is assigned before the object is activated and attached, so
        // AttachToTrigger sees all five URLs.
        translationController.ClipURL = response.english;
        translationController.SpanishClip = response.spanish;
        translationController.FrenchClip = response.french;
        translationController.JapaneseClip = response.japanese;
        translationController.PortugueseClip = response.portuguese;

        translationController.gameObject.SetActive(true);
        translationController.AttachToTrigger();

    }

    /// <summary>
    /// Same loaded-or-hide pattern as DisableAudio, applied to the translation controller.
    /// </summary>
    void DisableTranslation()
    {
        if (translationController.AudioLoaded)
        {
            translationController.GoToFullScreen();
        }
        else
        {
            translationController.gameObject.SetActive(false);
            translationController.isWebsite = false;
            DisableRecordingControls();
            DisableMinimizedRecordingControls();
        }
    }

    /// <summary>
    /// The URL is set before activation. If the image has already loaded, its 2D Image is hidden so
    /// it shows on the target again.
    /// </summary>
    void EnableImage(JsonResponse response)
    {
        imageController.ImageUrl = response.arContentUrl;
        imageController.gameObject.SetActive(true);
        if (imageController.ImageLoaded)
        {
            Utility.DisableMeshRenderer(false, imageController.gameObject);
            imageController.Image.gameObject.SetActive(false);
        }
        // Custom button text wins over the website, and custom_button_meta must be non-null. Scale
        // and position are applied last, followed by setScale(false) for the on-target layout.
        if (response.custom_button_meta.text != null)
        {
            Debug.Log("custome_button_meta");
            EnableCustomButtons(response);
        }
        else if (response.website != null)
        {
            imageController.WebsiteButton.GetComponent<WebsiteButtonController>().url = response.website;
            imageController.isWebsite = true;
        }
        Utility.setScaleAndPositionValues(response, imageController.gameObject);
        imageController.gameObject.GetComponent<AspectRatioController>().setScale(false);


    }

    /// <summary>
    /// A loaded image goes back to 2D with setScale(true), and its website button reappears only if
    /// isWebsite was set. Otherwise the image is hidden, the scan button restored and the website
    /// state cleared.
    /// </summary>
    void DisableImage()
    {
        if (imageController.ImageLoaded)
        {
            imageController.Image.gameObject.SetActive(true);
            imageController.gameObject.GetComponent<AspectRatioController>().setScale(true);
            if (imageController.isWebsite)
            {
                imageController.WebsiteButton.SetActive(true);
            }

        }
        else
        {
            imageController.gameObject.SetActive(false);
            DisableRecordingControls();
            DisableMinimizedRecordingControls();
            
            imageController.isWebsite = false;
            imageController.WebsiteButton.SetActive(false);
        }
    }

    /// <summary>
    /// Hides the recording controls, then opens the validated URL outside the app and resets
    /// tracking through the cloud handler. Nothing stays on screen for DisableWebsite to undo.
    /// </summary>
    void EnableWebsite(string url)
    {
        DisableRecordingControls();
        DisableMinimizedRecordingControls();
        

        Application.OpenURL(Utility.ValidateUrl(url));
        GenericSingletonClass<ApplicationManager>.Instance.SimpleCloudHandlerScript.EnableOnlyTracking();
        GenericSingletonClass<ApplicationManager>.Instance.SimpleCloudHandlerScript.DisableOnlyTracking();
    }

    void DisableWebsite()
    {

    }

    /// <summary>
    /// Matches the model name by exact, case-sensitive string comparison, and the first matching
    /// branch wins. Each branch activates its object only when that field is assigned. An
    /// unassigned field shows nothing but still counts as found.
    /// </summary>
    void Enable3D(JsonResponse response)
    {

        bool modelFound = true;
        if (response.model == "olf")
        {
            if (threeDModelsController.Olaf != null)
            {
                threeDModelsController.Olaf.SetActive(true);
            }
        }
        else if (response.model == "spoon")
        {
            if (threeDModelsController.Spoon != null)
            {
                threeDModelsController.Spoon.SetActive(true);
            }
        }
        else if (response.model == "lumispa")
        {
            if (threeDModelsController.Lumispa != null)
            {
                threeDModelsController.Lumispa.SetActive(true);
            }
        }
        else if (response.model == "globe")
        {
            if (threeDModelsController.Globe != null)
            {
                threeDModelsController.Globe.SetActive(true);
            }
        }
        else if (response.model == "lybrnth")
        {
            if (threeDModelsController.Lybrnth != null)
            {
                threeDModelsController.Lybrnth.SetActive(true);
            }
        }
        else if (response.model == "pol")
        {
            if (threeDModelsController.pol != null)
            {
                threeDModelsController.pol.SetActive(true);
            }
        }
        else if (response.model == "Leprechaun")
        {
            if (threeDModelsController.leprechaun != null)
            {
                threeDModelsController.leprechaun.SetActive(true);
            }
        }
        else if (response.model == "george")
        {
            if (threeDModelsController.George != null)
            {
                threeDModelsController.George.SetActive(true);
            }
        }
        else if (response.model == "core")
        {
            if (threeDModelsController.core != null)
            {
                threeDModelsController.core.SetActive(true);
            }
        }
        else if (response.model == "v3")
        {
            if (threeDModelsController.V3 != null)
            {
                threeDModelsController.V3.SetActive(true);
            }
        }
        else if (response.model == "vslim1")
        {
            if (threeDModelsController.vslim1 != null)
            {
                threeDModelsController.vslim1.SetActive(true);
            }
        }
        else if (response.model == "vslim2")
        {
            if (threeDModelsController.vslim2 != null)
            {
                threeDModelsController.vslim2.SetActive(true);
            }
        }else if (response.model == "zombi")
        {
            if (threeDModelsController.zombi != null)
            {
                threeDModelsController.zombi.SetActive(true);
            }
        }
        else if (response.model == "car")
        {
            if (threeDModelsController.car != null)
            {
                threeDModelsController.car.SetActive(true);
            }
        }
        else if (response.model == "firework")
        {
            if (threeDModelsController.Firework != null)
            {
                threeDModelsController.Firework.SetActive(true);
            }
        }
        else if (response.model == "starWar")
        {
            if (threeDModelsController.starWar != null)
            {
                threeDModelsController.starWar.SetActive(true);
            }
        }
        else if (response.model == "vslim1")
        {
            if (threeDModelsController.vslim1 != null)
            {
                threeDModelsController.vslim1.SetActive(true);
            }
        }
        else if (response.model == "vslim2")
        {
            if (threeDModelsController.vslim2 != null)
            {
                threeDModelsController.vslim2.SetActive(true);
            }
        }
        else if (response.model == "zombi")
        {
            if (threeDModelsController.zombi != null)
            {
                threeDModelsController.zombi.SetActive(true);
            }
        }
        else if (response.model == "car")
        {
            if (threeDModelsController.car != null)
            {
                threeDModelsController.car.SetActive(true);
            }
        }
        else if (response.model == "firework")
        {
            if (threeDModelsController.Firework != null)
            {
                threeDModelsController.Firework.SetActive(true);
            }
        }
        else if (response.model == "starWar")
        {
            if (threeDModelsController.starWar != null)
            {
                threeDModelsController.starWar.SetActive(true);
            }
        }
        else if (response.model == "lookin")
        {
            if (threeDModelsController.insideView != null)
            {
                threeDModelsController.insideView.SetActive(true);
            }
        }
        else if (response.model == "lookout")
        {
            if (threeDModelsController.outsideView != null)
            {
                threeDModelsController.outsideView.SetActive(true);
            }
        }
        else if (response.model == "molecular")
        {
            if (threeDModelsController.molecular != null)
            {
                threeDModelsController.molecular.SetActive(true);
            }
        }
        else if (response.model == "eternalbox")
        {
            if (threeDModelsController.eternal_box != null)
            {
                threeDModelsController.eternal_box.SetActive(true);
            }
        }
        else if (response.model == "eternalpacket")
        {
            if (threeDModelsController.eternal_packet != null)
            {
                threeDModelsController.eternal_packet.SetActive(true);
            }
        }
        else if (response.model == "neurobox")
        {
            if (threeDModelsController.neuro_box != null)
            {
                threeDModelsController.neuro_box.SetActive(true);
            }
        }
        else if (response.model == "vtoxbox")
        {
            if (threeDModelsController.vtox_box != null)
            {
                threeDModelsController.vtox_box.SetActive(true);
            }
        }
        else if (response.model == "renewbottle")
        {
            if (threeDModelsController.renew_bottle != null)
            {
                threeDModelsController.renew_bottle.SetActive(true);
            }
        }
        else if (response.model == "sleepbottle")
        {
            if (threeDModelsController.sleep_bottle != null)
            {
                threeDModelsController.sleep_bottle.SetActive(true);
            }
        }
        else if (response.model == "streetModel")
        {
            if (threeDModelsController.streetModel != null)
            {
                threeDModelsController.streetModel.SetActive(true);
            }
        }
        else if (response.model == "iphonex")
        {
            if (threeDModelsController.iPhoneX != null)
            {
                threeDModelsController.iPhoneX.SetActive(true);
            }
        }
        else if (response.model == "pumpkin")
        {
            if (threeDModelsController.halloween)
            {
                // A non-empty audio URL goes to the Halloween component. When it is missing, only
                // an error is logged and the component keeps whatever audio it already had.
                string audioFile = response.audio;
                if (audioFile != null && audioFile != string.Empty)
                {
                    threeDModelsController.halloween.GetComponent<Halloween>().SetAudioURL(audioFile);
                }
                else
                {
                    Debug.LogError("There is no audio file came with the pumpkin model, so default audio will be played.");
                }

                threeDModelsController.halloween.SetActive(true);
            }
        }
        else if (response.model == "turkey")
        {
            if (threeDModelsController.turkey)
            {
                string audioFile = response.audio;

                // The Animator's HasAudio flag follows whether an audio URL came with the
                // response. The URL is handed to the Turkey component only when it is non-empty.
                if (audioFile != null && audioFile != string.Empty)
                {
                    threeDModelsController.turkey.GetComponent<Animator>().SetBool("HasAudio", true);
                    threeDModelsController.turkey.GetComponent<Turkey>().SetAudioURL(audioFile);
                }
                else
                {
                    Debug.LogError("There is no audio file came with the turkey model, so default audio will be played.");
                    threeDModelsController.turkey.GetComponent<Animator>().SetBool("HasAudio", false);
                }

                threeDModelsController.turkey.SetActive(true);
            }
        }
        else if (response.model == "plant")
        {
            if (threeDModelsController.plant != null)
            {
                threeDModelsController.plant.SetActive(true);
            }
        }
        else if (response.model == "valentine")
        {
            if (threeDModelsController.Valentine != null)
            {
                threeDModelsController.Valentine.SetActive(true);
            }
        }
        else if (response.model?.Contains("dynamic") == true || response.model == "valentine")
        {
            if (threeDModelsController.dynamic)
            {
                threeDModelsController.dynamic.SetActive(true);
            }
        }
        else if (response.model != null)
        {
            if (threeDModelsController.dynamic)
            {
                threeDModelsController.dynamic.SetActive(true);
            }
        }
        else
        {
            // A null model shows an error message and resets the content through the
            // ApplicationManager found in the scene. modelFound is then false, so no custom button
            // is shown.
            MessageBox.PumpMessage("Content not found!  'error: TC951'",true);
            Debug.Log("'error: TC951' - We did not include the model in the hierarchy or missed the model name above.");
            ApplicationManager appManager = FindObjectOfType<ApplicationManager>();
            if(appManager)
            appManager.ResetContent();
            modelFound = false;


        }

        // fire custom call to action button
        if (modelFound && response.custom_button_meta.text != null)
        {
            EnableCustomButtons(response);
        }
    }

    /// <summary>
    /// Hides every model object Enable3D can show, whichever one was active, and skips fields that
    /// are unassigned. It does not change the recording controls or the back button.
    /// </summary>
    void Disable3D()
    {
        if (threeDModelsController.Olaf)
        {
            threeDModelsController.Olaf.SetActive(false);
        }
        if (threeDModelsController.Spoon)
        {
            threeDModelsController.Spoon.SetActive(false);
        }
        if (threeDModelsController.Lumispa)
        {
            threeDModelsController.Lumispa.SetActive(false);
        }
        if (threeDModelsController.Globe)
        {
            threeDModelsController.Globe.SetActive(false);
        }
        if (threeDModelsController.Lybrnth)
        {
            threeDModelsController.Lybrnth.SetActive(false);
        }

        if (threeDModelsController.leprechaun)
        {
            threeDModelsController.leprechaun.SetActive(false);
        }
        if (threeDModelsController.George)
        {
            threeDModelsController.George.SetActive(false);
        }
        if (threeDModelsController.Firework)
        {
            threeDModelsController.Firework.SetActive(false);
        }
        if (threeDModelsController.vslim2)
        {
            threeDModelsController.vslim2.SetActive(false);
        }
        if (threeDModelsController.vslim1)
        {
            threeDModelsController.vslim1.SetActive(false);
        }
        if (threeDModelsController.V3)
        {
            threeDModelsController.V3.SetActive(false);
        }
        if (threeDModelsController.core)
        {
            threeDModelsController.core.SetActive(false);
        }
        if (threeDModelsController.car)
        {
            threeDModelsController.car.SetActive(false);
        }
        if (threeDModelsController.zombi)
        {
            threeDModelsController.zombi.SetActive(false);
        }

        if (threeDModelsController.starWar)
        {
            threeDModelsController.starWar.SetActive(false);
        }

         if (threeDModelsController.neuro_box)
        {
            threeDModelsController.neuro_box.SetActive(false);
        }

        if (threeDModelsController.renew_bottle)
        {
            threeDModelsController.renew_bottle.SetActive(false);
        }

        if (threeDModelsController.sleep_bottle)
        {
            threeDModelsController.sleep_bottle.SetActive(false);
        }

        if (threeDModelsController.vtox_box)
        {
            threeDModelsController.vtox_box.SetActive(false);
        }

        if (threeDModelsController.eternal_packet)
        {
            threeDModelsController.eternal_packet.SetActive(false);
        }

        if (threeDModelsController.eternal_box)
        {
            threeDModelsController.eternal_box.SetActive(false);
        }

        if (threeDModelsController.streetModel)
        {
            threeDModelsController.streetModel.SetActive(false);
        }

        if (threeDModelsController.iPhoneX)
        {
            threeDModelsController.iPhoneX.SetActive(false);
        }

        if (threeDModelsController.halloween)
        {
            threeDModelsController.halloween.SetActive(false);
        }

        if (threeDModelsController.plant)
        {
            threeDModelsController.plant.SetActive(false);
        }

        if (threeDModelsController.insideView)
        {
            threeDModelsController.insideView.SetActive(false);
        }

        if (threeDModelsController.outsideView)
        {
            threeDModelsController.outsideView.SetActive(false);
        }

        if (threeDModelsController.turkey)
        {
            threeDModelsController.turkey.SetActive(false);
        }

        if (threeDModelsController.molecular)
        {
            threeDModelsController.molecular.SetActive(false);
        }
        if (threeDModelsController.pol)
        {
            threeDModelsController.pol.SetActive(false);
        }
        if (threeDModelsController.dynamic)
        {
            threeDModelsController.dynamic.SetActive(false);
        }

        if (threeDModelsController.Valentine)
        {
            threeDModelsController.Valentine.SetActive(false);
        }
    }

    /// <summary>
    /// Thin wrapper: full-screen video skips the loaded check and on-target control setup of
    /// EnableVideo.
    /// </summary>
    void EnableFullScreenVideo(JsonResponse response)
    {
        InitializeFullScreenVideo(response);
    }


    /// <summary>
    /// Thin wrapper so the youtube_video_full_screen case matches the naming of the other cases.
    /// </summary>
    void EnableYoutubeFull(JsonResponse response)
    {
        InitializeYouTubeFullscreen(response);
    }

    /// <summary>
    /// Picks the clip source: response.video is used only when arContentUrl is null. For example, a
    /// card with video "v.mp4" and no arContentUrl plays v.mp4, and when both are set arContentUrl
    /// wins. The same URL and the website go to the video buttons controller.
    /// </summary>
    private void InitializeVideo(JsonResponse response)
    {
        Debug.LogError(response.video + "---" + response.arContentUrl);
        if (response.video != null && response.arContentUrl == null)
        {
            videoButtonsController.InitializeVideoUrls(response.video, response.website);
            videoController.ClipURL = response.video;
        }
        else
        {
            videoButtonsController.InitializeVideoUrls(response.arContentUrl, response.website);
            videoController.ClipURL = response.arContentUrl;
        }

        videoController.gameObject.SetActive(true);

        // The object is activated before this check. A loaded video hides its 2D copy so playback
        // returns to the target.
        if (videoController.VideoLoaded)
        {
            Utility.DisableMeshRenderer(false, videoController.gameObject);
            videoController.video.gameObject.SetActive(false);
        }
        Utility.setScaleAndPositionValues(response, videoController.gameObject);
        videoController.gameObject.GetComponent<AspectRatioController>().setScale(false);
        // Play, mute and expand controls follow the controller's ShowControls flag;
        // DeInitializeVideo hides all three again.
        if(videoController.ShowControls)
        {
            videoController.PlayPause.SetActive(true);
            videoController.MuteUnmute.SetActive(true);
            videoController.Expand.SetActive(true);
        }
        else
        {
            videoController.PlayPause.SetActive(false);
            videoController.MuteUnmute.SetActive(false);
            videoController.Expand.SetActive(false);
        }
        
    }

    /// <summary>
    /// Undo step shared by video, gif, movie, card and local content. A loaded video moves to the
    /// 2D view with setScale(true) and its on-target controls hidden. An unloaded one is
    /// deactivated, its attached flag cleared and the scan button restored.
    /// </summary>
    private void DeInitializeVideo()
    {
        if (videoController.VideoLoaded)
        {
            videoController.gameObject.GetComponent<AspectRatioController>().setScale(true);
            videoController.video.gameObject.SetActive(true);
            videoController.PlayPause.SetActive(false);
            videoController.MuteUnmute.SetActive(false);
            videoController.Expand.SetActive(false);
        }
        else
        {
            videoController.gameObject.SetActive(false);
            videoController.isAttachedVideo = false;
            DisableRecordingControls();
            DisableMinimizedRecordingControls();
           
        }
    }
    /// <summary>
    /// Follows the InitializeVideo steps for YouTubevideoController but sets no clip URL: it
    /// activates the object, hides the 2D copy if loaded, applies scale and shows controls per
    /// ShowControls.
    /// </summary>
    private void InitializeYoutubeVideo(JsonResponse response)
    {
        YouTubevideoController.gameObject.SetActive(true);

        if (YouTubevideoController.VideoLoaded)
        {
            Debug.LogError("asdasdasasdasd");
            Utility.DisableMeshRenderer(false, YouTubevideoController.gameObject);
            YouTubevideoController.video.gameObject.SetActive(false);
        }
        Utility.setScaleAndPositionValues(response, YouTubevideoController.gameObject);
        YouTubevideoController.gameObject.GetComponent<AspectRatioController>().setScale(false);

        if (YouTubevideoController.ShowControls)
        {
            YouTubevideoController.PlayPause.SetActive(true);
            YouTubevideoController.MuteUnmute.SetActive(true);
            YouTubevideoController.Expand.SetActive(true);
        }
        else
        {
            YouTubevideoController.PlayPause.SetActive(false);
            YouTubevideoController.MuteUnmute.SetActive(false);
            YouTubevideoController.Expand.SetActive(false);
        }

    }

    /// <summary>
    /// Acts only when the player has not loaded. It then deactivates the player, hides the
    /// minimized controls and turns on the scan button directly, leaving the full RecordingControls
    /// as they were.
    /// </summary>
    private void DeInitializeYouTubeVideo()
    {

        if (youtubePlayer.isVideoLoaded)
        {
        }
        else
        {
            youtubePlayer.gameObject.SetActive(false);
           
            DisableMinimizedRecordingControls();
            ScanButton.SetActive(true);
        }
    }
    /// <summary>
    /// Uses the same URL choice as InitializeVideo. Unlike it, there is no loaded check and the
    /// play, mute and expand controls are left as they are.
    /// </summary>
    private void InitializeFullScreenVideo(JsonResponse response)
    {

        if (response.video != null && response.arContentUrl == null)
        {
            videoButtonsController.InitializeVideoUrls(response.video, response.website);
            videoController.ClipURL = response.video;
        }
        else
        {
            Debug.LogError("asdas");
            videoButtonsController.InitializeVideoUrls(response.arContentUrl, response.website);
            videoController.ClipURL = response.arContentUrl;
        }
        videoController.gameObject.SetActive(true);
        Utility.setScaleAndPositionValues(response, videoController.gameObject);
        videoController.gameObject.GetComponent<AspectRatioController>().setScale(false);

    }

    /// <summary>
    /// The opposite configuration to EnableYoutubeVideo: full screen with player controls and no 2D
    /// plane. The mesh renderer call receives true before activation.
    /// </summary>
    private void InitializeYouTubeFullscreen(JsonResponse response)
    {
        youtubePlayer.youtubeUrl = response.arContentUrl;
        youtubePlayer.showPlayerControls = true;
        youtubePlayer.isFullScreen = true;
        youtubePlayer.is2DPlane = false;
        Utility.DisableMeshRenderer(true, youtubePlayer.gameObject);
        youtubePlayer.gameObject.SetActive(true);

    }

    /// <summary>
    /// Public entry for a local full-screen clip. With no JsonResponse available, it passes null to
    /// setScaleAndPositionValues and applies scale before activating, the reverse of
    /// InitializeVideo's order.
    /// </summary>
    public void InitializeLocalFullScreenVideo(string url)
    {
        DisableRecordingControls();
        DisableMinimizedRecordingControls();
        videoController.ClipURL = url;
        Utility.setScaleAndPositionValues(null, videoController.gameObject);
        videoController.gameObject.SetActive(true);

        

    }
}
