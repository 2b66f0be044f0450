// The host's MainScene: the AR camera, the image target with its content, the screen's UI and the app's managers.
using System.IO;
using Lean.Localization;
using Strata;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Video;
using Vuforia;

namespace Host
{
    public static partial class Scenes
    {
        /// <summary>
        /// Builds the whole scene in code. It creates the camera, the managers and the image
        /// target, hangs each kind of trigger content under the target and each 2D panel under
        /// Canvas, and wires the cross references by assigning fields. Several button lambdas read
        /// a local that is assigned further down (translation, videoButtons, settings); this works
        /// because a lambda reads the variable when clicked, after this method has finished.
        /// ApplyProduct runs last, once every object it may configure exists.
        /// </summary>
        static void MainScene()
        {
            // The camera sits one unit above the origin, where the ImageTarget is created, and
            // Euler(90, 0, 0) turns its forward axis straight down onto it.
            GameObject camera = Make("ARCamera", null, typeof(Camera), typeof(VuforiaBehaviour));
            camera.tag = "MainCamera";
            camera.transform.position = new Vector3(0, 1, 0);
            camera.transform.rotation = Quaternion.Euler(90, 0, 0);
            Make("Light", camera.transform);
            // The placeholder is half a unit in front of the camera and, as its child, moves with
            // it; ApplicationManager receives it below.
            Transform placeholder = Make("FullscreenPlaceholder", camera.transform).transform;
            placeholder.localPosition = new Vector3(0, 0, 0.5f);

            ApplicationManager app = Add<ApplicationManager>(Make("ApplicationManager", null));
            GameObject cloud = Make("CloudRecognition", null, typeof(CloudRecoBehaviour));
            SimpleCloudHandler cloudHandler = Add<SimpleCloudHandler>(cloud);
            GameObject target = Make("ImageTarget", null, typeof(ImageTargetBehaviour));
            DefaultTrackableEventHandler trackableHandler = Add<DefaultTrackableEventHandler>(target);
            // The trackable handler gets the TrackablesController, which collects a reference to
            // nearly every content controller built below.
            TrackablesController tc = Add<TrackablesController>(Make("TrackablesController", null));
            trackableHandler.trackablesController = tc;
            // These flags come from --observer and --heritage; Host.Configure stored the settings
            // before any scene is built.
            tc.IsObserverInteractive = Host.Settings.Observer;
            tc.IsHeritageAR = Host.Settings.Heritage;
            app.SimpleCloudHandlerScript = cloudHandler;
            app.TrackablesEventController = tc;
            app.DefaultEventTrackableHandler = trackableHandler;
            app.FullscreenPlaceholder = placeholder;
            app.localizationScript = Add<LeanLocalization>(Make("LeanLocalization", null));

            // Canvas is the parent of the 2D panels, and t, the target's transform, is the parent
            // of the 3D content.
            Transform canvas = Canvas("Canvas").transform;
            Transform t = target.transform;

            // The five language buttons live under their own Canvas object and start hidden. Their
            // lambdas read translation, still null here, only when clicked.
            GameObject languages = Make("Languages", null, typeof(RectTransform), typeof(Canvas));
            AudioController translation = null;
            Button english = Btn("English", languages.transform, () => translation.PlayEnglish(), "English");
            Button spanish = Btn("Spanish", languages.transform, () => translation.PlaySpanish(), "Español");
            Button french = Btn("French", languages.transform, () => translation.PlayFrench(), "Français");
            Button japanese = Btn("Japanese", languages.transform, () => translation.PlayJapanese(), "日本語");
            Button portuguese = Btn("Portuguese", languages.transform, () => translation.PlayPortuguese(), "Português");
            foreach (Button b in new[] { english, spanish, french, japanese, portuguese })
                b.gameObject.SetActive(false);
            // Both AudioControllers get the same five language buttons; the second is kept in
            // translation, which the language lambdas call.
            tc.audioController = AudioContent("Audio", t, canvas, english, spanish, french, japanese, portuguese);
            tc.translationController = translation = AudioContent("Translation", t, canvas, english, spanish, french, japanese, portuguese);
            // The language panel moves under the translation model, which starts inactive, so the
            // panel stays out of Look's output until that model is activated.
            languages.transform.SetParent(translation.transform, false);

            // The image content is a 3D model turned 180 degrees about Y. Its loader, 2D view and
            // website button sit on Canvas, and Aspect links the model's AspectRatioController to
            // the 2D view.
            ImageController image = Add<ImageController>(Model("Image", t, typeof(AspectRatioController), typeof(RotationController)));
            image.transform.localRotation = Quaternion.Euler(0, 180, 0);
            image.Loader = Spinner("ImageLoader", canvas);
            image.Image = View("ImageView", canvas);
            image.WebsiteButton = WebsiteButton("ImageWebsiteButton", canvas);
            Aspect(image.gameObject, image.Image, canvas);
            tc.imageController = image;

            // Declared early so the Expand lambdas below can capture it; it is assigned two lines
            // on, on the Video object itself.
            VideoButtonsController videoButtons = null;
            // The Video model carries the player, its sound, aspect and rotation control and the
            // fade pair; the same object then also gets VideoButtonsController.
            VideoController video = Add<VideoController>(Model("Video", t, typeof(VideoPlayer), typeof(AudioSource), typeof(AspectRatioController), typeof(RotationController), typeof(FadeComponentData), typeof(FadeSystem)));
            tc.videoButtonsController = videoButtons = Add<VideoButtonsController>(video.gameObject);
            VideoPlayer player = video.GetComponent<VideoPlayer>();
            video.transform.localRotation = Quaternion.Euler(0, 180, 0);
            video.Loader = Spinner("VideoLoader", canvas);
            // Two 3D play/pause buttons drive the same VideoPlayer, one as PlayPause and one as
            // PlayPauseObserver.
            video.PlayPause = VideoPlayPauseButton("PlayPause", video.transform, player);
            video.PlayPauseObserver = VideoPlayPauseButton("PlayPauseObserver", video.transform, player);
            video.MuteUnmute = MuteUnmute3D("MuteUnmute", video.transform, video.GetComponent<AudioSource>());
            video.Expand = Off(Btn("Expand", video.transform, () => videoButtons.ExpandVideo()).gameObject);
            video.video = View("VideoView", canvas);
            Aspect(video.gameObject, video.video, canvas);
            // The fade data points at this object's own renderer, player and sound, with fadeSpeed
            // 2, and FadeSystem is given that data.
            FadeComponentData fade = video.GetComponent<FadeComponentData>();
            fade.renderer = video.GetComponent<MeshRenderer>();
            fade.videoPlayer = player;
            fade.audioPlayer = video.GetComponent<AudioSource>();
            fade.fadeSpeed = 2f;
            video.GetComponent<FadeSystem>().component = fade;
            // The website button on Canvas and its inactive observer twin hold references to each
            // other. Pressing the observer calls the main button's
            // WebsiteButtonController.OnMouseDown, which the WebsiteButton helper has already
            // attached.
            GameObject websiteButton = WebsiteButton("VideoWebsiteButton", canvas);
            GameObject websiteObserver = Off(Btn("VideoWebsiteButtonObserver", canvas, () => websiteButton.GetComponent<WebsiteButtonController>().OnMouseDown(), "Website").gameObject);
            Add<WebsiteButton>(websiteButton).websiteButtonObserver = websiteObserver;
            Add<WebsiteButtonObserver>(websiteObserver).websiteButton = websiteButton;
            video.WebsiteButton = websiteButton;
            tc.videoController = video;

            // One inactive full-screen RawImage serves both the Video and the YouTube controllers;
            // its Close button only deactivates it.
            GameObject fullscreenVideo = Off(UI("FullscreenVideo", canvas, typeof(RawImage)));
            video.FullScreenVideo = fullscreenVideo.GetComponent<RawImage>();
            Off(WebsiteButton("WebsiteButton", fullscreenVideo.transform));
            Btn("Close", fullscreenVideo.transform, () => fullscreenVideo.SetActive(false));
            tc.FullscreenVideo = fullscreenVideo;

            // YouTube content repeats the Video layout without rotation or fade. Its Expand button
            // also calls the VideoButtonsController on the Video object.
            YoutubeVideoController youtube = Add<YoutubeVideoController>(Model("YoutubeVideo", t, typeof(VideoPlayer), typeof(AudioSource), typeof(AspectRatioController)));
            youtube.Loader = Spinner("YoutubeLoader", canvas);
            youtube.PlayPause = VideoPlayPauseButton("PlayPause", youtube.transform, youtube.GetComponent<VideoPlayer>());
            youtube.PlayPauseObserver = VideoPlayPauseButton("PlayPauseObserver", youtube.transform, youtube.GetComponent<VideoPlayer>());
            youtube.MuteUnmute = MuteUnmute3D("MuteUnmute", youtube.transform, youtube.GetComponent<AudioSource>());
            youtube.Expand = Off(Btn("Expand", youtube.transform, () => videoButtons.ExpandVideo()).gameObject);
            youtube.video = View("YoutubeView", canvas);
            youtube.FullScreenVideo = fullscreenVideo.GetComponent<RawImage>();
            youtube.WebsiteButton = WebsiteButton("YoutubeWebsiteButton", canvas);
            Aspect(youtube.gameObject, youtube.video, canvas);
            tc.YouTubevideoController = youtube;
            // A separate YoutubePlayer, with its own 3D and 2D controls, comes from
            // YoutubeContent.
            tc.youtubePlayer = YoutubeContent(t, canvas, app);

            // The listing panel is inactive and holds two empty labels and a Filled bar. Look
            // shows the bar's fill once it drops below 1.
            MovieListingController movie = Add<MovieListingController>(Off(UI("MovieListing", canvas)));
            movie.RatingText = Label("Rating", movie.transform, "");
            movie.TomatoText = Label("Tomatometer", movie.transform, "");
            movie.Bar = Add<Image>(UI("Bar", movie.transform));
            movie.Bar.type = Image.Type.Filled;
            // The panel's own controller methods handle the Tickets and Reviews buttons.
            movie.ticket = Btn("Tickets", movie.transform, movie.GoToBuyTickets, "Tickets").gameObject;
            movie.review = Btn("Reviews", movie.transform, movie.GoToRottenTomato, "Reviews").gameObject;
            video.MovieListing = movie.gameObject;
            tc.movieListingController = movie;

            // The panel and both of its buttons start inactive.
            ActionButtonsController actions = Add<ActionButtonsController>(Off(UI("ActionButtons", canvas)));
            actions.buyButton = Off(Btn("Buy", actions.transform, actions.OpenBuyButtonUrl, "Buy").gameObject);
            actions.learnButton = Off(Btn("Learn", actions.transform, actions.OpenLearnButtonUrl, "Learn more").gameObject);
            tc.actionBtnController = actions;

            // A 3D button on the target with no renderer, placed 0.65 units towards negative Z.
            // Its thin box collider takes the taps, and its four shape children are inactive UI
            // images with empty labels.
            CustomButtonController custom = Add<CustomButtonController>(Make("CustomButton", t, typeof(BoxCollider)));
            custom.customButton = custom.gameObject;
            custom.transform.localPosition = new Vector3(0, 0, -0.65f);
            custom.GetComponent<BoxCollider>().size = new Vector3(0.4f, 0.05f, 0.15f);
            custom.CircleButton = Shape("Circle", custom.transform);
            custom.RectangleButton = Shape("Rectangle", custom.transform);
            custom.SquareButton = Shape("Square", custom.transform);
            custom.CapsuleButton = Shape("Oval", custom.transform);
            tc.customButtonsController = custom;

            // The two 2D cards are built first because each 3D card sends its buttons to the
            // matching 2D card's BusinessListingController. Card adds that controller only to 2D
            // cards, so GetComponent finds it there.
            tc.businessListingController = Card("BusinessListing", canvas, null).GetComponent<BusinessListingController>();
            tc.businessListingControllerObserver = Card("BusinessListingObserver", canvas, null).GetComponent<BusinessListingController>();
            tc.BusinessListing3DButtons = Card("BusinessListing3D", t, tc.businessListingController);
            tc.BusinessListing3DButtonsObserver = Card("BusinessListing3DObserver", t, tc.businessListingControllerObserver);
            // Both 2D card controllers share the Video object's button controller and its first 3D
            // play/pause button.
            foreach (BusinessListingController card in new[] { tc.businessListingController, tc.businessListingControllerObserver })
            {
                card.videoButtonsController = videoButtons;
                card.videoPlayPause = video.PlayPause.GetComponent<VideoPlayPause>();
            }
            // The Video controller gets the 3D cards, not the 2D ones.
            video.BusinessListing = tc.BusinessListing3DButtons;
            video.BusinessListingObserver = tc.BusinessListing3DButtonsObserver;

            // Models builds the shared 3D model set. The local models below go under their own
            // LocalModels object, each of them inactive.
            tc.threeDModelsController = Models(t, camera);
            LocalModelsController local = Add<LocalModelsController>(Make("LocalModels", t));
            local.DrSyvaLia = Model("DrSyvaLia", local.transform);
            local.Obdanor = Model("Obdanor", local.transform);
            ObdanorHandler obdanor = Add<ObdanorHandler>(local.Obdanor);
            // A 2D Button placed under a 3D model; its click calls that model's handler with a
            // fixed string.
            Btn("Logo", local.Obdanor.transform, () => obdanor.LogoClicked("www.obdanor.example"));
            local.LorraLix = Model("LorraLix", local.transform);
            local.George = Model("George", local.transform);
            local.Fireworks = Model("Fireworks", local.transform);
            local.BoomChikaPop = Model("BoomChikaPop", local.transform);
            local.EvbeLor = Model("EvbeLor", local.transform);
            tc.localModelsController = local;

            // The full-screen image panel keeps its Image but disables it. The panel itself then
            // draws nothing while its children do, and Look lists no image for it.
            FullScreenImageController fullImage = Add<FullScreenImageController>(Off(UI("FullScreenImage", canvas, typeof(Image))));
            fullImage.GetComponent<Image>().enabled = false;
            ScrollRect scroll = Add<ScrollRect>(UI("Scroll", fullImage.transform));
            // Scroll, Viewport and Content nest in that order. Content carries the RawImage and an
            // AspectRatioFitter set to FitInParent, and it becomes the scroll rect's content.
            GameObject content = UI("Content", UI("Viewport", scroll.transform).transform, typeof(RawImage), typeof(AspectRatioFitter));
            scroll.content = (RectTransform)content.transform;
            fullImage.fullScreenImage = content;
            fullImage.fitter = content.GetComponent<AspectRatioFitter>();
            fullImage.fitter.aspectMode = AspectRatioFitter.AspectMode.FitInParent;
            fullImage.Loader = Spinner("Loader", fullImage.transform);
            // TopPannel starts inactive and holds the Back button and an inactive website button.
            fullImage.TopPannel = Off(UI("TopPannel", fullImage.transform, typeof(Image)));
            Btn("Back", fullImage.TopPannel.transform, () => app.ResetContent(), "Back");
            Off(WebsiteButton("WebsiteButton", UI("Buttons", fullImage.TopPannel.transform).transform));
            tc.fullScreenImageController = fullImage;

            // Assigned near the end from Settings(...); the SettingsButton lambda reads it only
            // when pressed.
            GameObject settings = null;
            Transform library = Library(canvas, fullImage);
            fullImage.SettingsButton = Btn("SettingsButton", canvas, () => settings.SetActive(true)).gameObject;
            QRController qr = Add<QRController>(Make("QRController", null));
            // The same scan button object goes to both TrackablesController and the full-screen
            // image controller. QRScanning handles its click, and its Image becomes QRController's
            // ToggleBtn, with scan-on and scan-off sprites.
            tc.ScanButton = fullImage.ScanButton = Btn("ScanButton", canvas, () => qr.QRScanning()).gameObject;
            qr.ToggleBtn = tc.ScanButton.GetComponent<Image>();
            qr.on = Art("scan-on");
            qr.off = Art("scan-off");
            // QRController gets the cloud recognition behaviour and the camera's VuforiaBehaviour.
            qr.cloudrec = cloud.GetComponent<CloudRecoBehaviour>();
            qr.beh = camera.GetComponent<VuforiaBehaviour>();
            // Starts hidden; like the other Back buttons, it calls
            // ApplicationManager.ResetContent.
            app.BackButton = Off(Btn("BackButton", canvas, () => app.ResetContent(), "Back").gameObject);

            // Two independent recording panels are built, full and minimized; TrackablesController
            // keeps both the controllers and their objects.
            tc.recordingController = Recording("RecordingControls", canvas);
            tc.recordingControllerMinimized = Recording("RecordingControlsMinimized", canvas);
            tc.RecordingControls = tc.recordingController.gameObject;
            tc.RecordingControlsMinimized = tc.recordingControllerMinimized.gameObject;

            // The heritage panel is inactive, and its two buttons pass fixed pages to OpenURL.
            HeritageButtonController heritage = Add<HeritageButtonController>(Off(UI("HeritageButtons", canvas)));
            Btn("Visit", heritage.transform, () => heritage.OpenURL("https://www.heritage.example/visit"), "Visit");
            Btn("History", heritage.transform, () => heritage.OpenURL("https://www.heritage.example/history"), "History");
            tc.heritageButtons = heritage.gameObject;
            tc.learnMoreButton = LearnMoreButton("LearnMore", canvas);
            tc.galleryPrefab = GalleryPrefab();

            // The message box is active but its toast is not. The toast's fade data holds an error
            // red and a success green, delay 2 and fadeFactor 0.05, and UIFade is given that data.
            MessageBox messageBox = Add<MessageBox>(UI("MessageBox", canvas));
            messageBox.toast = Off(UI("Toast", messageBox.transform, typeof(Image)));
            Label("Text", messageBox.toast.transform, "");
            UIFadeComponentData toastColours = Add<UIFadeComponentData>(messageBox.toast);
            toastColours.errorColor = new Color(0.8f, 0.1f, 0.1f, 1f);
            toastColours.successColor = new Color(0.1f, 0.6f, 0.2f, 1f);
            toastColours.delay = 2f;
            toastColours.fadeFactor = 0.05f;
            Add<UIFade>(messageBox.toast).component = toastColours;

            TutorialVideo tutorialVideo = Add<TutorialVideo>(Make("TutorialController", null));
            AssetBundleSample bundles = Add<AssetBundleSample>(Make("AssetBundles", null));
            // Both bundle flags follow --bundles. The bundle URL is a file URL under
            // Application.dataPath, which Configure set from --datapath.
            bundles.isEnabled = bundles.models_LoadOnTriggerDetect = Host.Settings.Bundles;
            bundles.bundleURL = "file://" + Path.Combine(Application.dataPath, "Bundles", "models");
            // Tutorial is built while the arguments are evaluated, before the settings panel,
            // because the panel's Help button needs its controller. The result fills the settings
            // local that SettingsButton reads.
            settings = Settings(canvas, library.gameObject, app, Tutorial(tutorialVideo, canvas, bundles));

            VersionUpdater updater = Add<VersionUpdater>(Make("VersionUpdater", null));
            // The update screen lives on its own root with a disabled Canvas, so Look shows it as
            // "canvas off". The Later button hides the screen and disables the canvas again.
            GameObject updateCanvas = Make("UpdateCanvas", null, typeof(RectTransform), typeof(Canvas), typeof(Image));
            updateCanvas.GetComponent<Canvas>().enabled = false;
            updater.canvas = updateCanvas.GetComponent<Canvas>();
            updater.versionScreen = Off(UI("VersionScreen", updateCanvas.transform));
            updater.containerText = Label("Text", updater.versionScreen.transform, "");
            Btn("Update", updater.versionScreen.transform, updater.OpenProductPage, "Update");
            Btn("Later", updater.versionScreen.transform, () => { updater.versionScreen.SetActive(false); updater.canvas.enabled = false; }, "Later");
            updater.tutorialVideo = tutorialVideo;

            // The remaining managers are plain objects. ProductManager is set to the Android
            // platform, and AndroidVideoResult is linked to TrackablesController and
            // ApplicationManager.
            Add<GoogleAnalyticsV4>(Make("GAv4", null));
            ProductManager product = Add<ProductManager>(Make("ProductManager", null));
            product.plateform = Plateform.Android;
            Add<Developer>(Make("Developer", null));
            AndroidVideoResult result = Add<AndroidVideoResult>(Make("AndroidVideoResult", null));
            result.trackablesController = tc;
            result.applicationManager = app;
            Add<EveryplayFaceCamTestCustom>(Make("FaceCam", null));
            // Runs last, once every controller exists.
            ApplyProduct(product, Host.Settings);
        }

