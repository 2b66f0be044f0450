// Plain stand-in for the Vuforia AR engine, its camera and its cloud database (target metadata read from a folder of NAME.json files).
using System;
using System.Collections.Generic;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using UnityEngine;

namespace Vuforia
{
    public interface ITrackableEventHandler
    {
        void OnTrackableStateChanged(TrackableBehaviour.Status previousStatus, TrackableBehaviour.Status newStatus);
    }

    public interface ICloudRecoEventHandler
    {
        void OnInitialized();
        void OnInitError(TargetFinder.InitState initError);
        void OnUpdateError(TargetFinder.UpdateState updateError);
        void OnStateChanged(bool scanning);
        void OnNewSearchResult(TargetFinder.TargetSearchResult targetSearchResult);
    }

    public class TrackableBehaviour : MonoBehaviour
    {
        public enum Status
        {
            NO_POSE,
            LIMITED,
            DETECTED,
            TRACKED,
            EXTENDED_TRACKED
        }

        [SerializeField]
        protected string trackableName = string.Empty;
        protected Status currentStatus = Status.NO_POSE;
        List<ITrackableEventHandler> eventHandlers = new List<ITrackableEventHandler>();

        public string TrackableName
        {
            get { return trackableName; }
        }

        public Status CurrentStatus
        {
            get { return currentStatus; }
        }

        public void RegisterTrackableEventHandler(ITrackableEventHandler trackableEventHandler)
        {
            if (!eventHandlers.Contains(trackableEventHandler))
            {
                eventHandlers.Add(trackableEventHandler);
            }
        }

        internal void SetName(string trackableName)
        {
            this.trackableName = trackableName;
        }

        internal void SetStatus(Status newStatus)
        {
            Status previousStatus = currentStatus;
            if (previousStatus == newStatus)
            {
                return;
            }
            currentStatus = newStatus;
            foreach (ITrackableEventHandler handler in eventHandlers.ToArray())
            {
                try
                {
                    handler.OnTrackableStateChanged(previousStatus, newStatus);
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                }
            }
        }
    }

    public class ImageTargetBehaviour : TrackableBehaviour
    {
    }

    public class VuforiaBehaviour : MonoBehaviour
    {
        static VuforiaBehaviour instance;

        static VuforiaBehaviour()
        {
            Engine.OnReset += () => instance = null;
        }

