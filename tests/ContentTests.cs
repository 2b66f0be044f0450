/*
 * Exercises the content types a recognized trigger can carry: audio, translation, images, videos,
 * the youtube_video types, movie listings, websites and full-screen images. Every test starts
 * scanning, writes the trigger's JSON through Show, advances the host clock with wait commands,
 * and then checks active objects, component state, the text that look returns, the opened URLs and
 * the log. The seconds given to Show decide whether content has finished loading before a check or
 * a hide, which is why several theories run one case below and one above the load time.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Video;
using Vuforia;
using Xunit;

namespace Tests
{
    public class ContentTests : AppTest
    {
        /// <summary>
        /// Lets JSON be written with single quotes inside C# strings; every apostrophe, including
        /// one inside a value, becomes a double quote.
        /// </summary>
        static string J(string json) { return json.Replace('\'', '"'); }

        /// <summary>
        /// Shows a trigger with a 5-second tone; extra is spliced in before the closing brace, so
        /// it must start with a comma.
        /// </summary>
        AudioSource StartAudio(string extra = "", float seconds = 1.5f)
        {
            StartScanning();
            Show("audio", J("{'type':'audio','arContentUrl':'" + Wav("a", 5) + "'" + extra + "}"), seconds);
            return Find("ImageTarget/Audio").GetComponent<AudioSource>();
        }

        [Fact]
        public void AudioPlaysWithItsControlsAndWebsiteButton()
        {
            // After only 0.5 s the clip is still loading and the loader is up; the following wait
            // 1 brings the total to 1.5 s, when playback has begun.
            AudioSource source = StartAudio(",'website':'www.example.com'", 0.5f);
            Assert.True(Active("Canvas/AudioLoader"));
            Run("wait 1");
            Assert.True(source.isPlaying);
            Assert.False(Active("Canvas/AudioLoader"));
            Assert.True(Active("ImageTarget/Audio/Controls") && Active("Canvas/AudioControls") && Active("Canvas/BackButton"));
            Run("tap ImageTarget/Audio/WebsiteButton");
            Assert.Equal(new[] { "http://www.example.com" }, Urls);
            Run("hide", "click Canvas/BackButton");
            Show("audio", J("{'type':'audio','arContentUrl':'" + Wav("b", 5) + "'}"), 1.5f);
            Assert.True(Active("ImageTarget/Audio/Controls"));
            Assert.False(Active("ImageTarget/Audio/WebsiteButton"));
            // The second clip lasts 5 s, so after 1.5 s of loading plus 5 s of waiting it has
            // ended and the source has stopped.
            Run("wait 5");
            Assert.False(source.isPlaying);
            // The two audio shows so far must leave exactly two "Clip is reloading" lines in the
            // log.
            Assert.Equal(2, Debug.Lines.Count(l => l == "Clip is reloading"));
            Run("click Canvas/BackButton");
            // A file URL with nothing behind it takes the failed-load path: the loader goes away
            // and the connection error is logged.
            Show("audio", J("{'type':'audio','arContentUrl':'file:///missing.wav'}"), 1.5f);
            Assert.False(Active("Canvas/AudioLoader"));
            Assert.True(Logged("error: Cannot connect to destination host"));
        }

        /// <summary>
        /// With 0.5 s the clip is still loading when the trigger is lost, so nothing stays; with
        /// 1.5 s it has loaded and moves under the camera's full-screen placeholder, still playing,
        /// with a back button.
        /// </summary>
        [Theory]
        [InlineData(0.5f, false)]
        [InlineData(1.5f, true)]
        public void AudioLostBeforeLoadingHidesItAfterLoadingKeepsItOnScreen(float seconds, bool loaded)
        {
            StartAudio("", seconds);
            Run("hide", "wait 0.5");
            Assert.False(Active("ImageTarget/Audio"));
            Assert.Equal(loaded, Active("ARCamera/FullscreenPlaceholder/Audio"));
            Assert.Equal(loaded, Screen().Contains("ARCamera/FullscreenPlaceholder/Audio: sound playing"));
            Assert.Equal(loaded, Active("Canvas/BackButton"));
        }

        [Fact]
        public void AudioPlayPauseButtonPausesAndResumesTheSoundAndWave()
        {
            AudioSource source = StartAudio();
            const string button = "Canvas/AudioControls/PlayPause";
            // Pausing must stop both the sound and the wave animation, and the button image then
            // shows play, the action a click would take next.
            ImageAnimation wave = Find("Canvas/AudioControls/Wave").GetComponent<ImageAnimation>();
            Run("click " + button, "wait 0.3");
            Assert.False(source.isPlaying || wave.enabled);
            Assert.Contains(button + ": image play ", Screen());
            Run("click " + button, "wait 0.3");
            Assert.True(source.isPlaying && wave.enabled);
            Assert.Contains(button + ": image pause ", Screen());
        }

        [Fact]
        public void AudioPlayPauseOnTheTriggerPausesThenResumesAndHides()
        {
            AudioSource source = StartAudio();
            const string button = "ImageTarget/Audio/Controls/PlayPause";
            SpriteAnimation sheet = Find("ImageTarget/Audio").GetComponent<SpriteAnimation>();
            Run("tap " + button, "wait 0.3");
            Assert.False(source.isPlaying || sheet.enabled);
            Assert.Contains(button + ": mesh Play", Screen());
            Run("tap " + button, "wait 0.3");
            Assert.True(source.isPlaying && sheet.enabled);
            Assert.False(Active(button));
        }

        /// <summary>
        /// Each row gives the mute command, the screen text while muted and the volume after
        /// unmuting: the canvas mute locks its slider and returns to the 0.4 set earlier, the
        /// trigger's button returns to 1.
        /// </summary>
        [Theory]
        [InlineData("click Canvas/AudioControls/Mute", "Canvas/AudioControls/Volume: slider 0.05 (locked)", 0.4f)]
        [InlineData("tap ImageTarget/Audio/Controls/MuteUnmute", "ImageTarget/Audio/Controls/MuteUnmute: mesh Unmute", 1f)]
        public void AudioMuteSilencesAndUnmuteRestoresTheVolume(string mute, string muted, float restored)
        {
            AudioSource source = StartAudio();
            Run("set Canvas/AudioControls/Volume 0.4");
            Assert.Equal(0.4f, source.volume, 3);
            Run(mute);
            Assert.Equal(0f, source.volume);
            Assert.Contains(muted, Screen());
            Run(mute);
            Assert.Equal(restored, source.volume, 3);
        }

        [Fact]
        public void TranslationShowsLanguagesWithAClipAndSwitchesClips()
        {
            StartScanning();
            // Languages given as 'false' get no button; English has a 3-second clip and Spanish a
            // 5-second one, so clip length shows which language plays.
            Show("tr", J("{'type':'translation','english':'" + Wav("en", 3) + "','spanish':'" + Wav("es", 5) + "','french':'false','japanese':'false','portuguese':'false'}"), 1.5f);
            const string langs = "ImageTarget/Translation/Languages/";
            AudioSource source = Find("ImageTarget/Translation").GetComponent<AudioSource>();
            Assert.True(source.isPlaying);
            Assert.Equal(3f, source.clip.length, 2);
            Assert.False(Active(langs + "French"));
            // The playing language's button cannot be pressed; the other line ends right after
            // "button", so it carries no such suffix.
            Assert.Contains(langs + "English: image English 64x64; button (cannot be pressed)", Screen());
            Assert.Contains(langs + "Spanish: image Spanish 64x64; button\n", Screen());
            Run("click " + langs + "Spanish", "wait 1.5");
            Assert.True(source.isPlaying);
            Assert.Equal(5f, source.clip.length, 2);
            Assert.Contains(langs + "Spanish: image Spanish 64x64; button (cannot be pressed)", Screen());
            Run("click " + langs + "English", "wait 1.5");
            Assert.Equal(3f, source.clip.length, 2);
        }

        [Fact]
        public void ImageIsPlacedTurnedAndScaledOnTheTrigger()
        {
            StartScanning();
            Show("image", J("{'type':'image','arContentUrl':'" + Png("i", 40, 20) + "','website':'shop.example/img','location':{'x':50,'y':50,'width':200,'height':100,'cWidth':400,'cheight':400,'angle':90}}"));
            // The expected position, rotation and scale are what the host reports for a 200x100
            // box at (50, 50) on a 400x400 canvas turned by 90.
            Assert.Contains("ImageTarget/Image: mesh Image texture 40x20 at (-0.13, 0, 0.25) turned (0, 270, 0) scaled (0.05, 0, 0.03)", Screen());
            Texture texture = Find("Canvas/ImageView").GetComponent<RawImage>().texture;
            Assert.Equal(40, texture.width);
            // The 2D view and the trigger mesh must use the very same texture object.
            Assert.Same(texture, Part<Renderer>("ImageTarget/Image").material.mainTexture);
            Assert.True(Active("Canvas/BackButton"));
            Run("hide", "wait 0.1", "click Canvas/ImageWebsiteButton");
            Assert.Equal(new[] { "http://shop.example/img" }, Urls);
            Run("click Canvas/BackButton");
            // Unity's Object bool conversion is false for a destroyed object, so this checks that
            // going back destroyed the downloaded texture.
            Assert.False(texture);
            Show("image", J("{'type':'image','arContentUrl':'" + Png("i", 40, 20) + "'}"));
            Run("hide", "wait 0.1");
            Assert.True(Active("Canvas/ImageView"));
            Assert.False(Active("Canvas/ImageWebsiteButton"));
        }

        /// <summary>
        /// At 0 s the image has not loaded when the trigger is lost, so neither the mesh nor the 2D
        /// view remains; after 1 s both remain with the back button.
        /// </summary>
        [Theory]
        [InlineData(0f, false)]
        [InlineData(1f, true)]
        public void ImageLostBeforeLoadingHidesItAfterLoadingShowsItIn2D(float seconds, bool loaded)
        {
            StartScanning();
            Show("image", J("{'type':'image','arContentUrl':'" + Png("i", 40, 20) + "'}"), seconds);
            Run("hide", "wait 0.5");
            Assert.Equal(loaded, Active("ImageTarget/Image"));
            Assert.Equal(loaded, Screen().Contains("Canvas/ImageView: texture 40x20"));
            Assert.Equal(loaded, Active("Canvas/BackButton"));
        }

        [Theory]
        [InlineData("video")]
        [InlineData("image_gif")]
        public void VideoFadesInOnTheTriggerAndShowsIn2DWhenLost(string type)
        {
            StartScanning();
            string url = Video("v");
            Show("clip", J("{'type':'" + type + "','arContentUrl':'" + url + "','website':'www.example.com'}"), 1.2f);
            // At 1.2 s the video mesh is still at alpha 0; 1.5 s later it has faded in, turned,
            // scaled and plays the given URL.
            Assert.Contains("ImageTarget/Video: mesh Video alpha 0 ", Screen());
            Run("wait 1.5");
            Assert.Contains("ImageTarget/Video: mesh Video turned (0, 180, 0) scaled (0.1, 0, 0.06); video " + url + " playing", Screen());
            // Once the trigger is lost the video moves to the 1280x720 canvas view and the player
            // keeps playing.
            Run("click Canvas/VideoWebsiteButton", "hide", "wait 0.2");
            Assert.Equal(new[] { "http://www.example.com" }, Urls);
            Assert.Contains("Canvas/VideoView: texture 1280x720", Screen());
            Assert.True(Part<VideoPlayer>("ImageTarget/Video").isPlaying);
        }

        [Fact]
        public void VideoTapShowsControlsOnlyOnTheLoadedTriggerAndPlayPauseWorks()
        {
            StartScanning();
            Show("clip", J("{'type':'video','arContentUrl':'" + Video("v") + "'}"), 0.5f);
            const string video = "ImageTarget/Video", playPause = video + "/PlayPause";
            // At 0.5 s the video has not loaded, so a tap brings up no controls.
            Run("tap " + video);
            Assert.False(Active(playPause));
            Run("wait 1", "tap " + video);
            Assert.True(Active(playPause) && Active(video + "/MuteUnmute") && Active(video + "/Expand"));
            Run("tap " + playPause);
            Assert.False(Part<VideoPlayer>(video).isPlaying);
            Assert.Contains(playPause + ": mesh Play", Screen());
            // Resuming hides the controls again; later taps toggle only the expand button, and
            // after a hide taps bring up nothing.
            Run("tap " + playPause);
            Assert.True(Part<VideoPlayer>(video).isPlaying);
            Assert.False(Active(playPause) || Active(video + "/Expand"));
            Run("tap " + video);
            Assert.True(Active(video + "/Expand"));
            Run("tap " + video);
            Assert.False(Active(video + "/Expand"));
            Run("hide", "wait 0.2", "tap " + video);
            Assert.False(Active(playPause) || Active(video + "/Expand"));
        }

        [Theory]
        [InlineData("video_full_screen", "www.example.com")]
        [InlineData("image_gif_fullscreen", null)]
        public void FullScreenVideoPlaysFullScreen(string type, string website)
        {
            StartScanning();
            Show("clip", J("{'type':'" + type + "','arContentUrl':'" + Video("v") + "'" + (website == null ? "" : ",'website':'" + website + "'") + "}"), 1.5f);
            Assert.Contains("Canvas/FullscreenVideo: texture 1280x720", Screen());
            Assert.True(Part<VideoPlayer>("ImageTarget/Video").isPlaying);
            // The website button exists only when the trigger has a website; clicking it when
            // absent must open no URL.
            Assert.Equal(website != null, Active("Canvas/FullscreenVideo/WebsiteButton"));
            Run("click Canvas/FullscreenVideo/WebsiteButton");
            Assert.Equal(website == null ? new string[0] : new[] { "http://" + website }, Urls);
        }

        /// <summary>
        /// Each row names the view and controls that take over when the trigger is lost, the button
        /// that switches views and the screen text expected after switching.
        /// </summary>
        [Theory]
        [InlineData("youtube_video", "Canvas/YoutubeVideo2D", "Canvas/YoutubeVideo2D/Youtube2DControls", "Expand", "Canvas/YoutubeFullScreen: texture 1280x720")]
        [InlineData("youtube_video_full_screen", "Canvas/YoutubeFullScreen", "Canvas/YoutubeControls", "Minimize", "ImageTarget/YoutubePlayer: mesh YoutubePlayer texture 1280x720")]
        public void YoutubePlaysIn2DOrFullScreenWithItsControls(string type, string view, string controls, string toggle, string shown)
        {
            StartScanning();
            Show("yt", J("{'type':'" + type + "','arContentUrl':'" + Video("v") + "'}"), 0.5f);
            // Only youtube_video shows the player mesh on the tracked trigger; neither type opens
            // the 2D view until the trigger is lost.
            Assert.Equal(type == "youtube_video", Screen().Contains("ImageTarget/YoutubePlayer: mesh YoutubePlayer texture 1280x720"));
            Assert.False(Active("Canvas/YoutubeVideo2D"));
            Run("hide", "wait 0.2");
            VideoPlayer player = Part<VideoPlayer>("ImageTarget/YoutubePlayer");
            Assert.True(player.isPlaying && Active(controls));
            Assert.Contains(view + ": texture 1280x720", Screen());
            Run("click " + controls + "/PlayPause");
            Assert.False(player.isPlaying);
            Run("click " + controls + "/PlayPause", "click " + controls + "/" + toggle, "wait 0.1");
            Assert.True(player.isPlaying);
            Assert.Contains(shown, Screen());
            // Minimize closes the full-screen view; only youtube_video then returns to its 2D
            // controls, so the other row ends here.
            Run("click Canvas/YoutubeControls/Minimize", "wait 0.1");
            Assert.False(Active("Canvas/YoutubeFullScreen"));
            Assert.Equal(type == "youtube_video", Active("Canvas/YoutubeVideo2D/Youtube2DControls/PlayPause"));
            if (type != "youtube_video")
                return;
            // Expanding and then pressing Back closes every youtube view and brings the scan
            // button back.
            Run("click " + controls + "/Expand", "wait 0.1", "click Canvas/YoutubeControls/Back");
            Assert.False(Active("Canvas/YoutubeVideo2D") || Active(controls) || Screen().Contains("Youtube2D"));
            Assert.True(Active("Canvas/ScanButton"));
        }

        [Fact]
        public void MovieListingShowsOverTheVideoAndOpensItsLinks()
        {
            StartScanning();
            // The "87%" value becomes a bar fill of 0.87; at 0.5 s the listing is still hidden and
            // appears once the video plays.
            Show("movie", J("{'type':'movie','arContentUrl':'" + Video("v") + "','rating':'PG-13','tomatometer':'87%','ticketsURL':'https://tickets.example/m','rtURL':'https://reviews.example/m'}"), 0.5f);
            Assert.False(Active("Canvas/MovieListing"));
            Run("wait 1");
            string screen = Screen();
            Assert.True(Part<VideoPlayer>("ImageTarget/Video").isPlaying);
            Assert.Contains("Canvas/MovieListing/Rating: text \"PG-13\"", screen);
            Assert.Contains("Canvas/MovieListing/Tomatometer: text \"87%\"", screen);
            Assert.Contains("Canvas/MovieListing/Bar: image fill 0.87", screen);
            Run("click Canvas/MovieListing/Tickets", "click Canvas/MovieListing/Reviews");
            Assert.Equal(new[] { "https://tickets.example/m", "https://reviews.example/m" }, Urls);
        }

        [Theory]
        [InlineData("www.example.com/page", "http://www.example.com/page")]
        [InlineData("https://example.com/a", "https://example.com/a")]
        public void WebsiteOpensAndScanningResumes(string website, string opened)
        {
            StartScanning();
            Show("site", J("{'type':'website','website':'" + website + "'}"), 0.5f);
            Assert.Equal(new[] { opened }, Urls);
            Assert.True(Find("CloudRecognition").GetComponent<CloudRecoBehaviour>().CloudRecoEnabled);
        }

        [Theory]
        [InlineData(null)]
        [InlineData("shop.example")]
        public void FullScreenImageFitsItsAspectWithBackOrWebsiteButton(string website)
        {
            StartScanning();
            Show("full", J("{'type':'image_full_screen','arContentUrl':'" + Png("i", 40, 20) + "'" + (website == null ? "" : ",'website':'" + website + "'") + "}"));
            const string content = "Canvas/FullScreenImage/Scroll/Viewport/Content", button = "Canvas/FullScreenImage/TopPannel/Buttons/WebsiteButton";
            Assert.Contains(content + ": texture 40x20", Screen());
            // The 40x20 image gives an aspect ratio of 40 / 20 = 2 for the fitter.
            Assert.Equal(2f, Find(content).GetComponent<AspectRatioFitter>().aspectRatio);
            Assert.False(Active("Canvas/FullScreenImage/Loader") || Active("Canvas/ScanButton"));
            // Without a website the shared back button shows; with one, the top panel's website
            // button shows instead and its own Back closes the view.
            Assert.Equal(website == null, Active("Canvas/BackButton"));
            Assert.Equal(website != null, Active(button));
            Run("click " + button);
            Assert.Equal(website == null ? new string[0] : new[] { "http://" + website }, Urls);
            Run("hide", "wait 0.1", "click " + (website == null ? "Canvas/BackButton" : "Canvas/FullScreenImage/TopPannel/Back"));
            Assert.False(Active("Canvas/FullScreenImage"));
            // A second trigger without a website must not carry over the top panel from the first.
            Show("full", J("{'type':'image_full_screen','arContentUrl':'" + Png("j", 30, 30) + "'}"));
            Assert.Contains(content + ": texture 30x30", Screen());
            Assert.False(Active("Canvas/FullScreenImage/TopPannel"));
        }
    }
}