        /// <summary>
        /// Returns at once when Product is null or empty. Otherwise it sets layout, stage and
        /// logging, then applies the description named by Product.
        /// </summary>
        static void ApplyProduct(ProductManager product, Settings settings)
        {
            if (string.IsNullOrEmpty(settings.Product))
                return;
            // Any layout other than exactly "labelled" counts as structured, and any stage other
            // than exactly "Development" counts as Production.
            product.isStructured = settings.Layout != "labelled";
            product.buildStage = settings.Stage == "Development" ? BuildStage.Development : BuildStage.Production;
            product.ouputLogs = settings.ProductLogs;
            if (settings.ProductLogs)
                Debug.Log("Product sheets: " + string.Join(", ", product.GetProjectNames() ?? new string[0]));
            product.Apply(product.GetProductDescription(settings.Product));
        }

        /// <summary>
        /// Builds the second YouTube player: a 3D model with inactive 3D controls, a 2D view on
        /// Canvas with its own inactive 2D controls, and an inactive full control bar on Canvas.
        /// PlayPauseController and ExpandController handle all three sets.
        /// </summary>
        static YoutubePlayer YoutubeContent(Transform target, Transform canvas, ApplicationManager app)
        {
            YoutubePlayer yt = Add<YoutubePlayer>(Model("YoutubePlayer", target, typeof(VideoPlayer), typeof(AudioSource), typeof(AspectRatioController)));
            yt.videoPlayer = yt.GetComponent<VideoPlayer>();
            yt.Video2D = View("YoutubeVideo2D", canvas);
            Aspect(yt.gameObject, yt.Video2D, canvas);
            yt.VideoFullScreen = Off(UI("YoutubeFullScreen", canvas, typeof(RawImage)));
            yt.Youtube3DControls = Off(Make("Controls", yt.transform));
            // Model returns an inactive object, so PlayPause and Expand are turned on again here.
            // They stay hidden until their Controls parent is activated.
            PlayPauseController playPause = Add<PlayPauseController>(Model("PlayPause", yt.Youtube3DControls.transform));
            playPause.gameObject.SetActive(true);
            playPause.player = yt;
            playPause.PlayMaterial = Mat("Play");
            playPause.PauseMaterial = Mat("Pause");
            playPause.PlaySprite = Art("play");
            playPause.PauseSprite = Art("pause");
            ExpandController expand = Add<ExpandController>(Model("Expand", yt.Youtube3DControls.transform));
            expand.gameObject.SetActive(true);
            expand.player = yt;
            yt.Youtube2DControls = Off(UI("Youtube2DControls", yt.Video2D.transform));
            // PlayPauseController also receives the Image of the 2D play/pause button.
            playPause.PlayButton2D = Btn("PlayPause", yt.Youtube2DControls.transform, playPause.OnSpriteMouseDown).GetComponent<Image>();
            Btn("Expand", yt.Youtube2DControls.transform, expand.OnSpriteMouseDown);
            yt.mainControllerUi = Off(UI("YoutubeControls", canvas));
            Btn("PlayPause", yt.mainControllerUi.transform, playPause.OnSpriteMouseDown);
            // The full bar has play/pause, minimize through OnUnExpand, and Back through
            // ResetContent.
            Btn("Minimize", yt.mainControllerUi.transform, expand.OnUnExpand);
            Btn("Back", yt.mainControllerUi.transform, () => app.ResetContent(), "Back");
            return yt;
        }

