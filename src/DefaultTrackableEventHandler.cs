/*
 * Listens for Vuforia tracking-state changes on the trackable attached to the same GameObject and
 * forwards each found or lost event to a TrackablesController, passing the JSON response held in
 * SimpleCloudHandler. Start reports the screen to Google Analytics and Unity Analytics and
 * registers the handler, and no callbacks arrive until that registration. On a found event it
 * stores the current time and, if the public static flags are raised, builds one UserData record
 * and sends one TriggerView event per cloud result. On a lost event it reports the seconds elapsed
 * since the last found event.
 */
using UnityEngine;
using UnityEngine.Analytics;
using UnityEngine.SceneManagement;
using System.Collections;
using Vuforia;

/// <summary>
/// A custom handler that implements the ITrackableEventHandler interface.
/// </summary>
public class DefaultTrackableEventHandler : MonoBehaviour,
    ITrackableEventHandler
{
    #region PRIVATE_MEMBER_VARIABLES

    public TrackablesController trackablesController;
    /// <summary>
    /// One-shot flag: the first found event that sees it true clears it and creates the UserData,
    /// so later re-detections of the same result create no new record.
    /// </summary>
    public static bool isNewResult = false;
    /// <summary>
    /// A separate one-shot flag for the Unity Analytics TriggerView event, so it can be raised and
    /// cleared independently of the UserData flag.
    /// </summary>
    public static bool isNewResultUnityAnalytics = false;
    private UserData user;
    IEnumerator coroutine;

    protected TrackableBehaviour mTrackableBehaviour;
    /// <summary>
    /// Whole seconds since startup at the last found event. For example, a target found at 12.7 s
    /// stores 12, and a loss at 20.2 s then reports 20 - 12 = 8.
    /// </summary>
    int time;
    #endregion // PRIVATE_MEMBER_VARIABLES



    #region UNTIY_MONOBEHAVIOUR_METHODS

    protected virtual void Start()
    {

        // GOOGLE ANALYTICS
        if (GoogleAnalyticsV4.instance)
        {
            GoogleAnalyticsV4.instance.LogScreen(SceneManager.GetActiveScene().name);

        }

        // UNITY ANALYTICS
        Analytics.CustomEvent("ScreenLoaded", new System.Collections.Generic.Dictionary<string, object>
        {
            { "screen", SceneManager.GetActiveScene().name},
            { "time", Time.time }
        });

        // If the GameObject has no TrackableBehaviour, nothing is registered and
        // OnTrackableStateChanged is never called.
        mTrackableBehaviour = GetComponent<TrackableBehaviour>();
        if (mTrackableBehaviour)
        {
            mTrackableBehaviour.RegisterTrackableEventHandler(this);
        }

    }

    #endregion // UNTIY_MONOBEHAVIOUR_METHODS



    #region PUBLIC_METHODS

    /// <summary>
    /// Implementation of the ITrackableEventHandler function called when the
    /// tracking state changes.
    /// </summary>
    public void OnTrackableStateChanged(
        TrackableBehaviour.Status previousStatus,
        TrackableBehaviour.Status newStatus)
    {

        // DETECTED, TRACKED and EXTENDED_TRACKED all count as found, so the stored time is reset
        // on each of them.
        if (newStatus == TrackableBehaviour.Status.DETECTED ||
            newStatus == TrackableBehaviour.Status.TRACKED ||
            newStatus == TrackableBehaviour.Status.EXTENDED_TRACKED)
        {

            time = (int)Time.time;

            if (isNewResult)
            {
                isNewResult = false;

                // The viewer is keyed by the device's unique identifier and paired with the
                // trackable name and SimpleCloudHandler.Trackerid.
                user = new UserData(
                    SystemInfo.deviceUniqueIdentifier,
                    Application.platform.ToString(),
                    string.Empty,
                    mTrackableBehaviour.TrackableName,
                    0,
                    SimpleCloudHandler.Trackerid
                );
            }

            Debug.Log("Trackable ID " + SimpleCloudHandler.Trackerid);
            Debug.Log("Trackable " + mTrackableBehaviour.TrackableName + " found");


            if (isNewResultUnityAnalytics)
            {
                isNewResultUnityAnalytics = false;
                Analytics.CustomEvent("TriggerView", new System.Collections.Generic.Dictionary<string, object>
                {
                    { "trigger", mTrackableBehaviour.TrackableName},
                    { "time", Time.time }
                });
            }

            OnTrackingFound();

        }

        else if (previousStatus == TrackableBehaviour.Status.TRACKED &&
                 newStatus == TrackableBehaviour.Status.NO_POSE)
        {

            // Only a drop from TRACKED directly to NO_POSE reaches this branch. Google Analytics
            // and Unity Analytics both receive the elapsed duration.
            Debug.Log("Trackable " + mTrackableBehaviour.TrackableName + " lost");
            if (GoogleAnalyticsV4.instance)
            {
                GoogleAnalyticsV4.instance.LogEvent("Trigger", "View", mTrackableBehaviour.TrackableName, (long)Time.time - time);
            }

            // UNITY ANALYTICS
            Analytics.CustomEvent("TriggerLost", new System.Collections.Generic.Dictionary<string, object>
            {
                { "trigger", mTrackableBehaviour.TrackableName},
                { "time", (int)Time.time - time }
            });

            OnTrackingLost();
        }
        else
        {

            // GOOGLE ANALYTICS
            if (GoogleAnalyticsV4.instance)
            {
                // Every other state reaches this branch, including a loss from DETECTED or
                // EXTENDED_TRACKED. If no found event has occurred yet, time is still 0, so the
                // reported duration equals the seconds since startup.
                GoogleAnalyticsV4.instance.LogEvent("Trigger", "Lost", mTrackableBehaviour.TrackableName, (long)((int)Time.time - time));
            }

            // UNITY ANALYTICS
            Analytics.CustomEvent("TriggerLost", new System.Collections.Generic.Dictionary<string, object>
            {
                { "trigger", mTrackableBehaviour.TrackableName},
                { "time", (int)Time.time - time }
            });

            OnTrackingLost();
        }
    }

    #endregion // PUBLIC_METHODS



    #region PRIVATE_METHODS

    protected virtual void OnTrackingFound()
    {
        // trackablesController is a public field and is not checked here, so it must be assigned
        // or this call throws a NullReferenceException.
        trackablesController.OnTrackingFound(SimpleCloudHandler.jsonResponse);
    }


    protected virtual void OnTrackingLost()
    {
        trackablesController.OnTrackingLost(SimpleCloudHandler.jsonResponse);

    }

    #endregion // PRIVATE_METHODS
}
