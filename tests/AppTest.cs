// Shared setup for the tests: the host's settings and scenes on a fresh data folder, trigger files and tiny media.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    /// <summary>
    /// Each test gets its own instance and so its own temporary folder; xUnit calls Dispose once
    /// the test ends.
    /// </summary>
    public abstract class AppTest : IDisposable
    {
        protected readonly string Dir = Path.Combine(Path.GetTempPath(), "apptest-" + Guid.NewGuid().ToString("N"));
        protected readonly Host.Settings Settings;
        IDisposable web;

        protected AppTest()
        {
            // Tests may change Settings fields after this constructor and before calling Start,
            // which passes them to Host.Configure.
            Directory.CreateDirectory(Path.Combine(Dir, "targets"));
            Settings = new Host.Settings { DataFolder = Path.Combine(Dir, "data"), TargetsFolder = Path.Combine(Dir, "targets") };
            // Clearing the static log keeps Logged and log-line counts limited to this test's own
            // output.
            Debug.Lines.Clear();
        }

        protected void Start(string scene = "MainScene")
        {
            Host.Host.Configure(Settings);
            Host.Host.Start(scene);
        }

        protected void StartScanning()
        {
            Start();
            Run("click Tutorial/Screen/Start");
        }

        /// <summary>
        /// Runs each command through the host in order and joins their outputs into one string.
        /// </summary>
        protected static string Run(params string[] commands) { return string.Concat(commands.Select(Host.Host.Run)); }

        protected void Show(string name, string json, float seconds = 1f)
        {
            File.WriteAllText(Path.Combine(Dir, "targets", name + ".json"), json);
            // The invariant culture writes the wait as "1.5" whatever the machine's decimal
            // separator is.
            Run("show " + name, "wait " + seconds.ToString(System.Globalization.CultureInfo.InvariantCulture));
        }

        protected static GameObject Find(string path) { return Host.Host.Find(path); }

        protected static T Part<T>(string path) where T : Component { return Find(path).GetComponent<T>(); }

        /// <summary>
        /// A path that finds no object counts as inactive instead of throwing.
        /// </summary>
        protected static bool Active(string path) { return Find(path)?.activeInHierarchy == true; }

        protected static string Screen() { return Host.Host.Run("look"); }

        protected static bool Logged(string text) { return Debug.Lines.Any(l => l.Contains(text)); }

        protected static List<string> Urls { get { return Application.OpenedUrls; } }

        protected static List<string> Android { get { return AndroidJavaObject.Calls; } }

        protected string Png(string name, int width, int height)
        {
            string path = Path.Combine(Dir, name + ".png");
            File.WriteAllBytes(path, new Texture2D(width, height).EncodeToPNG());
            return "file://" + path;
        }

        protected string Wav(string name, float seconds, float hertz = 440f)
        {
            const int rate = 8000;
            // At 8000 samples a second, 5 seconds gives 40000 mono 16-bit samples, 80000 data
            // bytes and a RIFF size of 36 + 80000 = 80036.
            int count = (int)(seconds * rate);
            string path = Path.Combine(Dir, name + ".wav");
            using (BinaryWriter w = new BinaryWriter(File.Create(path)))
            {
                w.Write("RIFF".ToCharArray());
                w.Write(36 + count * 2);
                w.Write("WAVEfmt ".ToCharArray());
                w.Write(16);
                w.Write((short)1);
                w.Write((short)1);
                w.Write(rate);
                w.Write(rate * 2);
                w.Write((short)2);
                w.Write((short)16);
                w.Write("data".ToCharArray());
                w.Write(count * 2);
                for (int i = 0; i < count; i++)
                    w.Write((short)(8000 * Math.Sin(2 * Math.PI * hertz * i / rate)));
            }
            return "file://" + path;
        }

        protected string Video(string name)
        {
            string path = Path.Combine(Dir, name + ".mp4");
            File.WriteAllBytes(path, new byte[] { 0, 0, 0, 24, 102, 116, 121, 112 });
            return "file://" + path;
        }

        protected void WebServices(string storeVersion = "1.0.0")
        {
            // Binding to port 0 lets the OS pick a free loopback port; the listener is stopped so
            // the web server can take that port.
            TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            web = global::WebServices.WebServer.Start(port, "demo@example.com", "secret", storeVersion);
            // Copying the keys first keeps the loop from enumerating the dictionary it writes;
            // every mapped host is pointed at the local server.
            foreach (string host in Settings.HostMap.Keys.ToList())
                Settings.HostMap[host] = "127.0.0.1:" + port;
        }

        public void Dispose()
        {
            web?.Dispose();
            Engine.Reset();
            // An IOException while deleting is ignored so leftover files do not fail the test.
            try
            {
                Directory.Delete(Dir, true);
            }
            catch (IOException)
            {
            }
        }
    }
}