        static GameObject WebsiteButton(string name, Transform parent)
        {
            // website is captured by the click lambda and assigned from the same button object
            // right after, so clicks reach the WebsiteButtonController on the button itself. The
            // button is returned inactive.
            WebsiteButtonController website = null;
            Button button = Btn(name, parent, () => website.OnMouseDown(), "Website");
            website = Add<WebsiteButtonController>(button.gameObject);
            return Off(button.gameObject);
        }

        static GameObject LearnMoreButton(string name, Transform parent)
        {
            // A text-only, inactive button: Text and WebsiteButtonController come first, then a
            // Button whose click calls that controller, then LearnMore. It has no Image.
            GameObject go = Off(UI(name, parent, typeof(Text), typeof(WebsiteButtonController)));
            go.GetComponent<Text>().text = "Learn more";
            Add<Button>(go).onClick.AddListener(() => go.GetComponent<WebsiteButtonController>().OnMouseDown());
            Add<LearnMore>(go);
            return go;
        }

        /// <summary>
        /// content needs an AspectRatioController, or aspect is null and the next line throws;
        /// every caller passes a model created with that component.
        /// </summary>
        static void Aspect(GameObject content, RawImage view, Transform canvas)
        {
            AspectRatioController aspect = content.GetComponent<AspectRatioController>();
            aspect.video = view;
            aspect.canvasScaler = canvas.gameObject;
        }

