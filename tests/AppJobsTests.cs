// Tests for photo and video capture, tutorial, version check, language, QR scanning, library, face cam, developer, login, splash, product sheet and device model.
using System.IO;
using System.Text.RegularExpressions;
using Lean.Localization;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

namespace Tests
{
    /// <summary>
    /// Each test sets Settings and PlayerPrefs, starts a scene, drives it with Run commands such as
    /// click, wait, set, send and camera, and then checks scene objects, PlayerPrefs, logged lines,
    /// opened Urls and the Android call strings.
    /// </summary>
    public class AppJobsTests : AppTest
    {
        /// <summary>
        /// Prefix for the recording controls. It ends in a slash so that a child name can be
        /// appended directly, as in Rec + "Photo".
        /// </summary>
        const string Rec = "Canvas/RecordingControlsMinimized/";
        /// <summary>
        /// Card payload that the capture tests pass to Show before they touch any recording
        /// control.
        /// </summary>
        const string Card = "{\"type\": \"card\", \"fname\": \"Ada\"}";

        /// <summary>
        /// Name of the active scene. Tests compare it after steps that load another scene.
        /// </summary>
        static string Scene() { return SceneManager.GetActiveScene().name; }

        /// <summary>
        /// Text, Sprite, Enabled and CanvasOn each read one component's state from the object that
        /// Find returns for the path.
        /// </summary>
        static string Text(string path) { return Find(path).GetComponent<Text>().text; }

        static Sprite Sprite(string path) { return Find(path).GetComponent<Image>().sprite; }

        /// <summary>
        /// Reads Button.enabled, the component flag, not interactable. The photo lockout check
        /// depends on this flag.
        /// </summary>
        static bool Enabled(string path) { return Find(path).GetComponent<Button>().enabled; }

        /// <summary>
        /// Reads Canvas.enabled, so a canvas can count as off while its GameObject is still active.
        /// For this reason tutorial checks use CanvasOn and Active separately.
        /// </summary>
        static bool CanvasOn(string path) { return Find(path).GetComponent<Canvas>().enabled; }

        /// <summary>
        /// Calls Configure with the current Settings first, then sets each given key to 1. For
        /// example, Prefs("Tutorial") stores the same value that the tutorial's Start button leaves
        /// in TutorialShowsOnceThenTapToScanAndItsLinks.
        /// </summary>
        void Prefs(params string[] keys)
        {
            Host.Host.Configure(Settings);
            foreach (string key in keys)
                PlayerPrefs.SetInt(key, 1);
        }

        /// <summary>
        /// The capture tests expect the screenshot at this path, and they look for the same path
        /// inside the recorded plugin calls.
        /// </summary>
        string Shot { get { return Path.Combine(Settings.DataFolder, "screenshot.png"); } }

