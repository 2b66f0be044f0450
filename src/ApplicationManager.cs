/*
 * Holds shared scene references, which other scripts reach through the singleton Instance, and
 * returns the AR scene to its idle state. ResetContent works through the controllers held by
 * TrackablesEventController. It hides each content view and model, clears per-content flags such
 * as isWebsite and stops any running recording. It then restores the idle interface, with the
 * custom and shape buttons and the fullscreen image's Settings and Scan buttons, and hides the
 * Back button last. AndroidVideoResult calls it from its Result handler.
 */
using Lean.Localization;
using UnityEngine;



public class ApplicationManager : GenericSingletonClass<ApplicationManager> {
	/// <summary>
	/// Used near the end of ResetContent for the tracking calls; it is dereferenced without a
	/// check, so it must be assigned.
	/// </summary>
	public SimpleCloudHandler SimpleCloudHandlerScript;

	/// <summary>
	/// Hub for every content controller. ResetContent dereferences most of its members without null
	/// checks, so those must all be assigned in the scene. The model and button GameObjects inside
	/// them may be left empty.
	/// </summary>
	public TrackablesController TrackablesEventController;
	public DefaultTrackableEventHandler DefaultEventTrackableHandler;

	public Transform FullscreenPlaceholder;
	/// <summary>
	/// Content controllers such as AudioController switch this on once playback starts;
	/// ResetContent switches it off as its final step.
	/// </summary>
	public GameObject BackButton;

	public LeanLocalization localizationScript;

    public enum lanugauges
    {
        English,
        Spanish
    }
    public lanugauges current_language = lanugauges.English;

	#region RESET CONTENT
	/// <summary>
	/// Deactivating an active controller runs its OnDisable at once and stops its coroutines. For
	/// example, AudioController drops AudioLoaded and its clip and abandons any download in
	/// progress, so the next enable loads from scratch. On an already idle scene the
	/// SetActive(false) calls change nothing, but the recording-control, tracking and ARCamera
	/// steps still run.
	/// </summary>
	public void ResetContent()