        /// <summary>
        /// Needs at least five buttons, taken as English, Spanish, French, Japanese and Portuguese;
        /// fewer throws IndexOutOfRangeException.
        /// </summary>
        static AudioController AudioContent(string name, Transform target, Transform canvas, params Button[] languages)
        {
            AudioController audio = Add<AudioController>(Model(name, target, typeof(AudioSource), typeof(SpriteAnimation)));
            AudioSource source = audio.source = audio.GetComponent<AudioSource>();
            audio.GetComponent<SpriteAnimation>().target = audio.GetComponent<MeshRenderer>();
            audio.english = languages[0];
            audio.spanish = languages[1];
            audio.french = languages[2];
            audio.japanese = languages[3];
            audio.portuguese = languages[4];
            audio.Loader = Spinner(name + "Loader", canvas);
            // Controls is active, and the PlayPause and MuteUnmute models under it are turned on
            // again since Model leaves them off. The audio model itself still starts inactive.
            audio.Controls = Make("Controls", audio.transform);
            audio.PlayPause = Model("PlayPause", audio.Controls.transform, typeof(AudioPlayPause));
            audio.PlayPause.SetActive(true);
            AudioPlayPause playPause = audio.PlayPause.GetComponent<AudioPlayPause>();
            playPause.PauseMat = Mat("Pause");
            playPause.PlayMat = Mat("Play");
            playPause.AS = source;
            audio.MuteUnmute = MuteUnmute3D("MuteUnmute", audio.Controls.transform, source);
            audio.MuteUnmute.SetActive(true);
            // Two 2D panels on Canvas share the same AudioSource: the full one with mute and
            // volume, and the observer one with play only.
            audio.PlayPauseContainer = AudioControls(name + "Controls", canvas, source, true);
            audio.PlayPauseObserver = AudioControls(name + "ControlsObserver", canvas, source, false);
            audio.WebsiteButton = Model("WebsiteButton", audio.transform, typeof(WebsiteButtonController));
            // The website model sits 0.6 units along Z; once shown, Look prints "mesh
            // WebsiteButton at (0, 0, 0.6)".
            audio.WebsiteButton.transform.localPosition = new Vector3(0, 0, 0.6f);
            return audio;
        }

