/*
 * Toggle button that pauses or resumes a VideoPlayer and swaps its own material to match. On
 * enable it picks the icon for the current state and moves to Anchor. Resuming also hides the main
 * VideoController's controls, and PauseVideo lets other code force a pause.
 */
using UnityEngine;
using UnityEngine.Video;
using Strata;

public class VideoPlayPause : MonoBehaviour {
    
    public Material PauseMat;
    public Material PlayMat;

    public VideoPlayer AttacedPlayer;

    public MeshRenderer mainImage;

    private bool paused;

    public Transform Anchor;

    private void OnEnable()
    {
        // The material shows what a click would do: the pause icon while playing, the play icon
        // otherwise.
        if (AttacedPlayer.isPlaying)
        {
            mainImage.material = PauseMat;
        }
        else
        {
            mainImage.material = PlayMat;
        }

        transform.position = Anchor.position;
    }
	

    private void OnMouseDown()
    {
        if (AttacedPlayer.isPlaying)
        {
            AttacedPlayer.Pause();
            mainImage.material = PlayMat;
            paused = true;
        }
        else
        {
            AttacedPlayer.Play();
            mainImage.material = PauseMat;
            paused = false;

            // Targets the controller referenced by TrackablesEventController, and resets its
            // ShowControls so the next tap shows the controls again.
            ApplicationManager.Instance.TrackablesEventController.videoController.PlayPause.SetActive(false);
            ApplicationManager.Instance.TrackablesEventController.videoController.MuteUnmute.SetActive(false);
            ApplicationManager.Instance.TrackablesEventController.videoController.Expand.SetActive(false);
            ApplicationManager.Instance.TrackablesEventController.videoController.ShowControls = false;
        }
    }

    public void PauseVideo()
    {
        AttacedPlayer.Pause();
        mainImage.material = PlayMat;
        paused = true;
    }
}