        /// <summary>
        /// Takes a photo while a card is shown, then checks the plugin call, the saved image, the
        /// thumbnail, the button lockout, the replacement of the first thumbnail and the flash
        /// toggle.
        /// </summary>
        [Fact]
        public void PhotoIsSavedHandedToThePluginAndThumbnailed()
        {
            StartScanning();
            Show("card", Card);
            Assert.False(Active(Rec + "Thumbnail"));
            Run("click " + Rec + "Photo");
            // Only the leading arguments are fixed: the screenshot path, 7 and the app name.
            // StartsWith leaves the rest of the call unchecked.
            Assert.Contains(Android, c => c.StartsWith("com.strata.unity.unityplugin.MuxingAudioVideo.showMessage(" + Shot + ", 7, AR Viewer, "));
            Texture2D png = new Texture2D(2, 2);
            // LoadImage returns false for bytes it cannot decode, so this proves the file holds a
            // real image before its size is compared.
            Assert.True(png.LoadImage(File.ReadAllBytes(Shot)));
            Assert.Equal((1080, 1920), (png.width, png.height));
            Assert.True(Active(Rec + "Thumbnail"));
            // The thumbnail is 540 by 672. That is half of the 1080 width, but not half of the
            // 1920 height, which would be 960.
            Assert.Equal((540f, 672f), (Sprite(Rec + "Thumbnail").rect.width, Sprite(Rec + "Thumbnail").rect.height));
            // The Photo button is disabled right after a shot and must be enabled again after a
            // 1.1 second wait.
            Assert.False(Enabled(Rec + "Photo"));
            Run("wait 1.1");
            Assert.True(Enabled(Rec + "Photo"));
            Sprite first = Sprite(Rec + "Thumbnail");
            Run("click " + Rec + "Photo");
            // A destroyed Unity object tests false. The || fails if either the old sprite or its
            // texture survives the second shot.
            Assert.False(first || first.texture);
            Assert.True(Sprite(Rec + "Thumbnail"));
            // The first click turns the flash on and the second turns it off again; the image name
            // and the label change together.
            Run("click " + Rec + "Flash");
            Assert.Equal(("flash-on", "ON"), (Sprite(Rec + "Flash").name, Text(Rec + "Flash/Text")));
            Run("click " + Rec + "Flash");
            Assert.Equal(("flash-off", "OFF"), (Sprite(Rec + "Flash").name, Text(Rec + "Flash/Text")));
        }

        /// <summary>
        /// Records a video while a card is shown, stops it, checks that the muxing call and the
        /// thumbnail appear, then presses the share, gallery, replay and edit buttons.
        /// </summary>
        [Fact]
        public void VideoIsRecordedMuxedSharedAndOpened()
        {
            StartScanning();
            Show("card", Card);
            // The state checks come 0.5 seconds after the start click. While recording, Start is
            // hidden, Stop is shown and Photo is disabled.
            Run("click " + Rec + "VideoStart", "wait 0.5");
            Assert.Equal((false, true, false), (Active(Rec + "VideoStart"), Active(Rec + "VideoStop"), Enabled(Rec + "Photo")));
            Assert.True(Logged(" at 24 fps"));
            // isHidden holds the string "true" during recording and goes back to "false" after
            // Stop.
            Assert.Equal("true", PlayerPrefs.GetString("isHidden"));
            Assert.False(Active(Rec + "Thumbnail"));
            // Seeds session folder 0 with screen and audio files dated an hour back. The muxing
            // pattern below only accepts session numbers that start with 1 to 9, so reusing folder
            // 0 would fail the test.
            string old = Path.Combine(Settings.DataFolder, "cache", "sessions", "0");
            Directory.CreateDirectory(old);
            foreach (string file in new[] { "screen-0.mp4", "audio-0.m4a" })
            {
                File.WriteAllText(Path.Combine(old, file), "old");
                File.SetLastWriteTimeUtc(Path.Combine(old, file), System.DateTime.UtcNow.AddHours(-1));
            }
            Run("click " + Rec + "VideoStop");
            Assert.Equal((true, false, true), (Active(Rec + "VideoStart"), Active(Rec + "VideoStop"), Enabled(Rec + "Photo")));
            Assert.Equal("false", PlayerPrefs.GetString("isHidden"));
            Assert.True(Active(Rec + "Thumbnail") && File.Exists(Shot));
            string sessions = Regex.Escape(Path.Combine(Settings.DataFolder, "cache", "sessions"));
            // The paths are escaped so that dots and separators in DataFolder match literally. The
            // call must name a screen file and an audio file under a session number of 1 or more,
            // an unchecked third argument, the screenshot path, 8 and the app name.
            Assert.Contains(Android, c => Regex.IsMatch(c, @"MuxingAudioVideo\.muxing\(" + sessions + @"/[1-9]\d*/screen-0\.mp4, " + sessions + @"/[1-9]\d*/audio-0\.m4a, .+, " + Regex.Escape(Shot) + @", 8, AR Viewer\)"));
            Run("click " + Rec + "Share", "click " + Rec + "Thumbnail", "click " + Rec + "Everyplay", "click " + Rec + "Edit");
            Assert.Contains(Android, c => Regex.IsMatch(c, @"^android\.net\.Uri\.parse\(file://" + sessions + @"/[1-9]\d*/screen-0\.mp4\)$"));
            Assert.Contains("android.content.Intent.setType(video/*)", Android);
            Assert.Contains("android.net.Uri.parse(content://media/internal/images/media)", Android);
            Assert.True(Logged("Everyplay: show") && Logged("Everyplay: play last recording"));
        }