        static GameObject AudioControls(string name, Transform canvas, AudioSource source, bool full)
        {
            GameObject panel = Off(UI(name, canvas));
            PlayAudio play = null;
            // play is captured before it exists and set right after to the PlayAudio on the
            // button's own object. The Wave image gets the four frames wave1 to wave4.
            Button playButton = Btn("PlayPause", panel.transform, () => play.OnMouseClicked());
            play = Add<PlayAudio>(playButton.gameObject);
            play.PauseMat = Art("pause");
            play.PlayMat = Art("play");
            play.AS = source;
            play.animationController = Add<ImageAnimation>(UI("Wave", panel.transform, typeof(Image)));
            play.animationController.frames = Frames("wave", 4);
            // The observer panel stops here, with only the play button and the wave.
            if (!full)
                return panel;
            MuteAudio mute = null;
            Button muteButton = Btn("Mute", panel.transform, () => mute.OnMouseClicked());
            mute = Add<MuteAudio>(muteButton.gameObject);
            mute.MuteSprite = Art("mute");
            mute.SoundSprite = Art("sound");
            mute.AS = source;
            // The volume slider starts at 1, and each change calls VolumeUpDown on the
            // VolumeControl that holds the same slider and source.
            Slider slider = Add<Slider>(UI("Volume", panel.transform));
            slider.value = 1f;
            VolumeControl volume = Add<VolumeControl>(slider.gameObject);
            volume.control = slider;
            volume.AS = source;
            slider.onValueChanged.AddListener(v => volume.VolumeUpDown());
            mute.volumeSlider = slider;
            return panel;
        }

        /// <summary>
        /// The anchor is a sibling at (0.3, 0, -0.4), mirroring the play/pause anchor at (-0.3, 0,
        /// -0.4). The returned model is inactive; AudioContent turns its copy on.
        /// </summary>
        static GameObject MuteUnmute3D(string name, Transform parent, AudioSource source)
        {
            AudioMuteUnmute mute = Add<AudioMuteUnmute>(Model(name, parent));
            mute.MuteMat = Mat("Mute");
            mute.UnMuteMat = Mat("Unmute");
            mute.AS = source;
            mute.Anchor = Make(name + "Anchor", parent).transform;
            mute.Anchor.localPosition = new Vector3(0.3f, 0, -0.4f);
            return mute.gameObject;
        }

