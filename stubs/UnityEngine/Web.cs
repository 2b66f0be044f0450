// Plain stand-in for the Unity engine: WWW and UnityWebRequest, done at once over HttpClient or from disk.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Text;

namespace UnityEngine
{
    internal class WebResult
    {
        public long code;
        public byte[] data = new byte[0];
        public string error;
        public bool networkError;
    }

    internal static class WebFetch
    {
        internal static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(30) };

        public static WebResult Fetch(string url, string method, byte[] body, string contentType, Dictionary<string, string> headers)
        {
            var result = new WebResult();
            Uri uri;
            bool isHttp = Uri.TryCreate(url, UriKind.Absolute, out uri) && (uri.Scheme == "http" || uri.Scheme == "https");
            try
            {
                if (!isHttp)
                {
                    string path = uri != null && uri.IsFile ? uri.LocalPath : url;
                    if (!File.Exists(path))
                    {
                        result.networkError = true;
                        result.error = "Cannot connect to destination host";
                        return result;
                    }
                    result.data = File.ReadAllBytes(path);
                    result.code = 200;
                    return result;
                }
                return Send(MapHost(uri), method, body, contentType, headers, result);
            }
            catch (Exception e)
            {
                result.networkError = true;
                result.error = e is HttpRequestException h && h.HttpRequestError == HttpRequestError.NameResolutionError
                    ? "Cannot resolve destination host" : "Cannot connect to destination host";
                return result;
            }
        }

        public static Uri MapHost(Uri uri)
        {
            string address;
            if (Engine.HostMap.TryGetValue(uri.Host, out address))
            {
                return new Uri("http://" + address + uri.PathAndQuery);
            }
            return uri;
        }

        static WebResult Send(Uri uri, string method, byte[] body, string contentType, Dictionary<string, string> headers, WebResult result)
        {
            using (var request = new HttpRequestMessage(new HttpMethod(method), uri))
            {
                if (body != null)
                {
                    request.Content = new ByteArrayContent(body);
                    if (contentType != null)
                    {
                        request.Content.Headers.TryAddWithoutValidation("Content-Type", contentType);
                    }
                }
                if (headers != null)
                {
                    foreach (var header in headers)
                    {
                        if (header.Key.StartsWith("Content-", StringComparison.OrdinalIgnoreCase))
                        {
                            if (request.Content == null)
                            {
                                request.Content = new ByteArrayContent(new byte[0]);
                            }
                            request.Content.Headers.Remove(header.Key);
                            request.Content.Headers.TryAddWithoutValidation(header.Key, header.Value);
                        }
                        else
                        {
                            request.Headers.TryAddWithoutValidation(header.Key, header.Value);
                        }
                    }
                }
                using (var response = client.Send(request))
                using (var stream = response.Content.ReadAsStream())
                using (var memory = new MemoryStream())
                {
                    stream.CopyTo(memory);
                    result.data = memory.ToArray();
                    result.code = (long)response.StatusCode;
                    if (result.code >= 400)
                    {
                        result.error = "HTTP/1.1 " + result.code + " " + response.ReasonPhrase;
                    }
                }
            }
            return result;
        }
    }

    public class WWW : CustomYieldInstruction, IDisposable
    {
        readonly WebResult result;
        AudioClip audioClip;
        AssetBundle bundle;

        /// <summary>
        /// Unlike Unity's WWW, which downloads over later frames, this stub finishes the whole
        /// fetch before the constructor returns, so isDone is true at once and keepWaiting is
        /// false.
        /// </summary>
        public WWW(string url) : this(url, WebFetch.Fetch(url, "GET", null, null, null))
        {
        }

        WWW(string url, WebResult result)
        {
            this.url = url;
            this.result = result;
        }

        public static WWW LoadFromCacheOrDownload(string url, int version)
        {
            byte[] cached = Caching.Read(url, version);
            if (cached != null)
            {
                return new WWW(url, new WebResult { code = 200, data = cached });
            }
            var www = new WWW(url);
            if (www.error == null)
            {
                Caching.Write(url, version, www.bytes);
            }
            return www;
        }

        public AssetBundle assetBundle
        {
            get
            {
                if (bundle == null && error == null)
                {
                    bundle = AssetBundle.LoadFromMemory(result.data);
                }
                return bundle;
            }
        }

        public string url { get; private set; }
        public bool isDone { get { return true; } }
        public override bool keepWaiting { get { return false; } }
        public string error { get { return result.error; } }
        public int bytesDownloaded { get { return result.data.Length; } }
        public byte[] bytes { get { return result.data; } }
        public string text { get { return Encoding.UTF8.GetString(result.data); } }

        public Texture2D texture
        {
            get
            {
                var tex = new Texture2D(2, 2);
                if (!tex.LoadImage(result.data))
                {
                    tex = new Texture2D(8, 8);
                }
                return tex;
            }
        }

        public AudioClip GetAudioClip(bool threeD, bool stream)
        {
            if (audioClip == null)
            {
                // Only WAV data is decoded here; any other format, such as Ogg or MP3, which Unity
                // can decode, logs an error and gives an empty clip.
                audioClip = AudioClip.FromWav(result.data);
                if (audioClip == null)
                {
                    Debug.LogError("Cannot create an audio clip from " + url + ": unsupported audio format");
                    audioClip = AudioClip.Create("", 0, 1, 44100, false);
                }
            }
            return audioClip;
        }

        public static string EscapeURL(string s)
        {
            return WebUtility.UrlEncode(s);
        }

        /// <summary>
        /// Dispose does nothing in this stub, since each fetch has already finished by the time the
        /// constructor returns.
        /// </summary>
        public void Dispose()
        {
        }
    }
}

