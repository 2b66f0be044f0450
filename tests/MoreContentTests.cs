/*
 * Covers models, galleries, buttons, business cards, settings screens and the timed behaviour of
 * animated models and toasts. Scan starts scanning and shows a trigger whose JSON body it wraps in
 * braces; Model does the same for a 3d trigger. Line picks from the look text the single line for
 * one path, so checks can target one object. Settings flags such as Bundles, Observer and Heritage
 * are set before Scan, since Start hands them to the host. Timed checks rely on wait advancing the
 * host clock by exactly the given seconds.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Vuforia;
using Xunit;

namespace Tests
{
    public class MoreContentTests : AppTest
    {
        /// <summary>
        /// Has no braces, so Scan and Show wrap it, and it can also be joined with other fields or
        /// passed as theory data.
        /// </summary>
        const string Card = "\"type\":\"card\",\"fname\":\"Ada\",\"lname\":\"Lovelace\",\"company\":\"Co\",\"phoneNumber\":\"+15550100\",\"emalAddress\":\"ada@example.com\",\"businessAddress\":\"www.example.com/ada\",\"twitter\":\"twitter.com/ada\"";
        const string Models = "ImageTarget/3DModels/";

        void Scan(string json, float seconds = 1f)
        {
            StartScanning();
            Show("t", "{" + json + "}", seconds);
        }

        void Model(string model, float seconds = 1f) { Scan("\"type\":\"3d\",\"model\":\"" + model + "\"", seconds); }

        /// <summary>
        /// Matching "path:" avoids child lines such as "path/child:"; an empty string when absent
        /// lets a check assert that the object is not listed.
        /// </summary>
        static string Line(string path) { return Screen().Split('\n').FirstOrDefault(l => l.StartsWith(path + ":")) ?? ""; }

        [Fact]
        public void GalleryShowsAPagePerImageAndSwipes()
        {
            StartScanning();
            string json = "{\"type\":\"image_gallery\",\"gallery\":[{\"imageUrl\":\"" + Png("a", 4, 2) + "\",\"imageCaption\":\"One\"},{\"imageUrl\":\"" + Png("b", 6, 3) + "\",\"imageCaption\":\"Two\"}]}";
            Show("g", json);
            const string g = "Canvas/Gallery(Clone)/";
            string screen = Screen();
            // Two images give two pages, and the title counts pages from 1, so "1 of 2" becomes "2
            // of 2" after snapping to index 1.
            Assert.Contains("Items/GalleryItem(Clone): image 6x3\n" + g + "SnapRect/Items/GalleryItem(Clone)/Caption: text \"Two\"", screen);
            Assert.Equal(2, Find(g + "PageContent/Panel/Layout/Pages").transform.childCount);
            Assert.Equal("1 of 2", Part<Text>(g + "Title").text);
            Run("set " + g + "SnapRect 1", "wait 0.1");
            Assert.Equal("2 of 2", Part<Text>(g + "Title").text);
            // Close destroys the gallery clone, so its title is no longer found; a new show builds
            // it again.
            Run("click " + g + "Close", "wait 0.1");
            Assert.Null(Find(g + "Title"));
            Assert.True(Active("Canvas/ScanButton"));
            Show("g", json);
            Assert.True(Active(g + "Title"));
        }

        [Fact]
        public void NamedModelAppearsOnTheTriggerAndLeavesWithIt()
        {
            Model("globe");
            Assert.True(Active(Models + "Globe"));
            Assert.True(Active("Canvas/BackButton"));
            Assert.False(Active(Models + "Dynamic"));
            Run("hide", "wait 0.1");
            Assert.False(Active(Models + "Globe"));
        }

        /// <summary>
        /// Without a given audio each model plays its own sound (pumpkin 4 s, gobble 3 s); with one
        /// it plays the 1-second given clip.
        /// </summary>
        [Theory]
        [InlineData("pumpkin", "Pumpkin", false, "sound pumpkin playing", "/4 s")]
        [InlineData("pumpkin", "Pumpkin", true, "sound playing", "/1 s")]
        [InlineData("turkey", "Turkey", false, "sound gobble playing", "/3 s")]
        [InlineData("turkey", "Turkey", true, "sound given.wav playing", "/1 s")]
        public void SeasonalModelPlaysTheGivenAudioOrItsDefault(string model, string node, bool given, string sound, string length)
        {
            Scan("\"type\":\"3d\",\"model\":\"" + model + "\"" + (given ? ",\"audio\":\"" + Wav("given", 1) + "\"" : ""), 0.5f);
            string line = Line(Models + node);
            Assert.Contains("; " + sound, line);
            Assert.EndsWith(length, line);
        }

        [Fact]
        public void OtherModelNameShowsTheDynamicModel()
        {
            Model("robot");
            Assert.True(Active(Models + "Dynamic"));
            Assert.Equal(0, Find(Models + "Dynamic").transform.childCount);
        }

        [Fact]
        public void BundledModelAsksForTheDownloadFirstThenLoadsIntoTheDynamicModel()
        {
            // With Bundles on, a model name first asks for a download; the dynamic model gets a
            // robot child only after it, and a different name clears that child.
            Settings.Bundles = true;
            Model("Robot");
            Assert.True(Active("Tutorial/Prompt/Download"));
            Assert.False(Active(Models + "Dynamic"));
            Run("click Tutorial/Prompt/Download", "wait 0.2");
            Show("t", "{\"type\":\"3d\",\"model\":\"Robot\"}");
            Assert.True(Active(Models + "Dynamic/robot"));
            Run("click Canvas/BackButton");
            Show("t", "{\"type\":\"3d\",\"model\":\"spaceship\"}");
            Assert.True(Active(Models + "Dynamic"));
            Assert.Null(Find(Models + "Dynamic/robot"));
            Run("click Canvas/BackButton");
            // A 3d trigger with no model shows error TC951 and turns cloud recognition back on.
            Show("t", "{\"type\":\"3d\"}");
            Assert.Equal("Content not found!  'error: TC951'", Part<Text>("Canvas/MessageBox/Toast/Text").text);
            Assert.True(Find("CloudRecognition").GetComponent<CloudRecoBehaviour>().CloudRecoEnabled);
        }

        [Fact]
        public void MissingModelNameShowsTheErrorAndResets()
        {
            Scan("\"type\":\"3d\"", 0.2f);
            // The error toast is red, and no content, back button or custom button is left behind.
            Assert.Contains("Canvas/MessageBox/Toast: image colour #CC1A1A", Screen());
            Assert.Equal("Content not found!  'error: TC951'", Part<Text>("Canvas/MessageBox/Toast/Text").text);
            Assert.False(Active("Canvas/BackButton"));
            Assert.False(Active(Models + "Dynamic"));
            Assert.False(Active("ImageTarget/CustomButton/Square"));
        }

        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public void CustomButtonMetaAddsTheCustomButtonToTheModelOrAnimatedImage(bool gif)
        {
            // The custom button meta works both for a 3d model and for an image_gif; tapping it
            // opens the trigger's website.
            Scan((gif ? "\"type\":\"image_gif\",\"arContentUrl\":\"" + Video("g") + "\"" : "\"type\":\"3d\",\"model\":\"globe\"") + ",\"website\":\"shop.example/globe\",\"custom_button_meta\":{\"text\":\"Buy\",\"bg_color\":\"#00FF00\",\"text_color\":\"#000000\",\"shape\":\"square\"}");
            Assert.True(Active("ImageTarget/CustomButton/Square"));
            Run("tap ImageTarget/CustomButton");
            Assert.Equal(new[] { "http://shop.example/globe" }, Urls);
        }

        [Theory]
        [InlineData("buy", "Buy", "Learn")]
        [InlineData("learn", "Learn", "Buy")]
        public void ActionButtonShowsItsButtonWhichOpensTheUrl(string action, string shown, string hidden)
        {
            Scan("\"type\":\"button\",\"action\":\"" + action + "\",\"url\":\"shop.example/x\"");
            Assert.False(Active("Canvas/ActionButtons/" + hidden));
            Assert.True(Active("Canvas/BackButton"));
            Run("click Canvas/ActionButtons/" + shown);
            Assert.Equal(new[] { "http://shop.example/x" }, Urls);
        }

        [Theory]
        [InlineData("circle", "Circle")]
        [InlineData("rectangle", "Rectangle")]
        [InlineData("square", "Square")]
        [InlineData("oval", "Oval")]
        public void CustomButtonShowsItsShapeColoursAndText(string shape, string node)
        {
            Scan("\"type\":\"button\",\"action\":\"custom\",\"url\":\"shop.example/c\",\"custom_button_meta\":{\"text\":\"Go\",\"bg_color\":\"#FF0000\",\"text_color\":\"#0000FF\",\"shape\":\"" + shape + "\"}");
            string screen = Screen();
            Assert.Contains("ImageTarget/CustomButton/" + node + ": image colour #FF0000\nImageTarget/CustomButton/" + node + "/Text: text \"Go\" colour #0000FF", screen);
            // Exactly one image line under CustomButton proves only the chosen shape is shown.
            Assert.Single(screen.Split('\n'), l => l.StartsWith("ImageTarget/CustomButton/") && l.Contains(": image"));
            Run("tap ImageTarget/CustomButton");
            Assert.Equal(new[] { "http://shop.example/c" }, Urls);
        }

        [Fact]
        public void CardShowsItsButtonsOnTheTriggerThenOnScreenWhenLost()
        {
            Scan(Card);
            string screen = Screen();
            // Buttons sit 0.3 apart, centred, four to a row at z 0.7: Map 0.45, Call 0.15, Mail
            // -0.15, Twitter -0.45; SaveContact alone on the next row at z 1 is centred at 0.
            foreach (string button in new[] { "Map at (0.45, 0, 0.7)", "Call at (0.15, 0, 0.7)", "Mail at (-0.15, 0, 0.7)", "Twitter at (-0.45, 0, 0.7)", "SaveContact at (0, 0, 1)" })
                Assert.Contains("ImageTarget/BusinessListing3D/" + button.Split(' ')[0] + ": mesh " + button, screen);
            Assert.False(Active("ImageTarget/BusinessListing3D/LinkedIn"));
            Run("tap ImageTarget/BusinessListing3D/Call", "hide", "wait 0.1");
            Assert.False(Active("ImageTarget/BusinessListing3D"));
            foreach (string button in new[] { "Mail", "Map", "Twitter", "SaveContact" })
                Run("click Canvas/BusinessListing/" + button);
            Assert.Equal(new[] { "tel:+15550100", "mailto:ada@example.com?subject=&body=", "http://www.example.com/ada", "http://twitter.com/ada" }, Urls);
            // SaveContact goes through Android calls instead, passing the joined first and last
            // name as an extra and starting an activity.
            Assert.Contains(Android, c => c.Contains("putExtra") && c.Contains("Ada Lovelace"));
            Assert.Contains(Android, c => c.Contains("startActivity"));
        }

        /// <summary>
        /// Only buttons for details present are active: LinkedIn alone gives two buttons at ±0.15;
        /// six give a full first row and Twitter and SaveContact at ±0.15 on the second.
        /// </summary>
        [Theory]
        [InlineData("\"linkedInLink\":\"in.example/ada\"", "LinkedIn (0.15, 0, 0.7)|SaveContact (-0.15, 0, 0.7)")]
        [InlineData("\"phoneNumber\":\"1\",\"businessAddress\":\"a.example\",\"emalAddress\":\"a@a.example\",\"linkedInLink\":\"in.example/ada\",\"twitter\":\"tw.example/a\"",
            "Map (0.45, 0, 0.7)|LinkedIn (0.15, 0, 0.7)|Call (-0.15, 0, 0.7)|Mail (-0.45, 0, 0.7)|Twitter (0.15, 0, 1)|SaveContact (-0.15, 0, 1)")]
        public void CardLaysOutAButtonPerDetailPresent(string details, string layout)
        {
            Scan("\"type\":\"card\"," + details);
            Transform card = Find("ImageTarget/BusinessListing3D").transform;
            Assert.Equal(layout, string.Join("|", card.Cast<Transform>().Where(t => t.gameObject.activeSelf).Select(t => t.name + " " + t.localPosition.ToString("0.##"))));
            Run("tap ImageTarget/BusinessListing3D/LinkedIn");
            Assert.Equal(new[] { "http://in.example/ada" }, Urls);
        }

        [Fact]
        public void CardWithAVideoShowsOverTheVideoOnceItPlays()
        {
            // With a video the card stays hidden until the video plays; once lost, both the card
            // and the video move to the canvas.
            Scan(Card + ",\"video\":\"" + Video("v") + "\"", 0.5f);
            Assert.False(Active("ImageTarget/BusinessListing3D"));
            Run("wait 1");
            Assert.True(Active("ImageTarget/BusinessListing3D"));
            Assert.Contains(" playing ", Line("ImageTarget/Video"));
            Run("hide", "wait 0.1");
            Assert.False(Active("ImageTarget/BusinessListing3D"));
            Assert.True(Active("Canvas/BusinessListing"));
            Assert.True(Active("Canvas/VideoView"));
        }

        [Fact]
        public void ObserverInteractiveCardUsesTheObserverSet()
        {
            // Observer mode uses the Observer-suffixed card on the trigger and on the canvas, so
            // the plain ones stay off; each Call opens the number once.
            Settings.Observer = true;
            Scan(Card);
            Assert.False(Active("ImageTarget/BusinessListing3D"));
            Run("tap ImageTarget/BusinessListing3DObserver/Call", "hide", "wait 0.1");
            Assert.False(Active("Canvas/BusinessListing"));
            Run("click Canvas/BusinessListingObserver/Call");
            Assert.Equal(new[] { "tel:+15550100", "tel:+15550100" }, Urls);
        }

        [Fact]
        public void LocalModelAppearsAndItsLogoOpensTheLink()
        {
            Scan("\"type\":\"local\",\"arContentUrl\":\"obdanor\"");
            Assert.True(Active("Canvas/BackButton"));
            Run("click ImageTarget/LocalModels/Obdanor/Logo");
            Assert.Equal(new[] { "http://www.obdanor.example" }, Urls);
            Run("hide", "wait 0.1");
            Assert.False(Active("ImageTarget/LocalModels/Obdanor"));
        }

        [Fact]
        public void BackButtonHidesTheContentAndScanningResumes()
        {
            Model("globe");
            CloudRecoBehaviour cloud = Find("CloudRecognition").GetComponent<CloudRecoBehaviour>();
            // Cloud recognition is off while content is shown; back turns it on, clears the model
            // and lets the next trigger show.
            Assert.False(cloud.CloudRecoEnabled);
            Run("click Canvas/BackButton");
            Assert.True(cloud.CloudRecoEnabled);
            Assert.False(Active(Models + "Globe"));
            Assert.False(Active("Canvas/BackButton"));
            Show("c", "{" + Card + "}");
            Assert.True(Active("ImageTarget/BusinessListing3D"));
        }

        [Fact]
        public void TurkeyTalksWhileItsAudioSoundsAndATapMakesItTalkAgain()
        {
            // A 1-second given clip makes the turkey talk while it sounds; after it ends only
            // HasAudio stays, and a tap restarts the clip and the talking.
            Scan("\"type\":\"3d\",\"model\":\"turkey\",\"audio\":\"" + Wav("gobble", 1) + "\"", 0.5f);
            Assert.Contains("; animator HasAudio Talk; sound gobble.wav", Line(Models + "Turkey"));
            Run("wait 1");
            Assert.EndsWith("; animator HasAudio", Line(Models + "Turkey"));
            Run("tap " + Models + "Turkey");
            Assert.Contains("; animator HasAudio Talk; sound gobble.wav playing 0/1 s", Line(Models + "Turkey"));
        }

        [Fact]
        public void TurkeyWithAnUnreachableAudioPlaysItsDefault()
        {
            // An unreachable audio falls back to the default gobble, without the HasAudio flag.
            Scan("\"type\":\"3d\",\"model\":\"turkey\",\"audio\":\"file:///missing.wav\"", 0.5f);
            Assert.Contains("; sound gobble playing", Line(Models + "Turkey"));
            Assert.DoesNotContain("HasAudio", Line(Models + "Turkey"));
        }

        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public void TurkeyTauntsWhenIdle(bool givenAudio)
        {
            if (givenAudio)
                Scan("\"type\":\"3d\",\"model\":\"turkey\",\"audio\":\"" + Wav("gobble", 1) + "\"");
            else
                Model("turkey");
            Animator turkey = Part<Animator>(Models + "Turkey");
            // No taunt after 18 s idle; by 20 s without audio, or 21 s with the 1-second clip, it
            // taunts, and 5.3 s later it has stopped.
            Run("wait 18");
            Assert.False(turkey.GetBool("Taunt"));
            Run(givenAudio ? "wait 3" : "wait 2");
            Assert.True(turkey.GetBool("Taunt"));
            Run("wait 5.3");
            Assert.False(turkey.GetBool("Taunt"));
        }

        [Fact]
        public void ElfIdlesSleepsAndWakes()
        {
            // The elf idles in Take001, plays Sleep and Wake on those messages, and is back in
            // Take001 1.6 s after waking.
            Model("Leprechaun", 0.2f);
            string elf = Models + "Leprechaun";
            Assert.EndsWith("; animation Take001", Line(elf));
            Run("send " + elf + " Sleep");
            Assert.EndsWith("; animation Sleep", Line(elf));
            Run("send " + elf + " Wake");
            Assert.EndsWith("; animation Wake", Line(elf));
            Run("wait 1.6");
            Assert.EndsWith("; animation Take001", Line(elf));
        }

        [Fact]
        public void MolecularSpinsAndATapTogglesExpand()
        {
            Model("molecular");
            Transform molecular = Find(Models + "Molecular").transform;
            float start = molecular.localEulerAngles.y;
            Run("wait 1");
            // The molecule turns about 2 degrees about y in one second and the globe about 5
            // degrees about z.
            Assert.InRange(molecular.localEulerAngles.y - start, 1.9f, 2.1f);
            Run("tap " + Models + "Molecular");
            Assert.True(Part<Animator>(Models + "Molecular").GetBool("Expand"));
            Run("tap " + Models + "Molecular");
            Assert.False(Part<Animator>(Models + "Molecular").GetBool("Expand"));
        }

        [Fact]
        public void RotatorTurnsTheGlobe()
        {
            Model("globe");
            Transform globe = Find(Models + "Globe").transform;
            float start = globe.localEulerAngles.z;
            Run("wait 1");
            Assert.InRange(globe.localEulerAngles.z - start, 4.9f, 5.1f);
        }

        [Fact]
        public void LightControllerTapTogglesTheLightEffectAndSound()
        {
            Model("lumispa");
            string lumispa = Models + "Lumispa";
            Assert.False(Active(lumispa + "/LightObjects"));
            Run("tap " + lumispa);
            Assert.True(Active(lumispa + "/LightObjects"));
            Assert.True(Part<Animation>(lumispa).IsPlaying("Glow"));
            Assert.Contains("sound lumispa playing", Line(lumispa + "/LumispaSound"));
            Run("tap " + lumispa);
            Assert.False(Active(lumispa + "/LightObjects"));
            Assert.False(Part<Animation>(lumispa).isPlaying);
            Assert.Equal("", Line(lumispa + "/LumispaSound"));
        }

        [Fact]
        public void PlantIsDraggedOverThePlane()
        {
            Model("plant");
            Transform plant = Find(Models + "Plant").transform;
            Vector3 start = plant.position;
            // Dragging right and up moves the plant along x and z with its height unchanged; the
            // move after mouse up must not disturb that.
            Run("mouse down 540 960", "mouse move 640 860", "mouse up 640 860", "mouse move 300 300");
            Assert.True(plant.position.x > start.x);
            Assert.Equal(start.y, plant.position.y);
            Assert.NotEqual(start.z, plant.position.z);
        }

        [Theory]
        [InlineData("lookin", "InsideView", -1)]
        [InlineData("lookout", "OutsideView", 1)]
        public void ViewTurnsWithTheGyroscopeAndResets(string model, string node, int sign)
        {
            Model(model);
            Transform view = Find(Models + node).transform;
            Run("gyro 0 0.2 0", "wait 1", "gyro 0 0 0");
            // Mapping the angle into -180..180 lets a negative turn compare directly: 349.5 + 180
            // = 529.5, % 360 = 169.5, - 180 = -10.5.
            Assert.InRange((view.localEulerAngles.y + 180) % 360 - 180, sign * 10.5f - 0.5f, sign * 10.5f + 0.5f);
            // The Reset message must put the view back to zero rotation.
            Run("send " + Models + node + " Reset");
            Assert.Equal(Vector3.zero, view.localEulerAngles);
        }

        [Fact]
        public void StreetModelTakesItsFixedPose()
        {
            Model("streetModel");
            Assert.EndsWith("mesh streetModel turned (0, 90, 0) scaled (0.5, 0.5, 0.5)", Line(Models + "streetModel"));
        }

        [Fact]
        public void ToastFadesOutAfterItsDelay()
        {
            Scan("\"type\":\"3d\"", 0.1f);
            Image toast = Part<Image>("Canvas/MessageBox/Toast");
            // The toast stays fully opaque for 1.8 s, is partly faded by 2.3 s with its text
            // fading at the same alpha, and is gone by 3.3 s.
            Run("wait 1.8");
            Assert.Equal(1f, toast.color.a);
            Run("wait 0.5");
            Assert.InRange(toast.color.a, 0.05f, 0.95f);
            Assert.Equal(toast.color.a, Part<Text>("Canvas/MessageBox/Toast/Text").color.a, 3);
            Run("wait 1");
            Assert.False(Active("Canvas/MessageBox/Toast"));
            Run("hide");
            // A new toast must start with its text fully opaque again rather than keep the faded
            // alpha.
            Show("t", "{\"type\":\"3d\"}", 0.1f);
            Assert.Equal(1f, Part<Text>("Canvas/MessageBox/Toast/Text").color.a);
        }

        [Theory]
        [InlineData(false, "VideoWebsiteButton", "VideoWebsiteButtonObserver")]
        [InlineData(true, "VideoWebsiteButtonObserver", "VideoWebsiteButton")]
        public void VideoWebsiteButtonFollowsTheObserverSetting(bool observer, string shown, string hidden)
        {
            // The Observer setting decides which of the two video website buttons appears; the
            // other stays off.
            Settings.Observer = observer;
            Scan("\"type\":\"video\",\"arContentUrl\":\"" + Video("v") + "\",\"website\":\"shop.example/v\"", 1.5f);
            Assert.False(Active("Canvas/" + hidden));
            Run("click Canvas/" + shown);
            Assert.Equal(new[] { "http://shop.example/v" }, Urls);
        }

        [Fact]
        public void LearnMoreInTheLibraryOpensTheTriggersWebsite()
        {
            Scan("\"type\":\"image_gallery\",\"website\":\"shop.example/g\",\"gallery\":[{\"imageUrl\":\"" + Png("a", 2, 2) + "\"}]");
            // The library's Learn More opens the website of the trigger shown last.
            Run("click Canvas/SettingsButton", "click Canvas/Settings/Library", "wait 0.1", "click Canvas/Library/LearnMore");
            Assert.Equal(new[] { "http://shop.example/g" }, Urls);
        }

        [Theory]
        [InlineData("\"type\":\"3d\",\"model\":\"globe\"", true)]
        [InlineData(Card, false)]
        public void HeritageButtonsShowWithContentButNotWithACard(string json, bool shown)
        {
            // With Heritage on the buttons appear with content but not with a card.
            Settings.Heritage = true;
            Scan(json);
            Assert.Equal(shown, Active("Canvas/HeritageButtons"));
            if (shown)
            {
                Run("click Canvas/HeritageButtons/Visit");
                Assert.Equal(new[] { "https://www.heritage.example/visit" }, Urls);
            }
        }

        [Fact]
        public void SupportSendsAMailWithTheAppDetails()
        {
            StartScanning();
            Run("click Canvas/SettingsButton", "click Canvas/Settings/Support");
            string url = Assert.Single(Urls);
            Assert.StartsWith("mailto:support@example.com?subject=Issue%20Report&body=", url);
            // The body is URL-escaped, so it is unescaped before checking its lines; spaces must
            // appear as %20, never as "+".
            Assert.Contains("App Name: AR Viewer\n\nApp Version: 1.0.0\n\nDevice Model: Phone", System.Uri.UnescapeDataString(url));
            Assert.DoesNotContain("+", url);
        }

        [Fact]
        public void AndroidResultResetsTheContent()
        {
            Model("globe");
            // The Android result message must take down the shown content and its back button.
            Run("send AndroidVideoResult Result done");
            Assert.False(Active(Models + "Globe"));
            Assert.False(Active("Canvas/BackButton"));
        }
    }
}