        static GameObject VideoPlayPauseButton(string name, Transform parent, VideoPlayer player)
        {
            VideoPlayPause playPause = Add<VideoPlayPause>(Model(name, parent));
            playPause.PauseMat = Mat("Pause");
            playPause.PlayMat = Mat("Play");
            // mainImage is the model's own MeshRenderer.
            playPause.AttacedPlayer = player;
            playPause.mainImage = playPause.GetComponent<MeshRenderer>();
            playPause.Anchor = Make(name + "Anchor", parent).transform;
            playPause.Anchor.localPosition = new Vector3(-0.3f, 0, -0.4f);
            return playPause.gameObject;
        }

        /// <summary>
        /// Inactive UI image with an empty child label.
        /// </summary>
        static GameObject Shape(string name, Transform parent)
        {
            GameObject shape = Off(UI(name, parent, typeof(Image)));
            Label("Text", shape.transform, "");
            return shape;
        }

        /// <summary>
        /// With no controller given, builds a 2D card of Buttons whose lambdas call c, the
        /// BusinessListingController added at the end. With a controller, builds a 3D card of
        /// active model buttons that each receive that controller, and the lambdas go unused.
        /// Either way, the card itself starts inactive.
        /// </summary>
        static GameObject Card(string name, Transform parent, BusinessListingController onTrigger)
        {
            // 3D cards are made with Make, so they get no RectTransform.
            GameObject card = Off(onTrigger == null ? UI(name, parent) : Make(name, parent));
            DynamicButtonHandling layout = Add<DynamicButtonHandling>(card);
            BusinessListingController c = onTrigger;
            layout.mapBtn = CardButton<Website>("Map", card, onTrigger, () => c.OpenBusinessWebsite());
            layout.linkedinBtn = CardButton<Linkedin>("LinkedIn", card, onTrigger, () => c.OpenLinkedin());
            layout.phonebtn = CardButton<CallNo>("Call", card, onTrigger, () => c.MakeCall());
            layout.mailBtn = CardButton<DoMail>("Mail", card, onTrigger, () => c.SendEmail());
            layout.twitterBtn = CardButton<Twitter>("Twitter", card, onTrigger, () => c.OpenTwitter());
            layout.ContactSaveBtn = CardButton<SaveContact>("SaveContact", card, onTrigger, () => c.SaveContact());
            if (onTrigger == null)
                c = Add<BusinessListingController>(card);
            return card;
        }

        /// <summary>
        /// T must declare a public instance field named controller; otherwise GetField returns null
        /// and the call throws. SaveContact is labelled "Save contact", and the other buttons by
        /// their name.
        /// </summary>
        static GameObject CardButton<T>(string name, GameObject card, BusinessListingController controller, UnityEngine.Events.UnityAction action) where T : MonoBehaviour
        {
            if (controller == null)
                return Btn(name, card.transform, action, name == "SaveContact" ? "Save contact" : name).gameObject;
            GameObject go = Model(name, card.transform);
            go.SetActive(true);
            typeof(T).GetField("controller").SetValue(Add<T>(go), controller);
            return go;
        }

        /// <summary>
        /// Every model is created inactive under a 3DModels object on the target; a few get extra
        /// components and clips below.
        /// </summary>
        static ThreeDModelsController Models(Transform target, GameObject camera)
        {
            ThreeDModelsController m = Add<ThreeDModelsController>(Make("3DModels", target));
            Transform p = m.transform;
            m.Olaf = Model("Olaf", p);
            m.Globe = Model("Globe", p, typeof(Rotator));
            m.Lumispa = Model("Lumispa", p, typeof(Animation));
            // LightController gets this model as its collider object and its Animation, whose
            // 2-second Glow clip is added under the same name. A child model with an Animator
            // holds the light objects, and a BottomLight child carries a bare Animator.
            LightController light = Add<LightController>(m.Lumispa);
            light.lightObjects = Model("LightObjects", m.Lumispa.transform, typeof(Animator));
            light.animControllerLight = light.lightObjects.GetComponent<Animator>();
            light.bottomLightAnim = Add<Animator>(Make("BottomLight", m.Lumispa.transform));
            light.colliderObject = m.Lumispa;
            light.animController = m.Lumispa.GetComponent<Animation>();
            light.animController.clip = Clip("Glow", 2f);
            light.animController.AddClip(light.animController.clip, "Glow");
            // A sound child with a 3-second 330 Hz tone; Look lists it only while it plays.
            Add<AudioSource>(Make("LumispaSound", m.Lumispa.transform)).clip = Tone("lumispa", 3f, 330f);
            m.Spoon = Model("Spoon", p);
            m.Lybrnth = Model("Lybrnth", p);
            m.George = Model("George", p);
            m.Firework = Model("Firework", p);
            m.vslim1 = Model("vslim1", p);
            m.vslim2 = Model("vslim2", p);
            m.core = Model("core", p);
            m.V3 = Model("V3", p);
            m.zombi = Model("zombi", p);
            m.car = Model("car", p);
            m.starWar = Model("starWar", p);
            m.eternal_box = Model("eternal_box", p);
            m.eternal_packet = Model("eternal_packet", p);
            m.neuro_box = Model("neuro_box", p);
            m.renew_bottle = Model("renew_bottle", p);
            m.sleep_bottle = Model("sleep_bottle", p);
            m.vtox_box = Model("vtox_box", p);
            m.streetModel = Model("streetModel", p);
            // An empty pose object at half scale, turned 90 degrees about Y, is handed to the
            // street model's HardTransform.
            GameObject pose = Make("StreetPose", p);
            pose.transform.localScale = new Vector3(0.5f, 0.5f, 0.5f);
            pose.transform.localRotation = Quaternion.Euler(0, 90, 0);
            Add<HardTransform>(m.streetModel).self = pose;
            m.iPhoneX = Model("iPhoneX", p);
            m.halloween = Model("Pumpkin", p, typeof(AudioSource));
            // Default clips are generated tones: 4 s at 220 Hz here, and 3 s at 440 Hz for the
            // turkey below.
            Add<Halloween>(m.halloween).defaultClip = Tone("pumpkin", 4f, 220f);
            m.plant = Model("Plant", p, typeof(MoveOverPlane));
            m.insideView = Model("InsideView", p);
            m.outsideView = Model("OutsideView", p);
            // Both views get a CustomController pointing at the AR camera, with value 0 for the
            // inside view and 1 for the outside view.
            foreach (GameObject view in new[] { m.insideView, m.outsideView })
            {
                CustomController gyro = Add<CustomController>(view);
                gyro.ARCam = camera;
                gyro.value = view == m.insideView ? 0 : 1;
            }
            m.leprechaun = Model("Leprechaun", p, typeof(Animation));
            Animation elf = m.leprechaun.GetComponent<Animation>();
            // Three named clips of 3, 2 and 1.5 seconds; Look shows the Animation only while it
            // has a playing state.
            elf.AddClip(Clip("Take001", 3f), "Take001");
            elf.AddClip(Clip("Sleep", 2f), "Sleep");
            elf.AddClip(Clip("Wake", 1.5f), "Wake");
            Add<Elf>(m.leprechaun);
            m.turkey = Model("Turkey", p, typeof(Animator), typeof(AudioSource), typeof(AudioMeasure));
            Add<Turkey>(m.turkey).defaultClip = Tone("gobble", 3f, 440f);
            m.molecular = Model("Molecular", p, typeof(Animator), typeof(Molecular));
            m.pol = Model("pol", p);
            m.dynamic = Model("Dynamic", p);
            m.Valentine = Model("Valentine", p);
            return m;
        }