        public static VuforiaBehaviour Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = FindObjectOfType<VuforiaBehaviour>();
                }
                return instance;
            }
        }

        void Awake()
        {
            if (instance == null)
            {
                instance = this;
            }
        }
    }

    public class VuforiaConfiguration : ScriptableObject
    {
        public class GenericVuforiaConfiguration
        {
            public string LicenseKey = string.Empty;
        }

        static VuforiaConfiguration instance;

        public GenericVuforiaConfiguration Vuforia = new GenericVuforiaConfiguration();

        static VuforiaConfiguration()
        {
            Engine.OnReset += () => instance = null;
        }

        public static VuforiaConfiguration Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = CreateInstance<VuforiaConfiguration>();
                    instance.name = "VuforiaConfiguration";
                }
                return instance;
            }
        }
    }

    public class CloudRecoBehaviour : MonoBehaviour
    {
        internal static readonly List<CloudRecoBehaviour> live = new List<CloudRecoBehaviour>();

        /// <summary>
        /// Neither key is ever read, so no cloud service is contacted; the real behaviour uses them
        /// to connect to its cloud database.
        /// </summary>
        public string AccessKey = string.Empty;
        public string SecretKey = string.Empty;

        bool initialized;
        bool cloudRecoEnabled = true;
        readonly List<ICloudRecoEventHandler> handlers = new List<ICloudRecoEventHandler>();

        public bool CloudRecoEnabled
        {
            get { return cloudRecoEnabled; }
            set
            {
                if (cloudRecoEnabled == value)
                {
                    return;
                }
                cloudRecoEnabled = value;
                if (initialized)
                {
                    foreach (ICloudRecoEventHandler handler in handlers.ToArray())
                    {
                        handler.OnStateChanged(value);
                    }
                }
            }
        }

        internal bool Scanning
        {
            get { return initialized && cloudRecoEnabled && isActiveAndEnabled; }
        }

        public void RegisterEventHandler(ICloudRecoEventHandler eventHandler)
        {
            if (handlers.Contains(eventHandler))
            {
                return;
            }
            handlers.Add(eventHandler);
            if (initialized)
            {
                eventHandler.OnInitialized();
            }
        }

        void Awake()
        {
            live.Add(this);
            StandInCamera.Attach();
        }

        /// <summary>
        /// Initialization succeeds in Start with no network step, and nothing here ever raises
        /// OnInitError or OnUpdateError.
        /// </summary>
        void Start()
        {
            initialized = true;
            foreach (ICloudRecoEventHandler handler in handlers.ToArray())
            {
                handler.OnInitialized();
            }
        }

        void OnDestroy()
        {
            live.Remove(this);
        }

        internal void Deliver(TargetFinder.TargetSearchResult result)
        {
            foreach (ICloudRecoEventHandler handler in handlers.ToArray())
            {
                try
                {
                    handler.OnNewSearchResult(result);
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                }
            }
        }
    }

    public class TargetFinder
    {
        public enum InitState
        {
            INIT_DEFAULT,
            INIT_RUNNING,
            INIT_SUCCESS,
            INIT_ERROR
        }

        public enum UpdateState
        {
            UPDATE_SUCCESS,
            UPDATE_ERROR
        }

        public class TargetSearchResult
        {
            public string TargetName;
            public string UniqueTargetId;
            public string MetaData;
        }

        internal readonly List<ImageTargetBehaviour> tracking = new List<ImageTargetBehaviour>();

        public ImageTargetBehaviour EnableTracking(TargetSearchResult result, GameObject gameObject)
        {
            ImageTargetBehaviour target = gameObject.GetComponent<ImageTargetBehaviour>();
            if (target == null)
            {
                Debug.LogError("TargetFinder.EnableTracking: " + gameObject.name + " has no ImageTargetBehaviour");
                return null;
            }
            if (target.TrackableName != result.TargetName)
            {
                target.SetStatus(TrackableBehaviour.Status.NO_POSE);
                target.SetName(result.TargetName);
            }
            if (!tracking.Contains(target))
            {
                tracking.Add(target);
            }
            StandInCamera.Attach();
            return target;
        }

        /// <summary>
        /// destroyGameObjects is ignored: targets are only reset to NO_POSE, while Vuforia destroys
        /// their GameObjects when it is true.
        /// </summary>
        public void ClearTrackables(bool destroyGameObjects = true)
        {
            ImageTargetBehaviour[] cleared = tracking.ToArray();
            tracking.Clear();
            foreach (ImageTargetBehaviour target in cleared)
            {
                if (target != null)
                {
                    target.SetStatus(TrackableBehaviour.Status.NO_POSE);
                }
            }
        }
    }

    public abstract class Tracker
    {
    }

    public class ObjectTracker : Tracker
    {
        public TargetFinder TargetFinder { get; } = new TargetFinder();
    }

    public class TrackerManager
    {
        public static TrackerManager Instance { get; private set; } = new TrackerManager();

        readonly ObjectTracker objectTracker = new ObjectTracker();

        static TrackerManager()
        {
            Engine.OnReset += () => Instance = new TrackerManager();
        }

        public T GetTracker<T>() where T : Tracker
        {
            return objectTracker as T;
        }
    }

    /// <summary>
    /// Takes the place of camera recognition: Show(name) puts a target in view, and each frame
    /// tracked targets of that name become TRACKED and all others NO_POSE. If none of them is
    /// tracked, the first scanning CloudRecoBehaviour gets a result built from
    /// TargetsFolder/name.json. That search runs once until Show or Hide is called again, even when
    /// the file is missing.
    /// </summary>
    public static class StandInCamera
    {
        static bool attached;
        static bool searched;

        public static string TargetsFolder { get; set; }

        public static string InView { get; private set; }

        static StandInCamera()
        {
            Engine.OnReset += () =>
            {
                InView = null;
                searched = false;
                CloudRecoBehaviour.live.Clear();
                if (attached)
                {
                    Engine.FrameStarted -= Frame;
                    attached = false;
                }
            };
        }

        public static void Show(string name)
        {
            InView = name;
            searched = false;
            Attach();
        }

        public static void Hide()
        {
            InView = null;
            searched = false;
        }

        internal static void Attach()
        {
            if (!attached)
            {
                Engine.FrameStarted += Frame;
                attached = true;
            }
        }

        static bool CameraOn
        {
            // With no VuforiaBehaviour in the scene the camera counts as on.
            get { return VuforiaBehaviour.Instance == null || VuforiaBehaviour.Instance.isActiveAndEnabled; }
        }

        static void Frame()
        {
            bool cameraOn = CameraOn;
            TargetFinder finder = TrackerManager.Instance.GetTracker<ObjectTracker>().TargetFinder;
            finder.tracking.RemoveAll(t => t == null);
            bool inViewTracked = false;
            foreach (ImageTargetBehaviour target in finder.tracking.ToArray())
            {
                bool seen = cameraOn && InView != null && target.TrackableName == InView;
                inViewTracked |= seen;
                target.SetStatus(seen ? TrackableBehaviour.Status.TRACKED : TrackableBehaviour.Status.NO_POSE);
            }
            if (!cameraOn || InView == null || inViewTracked || searched)
            {
                return;
            }
            CloudRecoBehaviour cloudReco = CloudRecoBehaviour.live.Find(c => c != null && c.Scanning);
            if (cloudReco == null)
            {
                return;
            }
            searched = true;
            string file = TargetsFolder == null ? null : Path.Combine(TargetsFolder, InView + ".json");
            if (file == null || !File.Exists(file))
            {
                Debug.Log("Cloud recognition: no target " + InView + " in " + TargetsFolder);
                return;
            }
            TargetFinder.TargetSearchResult result = new TargetFinder.TargetSearchResult();
            result.TargetName = InView;
            // The id is an MD5 hash of the target name, not an id assigned by Vuforia's cloud
            // database.
            result.UniqueTargetId = Convert.ToHexStringLower(MD5.HashData(Encoding.UTF8.GetBytes(InView)));
            result.MetaData = File.ReadAllText(file);
            cloudReco.Deliver(result);
        }
    }
}