        /// <summary>
        /// Switches the recording controls off after Configure. Showing a card must still activate
        /// the 3D listing, while the minimized controls, the full controls and the scan button all
        /// stay inactive.
        /// </summary>
        [Fact]
        public void RecordingControlsStayHiddenWhenTurnedOff()
        {
            Host.Host.Configure(Settings);
            PlayerPrefs.SetInt("Is_Recording_Controls_Enabled", 0);
            StartScanning();
            Show("card", Card);
            Assert.True(Active("ImageTarget/BusinessListing3D"));
            Assert.False(Active("Canvas/RecordingControlsMinimized") || Active("Canvas/RecordingControls") || Active("Canvas/ScanButton"));
        }

        [Fact]
        public void TutorialShowsOnceThenTapToScanAndItsLinks()
        {
            // On a first start, the tutorial's first screen is shown on an enabled canvas and
            // TapToScan is still hidden.
            Start();
            Assert.True(Active("Tutorial/Screen") && CanvasOn("Tutorial"));
            Assert.False(Active("Canvas/TapToScan"));
            // The Start button disables the tutorial canvas, stores Tutorial as 1 and reveals
            // TapToScan. These checks run after a 0.1 second wait.
            Run("click Tutorial/Screen/Start", "wait 0.1");
            Assert.False(CanvasOn("Tutorial"));
            Assert.Equal(1, PlayerPrefs.GetInt("Tutorial"));
            Assert.True(Active("Canvas/TapToScan"));
            // Help from settings reopens the tutorial canvas on the trigger screen, not on the
            // first screen, and TapToScan stays hidden.
            Run("click Canvas/TapToScan", "click Canvas/SettingsButton", "click Canvas/Settings/Help");
            Assert.False(Active("Canvas/TapToScan"));
            Assert.True(CanvasOn("Tutorial") && Active("Tutorial/TriggerScreen"));
            Run("click Tutorial/TriggerScreen/Library");
            // Urls[^1] is the most recently opened URL. Both the Library and Create links close
            // the trigger screen.
            Assert.Equal("https://www.shopportal.example/triggers", Urls[^1]);
            Assert.False(CanvasOn("Tutorial") || Active("Tutorial/TriggerScreen"));
            Run("click Canvas/Settings/Help", "click Tutorial/TriggerScreen/Create");
            Assert.Equal("https://accounts.shopportal.example/register", Urls[^1]);
            Assert.False(Active("Tutorial/TriggerScreen"));
            Run("click Canvas/Settings/Help");
            Assert.True(Active("Tutorial/TriggerScreen"));
            // With bundles on and PromptShown set, the next Start opens neither the tutorial
            // canvas nor its first screen. Skip only closes the trigger screen.
            Settings.Bundles = true;
            Prefs("PromptShown");
            Start();
            Assert.False(CanvasOn("Tutorial") || Active("Tutorial/Screen"));
            Run("click Canvas/SettingsButton", "click Canvas/Settings/Help", "click Tutorial/TriggerScreen/Skip");
            Assert.False(Active("Tutorial/TriggerScreen"));
            // Showing a 3d model target brings up the bundle prompt even though PromptShown is
            // already set.
            Show("model", "{\"type\":\"3d\",\"model\":\"Robot\"}");
            Assert.True(Active("Tutorial/Prompt"));
        }