        /// <summary>
        /// The panel starts inactive. Inside it the start button is visible and the stop button
        /// hidden, and each button calls one of the controller's own methods.
        /// </summary>
        static RecordingController Recording(string name, Transform canvas)
        {
            RecordingController r = Add<RecordingController>(Off(UI(name, canvas)));
            Transform p = r.transform;
            r.VideoStartButton = Btn("VideoStart", p, r.StartRecording).gameObject;
            r.VideoStopButton = Off(Btn("VideoStop", p, r.StopRecording).gameObject);
            r.ImageButton = Btn("Photo", p, r.CapturePicture);
            r.thumbnail = Btn("Thumbnail", p, r.GalleryOpen).GetComponent<Image>();
            // Index 0 is the off sprite and index 1 the on sprite; the Flash button starts on
            // index 0 with the label OFF.
            r.flashButton = new[] { Art("flash-off"), Art("flash-on") };
            Button flash = null;
            // flash is declared first so the lambda can pass the button itself to FlashButton.
            flash = Btn("Flash", p, () => r.FlashButton(flash), "OFF");
            flash.GetComponent<Image>().sprite = r.flashButton[0];
            Btn("Share", p, r.ShareVideo);
            Btn("Everyplay", p, r.OpenEveryplay);
            Btn("Edit", p, r.EditVideo);
            return r;
        }

        static Transform Library(Transform canvas, FullScreenImageController fullImage)
        {
            LibraryController library = Add<LibraryController>(Off(UI("Library", canvas)));
            Transform p = library.transform;
            // The scroller scrolls horizontally only; its Content is given to the controller as
            // both Content and contentPanel.
            ScrollRect scroller = Add<ScrollRect>(UI("Scroller", p));
            scroller.vertical = false;
            scroller.content = (RectTransform)UI("Content", scroller.transform).transform;
            Add<ScrollSnapRect>(scroller.gameObject);
            library.Content = library.contentPanel = scroller.content;
            library.ScrollerSnapREct = scroller.gameObject;
            // A single-space caption counts as empty for Look, so it shows only once real text is
            // set.
            library.Captia = Label("Caption", p, " ");
            library.ImageCount = Label("Count", p, "");
            library.BackPanel = UI("BackPanel", p, typeof(Image));
            Btn("Close", library.BackPanel.transform, () => library.gameObject.SetActive(false), "Close");
            Btn("Toggle", p, library.HidePannel);
            // The loader image gets eight frames, loader1 to loader8.
            library.loader = UI("Loader", p, typeof(Image));
            GalleryLoader loader = Add<GalleryLoader>(library.loader);
            loader.imageLoader = library.loader.GetComponent<Image>();
            loader.frames = Frames("loader", 8);
            library.LearnMoreButton = LearnMoreButton("LearnMore", p);
            library.fullScreenImageController = fullImage;
            // The item template gets a RectTransform and an ImageItem whose ImageSprite is an
            // Image on the same object.
            GameObject item = Engine.Prefab("ImageItem");
            item.AddComponent<RectTransform>();
            Add<ImageItem>(item).ImageSprite = Add<Image>(item);
            library.ImagePrefab = item;
            Add<OrientationChangeCheck>(library.gameObject).ScrollerGameobject = scroller.gameObject;
            // Returned so the settings panel's Library button can activate it.
            return p;
        }

        static GameObject GalleryPrefab()
        {
            // The gallery template starts inactive. Its snap rect scrolls horizontally only, and
            // the nested PageContent/Panel/Layout/Pages chain is created without extra components.
            GameObject gallery = Engine.Prefab("Gallery");
            gallery.AddComponent<RectTransform>();
            gallery.SetActive(false);
            GalleryManager manager = Add<GalleryManager>(gallery);
            ScrollRect snap = Add<ScrollRect>(UI("SnapRect", gallery.transform));
            snap.vertical = false;
            snap.content = (RectTransform)UI("Items", snap.transform).transform;
            Add<SwipeSnapRect>(snap.gameObject);
            UI("Pages", UI("Layout", UI("Panel", UI("PageContent", gallery.transform).transform).transform).transform);
            manager.title = Label("Title", gallery.transform, "");
            Btn("Close", gallery.transform, () => gallery.SetActive(false), "Close");
            GameObject item = Engine.Prefab("GalleryItem");
            item.AddComponent<RectTransform>();
            SwipeSnapRectImage itemImage = Add<SwipeSnapRectImage>(item);
            itemImage.ImageSprite = Add<Image>(item);
            itemImage.Caption = Label("Caption", item.transform, "");
            manager.itemPrefab = item;
            GameObject page = Engine.Prefab("Page");
            page.AddComponent<RectTransform>();
            // The page template is a 16 x 16 dot sprite.
            Add<Image>(page).sprite = Art("page-dot", 16, 16);
            manager.pagePrefab = page;
            return gallery;
        }

