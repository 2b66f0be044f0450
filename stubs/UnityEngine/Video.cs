// Plain stand-in for the Unity engine: a VideoPlayer that, once asked to prepare or play, checks its url can be read on the next frame and keeps time on the game clock.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;

namespace UnityEngine.Video
{
    public sealed class VideoClip : Object
    {
    }

    public class VideoPlayer : Behaviour
    {
        static readonly List<VideoPlayer> pending = new List<VideoPlayer>();
        static bool hooked;

        string source;
        bool checkedUrl;
        bool playRequested;
        bool playing;
        double position;
        float startedAt;
        RenderTexture frame;

        public string url
        {
            get { return source; }
            set
            {
                if (source != value)
                {
                    Stop();
                }
                source = value;
            }
        }

        public bool isPrepared { get; private set; }
        public Texture texture { get { return isPrepared ? frame : null; } }

        public bool isPlaying
        {
            get
            {
                Advance();
                return playing;
            }
        }

        public double time
        {
            get
            {
                Advance();
                return position;
            }
            set
            {
                Advance();
                position = Math.Max(0.0, value);
                startedAt = Time.time;
            }
        }

        static void Hook()
        {
            if (hooked)
            {
                return;
            }
            hooked = true;
            Engine.FrameStarted += () =>
            {
                foreach (var player in pending.ToArray())
                {
                    if (!player)
                    {
                        pending.Remove(player);
                    }
                    else if (player.isActiveAndEnabled)
                    {
                        pending.Remove(player);
                        player.Check();
                    }
                }
            };
            Engine.OnReset += pending.Clear;
        }

        public void Prepare()
        {
            Hook();
            if (!pending.Contains(this))
            {
                pending.Add(this);
            }
        }

        public void Play()
        {
            if (!isActiveAndEnabled)
            {
                return;
            }
            playRequested = true;
            if (!isPrepared)
            {
                Prepare();
            }
            if (isPrepared && !playing)
            {
                playing = true;
                startedAt = Time.time;
            }
        }

        public void Pause()
        {
            Advance();
            playing = false;
            playRequested = false;
        }

        public void Stop()
        {
            playing = false;
            playRequested = false;
            position = 0.0;
            isPrepared = false;
            checkedUrl = false;
        }

        void Advance()
        {
            if (!isActiveAndEnabled && (playing || isPrepared))
            {
                Stop();
            }
            if (playing)
            {
                // Playback time keeps growing with the game clock and never stops at the end of a
                // clip, unlike Unity, which stops at the end unless it loops.
                position += Time.time - startedAt;
                startedAt = Time.time;
            }
        }

        void Check()
        {
            if (isPrepared || checkedUrl || string.IsNullOrEmpty(source))
            {
                return;
            }
            checkedUrl = true;
            if (!Readable(source))
            {
                Debug.LogError("VideoPlayer cannot play url: " + source);
                return;
            }
            isPrepared = true;
            if (frame == null)
            {
                // No video is decoded: once the url is readable the texture is always a blank 1280
                // by 720 render texture, whatever the clip's own size, where Unity fills the
                // texture with decoded frames.
                frame = new RenderTexture(1280, 720, 0);
            }
            if (playRequested)
            {
                Play();
            }
        }

        static bool Readable(string address)
        {
            Uri uri;
            if (!Uri.TryCreate(address, UriKind.Absolute, out uri) || (uri.Scheme != "http" && uri.Scheme != "https"))
            {
                return File.Exists(uri != null && uri.IsFile ? uri.LocalPath : address);
            }
            try
            {
                using (var request = new HttpRequestMessage(HttpMethod.Get, WebFetch.MapHost(uri)))
                using (var response = WebFetch.client.Send(request, HttpCompletionOption.ResponseHeadersRead))
                {
                    return (int)response.StatusCode == 200;
                }
            }
            catch (Exception)
            {
                return false;
            }
        }
    }
}
