/*
 * Handles the loader, mesh visibility and tap-to-toggle controls for another video player,
 * following the same pattern as VideoController. Its OnEnable hides the mesh and shows the loader,
 * and restores the visible state only when VideoLoaded is already true. Taps show or hide the
 * play/pause, mute and expand buttons, using the observer play/pause variant when observer
 * interaction is on.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Video;

namespace Strata
{
    public class YoutubeVideoController : MonoBehaviour
    {
        public string ClipURL;
        [HideInInspector]
        public VideoPlayer attachedPlayer;

        public GameObject Loader;
        public GameObject PlayPause;
        public GameObject PlayPauseObserver;
        public GameObject MuteUnmute;
        public GameObject Expand;
        public RawImage video;
        public RawImage FullScreenVideo;

        public bool isAttachedVideo;

        /// <summary>
        /// No method of this class sets it true, so the restore branch in OnEnable depends on it
        /// being set from outside.
        /// </summary>
        public bool VideoLoaded;

        public bool ShowControls;

        public GameObject WebsiteButton;
        public bool isWebsite;

        void OnEnable()
        {
            // With VideoLoaded false, the mesh stays hidden and the loader stays visible after
            // this.
            Utility.DisableMeshRenderer(true, this.gameObject);
            Loader.SetActive(true);

            if (VideoLoaded)
            {
                Loader.SetActive(false);
                Utility.DisableMeshRenderer(false, this.gameObject);
                ApplicationManager.Instance.BackButton.SetActive(true);
            }
            else if (ClipURL != null)
            {
            }
            else
            {
                Debug.LogError("Video URL Is Empty");
            }
        }

        private void OnMouseDown()
        {
            if (!ShowControls)
            {
                // Controls show only after loading and while the inline RawImage is inactive.
                if (VideoLoaded && !video.gameObject.activeSelf)
                {
                    PlayPause.SetActive(true);
                    MuteUnmute.SetActive(true);
                    Expand.SetActive(true);
                    ShowControls = true;

                    //Moved From rotation System
                    if (ApplicationManager.Instance.TrackablesEventController.IsObserverInteractive)
                    {
                        PlayPause.SetActive(false);
                        PlayPauseObserver.SetActive(true);
                    }
                }
            }
            else
            {
                // A second tap hides every control button and clears ShowControls.
                PlayPause.SetActive(false);
                MuteUnmute.SetActive(false);
                Expand.SetActive(false);
                ShowControls = false;

                if (ApplicationManager.Instance.TrackablesEventController.IsObserverInteractive)
                {
                    PlayPause.SetActive(false);
                    PlayPauseObserver.SetActive(false);
                }
            }
        }
    }
}
