/*
 * Persists across scene loads and, on start, requests face-cam recording permission. It then stops
 * the face-cam session if one is running, or starts one if none is.
 */
using UnityEngine;
using UnityEngine.UI;

public class EveryplayFaceCamTestCustom : MonoBehaviour
{
    private bool recordingPermissionGranted = true;

    private void Awake()
    {
        DontDestroyOnLoad(this.gameObject);
    }

    // Use this for initialization
    void Start()
    {
        Everyplay.FaceCamRequestRecordingPermission();

       
        if (Everyplay.FaceCamIsSessionRunning())
            Everyplay.FaceCamStopSession();
        else
            Everyplay.FaceCamStartSession();
        
    }   
}
