// The host: does Unity's part for the app's scenes (settings, scenes built in code, frames, camera and user input).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Vuforia;

namespace Host
{
    /// <summary>
    /// Holds every value the host can be configured with. The field initialisers are the defaults
    /// that Parse starts from before it applies environment variables and then command-line
    /// options.
    /// </summary>
    public class Settings
    {
        /// <summary>
        /// DoNotVerify returns the folder path without checking that it exists; Host.Configure
        /// creates the folder.
        /// </summary>
        public string DataFolder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData, Environment.SpecialFolderOption.DoNotVerify), "arviewer");
        public string DataPath = Path.Combine(AppContext.BaseDirectory, "Data");
        /// <summary>
        /// Stays null unless --targets or APP_TARGETS is given; Configure then falls back to a
        /// targets folder inside DataPath.
        /// </summary>
        public string TargetsFolder;
        public string ProductName = "AR Viewer";
        public string Version = "1.0.0";
        public string Identifier = "com.example.arviewer";
        public string DeviceModel = "Phone";
        public string Product = "Product";
        /// <summary>
        /// Only Set's --product case turns this on, through the option or APP_PRODUCT, so
        /// ApplyProduct lists sheet names only when a sheet was named explicitly.
        /// </summary>
        public bool ProductLogs;
        public string Stage = "Production";
        public string Layout = "structured";
        public bool Bundles, Observer, Heritage;
        /// <summary>
        /// Host names are matched ignoring case. Configure copies every entry into Engine.HostMap,
        /// and each --map value adds an entry or overrides an existing one.
        /// </summary>
        public Dictionary<string, string> HostMap = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase)
        {
            ["www.shopportal.example"] = "127.0.0.1:8085",
            ["version-check.example"] = "127.0.0.1:8085"
        };

        /// <summary>
        /// Each pair is an option and the environment variable that sets the same value. Parse
        /// accepts only the options listed here.
        /// </summary>
        static readonly string[][] Names =
        {
            new[] { "--data", "APP_DATA" }, new[] { "--datapath", "APP_DATAPATH" }, new[] { "--targets", "APP_TARGETS" },
            new[] { "--name", "APP_NAME" }, new[] { "--version", "APP_VERSION" }, new[] { "--id", "APP_ID" },
            new[] { "--device", "APP_DEVICE" }, new[] { "--product", "APP_PRODUCT" }, new[] { "--stage", "APP_STAGE" },
            new[] { "--layout", "APP_LAYOUT" }, new[] { "--bundles", "APP_BUNDLES" }, new[] { "--observer", "APP_OBSERVER" }, new[] { "--heritage", "APP_HERITAGE" },
            new[] { "--map", "APP_MAP" }
        };

        public static Settings Parse(string[] args, out string scene)
        {
            Settings s = new Settings();
            scene = "MainScene";
            // Environment variables are applied first and command-line options afterwards, so an
            // option overrides its variable. An empty variable is ignored, and APP_MAP may hold
            // several HOST=ADDRESS pairs separated by commas.
            foreach (string[] n in Names)
                if (Environment.GetEnvironmentVariable(n[1]) is string env && env != "")
                    foreach (string value in n[0] == "--map" ? env.Split(',') : new[] { env })
                        s.Set(n[0], value);
            for (int i = 0; i < args.Length; i++)
            {
                // A word not starting with -- names the scene, and the last such word wins. A
                // known option takes the next word as its value, even if that word starts with --.
                // An unknown option, or one with no word after it, throws, and Main turns that
                // into the usage text.
                if (!args[i].StartsWith("--"))
                    scene = args[i];
                else if (i + 1 < args.Length && Names.Any(n => n[0] == args[i]))
                    s.Set(args[i], args[++i]);
                else
                    throw new ArgumentException("unknown option " + args[i]);
            }
            return s;
        }

        public void Set(string option, string value)
        {
            // Boolean options are true only for the exact value "on"; any other value, including
            // "On", turns them off.
            switch (option)
            {
                case "--data": DataFolder = Path.GetFullPath(value); break;
                case "--datapath": DataPath = Path.GetFullPath(value); break;
                case "--targets": TargetsFolder = Path.GetFullPath(value); break;
                case "--name": ProductName = value; break;
                case "--version": Version = value; break;
                case "--id": Identifier = value; break;
                case "--device": DeviceModel = value; break;
                // Naming a product also switches on its log output.
                case "--product": Product = value; ProductLogs = true; break;
                case "--stage": Stage = value; break;
                case "--layout": Layout = value; break;
                case "--bundles": Bundles = value == "on"; break;
                case "--observer": Observer = value == "on"; break;
                case "--heritage": Heritage = value == "on"; break;
                case "--map":
                    // Exactly one = is needed: "a=b=c" or a value without = throws. Both halves
                    // are trimmed before they are stored.
                    string[] pair = value.Split('=');
                    if (pair.Length != 2)
                        throw new ArgumentException("--map needs HOST=ADDRESS:PORT, not " + value);
                    HostMap[pair[0].Trim()] = pair[1].Trim();
                    break;
            }
        }
    }

    /// <summary>
    /// Static state shared by the command loop: the current Settings and a buffer holding what the
    /// running command printed.
    /// </summary>
    public static class Host
    {
        public static Settings Settings = new Settings();
        /// <summary>
        /// Cleared at the start of each Run, so it only holds the output of the command being run.
        /// </summary>
        static readonly StringBuilder output = new StringBuilder();

        /// <summary>
        /// Must run before Start. It points Application's paths and identity at the settings,
        /// creates the data and cache folders and replaces Engine.HostMap. It registers the scenes
        /// last, after Host.Settings already holds the values that scene builders such as MainScene
        /// read.
        /// </summary>
        public static void Configure(Settings settings)
        {
            Settings = settings;
            Directory.CreateDirectory(settings.DataFolder);
            Application.persistentDataPath = settings.DataFolder;
            Application.temporaryCachePath = Path.Combine(settings.DataFolder, "cache");
            Directory.CreateDirectory(Application.temporaryCachePath);
            Application.dataPath = settings.DataPath;
            Application.productName = settings.ProductName;
            Application.version = settings.Version;
            Application.identifier = settings.Identifier;
            SystemInfo.deviceModel = settings.DeviceModel;
            StandInCamera.TargetsFolder = settings.TargetsFolder ?? Path.Combine(settings.DataPath, "targets");
            // Clearing first means host entries from an earlier configuration do not survive.
            Engine.HostMap.Clear();
            foreach (var pair in settings.HostMap)
                Engine.HostMap[pair.Key] = pair.Value;
            Scenes.Register();
        }

        public static void Start(string scene)
        {
            // Engine is reset before the scene loads, and one frame is run after loading, so a
            // frame has passed before the first command is read.
            Engine.Reset();
            Debug.Log("Device model " + SystemInfo.deviceModel + ": " + DeviceInfo.GetiPhone());
            SceneManager.LoadScene(scene);
            Engine.RunFrame();
        }

        public static string Run(string line)
        {
            output.Clear();
            // A null separator array splits on any whitespace. Blank lines, and lines whose first
            // word starts with #, produce no output.
            string[] words = line.Trim().Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0 || words[0].StartsWith("#"))
                return "";
            // Format, index and argument exceptions come from malformed numbers, missing words and
            // bad values. They are reported as a bad command instead of ending the session; any
            // other exception propagates to the caller.
            try
            {
                // Only the command name is lower-cased; arguments such as object paths and text
                // keep their case.
                Execute(words[0].ToLowerInvariant(), words.Skip(1).ToArray(), line.Trim());
            }
            catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException || e is ArgumentException)
            {
                Say("Error: bad command: " + line.Trim());
            }
            return output.ToString();
        }

        static void Say(string text)
        {
            Console.WriteLine(text);
            output.AppendLine(text);
        }

        /// <summary>
        /// InvariantCulture makes "0.5" parse the same on every machine. A malformed number throws
        /// FormatException, which Run reports as a bad command.
        /// </summary>
        static float Number(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }

        /// <summary>
        /// Drops the first skip words of the trimmed line and keeps the rest word for word, spaces
        /// included. Example: Rest("set Canvas/Name hello there", 2) returns "hello there".
        /// </summary>
        static string Rest(string line, int skip)
        {
            string rest = line;
            for (int i = 0; i < skip; i++)
                rest = rest.Substring(rest.IndexOf(' ') + 1).TrimStart();
            return rest;
        }

        static void Execute(string command, string[] a, string line)
        {
            switch (command)
            {
                case "show": StandInCamera.Show(a[0]); break;
                case "hide": StandInCamera.Hide(); break;
                // The rest of the line is taken as the file name, so paths with spaces work. With
                // no argument, the thrown ArgumentException becomes a bad-command error.
                case "camera": SeeFile(a.Length > 0 ? Rest(line, 1) : throw new ArgumentException()); break;
                case "wait": Engine.RunFor(Number(a[0])); break;
                case "look": Say(Look.Screen()); break;
                case "tap": InFrame(a[0], go => Touch(go)); break;
                case "click": InFrame(a[0], Click); break;
                case "set": InFrame(a[0], go => SetValue(go, Rest(line, 2))); break;
                // The optional value sent with the message is everything after the message name,
                // or null when nothing follows.
                case "send": InFrame(a[0], go => go.SendMessage(a[1], a.Length > 2 ? Rest(line, 3) : null)); break;
                // Like mouse and gyro, touches runs a frame right after changing the input.
                case "touches": Input.SetTouchCount(int.Parse(a[0])); Engine.RunFrame(); break;
                case "mouse":
                    // Only down, move and up are accepted. Down and up call SetMouse with the
                    // pressed flag true or false, and move calls MoveMouse; x and y are parsed as
                    // floats and z is 0.
                    if (a[0] != "down" && a[0] != "move" && a[0] != "up")
                        throw new ArgumentException();
                    Vector3 position = new Vector3(Number(a[1]), Number(a[2]), 0);
                    if (a[0] == "move")
                        Input.MoveMouse(position);
                    else
                        Input.SetMouse(a[0] == "down", position);
                    Engine.RunFrame();
                    break;
                case "gyro": Input.SetGyro(new Vector3(Number(a[0]), Number(a[1]), Number(a[2]))); Engine.RunFrame(); break;
                default: Say("Error: unknown command " + command); break;
            }
        }

        static void SeeFile(string file)
        {
            // The 2 x 2 size is only a starting size, since LoadImage resizes the texture to the
            // picture it decodes. A missing file or undecodable bytes leave WebCamTexture.Picture
            // as it was.
            Texture2D picture = new Texture2D(2, 2);
            if (File.Exists(file) && picture.LoadImage(File.ReadAllBytes(file)))
                WebCamTexture.Picture = picture;
            else
                Say("Error: no PNG or JPEG picture at " + file);
        }

        static void InFrame(string path, Action<GameObject> action)
        {
            // A missing or inactive target is reported, and then nothing is queued and no frame
            // runs.
            GameObject go = Find(path);
            if (go == null)
            {
                Say("Error: no object at " + path);
                return;
            }
            if (!go.activeInHierarchy)
            {
                Say("Error: " + path + " is not active");
                return;
            }
            // The InputEvents object is created on first use, and again if it has been destroyed,
            // since a destroyed Unity object tests false. DontDestroyOnLoad keeps it across scene
            // loads, and the queue is emptied so no action left from a lost instance runs.
            if (!InputEvents.live)
            {
                GameObject events = new GameObject("EventSystem");
                UnityEngine.Object.DontDestroyOnLoad(events);
                InputEvents.live = events.AddComponent<InputEvents>();
                InputEvents.pending.Clear();
            }
            // The action is not run here; it waits in the queue for InputEvents.Update, so tap,
            // click, set and send act during a frame, and RunFrame is called straight after.
            InputEvents.pending.Enqueue(() => action(go));
            Engine.RunFrame();
        }

        public static GameObject Find(string path)
        {
            // Trim('/') tolerates leading or trailing slashes. The split with count 2 gives the
            // root name and the remaining path, e.g. "Canvas/Settings/Back" gives "Canvas" and
            // "Settings/Back". Roots may share a name, so each is tried in turn and the first one
            // containing the path wins.
            string[] names = path.Trim('/').Split(new[] { '/' }, 2);
            foreach (GameObject root in Look.Roots())
                if (root.name == names[0])
                {
                    Transform found = names.Length == 1 ? root.transform : root.transform.Find(names[1]);
                    if (found != null)
                        return found.gameObject;
                }
            return null;
        }

        static void Touch(GameObject go)
        {
            // Tapping needs a Collider; the Model helper gives every 3D object a BoxCollider for
            // this.
            if (go.GetComponent<Collider>() == null)
            {
                Say("Error: " + Look.PathOf(go) + " has no collider to tap");
                return;
            }
            // Messages go out in press order: every active, enabled behaviour gets OnMouseDown
            // before any gets OnMouseUp, and then OnMouseUpAsButton.
            foreach (string message in new[] { "OnMouseDown", "OnMouseUp", "OnMouseUpAsButton" })
                foreach (MonoBehaviour mb in go.GetComponents<MonoBehaviour>())
                    if (mb && mb.isActiveAndEnabled)
                        Engine.Call(mb, message, null);
        }

        static void Click(GameObject go)
        {
            Button button = go.GetComponent<Button>();
            if (button == null)
                Say("Error: " + Look.PathOf(go) + " is no button");
            else if (!button.isActiveAndEnabled || !button.interactable)
                Say("Error: " + Look.PathOf(go) + " cannot be pressed");
            else
                button.Press();
        }

        /// <summary>
        /// Components are tried in a fixed order: input field, slider, dropdown, then scroll rect.
        /// On an object with several of them, only the first one found is set.
        /// </summary>
        static void SetValue(GameObject go, string value)
        {
            if (go.GetComponent<InputField>() is InputField input)
                input.text = value;
            else if (go.GetComponent<Slider>() is Slider slider)
                slider.value = Number(value);
            else if (go.GetComponent<Dropdown>() is Dropdown dropdown)
            {
                // An entry is matched by its text ignoring case, or else the value is read as an
                // index. In the Settings language list, "spanish" selects index 1.
                int index = dropdown.options.FindIndex(o => string.Equals(o.text, value, StringComparison.OrdinalIgnoreCase));
                if (index < 0 && !int.TryParse(value, out index))
                    Say("Error: " + Look.PathOf(go) + " has no entry " + value);
                else
                    dropdown.value = index;
            }
            else if (go.GetComponent<ScrollRect>() is ScrollRect scroll)
            {
                // Two numbers set both axes, so "0.5 1" and "0.5,1" both give (0.5, 1). A single
                // number goes to the horizontal axis when the scroll rect scrolls horizontally,
                // and otherwise to the vertical one.
                string[] xy = value.Split(',', ' ');
                if (xy.Length > 1)
                    scroll.normalizedPosition = new Vector2(Number(xy[0]), Number(xy[1]));
                else if (scroll.horizontal)
                    scroll.horizontalNormalizedPosition = Number(xy[0]);
                else
                    scroll.verticalNormalizedPosition = Number(xy[0]);
            }
            else
                Say("Error: nothing to set at " + Look.PathOf(go));
        }
    }

    /// <summary>
    /// Holds queued input actions and runs them from its Update, so they happen during a frame
    /// rather than between frames.
    /// </summary>
    class InputEvents : MonoBehaviour
    {
        internal static InputEvents live;
        internal static readonly Queue<Action> pending = new Queue<Action>();

        void Update()
        {
            // Keeps dequeuing until the queue is empty, so an action that queues another one also
            // gets it run in the same Update.
            while (pending.Count > 0)
                pending.Dequeue()();
        }
    }

    static class Program
    {
        static int Main(string[] args)
        {
            string scene;
            try
            {
                Host.Configure(Settings.Parse(args, out scene));
            }
            catch (ArgumentException e)
            {
                Console.Error.WriteLine(e.Message);
                Console.Error.WriteLine("Usage: host [Scene] [--data DIR] [--datapath DIR] [--targets DIR] [--name N] [--version X.Y.Z] [--id ID] [--device MODEL] [--product SHEET] [--stage Production|Development] [--layout structured|labelled] [--bundles on|off] [--observer on|off] [--heritage on|off] [--map HOST=127.0.0.1:PORT]...");
                return 2;
            }
            Host.Start(scene);
            // Reads one command per line until end of input or a line reading quit. Run's return
            // value is unused here because Say already writes each message to the console.
            for (string line; (line = Console.In.ReadLine()) != null;)
            {
                if (line.Trim() == "quit")
                    break;
                Host.Run(line);
            }
            return 0;
        }
    }
}