        [Theory]
        [InlineData(true)]
        [InlineData(false)]
        public void BundlePromptWaitsThenLoadsOrShowsTheError(bool bundleThere)
        {
            // Pointing DataPath at an empty folder under Dir leaves no bundle to load.
            if (!bundleThere)
                Settings.DataPath = Path.Combine(Dir, "empty");
            Settings.Product = "";
            Settings.Bundles = true;
            // Tutorial is set to 1 so that the start goes straight to the prompt.
            Prefs("Tutorial");
            Start();
            Assert.True(CanvasOn("Tutorial") && Active("Tutorial/Prompt"));
            Run("click Tutorial/Prompt/Download");
            Assert.True(Active("Tutorial/PleaseWait"));
            // After 0.5 seconds the wait and prompt panels are both gone and PromptShown is
            // stored.
            Run("wait 0.5");
            Assert.False(Active("Tutorial/PleaseWait") || Active("Tutorial/Prompt"));
            Assert.Equal(1, PlayerPrefs.GetInt("PromptShown"));
            // Exactly one outcome holds. With a bundle, the load is logged; without one, the error
            // shows on the tutorial canvas. For example, bundleThere false expects the error true
            // and the log false.
            Assert.Equal(!bundleThere, CanvasOn("Tutorial") && Active("Tutorial/Error"));
            Assert.Equal(bundleThere, Logged("Models bundle loaded"));
        }

        [Theory]
        [InlineData("1.0.0", false)]
        [InlineData("1.1.0", true)]
        public void TutorialControllerDetectsAnAppUpdate(string installed, bool updated)
        {
            // The first Start stores a version. Settings.Version is then changed to the case's
            // value and the scene starts again.
            Start();
            Settings.Version = installed;
            Start();
            // The "App Updated" log is only checked after waiting 6.1 seconds. In both cases the
            // stored "version" ends up as the installed value.
            Run("wait 6.1");
            Assert.Equal(updated, Logged("App Updated"));
            Assert.Equal(installed, PlayerPrefs.GetString("version"));
        }

        [Fact]
        public void NewerStoreVersionShowsTheUpdateDialog()
        {
            // The web services report 1.0.1 as the store version. After 0.1 seconds the update
            // canvas and its version screen must be showing.
            WebServices("1.0.1");
            Start();
            Run("wait 0.1");
            Assert.True(CanvasOn("UpdateCanvas") && Active("UpdateCanvas/VersionScreen"));
            Assert.Contains("update is available", Text("UpdateCanvas/VersionScreen/Text"));
            // The Update button opens the store details link for the app's id.
            Run("click UpdateCanvas/VersionScreen/Update");
            Assert.Equal("market://details?id=com.example.arviewer", Urls[^1]);
        }

        /// <summary>
        /// Cases such as 1.9.9 against 2.0.0 show the dialog, because the major part 1 is below 2
        /// even though the later parts are larger. For 1.2.3 against 1.1.9, the minor part 2 is
        /// above 1 and decides before the patch part. Equal versions show nothing.
        /// </summary>
        [Theory]
        [InlineData("1.2.3", "1.3.0", true)]
        [InlineData("1.9.9", "2.0.0", true)]
        [InlineData("1.2.3", "1.1.9", false)]
        [InlineData("2.0.0", "1.9.9", false)]
        [InlineData("1.0.0", "1.0.0", false)]
        public void StoreVersionIsComparedPartByPart(string running, string store, bool shown)
        {
            Settings.Version = running;
            WebServices(store);
            Start();
            Run("wait 0.1");
            Assert.Equal(shown, CanvasOn("UpdateCanvas"));
            Assert.Equal(shown, Active("UpdateCanvas/VersionScreen"));
        }

