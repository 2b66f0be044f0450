/*
 * Plays a video from ClipURL on an AR object and manages its overlay controls. Enabling the object
 * hides its mesh and shows a loader, then either restores an already-loaded state or starts
 * LoadVideoClip. That coroutine prepares the VideoPlayer, reveals optional panels, applies any
 * rotation from SimpleCloudHandler.jsonResponse, binds the player texture to both RawImages and
 * starts playback. Clicks on the object toggle the control buttons, and OnDisable resets the
 * loaded and listing flags.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Video;
using Vuforia;

namespace Strata
{
    public class VideoController : MonoBehaviour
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

        //MOVIE LISTING
        public bool isMovieListing;
        public GameObject MovieListing;

        //BUSINESS LISTING
        public bool isBusinessListing;
        public GameObject BusinessListing;
        public GameObject BusinessListingObserver;

        public bool isAttachedVideo;

        /// <summary>
        /// Set true only at the end of LoadVideoClip and reset in OnDisable; OnEnable reads it to
        /// decide whether to load again.
        /// </summary>
        public bool VideoLoaded;

        /// <summary>
        /// Toggled by OnMouseDown; VideoPlayPause also clears it when playback resumes, so the next
        /// tap shows the controls again.
        /// </summary>
        public bool ShowControls;

        private string write_path = string.Empty;

        public GameObject WebsiteButton;
        public bool isWebsite;

        void OnEnable()
        {
            // The mesh stays hidden behind the loader until the clip is prepared.
            Utility.DisableMeshRenderer(true, this.gameObject);
            Loader.SetActive(true);
            // Fetched on every enable because LoadVideoClip uses it without a lookup of its own.
            attachedPlayer = this.GetComponent<VideoPlayer>();

            // OnDisable clears this flag, so this branch runs only if VideoLoaded was set true
            // again before the object was enabled.
            if (VideoLoaded)
            {
                Loader.SetActive(false);
                Utility.DisableMeshRenderer(false, this.gameObject);
                ApplicationManager.Instance.BackButton.SetActive(true);
            }
            else if (ClipURL != null)
            {
                StartCoroutine(LoadVideoClip(ClipURL));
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
                // Controls appear only once the clip has loaded and while the inline RawImage is
                // inactive.
                if (VideoLoaded && !video.gameObject.activeSelf)
                {
                    PlayPause.SetActive(true);
                    MuteUnmute.SetActive(true);
                    Expand.SetActive(true);
                    ShowControls = true;

                    //Moved From rotation System
                    if (ApplicationManager.Instance.TrackablesEventController.IsObserverInteractive)
                    {
                        // In observer mode the observer play/pause button replaces the standard
                        // one.
                        PlayPause.SetActive(false);
                        PlayPauseObserver.SetActive(true);
                    }
                }
            }
            else
            {
                PlayPause.SetActive(false);
                MuteUnmute.SetActive(false);
                Expand.SetActive(false);
                ShowControls = false;

                if (ApplicationManager.Instance.TrackablesEventController.IsObserverInteractive)
                {
                    // Hides the observer variant too, since either button may be showing.
                    PlayPause.SetActive(false);
                    PlayPauseObserver.SetActive(false);
                }
            }
        }

        /// <summary>
        /// Load Video Using VideoPlayer
        /// </summary>
        IEnumerator LoadVideoClip(string url)
        {
            if (attachedPlayer)
            {
                attachedPlayer.Stop();
            }
            // Waits one second after stopping before assigning the new url and preparing.
            yield return new WaitForSeconds(1f);
            attachedPlayer.url = url;
            attachedPlayer.Prepare();

            // Polls once per frame until the player is prepared; there is no timeout, so the
            // loader stays up if preparation never finishes.
            while (!attachedPlayer.isPrepared)
            {
                Debug.Log("Preparing Video");
                yield return null;
            }

            // These flags are set before enabling and cleared in OnDisable, so each panel shows
            // only for the load that requested it.
            if (isMovieListing)
            {
                EnableMovieListing();
            }

            if (isBusinessListing)
            {
                EnableBusinessListing();
            }

            if (isWebsite)
            {
                this.WebsiteButton.SetActive(true);
            }

            isAttachedVideo = true;
            Loader.SetActive(false);
            Utility.DisableMeshRenderer(false, this.gameObject);
            VideoLoaded = true;

            // An angle of 0 leaves the transform as it is.
            if (SimpleCloudHandler.jsonResponse.location.angle != 0)
            {
                float rotationAngle = SimpleCloudHandler.jsonResponse.location.angle;
                this.GetComponent<RotationController>().setRotation(this.transform, rotationAngle);
            }

            ApplicationManager.Instance.BackButton.SetActive(true);
            // Both the inline and full-screen images show the same player texture.
            video.texture = attachedPlayer.texture;
            FullScreenVideo.texture = attachedPlayer.texture;
            attachedPlayer.Play();

            this.GetComponent<AudioSource>().volume = 1f;

            // For full-screen content types, the inline image is deactivated and the mesh hidden
            // again before expanding. Because the inline image is then inactive, OnMouseDown will
            // not show controls.
            if (SimpleCloudHandler.jsonResponse.type.Equals("video_full_screen") || SimpleCloudHandler.jsonResponse.type.Equals("image_gif_fullscreen") || (SimpleCloudHandler.jsonResponse.type.Equals("local") && SimpleCloudHandler.jsonResponse.arContentUrl.Equals("boom")))
            {
                video.gameObject.SetActive(false);
                Utility.DisableMeshRenderer(true, this.gameObject);
                ApplicationManager.Instance.TrackablesEventController.videoButtonsController.ExpandVideo();
            }

            // Clears the new-result flag once this result's content has been shown.
            if (DefaultTrackableEventHandler.isNewResult)
            {
                DefaultTrackableEventHandler.isNewResult = false;
            }
        }

        public void EnableMovieListing()
        {
            MovieListing.SetActive(true);
        }

        public void EnableBusinessListing()
        {
            BusinessListing.SetActive(true);

            // In observer mode the observer panel is shown in place of the standard one.
            if (ApplicationManager.Instance.TrackablesEventController.IsObserverInteractive)
            {
                BusinessListing.SetActive(false);
                BusinessListingObserver.SetActive(true);
            }
        }
        public void DisableBusinessListing()
        {
            BusinessListing.SetActive(false);
            BusinessListingObserver.SetActive(false);
        }

        private void OnDisable()
        {
            VideoLoaded = false;

            if (Loader)
            {
                Loader.SetActive(false);
            }
            PlayPause.SetActive(false);
            PlayPauseObserver.SetActive(false);
            MuteUnmute.SetActive(false);

            // Resetting the listing flags means a later enable shows no panels unless they are set
            // again.
            if (isMovieListing)
            {
                isMovieListing = false;
            }

            if (isBusinessListing)
            {
                isBusinessListing = false;
            }

            // Removes the video frame from the mesh material so it does not reappear on the next
            // enable.
            this.gameObject.GetComponent<MeshRenderer>().material.mainTexture = null;
        }
    }
}