    {
		

        TrackablesEventController.audioController.gameObject.SetActive (false);
        TrackablesEventController.translationController.gameObject.SetActive(false);

        // The image and video planes are set back to a 180-degree turn about Y before being
        // hidden, so whatever rotation they had while shown does not carry over to the next
        // content.
        TrackablesEventController.imageController.transform.localRotation = Quaternion.Euler (0, 180, 0);

        TrackablesEventController.imageController.gameObject.SetActive (false);

        TrackablesEventController.videoController.transform.localRotation = Quaternion.Euler (0, 180, 0);
        TrackablesEventController.videoController.gameObject.SetActive (false);
        TrackablesEventController.YouTubevideoController.gameObject.SetActive (false);
   
        TrackablesEventController.movieListingController.gameObject.SetActive (false);
        TrackablesEventController.businessListingController.gameObject.SetActive (false);
        TrackablesEventController.businessListingControllerObserver.gameObject.SetActive(false);
        TrackablesEventController.actionBtnController.gameObject.SetActive (false);

        // The four shape buttons are optional references, hence the Unity null checks. Each
        // assigned one is hidden and customButton is switched on before
        // SetShapeButtonsVisibility(true) runs; that call's effect is decided inside the custom
        // buttons controller.
        if(TrackablesEventController.customButtonsController.CapsuleButton)
        {
            TrackablesEventController.customButtonsController.CapsuleButton.SetActive(false);
        }
        if (TrackablesEventController.customButtonsController.CircleButton)
        {
            TrackablesEventController.customButtonsController.CircleButton.SetActive(false);
        }
        if (TrackablesEventController.customButtonsController.RectangleButton)
        {
            TrackablesEventController.customButtonsController.RectangleButton.SetActive(false);
        }
        if (TrackablesEventController.customButtonsController.SquareButton)
        {
            TrackablesEventController.customButtonsController.SquareButton.SetActive(false);
        }
        if (TrackablesEventController.customButtonsController.customButton)
        {
            TrackablesEventController.customButtonsController.customButton.SetActive(true);
        }

       
        TrackablesEventController.customButtonsController.SetShapeButtonsVisibility(true);

        // Each player view is switched off on its own object; deactivating only the player would
        // leave any view that sits outside its hierarchy on screen.
        TrackablesEventController.youtubePlayer.gameObject.SetActive (false);
        TrackablesEventController.youtubePlayer.mainControllerUi.SetActive (false);
        TrackablesEventController.youtubePlayer.Video2D.gameObject.SetActive (false);
        TrackablesEventController.youtubePlayer.VideoFullScreen.SetActive(false);


        TrackablesEventController.videoController.video.gameObject.SetActive (false);
        TrackablesEventController.YouTubevideoController.video.gameObject.SetActive (false);

        TrackablesEventController.imageController.Image.gameObject.SetActive (false);

        // The fullscreen image view is hidden, but its Settings and Scan buttons are left active
        // so they come back with that view the next time it is shown.
        TrackablesEventController.fullScreenImageController.gameObject.SetActive (false);
		TrackablesEventController.fullScreenImageController.SettingsButton.SetActive (true);
		TrackablesEventController.fullScreenImageController.ScanButton.SetActive (true);

        TrackablesEventController.businessListingController.gameObject.SetActive(false);

        // Mode flags are cleared so the next target starts from plain content; controllers read
        // them while loading, for instance AudioController shows its WebsiteButton only when
        // isWebsite is true.
        TrackablesEventController.videoController.isMovieListing =false;


        TrackablesEventController.videoController.isAttachedVideo = false;
        TrackablesEventController.videoController.isWebsite = false;
        TrackablesEventController.audioController.isWebsite = false;
        TrackablesEventController.translationController.isWebsite = false;
        TrackablesEventController.videoController.isBusinessListing = false;

        // Business listing 3D buttons come in a normal and an observer variant, like the listing
        // controllers above, and both are hidden.
        TrackablesEventController.BusinessListing3DButtons.SetActive (false);
        TrackablesEventController.BusinessListing3DButtonsObserver.SetActive(false);





        // The minimized recording controls are always hidden, but both recorders are told to stop
        // only while the static RecordingController.isRecording flag is set;
        // DisableRecordingControls then runs either way.
        TrackablesEventController.RecordingControlsMinimized.SetActive (false);
        if (RecordingController.isRecording) {
			
			TrackablesEventController.recordingController.StopRecording ();
			TrackablesEventController.recordingControllerMinimized.StopRecording ();
		}
        if (TrackablesEventController.localModelsController.BoomChikaPop)
        {
            TrackablesEventController.localModelsController.BoomChikaPop.SetActive(false);
        }
			
		TrackablesEventController.DisableRecordingControls ();

		TrackablesEventController.videoController.WebsiteButton.SetActive (false);
		TrackablesEventController.audioController.WebsiteButton.SetActive (false);
		TrackablesEventController.translationController.WebsiteButton.SetActive (false);

        // Every field of ThreeDModelsController is hidden in this run of checks, and each is
        // skipped when unassigned. A new model field needs its own block here or it stays visible
        // after a reset.
        if (TrackablesEventController.threeDModelsController.Olaf){
            TrackablesEventController.threeDModelsController.Olaf.SetActive(false);
		}

        if (TrackablesEventController.threeDModelsController.plant)
        {
            TrackablesEventController.threeDModelsController.plant.SetActive(false);
        }
        if (TrackablesEventController.threeDModelsController.Spoon){
            TrackablesEventController.threeDModelsController.Spoon.SetActive(false);
		}
        if (TrackablesEventController.threeDModelsController.Lumispa){
            TrackablesEventController.threeDModelsController.Lumispa.SetActive(false);
		}
        if (TrackablesEventController.threeDModelsController.Globe){
            TrackablesEventController.threeDModelsController.Globe.SetActive(false);
		}
        if (TrackablesEventController.threeDModelsController.Lybrnth){
            TrackablesEventController.threeDModelsController.Lybrnth.SetActive(false);
		}
        if (TrackablesEventController.threeDModelsController.George){
            TrackablesEventController.threeDModelsController.George.SetActive(false);
		}
        if (TrackablesEventController.threeDModelsController.Firework){
            TrackablesEventController.threeDModelsController.Firework.SetActive(false);
		}
        if (TrackablesEventController.threeDModelsController.vslim2){
            TrackablesEventController.threeDModelsController.vslim2.SetActive(false);
		}
        if (TrackablesEventController.threeDModelsController.vslim1){
            TrackablesEventController.threeDModelsController.vslim1.SetActive(false);
		}
        if (TrackablesEventController.threeDModelsController.V3){
            TrackablesEventController.threeDModelsController.V3.SetActive(false);
		}
        if (TrackablesEventController.threeDModelsController.core){
            TrackablesEventController.threeDModelsController.core.SetActive(false);
		}
        if (TrackablesEventController.threeDModelsController.car){
            TrackablesEventController.threeDModelsController.car.SetActive(false);
		}
        if (TrackablesEventController.threeDModelsController.zombi){
            TrackablesEventController.threeDModelsController.zombi.SetActive(false);
		}
        if (TrackablesEventController.threeDModelsController.starWar){
            TrackablesEventController.threeDModelsController.starWar.SetActive(false);
		}
        if (TrackablesEventController.threeDModelsController.Valentine){
            TrackablesEventController.threeDModelsController.Valentine.SetActive(false);
		}
        if (TrackablesEventController.threeDModelsController.neuro_box){
			TrackablesEventController.threeDModelsController.neuro_box.SetActive(false);
		}
        if (TrackablesEventController.threeDModelsController.renew_bottle){
			TrackablesEventController.threeDModelsController.renew_bottle.SetActive(false);
		}
        if (TrackablesEventController.threeDModelsController.sleep_bottle){
			TrackablesEventController.threeDModelsController.sleep_bottle.SetActive(false);
		}
        if (TrackablesEventController.threeDModelsController.vtox_box){
			TrackablesEventController.threeDModelsController.vtox_box.SetActive(false);
		}
        if (TrackablesEventController.threeDModelsController.eternal_packet) {
			TrackablesEventController.threeDModelsController.eternal_packet.SetActive(false);
		}
        if (TrackablesEventController.threeDModelsController.eternal_box){
			TrackablesEventController.threeDModelsController.eternal_box.SetActive(false);
		}

        if (TrackablesEventController.threeDModelsController.streetModel){
            TrackablesEventController.threeDModelsController.streetModel.SetActive(false);

        }
        if (TrackablesEventController.threeDModelsController.iPhoneX){
            TrackablesEventController.threeDModelsController.iPhoneX.SetActive(false);

        }
        if (TrackablesEventController.threeDModelsController.halloween){
            TrackablesEventController.threeDModelsController.halloween.SetActive(false);

        }

        if (TrackablesEventController.threeDModelsController.insideView)
        {
            TrackablesEventController.threeDModelsController.insideView.SetActive(false);

        }

        if (TrackablesEventController.threeDModelsController.outsideView)
        {
            TrackablesEventController.threeDModelsController.outsideView.SetActive(false);

        }
        if (TrackablesEventController.threeDModelsController.turkey)
        {
            TrackablesEventController.threeDModelsController.turkey.SetActive(false);

        }
        
        if (TrackablesEventController.threeDModelsController.leprechaun)
        {
            TrackablesEventController.threeDModelsController.leprechaun.SetActive(false);

        }

        if (TrackablesEventController.threeDModelsController.molecular)
        {
            TrackablesEventController.threeDModelsController.molecular.SetActive(false);

        }
        if (TrackablesEventController.threeDModelsController.pol)
        {
            TrackablesEventController.threeDModelsController.pol.SetActive(false);

        }

        if (TrackablesEventController.threeDModelsController.dynamic)
        {
            TrackablesEventController.threeDModelsController.dynamic.SetActive(false);

        }


        TrackablesEventController.videoController.PlayPause.SetActive (false);
		TrackablesEventController.videoController.MuteUnmute.SetActive (false);



		// Local models follow the same rule as the 3D models: they are optional and hidden only
		// when assigned.
		if (TrackablesEventController.localModelsController.Obdanor) {
			TrackablesEventController.localModelsController.Obdanor.SetActive (false);
		}
		if (TrackablesEventController.localModelsController.EvbeLor) {
			TrackablesEventController.localModelsController.EvbeLor.SetActive (false);
		}
		if (TrackablesEventController.localModelsController.George) {
			TrackablesEventController.localModelsController.George.SetActive (false);
		}
		if (TrackablesEventController.localModelsController.Fireworks) {
			TrackablesEventController.localModelsController.Fireworks.SetActive (false);
		}




        TrackablesEventController.videoController.Expand.SetActive (false);

		TrackablesEventController.youtubePlayer.Youtube3DControls.SetActive (false);

        TrackablesEventController.FullscreenVideo.SetActive (false);


        // EnableOnlyTracking is followed directly by DisableOnlyTracking, so SimpleCloudHandler is
        // left in whatever state the second call sets.
        SimpleCloudHandlerScript.EnableOnlyTracking ();
        SimpleCloudHandlerScript.DisableOnlyTracking ();

		TrackablesEventController.imageController.WebsiteButton.SetActive (false);
		TrackablesEventController.imageController.isWebsite = false;

 
		TrackablesEventController.heritageButtons.SetActive (false);

		// GameObject.Find only sees an active object named ARCamera, and Transform.Find needs a
		// direct child named Light. If either is missing, this line throws and BackButton below
		// stays visible.
		GameObject.Find ("ARCamera").transform.Find ("Light").gameObject.SetActive (false);
		BackButton.SetActive (false);
	}
	#endregion
}