        [Fact]
        public void LanguageIsEnglishOnOpenAndFollowsTheDropdown()
        {
            StartScanning();
            LeanLocalization language = Object.FindObjectOfType<LeanLocalization>();
            Run("click Canvas/SettingsButton");
            // Opening settings sets English and LANG "Eng", and the English back button and title
            // are shown instead of the Spanish ones.
            Assert.Equal(("English", "Eng"), (language.CurrentLanguage, PlayerPrefs.GetString("LANG")));
            Assert.True(Active("Canvas/Settings/Back") && Active("Canvas/Settings/SettingsText"));
            Assert.False(Active("Canvas/Settings/BackSpanish") || Active("Canvas/Settings/SettingsTextSpanish"));
            // Run returns a string starting with "Error" when the dropdown has no option of that
            // name.
            Assert.StartsWith("Error", Run("set Canvas/Settings/Language Klingon"));
            Run("set Canvas/Settings/Language French");
            Assert.Equal("French", language.CurrentLanguage);
            Assert.True(Logged("Language: French"));
            Run("set Canvas/Settings/Language Russian");
            Assert.Equal("Russian", language.CurrentLanguage);
            // A Russian choice made in the dropdown does not survive a close and reopen; opening
            // settings goes back to English while LANG is "Eng".
            Run("click Canvas/Settings/Back", "click Canvas/SettingsButton");
            Assert.Equal("English", language.CurrentLanguage);
            // With LANG set to "Spa", reopening gives Spanish and swaps in the Spanish back button
            // and title.
            PlayerPrefs.SetString("LANG", "Spa");
            Run("click Canvas/Settings/Back", "click Canvas/SettingsButton");
            Assert.Equal("Spanish", language.CurrentLanguage);
            Assert.True(Active("Canvas/Settings/BackSpanish") && Active("Canvas/Settings/SettingsTextSpanish"));
            Assert.False(Active("Canvas/Settings/Back"));
        }

        [Fact]
        public void QrScanningOpensItsSceneAndReturns()
        {
            StartScanning();
            // The scan button loads the QRScanning scene, disables the AR camera's
            // VuforiaBehaviour and shows the camera view.
            Run("click Canvas/ScanButton", "wait 0.1");
            Assert.Equal("QRScanning", Scene());
            Assert.False(Find("ARCamera").GetComponent<Vuforia.VuforiaBehaviour>().enabled);
            Assert.True(Active("Canvas/CameraView"));
            // Encodes the text as a 264 by 264 QR matrix and writes it as a grey PNG, with black 0
            // for set modules and white 255 for the rest. Pixels are stored row by row, so index i
            // maps to x = i % width and y = i / width; for example, i = 265 gives (1, 1).
            string Qr(string name, string text)
            {
                ZXing.Common.BitMatrix m = new ZXing.BarcodeWriterGeneric { Format = ZXing.BarcodeFormat.QR_CODE, Options = { Width = 264, Height = 264 } }.Encode(text);
                byte[] grey = new byte[m.Width * m.Height];
                for (int i = 0; i < grey.Length; i++)
                    grey[i] = m[i % m.Width, i / m.Width] ? (byte)0 : (byte)255;
                string path = Path.Combine(Dir, name + ".png");
                using (FileStream file = File.Create(path))
                    new StbImageWriteSharp.ImageWriter().WritePng(grey, m.Width, m.Height, StbImageWriteSharp.ColorComponents.Grey, file);
                return path;
            }
            Run("camera " + Qr("one", "https://www.example.com/qr-one"), "wait 0.3");
            // The camera view's texture takes the size of the fed image, and the decoded text
            // appears in Result.
            Assert.Contains("Canvas/CameraView: texture 264x264", Screen());
            Assert.Equal("https://www.example.com/qr-one", Text("Canvas/Result"));
            Run("camera " + Qr("two", "PRODUCT-42 hello"), "wait 0.3");
            Assert.Equal("PRODUCT-42 hello", Text("Canvas/Result"));
            // Png returns a URI, so LocalPath turns it into a file path for the camera command. A
            // blank 120 by 90 frame resizes the view but leaves the previous result in place.
            Run("camera " + new System.Uri(Png("blank", 120, 90)).LocalPath, "wait 0.3");
            Assert.Contains("Canvas/CameraView: texture 120x90", Screen());
            Assert.Equal("PRODUCT-42 hello", Text("Canvas/Result"));
            // Quit returns to MainScene with the scan button active again.
            Run("click Canvas/Quit", "wait 0.1");
            Assert.Equal("MainScene", Scene());
            Assert.True(Active("Canvas/ScanButton"));
        }

