/*
 * Receives cloud recognition events from the sibling CloudRecoBehaviour and, on a match, stores
 * the target id and parsed metadata in static fields, refills the LibraryController gallery lists,
 * and starts tracking the result on the GameObject of the app's default trackable handler.
 * Recognition is then switched off by EnableOnlyTracking; DisableOnlyTracking clears the tracked
 * targets and switches recognition back on, so the two alternate between following one found
 * target and searching for the next. The init, update and state callbacks only log.
 */
using UnityEngine;
using Vuforia;

public class SimpleCloudHandler : MonoBehaviour, ICloudRecoEventHandler
{
    public static JsonResponse jsonResponse;
    public static string Trackerid;

    void Start()
    {
        CloudRecoBehaviour cloudReco = GetComponent<CloudRecoBehaviour>();
        if (cloudReco)
        {
            cloudReco.RegisterEventHandler(this);
        }
    }

    public void OnInitialized()
    {
        Debug.Log("Cloud Reco initialized");
    }

    public void OnInitError(TargetFinder.InitState initError)
    {
        Debug.LogError("Cloud Reco init error: " + initError);
    }

    public void OnUpdateError(TargetFinder.UpdateState updateError)
    {
        Debug.LogError("Cloud Reco update error: " + updateError);
    }

    public void OnStateChanged(bool scanning)
    {
        Debug.Log("Cloud Reco scanning: " + scanning);
    }

    public void OnNewSearchResult(TargetFinder.TargetSearchResult targetSearchResult)
    {
        Trackerid = targetSearchResult.UniqueTargetId;
        jsonResponse = JsonResponse.CreateFromJSON(targetSearchResult.MetaData);

        DefaultTrackableEventHandler.isNewResult = true;
        DefaultTrackableEventHandler.isNewResultUnityAnalytics = true;

        // Both lists are cleared and filled together, so index i in gallery and galleryCap belongs
        // to the same item; a result with no gallery leaves both empty.
        LibraryController.gallery.Clear();
        LibraryController.galleryCap.Clear();
        if (jsonResponse.gallery != null)
        {
            foreach (JsonResponse.GalleryData item in jsonResponse.gallery)
            {
                LibraryController.gallery.Add(item.imageUrl);
                LibraryController.galleryCap.Add(item.imageCaption);
            }
        }

        // The search result must be enabled on a GameObject that carries the trackable behaviour;
        // here it is always the one held by ApplicationManager.
        GameObject imageTarget = ApplicationManager.Instance.DefaultEventTrackableHandler.gameObject;
        TrackerManager.Instance.GetTracker<ObjectTracker>().TargetFinder.EnableTracking(targetSearchResult, imageTarget);

        EnableOnlyTracking();
    }

    public void EnableOnlyTracking()
    {
        CloudRecoBehaviour cloudReco = GetComponent<CloudRecoBehaviour>();
        if (cloudReco)
        {
            cloudReco.CloudRecoEnabled = false;
        }
    }

    public void DisableOnlyTracking()
    {
        TrackerManager.Instance.GetTracker<ObjectTracker>().TargetFinder.ClearTrackables(false);

        CloudRecoBehaviour cloudReco = GetComponent<CloudRecoBehaviour>();
        if (cloudReco)
        {
            cloudReco.CloudRecoEnabled = true;
        }
    }
}