namespace UnityEngine.Networking
{
    public class UploadHandler
    {
        public byte[] data { get; protected set; }
        public string contentType { get; set; }
    }

    public class UploadHandlerRaw : UploadHandler
    {
        public UploadHandlerRaw(byte[] data)
        {
            this.data = data;
        }
    }

    public class DownloadHandler
    {
        internal byte[] bytes;

        public byte[] data { get { return bytes; } }
        public string text { get { return bytes == null ? null : Encoding.UTF8.GetString(bytes); } }
    }

    public class DownloadHandlerBuffer : DownloadHandler
    {
    }

    public class UnityWebRequestAsyncOperation : AsyncOperation
    {
        public UnityWebRequest webRequest { get; internal set; }
        public override bool isDone { get { return true; } }
        public override float progress { get { return 1f; } }
    }

    public class UnityWebRequest : IDisposable
    {
        readonly Dictionary<string, string> headers = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);

        public UnityWebRequest(string url, string method)
        {
            this.url = url;
            this.method = method;
        }

        public string url { get; set; }
        public string method { get; set; }
        public UploadHandler uploadHandler { get; set; }
        public DownloadHandler downloadHandler { get; set; }
        /// <summary>
        /// The stub stores this flag, but the request ignores it.
        /// </summary>
        public bool chunkedTransfer { get; set; }
        public long responseCode { get; private set; }
        public bool isDone { get; private set; }
        public bool isNetworkError { get; private set; }
        public bool isHttpError { get; private set; }
        public string error { get; private set; }

        public static UnityWebRequest Get(string uri)
        {
            return new UnityWebRequest(uri, "GET") { downloadHandler = new DownloadHandlerBuffer() };
        }

        public void SetRequestHeader(string name, string value)
        {
            headers[name] = value;
        }

        public UnityWebRequestAsyncOperation SendWebRequest()
        {
            var upload = uploadHandler;
            // The request runs before SendWebRequest returns, so the operation it hands back is
            // already done at progress 1, where Unity finishes the request over later frames.
            var result = WebFetch.Fetch(url, method, upload == null ? null : upload.data, upload == null ? null : upload.contentType, headers);
            responseCode = result.code;
            isNetworkError = result.networkError;
            isHttpError = !result.networkError && result.code >= 400;
            error = result.error;
            if (downloadHandler != null)
            {
                downloadHandler.bytes = result.data;
            }
            isDone = true;
            return new UnityWebRequestAsyncOperation { webRequest = this };
        }

        public void Dispose()
        {
        }
    }
}