        [Fact]
        public void LibraryShowsTheTriggersGalleryPageByPage()
        {
            StartScanning();
            // The gallery has two images of different sizes, 40 by 30 and 20 by 50, so the checks
            // below can tell the two pages apart.
            Show("gallery", "{\"type\": \"image_gallery\", \"gallery\": [{\"imageUrl\": \"" + Png("a", 40, 30) + "\", \"imageCaption\": \"First\"}, {\"imageUrl\": \"" + Png("b", 20, 50) + "\", \"imageCaption\": \"Second\"}]}");
            Run("click Canvas/SettingsButton", "click Canvas/Settings/Library", "wait 0.2");
            Transform content = Find("Canvas/Library/Scroller/Content").transform;
            Assert.Equal(2, content.childCount);
            // The first child's width 40 and the second child's height 50 show that each page has
            // its own image, in the same order as the gallery.
            Assert.Equal((40, 50), (content.GetChild(0).GetComponent<Image>().sprite.texture.width, content.GetChild(1).GetComponent<Image>().sprite.texture.height));
            Assert.Equal(("1 of 2", "First"), (Text("Canvas/Library/Count"), Text("Canvas/Library/Caption")));
            Assert.False(Active("Canvas/Library/Loader"));
            // Moving the scroller to 1 shows page two: the count reads "2 of 2" and the caption
            // changes to match.
            Run("set Canvas/Library/Scroller 1", "wait 0.1");
            Assert.Equal(("2 of 2", "Second"), (Text("Canvas/Library/Count"), Text("Canvas/Library/Caption")));
            // The toggle hides the back panel.
            Run("click Canvas/Library/Toggle");
            Assert.False(Active("Canvas/Library/BackPanel"));
        }

        [Fact]
        public void FaceCamSessionTogglesOnStart()
        {
            // Start requests the face cam permission and starts a session. Sending Start to
            // FaceCam toggles the running session off.
            Start();
            Assert.True(Logged("face cam permission requested"));
            Assert.True(Everyplay.FaceCamIsSessionRunning() && Logged("Everyplay: face cam session started"));
            Run("send FaceCam Start");
            Assert.False(Everyplay.FaceCamIsSessionRunning());
            Assert.True(Logged("Everyplay: face cam session stopped"));
        }

        [Fact]
        public void DeveloperClearsTheCacheAndPlayerPrefs()
        {
            // Writes a models bundle under DataPath. The first start loads it and logs that.
            Settings.DataPath = Path.Combine(Dir, "datapath");
            Directory.CreateDirectory(Path.Combine(Settings.DataPath, "Bundles"));
            File.WriteAllText(Path.Combine(Settings.DataPath, "Bundles", "models"), "Rabbit\n");
            Settings.Product = "";
            Settings.Bundles = true;
            Prefs("Tutorial", "PromptShown", "UpdateBundle");
            Start();
            Run("wait 0.2");
            Assert.True(Logged("Models bundle loaded"));
            // The second start shows no error even though the file is gone. The error only appears
            // after ClearCache, so this start is served by what ClearCache removes.
            File.Delete(Path.Combine(Settings.DataPath, "Bundles", "models"));
            Start();
            Run("wait 0.2");
            Assert.False(Active("Tutorial/Error"));
            Run("send Developer ClearCache");
            Assert.True(Logged("Cache Cleared!"));
            Start();
            Run("wait 0.2");
            Assert.True(Active("Tutorial/Error"));
            // After the prefs are cleared, Tutorial is no longer set, so a fresh start shows the
            // tutorial's first screen again.
            Run("send Developer ClearPlayerPrefs");
            Start();
            Assert.True(Active("Tutorial/Screen"));
        }

