// Plain stand-in for the Unity engine: audio clips (WAV decoded with NAudio) and a silent AudioSource on the game clock.
using System;
using System.IO;
using NAudio.Wave;

namespace UnityEngine
{
    public sealed class AudioClip : Object
    {
        float[] data;

        AudioClip()
        {
        }

        public int samples { get; private set; }
        public int channels { get; private set; }
        public int frequency { get; private set; }
        public float length { get { return frequency > 0 ? (float)samples / frequency : 0f; } }

        /// <summary>
        /// The stream flag is ignored; samples are always held in memory.
        /// </summary>
        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
        {
            return new AudioClip
            {
                name = name,
                samples = lengthSamples,
                channels = channels,
                frequency = frequency,
                data = new float[lengthSamples * channels]
            };
        }

        /// <summary>
        /// Always returns true, where Unity can return false when the clip's samples cannot be
        /// read.
        /// </summary>
        public bool GetData(float[] data, int offsetSamples)
        {
            int start = offsetSamples * channels;
            int count = Math.Max(0, Math.Min(data.Length, this.data.Length - start));
            Array.Copy(this.data, start, data, 0, count);
            return true;
        }

        public bool SetData(float[] data, int offsetSamples)
        {
            int start = offsetSamples * channels;
            int count = Math.Max(0, Math.Min(data.Length, this.data.Length - start));
            Array.Copy(data, 0, this.data, start, count);
            return true;
        }

        internal float Sample(int index, int channel)
        {
            return data[index * channels + Math.Min(channel, channels - 1)];
        }

        internal static AudioClip FromWav(byte[] bytes)
        {
            try
            {
                using (var reader = new WaveFileReader(new MemoryStream(bytes)))
                {
                    var provider = reader.ToSampleProvider();
                    int channels = reader.WaveFormat.Channels;
                    var all = new float[reader.Length / Math.Max(1, reader.WaveFormat.BitsPerSample / 8)];
                    int read = 0, n;
                    while (read < all.Length && (n = provider.Read(all.AsSpan(read))) > 0)
                    {
                        read += n;
                    }
                    var clip = Create("", read / channels, channels, reader.WaveFormat.SampleRate, false);
                    Array.Copy(all, clip.data, clip.data.Length);
                    return clip;
                }
            }
            catch (Exception)
            {
                return null;
            }
        }
    }

    /// <summary>
    /// Makes no sound: playback is only a position that reading isPlaying or time advances by game
    /// time.
    /// </summary>
    public class AudioSource : Behaviour
    {
        AudioClip current;
        float position;
        float startedAt;
        bool playing;
        bool paused;
        float level = 1f;

        public bool loop;
        public bool mute;

        public float volume
        {
            get { return level; }
            set { level = Mathf.Clamp01(value); }
        }

        public AudioClip clip
        {
            get { return current; }
            set
            {
                if (current != value)
                {
                    playing = false;
                    paused = false;
                    position = 0f;
                }
                current = value;
            }
        }

        public bool isPlaying
        {
            get
            {
                Advance();
                return playing;
            }
        }

        public float time
        {
            get
            {
                Advance();
                return position;
            }
            set
            {
                Advance();
                position = current == null ? 0f : Mathf.Clamp(value, 0f, current.length);
                startedAt = Time.time;
            }
        }

        void Advance()
        {
            if (!isActiveAndEnabled)
            {
                Stop();
            }
            if (!playing)
            {
                return;
            }
            float length = current == null ? 0f : current.length;
            position += Time.time - startedAt;
            startedAt = Time.time;
            if (position < length)
            {
                return;
            }
            if (loop && length > 0f)
            {
                position %= length;
                return;
            }
            playing = false;
            position = 0f;
        }

        public void Play()
        {
            if (!isActiveAndEnabled)
            {
                Debug.LogWarning("Can not play a disabled audio source");
                return;
            }
            if (isPlaying)
            {
                position = 0f;
            }
            playing = current != null && current.samples > 0;
            paused = false;
            startedAt = Time.time;
        }

        public void Pause()
        {
            paused |= isPlaying;
            playing = false;
        }

        public void UnPause()
        {
            if (paused)
            {
                paused = false;
                playing = true;
                startedAt = Time.time;
            }
        }

        public void Stop()
        {
            playing = false;
            paused = false;
            position = 0f;
        }

        /// <summary>
        /// Fills the buffer from the clip's own samples ending at the current position, scaled by
        /// volume, instead of Unity's output of the source; a channel past the clip's last reads
        /// the last one.
        /// </summary>
        public void GetOutputData(float[] samples, int channel)
        {
            Array.Clear(samples, 0, samples.Length);
            if (!isPlaying || mute)
            {
                return;
            }
            int end = (int)(position * current.frequency);
            for (int i = 0; i < samples.Length; i++)
            {
                int index = end - samples.Length + i;
                if (loop)
                {
                    index = ((index % current.samples) + current.samples) % current.samples;
                }
                if (index >= 0 && index < current.samples)
                {
                    samples[i] = current.Sample(index, channel) * level;
                }
            }
        }
    }
}
