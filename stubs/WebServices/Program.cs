// Plain stand-in for the app's web portal: the sign-in and version services, on 127.0.0.1.
using System;
using System.Collections.Generic;
using System.Net;
using System.Security.Cryptography;
using System.Text;
using System.Text.Json;
using System.Threading;

namespace WebServices
{
    public static class WebServer
    {
        public static IDisposable Start(int port, string user, string password, string storeVersion)
        {
            var listener = new HttpListener();
            listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
            listener.Start();
            var tokens = new HashSet<string>();
            new Thread(() =>
            {
                while (true)
                {
                    HttpListenerContext context;
                    try { context = listener.GetContext(); }
                    catch (Exception) { return; }
                    Handle(context, tokens, user, password, storeVersion);
                }
            }) { IsBackground = true }.Start();
            return listener;
        }

        static void Handle(HttpListenerContext context, HashSet<string> tokens, string user, string password, string storeVersion)
        {
            var request = context.Request;
            string route = request.HttpMethod + " " + request.Url.AbsolutePath;
            int status = 200;
            string body, type = "application/json";
            if (route == "POST /api/auth")
            {
                string json = new System.IO.StreamReader(request.InputStream, Encoding.UTF8).ReadToEnd();
                if (SignInMatches(json, user, password))
                {
                    string token = Convert.ToHexString(RandomNumberGenerator.GetBytes(16)).ToLowerInvariant();
                    tokens.Add(token);
                    body = "{\"data\":{\"token\":\"" + token + "\"}}";
                }
                else { status = 401; body = "{\"error\":\"invalid username or password\"}"; }
            }
            else if (route == "POST /api/validate")
            {
                string token = request.Headers["AccessToken"];
                body = "{\"data\":{\"IsValid\":\"" + (token != null && tokens.Contains(token) ? "true" : "false") + "\"}}";
            }
            else if (route == "GET /html/vchecker/")
            {
                body = storeVersion;
                type = "text/plain";
            }
            else { status = 404; body = "not found"; type = "text/plain"; }
            Console.WriteLine(request.HttpMethod + " " + request.RawUrl + " -> " + status);
            byte[] bytes = Encoding.UTF8.GetBytes(body);
            context.Response.StatusCode = status;
            context.Response.ContentType = type + "; charset=utf-8";
            context.Response.ContentLength64 = bytes.Length;
            context.Response.OutputStream.Write(bytes, 0, bytes.Length);
            context.Response.Close();
        }

        static bool SignInMatches(string json, string user, string password)
        {
            try
            {
                var data = JsonDocument.Parse(json).RootElement.GetProperty("data");
                return data.GetProperty("username").GetString() == user && data.GetProperty("password").GetString() == password;
            }
            catch (Exception) { return false; }
        }
    }

    public static class Program
    {
        public static void Main(string[] args)
        {
            var options = new Dictionary<string, string> { ["--port"] = "8085", ["--user"] = "demo@example.com", ["--password"] = "secret", ["--store-version"] = "1.0.0" };
            for (int i = 0; i < args.Length; i += 2)
            {
                if (i + 1 == args.Length || !options.ContainsKey(args[i])) { Console.Error.WriteLine("Usage: WebServices [--port N] [--user NAME] [--password TEXT] [--store-version X.Y.Z]"); Environment.Exit(2); }
                options[args[i]] = args[i + 1];
            }
            WebServer.Start(int.Parse(options["--port"]), options["--user"], options["--password"], options["--store-version"]);
            Console.WriteLine("Web services stand-in on http://127.0.0.1:" + options["--port"] + "/ (user " + options["--user"] + ", store version " + options["--store-version"] + ")");
            Thread.Sleep(Timeout.Infinite);
        }
    }
}