        /// <summary>
        /// Types the user name, types the password only when it is not empty, then clicks login and
        /// waits 0.1 seconds for the reply.
        /// </summary>
        void SignIn(string user, string password)
        {
            Run("set Canvas/Login/Name " + user);
            if (password != "")
                Run("set Canvas/Login/Password " + password);
            Run("click Canvas/Login/LoginButton", "wait 0.1");
        }

        [Fact]
        public void LoginSavesTheTokenAndOpensMainScene()
        {
            WebServices();
            Start("Login");
            Assert.True(Active("Canvas/Login") && !Active("Canvas/Login/Loading"));
            // Sign up and forgot password open their pages in that order, as Urls[0] and Urls[1].
            Run("click Canvas/Login/SignUp", "click Canvas/Login/ForgotPassword");
            Assert.StartsWith("https://accounts.shopportal.example/Account/Create?", Urls[0]);
            Assert.StartsWith("https://accounts.shopportal.example/ForgotPassword?", Urls[1]);
            SignIn("demo@example.com", "secret");
            // The web services issue 16 random bytes as lowercase hex, which the app stores as
            // TOKEN: 32 characters.
            Assert.Matches("^[0-9a-f]{32}$", PlayerPrefs.GetString("TOKEN"));
            Assert.Equal("MainScene", Scene());
        }

        /// <summary>
        /// A wrong password reaches the service and gets 401, so the error panel shows and the
        /// status is logged. An empty password sends nothing, so neither appears. In both cases the
        /// scene stays on Login and no token is saved.
        /// </summary>
        [Theory]
        [InlineData("wrong", true)]
        [InlineData("", false)]
        public void WrongPasswordShowsTheErrorAndEmptyFieldSendsNothing(string password, bool sent)
        {
            WebServices();
            Start("Login");
            SignIn("demo@example.com", password);
            Assert.Equal("Login", Scene());
            Assert.Equal(sent, Active("Canvas/Login/Error"));
            Assert.Equal(sent, Logged("Status Code: 401"));
            Assert.False(Active("Canvas/Login/Loading"));
            Assert.Equal("", PlayerPrefs.GetString("TOKEN"));
        }

        [Theory]
        [InlineData(true)]
        [InlineData(false)]
        public void SavedTokenIsValidatedAtStart(bool valid)
        {
            WebServices();
            Start("Login");
            // A valid token comes from a real sign in. The invalid one has the right form but was
            // never issued by this service, so validation rejects it.
            if (valid)
                SignIn("demo@example.com", "secret");
            else
                PlayerPrefs.SetString("TOKEN", "0123456789abcdef0123456789abcdef");
            // The restarted Login logs its validation. Only a token that the running service
            // issued moves on to MainScene; otherwise the login panel is shown without the loading
            // indicator.
            Start("Login");
            Run("wait 0.1");
            Assert.True(Logged("Validation"));
            Assert.Equal(valid ? "MainScene" : "Login", Scene());
            if (!valid)
                Assert.True(Active("Canvas/Login") && !Active("Canvas/Login/Loading"));
        }

        [Fact]
        public void SplashLoadsTheMainScene()
        {
            // Splash logs its screen events, loads MainScene, and its own Splash object is gone
            // afterwards.
            Start("Splash");
            Assert.True(Logged("ScreenLoaded {screen: Splash") && Logged("GoogleAnalyticsV4 screen: Splash"));
            Assert.Equal("MainScene", Scene());
            Assert.Null(Find("Splash"));
        }