        static GameObject Settings(Transform canvas, GameObject library, ApplicationManager app, TutorialController tutorial)
        {
            // The settings panel starts inactive and is shown by SettingsButton.
            GameObject settings = Off(UI("Settings", canvas, typeof(Image)));
            Transform p = settings.transform;
            LanguageDropDownController language = Add<LanguageDropDownController>(UI("Language", p));
            Dropdown dropdown = language.languageChooser = Add<Dropdown>(language.gameObject);
            // Option order fixes the indexes the set command accepts: English 0, Spanish 1,
            // Japanese 2 and so on up to Russian 8.
            foreach (string name in new[] { "English", "Spanish", "Japanese", "French", "German", "Arabic", "Chinese", "Dutch", "Russian" })
                dropdown.options.Add(new Dropdown.OptionData(name));
            dropdown.captionText = Label("Label", language.transform, "English");
            // Each value change calls DoChangeLanguage.
            dropdown.onValueChanged.AddListener(v => language.DoChangeLanguage());
            language.backButton = Btn("Back", p, () => settings.SetActive(false), "Back").gameObject;
            // Each English element has an inactive Spanish twin that is also given to the
            // controller.
            language.spanishBackButton = Off(Btn("BackSpanish", p, () => settings.SetActive(false), "Atrás").gameObject);
            language.settingsText = Label("SettingsText", p, "Settings").gameObject;
            language.spanishSettingsText = Off(Label("SettingsTextSpanish", p, "Ajustes").gameObject);
            // Application.version is read now, after Configure set it from --version, so the label
            // shows that value.
            language.releaseText = Label("ReleaseText", p, "Version " + Application.version).gameObject;
            language.spanishReleaseText = Off(Label("ReleaseTextSpanish", p, "Versión " + Application.version).gameObject);
            Btn("Library", p, () => library.SetActive(true), "Trigger library");
            Btn("Help", p, tutorial.ShowTutorial, "Help");
            Helper helper = null;
            // helper is captured before assignment and then set to the Helper added on the same
            // Support button.
            helper = Add<Helper>(Btn("Support", p, () => helper.SendMail("support@example.com"), "Support").gameObject);
            return settings;
        }

        static TutorialController Tutorial(TutorialVideo video, Transform canvas, AssetBundleSample bundles)
        {
            // The tutorial root has its own Canvas. The trigger screen with its controller is
            // active, and every other screen starts inactive, including the video view made by
            // View.
            GameObject root = Make("Tutorial", null, typeof(RectTransform), typeof(Canvas), typeof(Image));
            Transform p = root.transform;
            GameObject trigger = UI("TriggerScreen", p);
            TutorialController controller = Add<TutorialController>(trigger);
            Btn("Library", trigger.transform, controller.LibraryClick, "Trigger library");
            Btn("Create", trigger.transform, controller.CreateClick, "Create a trigger");
            Btn("Skip", trigger.transform, controller.SkipClick, "Skip");
            video.tutorial = root;
            video.screenObject = Off(UI("Screen", p));
            Label("Text", video.screenObject.transform, "Point the camera at a trigger to see its content.");
            // Start and Skip both record that the tutorial was shown, hide their own screen and
            // then call HideTutorial.
            Btn("Start", video.screenObject.transform, () => { video.TutorialShown(); video.screenObject.SetActive(false); controller.HideTutorial(); }, "Start");
            video.videoObject = View("Video", p);
            Btn("Skip", video.videoObject.transform, () => { video.TutorialShown(); video.videoObject.gameObject.SetActive(false); controller.HideTutorial(); }, "Skip");
            video.promptScreen = Off(UI("Prompt", p));
            Label("Text", video.promptScreen.transform, "Download the 3D models?");
            // Download runs in order: update the bundle, record the prompt, hide it and load from
            // cache. Later only records the prompt and hides it.
            Btn("Download", video.promptScreen.transform, () => { video.UpdateBundle(); video.PromptShown(); video.HidePromptScreen(); bundles.LoadFromCache(); }, "Download");
            Btn("Later", video.promptScreen.transform, () => { video.PromptShown(); video.HidePromptScreen(); }, "Later");
            video.assetBundleScreen = Off(UI("AssetBundle", p));
            Label("Text", video.assetBundleScreen.transform, "Downloading the 3D models");
            Btn("Close", video.assetBundleScreen.transform, video.HideAssetBundleScreen, "Close");
            video.pleaseWaitScreen = Off(UI("PleaseWait", p));
            Label("Text", video.pleaseWaitScreen.transform, "Please wait");
            video.errorScreen = Off(UI("Error", p));
            Label("Text", video.errorScreen.transform, "The 3D models could not be loaded.");
            Btn("OK", video.errorScreen.transform, video.HideErrorScreen, "OK");
            video.lowMemoryScreen = Off(UI("LowMemory", p));
            Label("Text", video.lowMemoryScreen.transform, "Low memory");
            // Tap to scan gets no handler from Btn; the listener added next just deactivates it.
            video.tapToScan = Off(Btn("TapToScan", canvas, null, "Tap to scan").gameObject);
            video.tapToScan.GetComponent<Button>().onClick.AddListener(() => video.tapToScan.SetActive(false));
            video.assetBundle = bundles;
            return controller;
        }
    }
}