        [Fact]
        public void ProductSheetIsListedReadAndApplied()
        {
            // The "Product" sheet is read, listed in the logs, and its values fill the analytics
            // fields and the Library link.
            Settings.Product = "Product";
            Settings.ProductLogs = true;
            StartScanning();
            Assert.True(Logged("Product sheets: Product"));
            GoogleAnalyticsV4 ga = Object.FindObjectOfType<GoogleAnalyticsV4>();
            Assert.Equal(("AR Viewer", "com.example.arviewer", 1800L), (ga.productName, ga.bundleIdentifier, ga.sessionTimeout));
            Run("click Canvas/SettingsButton", "click Canvas/Settings/Help", "click Tutorial/TriggerScreen/Library");
            Assert.Equal("https://www.shopportal.example/triggers", Urls[^1]);
        }

        [Theory]
        [InlineData("structured", "Development")]
        [InlineData("labelled", "Production")]
        public void ProductSheetLayoutAndStagePickTheCells(string layout, string stage)
        {
            // The structured layout is positional. Column 1 holds the production values and column
            // 2 the development values. Row 1 holds the names, row 5 the Android identifiers, row
            // 15 the tracking ids, row 18 the gallery links and row 19 the register links. The
            // labelled layout finds each row by the label in its first cell instead.
            string[] rows = layout == "structured"
                ? new[] { "-,P,D", "-,Name P,Name D", "-,,", "-,,", "-,ios.p,ios.d", "-,android.p,android.d", "-,,", "-,,", "-,,", "-,,", "-,,", "-,,", "-,,", "-,,", "-,,", "-,UA-P,UA-D", "-,,", "-,,", "-,https://p/gallery,https://d/gallery", "-,https://p/register,https://d/register" }
                : new[] { "Links,,", "Register Account,https://p/register,https://d/register", "Trigger Gallery,https://p/gallery,https://d/gallery", "Tracking ID,UA-P,UA-D", "Android Identifier,android.p,android.d", "iOS Identifier,ios.p,ios.d", "Application Name,Name P,Name D" };
            Settings.DataPath = Path.Combine(Dir, "datapath");
            Directory.CreateDirectory(Path.Combine(Settings.DataPath, "Resources"));
            // Rows are joined with CRLF line ends, and the sheet is picked by its file name
            // "Sheet".
            File.WriteAllText(Path.Combine(Settings.DataPath, "Resources", "Sheet.csv"), string.Join("\r\n", rows));
            Settings.Product = "Sheet";
            Settings.Layout = layout;
            Settings.Stage = stage;
            StartScanning();
            // Production selects "p" and any other stage selects "d". For example, Development
            // expects "Name D", "android.d" and "UA-D".
            string s = stage == "Production" ? "p" : "d";
            GoogleAnalyticsV4 ga = Object.FindObjectOfType<GoogleAnalyticsV4>();
            Assert.Equal(("Name " + s.ToUpper(), "android." + s, "UA-" + s.ToUpper()), (ga.productName, ga.bundleIdentifier, ga.androidTrackingCode));
            Run("click Canvas/SettingsButton", "click Canvas/Settings/Help", "click Tutorial/TriggerScreen/Library");
            Run("click Canvas/Settings/Help", "click Tutorial/TriggerScreen/Create");
            // Urls must hold exactly these two links in click order, so no other link was opened.
            Assert.Equal(new[] { "https://" + s + "/gallery", "https://" + s + "/register" }, Urls);
        }

        [Theory]
        [InlineData("iPhone10,4", "iPhone_8", "Model: iPhone 8")]
        [InlineData("iPhone11,8", "iPhone_XR", "Model: iPhone XR")]
        [InlineData("Phone", "iPhoneUnknown", null)]
        public void DeviceModelIsMapped(string device, string model, string logged)
        {
            // Known ids map to a model name and a "Model: " line. An unknown id maps to
            // iPhoneUnknown and logs no "Model: " line at all.
            Settings.DeviceModel = device;
            Start();
            Assert.True(Logged("Device model " + device + ": " + model));
            // When logged is null, this checks instead that no line containing "Model: " was
            // written.
            Assert.Equal(logged != null, Logged(logged ?? "Model: "));
        }
    }
}
