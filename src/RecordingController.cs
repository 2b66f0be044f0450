/*
 * Handles on-screen photo and video capture on Android and the preview thumbnail for the latest
 * capture. A photo renders the main camera to a PNG in persistent storage, then hands it to an
 * Android plugin and refreshes the thumbnail. A video is recorded by Everyplay; when recording
 * stops, the current frame is saved as that same PNG to act as the thumbnail. The newest cached
 * mp4 and m4a files are then passed to the plugin's "muxing" call. Photos and stop-frames share
 * one file path, so each capture overwrites the last, and Everyplay's events drive the thumbnail
 * and recording flags.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Analytics;
using System.IO;
using UnityEngine.SceneManagement;
using UnityEngine.Video;
using System;



public class RecordingController : MonoBehaviour
{
    
    public string videoLocation = string.Empty;
    public GameObject VideoStartButton; 
    public GameObject VideoStopButton;
    public Button ImageButton;
    public Image thumbnail;
    /// <summary>
    /// Index 0 must be the sprite named "flash-off" and index 1 the one named "flash-on" for
    /// FlashButton to keep cycling.
    /// </summary>
    public Sprite[] flashButton;
    private int counter;
    public string ScreenshotName = "screenshot.png";
    
    /// <summary>
    /// Static, so every instance sees one flag; it is set in StartRecording and cleared only after
    /// the stop-frame thumbnail is shown.
    /// </summary>
    public static  bool isRecording = false;
    /// <summary>
    /// Single PNG path under persistentDataPath, rebuilt in Awake and CapturePicture, shared by
    /// photos and video stop-frames.
    /// </summary>
    private string screenShotPath;
   
    public static bool _openGallerybool;
    private Button pressedFlashButton;
    
    private Texture2D thumb;
    
    private static bool isVideoSaved;
    public static bool nothingFound;

    AndroidJavaObject toastExample;
    AndroidJavaObject activityContext;


    void Awake()
    {
        // Handlers are added here and removed in OnDestroy; without the removal, the static events
        // would keep calling a destroyed object.
        Everyplay.RecordingStopped += RecordingStoppedDelegate;
        Everyplay.RecordingStarted += RecordingStartedDelegate;
        Everyplay.ThumbnailTextureReady += ThumbnailTextureReadyDelegate;
        print("application ");
        screenShotPath = Application.persistentDataPath + "/" + ScreenshotName;
        try
        {
            // On a fresh install no file exists yet, so ReadAllBytes throws, the catch logs it,
            // and the thumbnail keeps whatever state the scene gave it.
            byte[] bytes = File.ReadAllBytes(screenShotPath);
            // The 73x73 size is only a starting size; LoadImage resizes the texture to the PNG's
            // own dimensions.
            Texture2D spriteTexture = new Texture2D(73, 73);
            spriteTexture.LoadImage(bytes);


            // Crops a window starting at 25% of width and height, 50% wide and 35% tall; for a
            // 1080x1920 image that is x=270, y=480, w=540, h=672, with the pivot at the
            // bottom-left.
            thumbnail.sprite = Sprite.Create(spriteTexture, new Rect(spriteTexture.width * 0.25f, spriteTexture.height * 0.25f, spriteTexture.width * 0.5f, spriteTexture.height * 0.35f), Vector2.zero);
            thumbnail.rectTransform.localEulerAngles = Vector3.zero;
            thumbnail.gameObject.SetActive(true);
            
        }
        catch (Exception ex)
        {
            Debug.Log(ex);
        }
       
       
    }

    void Start()
    {
        // The PlayerPrefs key persists across launches, so the thumbnail is hidden only on the
        // very first run.
        if (PlayerPrefs.GetInt("isOpenedFirst") != 1)
        {
            PlayerPrefs.SetInt("isOpenedFirst", 1);
            thumbnail.gameObject.SetActive(false);
        }
           
    }

    void OnDestroy()
    {
        Everyplay.RecordingStopped -= RecordingStoppedDelegate;
        Everyplay.RecordingStarted -= RecordingStartedDelegate;
        Everyplay.ThumbnailTextureReady -= ThumbnailTextureReadyDelegate;
    }

    public void RecordingStartedDelegate()
    {

        Debug.Log("Recording started");
        // A fresh texture is made each time so Everyplay has a target to draw the thumbnail into
        // before TakeThumbnail is requested.
        thumb = new Texture2D(100,100);
        Everyplay.SetThumbnailTargetTexture(thumb);
        Everyplay.TakeThumbnail();

        
        isVideoSaved = false;
        
    }


    /// <summary>
    /// Fires from Everyplay after StopRecording; the stop-frame saved here replaces any earlier
    /// photo at the shared path.
    /// </summary>
    public void RecordingStoppedDelegate()
    {
        
        Debug.Log("Recording ended");
        // The old file is removed first so the File.Exists check in DisplayVideo only passes once
        // the new frame is written.
        if (System.IO.File.Exists(screenShotPath))
        {
            File.Delete(screenShotPath);
        }
        save(screenShotPath);

        Everyplay.FaceCamStopSession();

        StartCoroutine(DisplayVideo(screenShotPath));
        
        
    }

    public void ThumbnailTextureReadyDelegate(Texture2D texture, bool portrait)
    {

        
        Debug.Log("Video Thump ready");



        thumb = texture;

    }



    void Update()
    {
       

    }


    public void CapturePicture()
    {
        // Disabling the Button component ignores further presses until delayedShare re-enables it
        // a second after the share step.
        ImageButton.enabled = false;
        try
        {
            // Analytics failures are caught and logged so they never block the capture; Time.time
            // is truncated to whole seconds, e.g. 12.9 becomes 12.
            if (GoogleAnalyticsV4.instance)
            {
                GoogleAnalyticsV4.instance.LogEvent("UI", "Press", "Photo Capture", (long)Time.time);
            }
            //GA_Custom
            Analytics.CustomEvent("UIPress", new Dictionary<string, object> {
              { "button", "Photo Capture" },
              { "time", Time.time }
             });
        }
        catch (Exception exp)
        {
            Debug.LogException(exp, this);
        }
        screenShotPath = Application.persistentDataPath + "/" + ScreenshotName;
        if (System.IO.File.Exists(screenShotPath))
        {
            File.Delete(screenShotPath);
        }
        // Saving is synchronous, so the file normally exists before delayedShare makes its first
        // check.
        save(screenShotPath);
        StartCoroutine(delayedShare(screenShotPath));

    }



    IEnumerator DisplayVideo(string screenShotPath)
    {

        // Polls every half second until the file appears; after a synchronous save the first check
        // usually passes without waiting.
        while (!System.IO.File.Exists(screenShotPath))
        { 

            yield return new WaitForSeconds(0.5f);
            print("inside ");
        }
            DisplayPic();

        // Cleared here rather than in StopRecording, so isRecording stays true until the
        // stop-frame is on screen.
        isRecording = false;

    }

    IEnumerator delayedShare(string screenShotPath)
    {

        while (!System.IO.File.Exists(screenShotPath))
        {
            yield return new WaitForSeconds(0.5f);
        }

        
        using (AndroidJavaClass jclass = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            // The current Unity activity is needed as the Android context argument for the plugin
            // call.
            activityContext = jclass.GetStatic<AndroidJavaObject>("currentActivity");
        }
        AndroidJavaClass ajc = new AndroidJavaClass("com.strata.unity.unityplugin.MuxingAudioVideo");

        // Passes the saved photo path, the number 7, the app name and the activity to the plugin's
        // static "showMessage" method.
        ajc.CallStatic("showMessage",screenShotPath,7,Application.productName, activityContext);





        // The thumbnail is refreshed after the plugin call, and the button is unlocked one second
        // later.
        DisplayPic();
        yield return new WaitForSeconds(1);

        ImageButton.enabled = true;
    }





    public void Share(string shareText, string imagePath, string url, string subject="")
    {

        AndroidJavaClass intentClass = new AndroidJavaClass("android.content.Intent");
        AndroidJavaObject intentObject = new AndroidJavaObject("android.content.Intent");

       


           
           
            intentObject.Call<AndroidJavaObject>("setAction", intentClass.GetStatic<string>("ACTION_SEND"));

            AndroidJavaClass uriClass = new AndroidJavaClass("android.net.Uri");
            AndroidJavaObject uriObject = uriClass.CallStatic<AndroidJavaObject>("parse", "file://" + imagePath);
            intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_STREAM"), uriObject);
            intentObject.Call<AndroidJavaObject>("setType", "image/png");
            intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_TEXT"), shareText);
        AndroidJavaClass unity = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject currentActivity = unity.GetStatic<AndroidJavaObject>("currentActivity");
        AndroidJavaObject jChooser = intentClass.CallStatic<AndroidJavaObject>("createChooser", intentObject, subject);
           currentActivity.Call("startActivity", jChooser);
       
    }


    void DisplayPic()
    {
        print("application ");
        Debug.Log("pic vector" + screenShotPath);
        // Reads whatever PNG is at the shared path; it throws if the file is missing, so callers
        // wait for the file first.
        byte[] bytes = File.ReadAllBytes(screenShotPath);
        if (thumbnail.sprite)
        {
            Destroy(thumbnail.sprite.texture);
            Destroy(thumbnail.sprite);
        }
        Texture2D spriteTexture = new Texture2D(73, 73);
        spriteTexture.LoadImage(bytes);
        thumbnail.sprite = Sprite.Create(spriteTexture, new Rect(spriteTexture.width * 0.25f, spriteTexture.height * 0.25f, spriteTexture.width * 0.5f, spriteTexture.height * 0.35f), Vector2.zero);
        thumbnail.rectTransform.localEulerAngles = Vector3.zero;
        Debug.Log("pic vector" + thumbnail.rectTransform.localEulerAngles.ToString("F4"));
        thumbnail.gameObject.SetActive(true);
        Debug.Log("pic vector" + thumbnail.rectTransform.localEulerAngles.ToString("F4"));
    }

    public void FlashButton(Button b)
    {
        pressedFlashButton = b;
        // The state is read from the current sprite's name; a sprite with any other name leaves
        // the button unchanged.
        if (b.GetComponent<Image>().sprite.name == "flash-off")
        {

            b.GetComponent<Image>().sprite = flashButton[1];
            b.transform.GetComponentInChildren<Text>().text = "ON";


        }
        else
            if (b.GetComponent<Image>().sprite.name == "flash-on")
        {
            b.GetComponent<Image>().sprite = flashButton[0];
            b.transform.GetComponentInChildren<Text>().text = "OFF";

        }

    }

    IEnumerator StartDelayInRecording()
    {

        // Waits 0.4 s, then starts the face-cam session before recording, so recording begins
        // after StartRecording has already returned.
        yield return new WaitForSeconds(0.4f);
       
        Everyplay.FaceCamStartSession();

        Everyplay.StartRecording();
        print("start recordiing");
    }

    public void StartRecording()
    {
       

        VideoStartButton.GetComponent<Button>().interactable = false;
        VideoStopButton.GetComponent<Button>().interactable = true;
        ImageButton.enabled = false;
        
        try
        {
            if (GoogleAnalyticsV4.instance)
            {
                GoogleAnalyticsV4.instance.LogEvent("UI", "Press", "Start Recording", (long)Time.time);
            }
            //GA_Custom
            Analytics.CustomEvent("UIPress", new Dictionary<string, object> {
              { "button", "Start Recording" },
              { "time", Time.time }
             });
        }
        catch (Exception exp)
        {
            Debug.LogException(exp, this);
        }


        // Persisted string flag; StopRecording sets it back to "false".
        PlayerPrefs.SetString("isHidden", "true");

        VideoStartButton.SetActive(false);
        VideoStopButton.SetActive(true);
       



        isRecording = true;


        // Assigning the current orientation to itself fixes the screen there, turning off
        // auto-rotation while recording; StopRecording restores AutoRotation. Other orientations
        // are left as they are.
        if (Screen.orientation == ScreenOrientation.Portrait)
        {

            Screen.orientation = ScreenOrientation.Portrait;

        }
        else if (Screen.orientation == ScreenOrientation.LandscapeLeft)
        {

            Screen.orientation = ScreenOrientation.LandscapeLeft;

        }

        // Caps Everyplay's recording frame rate at 24 before the delayed start.
        Everyplay.SetTargetFPS(24);
     
      
        StartCoroutine(StartDelayInRecording());
       

    }


    public void OpenEveryplay()
    {
        Everyplay.Show();
    }

    public void EditVideo()
    {
        Everyplay.PlayLastRecording();
    }



    void save(string path)
    {

        // Renders one frame off-screen instead of grabbing the back buffer; the order matters
        // because ReadPixels reads from RenderTexture.active.
        Camera camera = Camera.main;
        int width = Screen.width;
        int height = Screen.height;
        // Create a render texture matching the main camera's current dimensions.
        var renderTexture = new RenderTexture(Screen.width, Screen.height, 16,
            RenderTextureFormat.RGB565);
        // Make the camera render to the render texture.
        RenderTexture.active = renderTexture;

        camera.targetTexture = renderTexture;
        camera.Render();
        // Make a new texture and read the active Render Texture into it.
        Texture2D image = new Texture2D(width, height);
        image.ReadPixels(new Rect(0, 0, width, height), 0, 0);
        image.Apply();
        // Detach the texture from the render texture that was set to be the camera's target
        RenderTexture.active = null;
        // Resetting the target makes the camera draw to the screen again; leaving it set would
        // keep rendering into a destroyed texture.
        camera.targetTexture = null;
        DestroyImmediate(renderTexture);
       



        // Turn the image into a png byte array
        byte[] bytes = image.EncodeToPNG();
        Destroy(image);
        // Overwrites any file at the path and returns only after the bytes are written.
        File.WriteAllBytes(path, bytes);
        
        
    }

    public void GalleryOpen()
    {
        try
        {
            if (GoogleAnalyticsV4.instance)
            {
                GoogleAnalyticsV4.instance.LogEvent("UI", "Press", "Open Gallery", (long)Time.time);
            }
            //GA_Custom
            Analytics.CustomEvent("UIPress", new Dictionary<string, object> {
              { "button", "Open Gallery" },
              { "time", Time.time }
             });
        }
        catch (Exception exp)
        {
            Debug.LogException(exp, this);
        }
       
        // Static flag raised before leaving the app for the gallery; nothing in this class clears
        // it.
        _openGallerybool = true;
        OpenAndroidGallery();
    }

    public void ShareVideo()
    {

        ShareVid();


    }

    public void OpenAndroidGallery()
    {
        AndroidJavaClass intentClass = new AndroidJavaClass("android.content.Intent");
        AndroidJavaObject objIntent = new AndroidJavaObject("android.content.Intent");
        objIntent.Call<AndroidJavaObject>("setAction", intentClass.GetStatic<string>("ACTION_VIEW"));
        AndroidJavaClass uriClass = new AndroidJavaClass("android.net.Uri");
        // The media URI is attached as an extra, not as the intent's data, so the target activity
        // is chosen by the action and the image/jpeg type.
        AndroidJavaObject uriObject = uriClass.CallStatic<AndroidJavaObject>("parse", "content://media/internal/images/media");
        objIntent.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_STREAM"), uriObject);
        objIntent.Call<AndroidJavaObject>("setType", "image/jpeg");


        AndroidJavaClass unity = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject currentActivity = unity.GetStatic<AndroidJavaObject>("currentActivity");
        currentActivity.Call("startActivity", objIntent);

    }

    


    public void StopRecording()
    {
        VideoStartButton.GetComponent<Button>().interactable = true;
        VideoStopButton.GetComponent<Button>().interactable = false;
        try
        {
            if (GoogleAnalyticsV4.instance)
            {
                GoogleAnalyticsV4.instance.LogEvent("UI", "Press", "Stop Recording", (long)Time.time);
            }
            //GA_Custom
            Analytics.CustomEvent("UIPress", new Dictionary<string, object> {
              { "button", "Stop Recording" },
              { "time", Time.time }
             });
        }
        catch (Exception exp)
        {
            Debug.LogException(exp, this);
        }
        
        // Everyplay raises RecordingStopped afterwards, which saves the stop-frame and refreshes
        // the thumbnail.
        Everyplay.StopRecording();

        Debug.Log("Androidtion is to be called");
        Resources.Load("isoparser-default");
        using (AndroidJavaClass jclass = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            activityContext = jclass.GetStatic<AndroidJavaObject>("currentActivity");
        }
        AndroidJavaClass ajc = new AndroidJavaClass("com.strata.unity.unityplugin.MuxingAudioVideo");
        // Hands the newest mp4 and m4a in the Everyplay cache, plus the activity, screenshot
        // path, the number 8 and the app name, to the plugin's static "muxing" method.
        ajc.CallStatic("muxing", getPath(),getAudioPath(), activityContext,screenShotPath, 8, Application.productName);




        print("stop recording ");
        VideoStartButton.SetActive(true);
        VideoStopButton.SetActive(false);
        PlayerPrefs.SetString("isHidden", "false");
        ImageButton.enabled = true;
       



        // Undoes the orientation lock set in StartRecording.
        Screen.orientation = ScreenOrientation.AutoRotation;

    }






    public void closeGameObject(GameObject g)
    {
        g.SetActive(false);
    }


    void OnApplicationPause()
{
}

    /// <summary>
    /// Searches temporaryCachePath/sessions and all its subfolders, and returns the newest mp4.
    /// </summary>
    private string getPath()
    {
        StartCoroutine(Delay());
        DirectoryInfo di = new DirectoryInfo(UnityEngine.Application.temporaryCachePath);
        string path = di.FullName;
        var customPath = path + "/sessions";
        DirectoryInfo d = new DirectoryInfo(customPath);
        FileInfo[] foundFiles = d.Exists ? d.GetFiles("*.mp4", SearchOption.AllDirectories) : new FileInfo[0];
        Array.Sort(foundFiles, (a, b) => b.LastWriteTimeUtc.CompareTo(a.LastWriteTimeUtc));
        // Returned unchanged when no mp4 is found.
        string p="abc";
        foreach (FileInfo foundFile in foundFiles)
        {

            print("video file name is: " + foundFile.Name);
            p = foundFile.FullName;
            break;
        }
        return p;
    }


    /// <summary>
    /// Same search as getPath but for m4a audio, with the same fallback string when nothing
    /// matches.
    /// </summary>
    private string getAudioPath()
    {
        StartCoroutine(Delay());
        DirectoryInfo di = new DirectoryInfo(UnityEngine.Application.temporaryCachePath);
        string path = di.FullName;
        var customPath = path + "/sessions";
        DirectoryInfo d = new DirectoryInfo(customPath);
        FileInfo[] foundFiles = d.Exists ? d.GetFiles("*.m4a", SearchOption.AllDirectories) : new FileInfo[0];
        Array.Sort(foundFiles, (a, b) => b.LastWriteTimeUtc.CompareTo(a.LastWriteTimeUtc));
        string p = "abc";
        foreach (FileInfo foundFile in foundFiles)
        {


            counter++;
            print("audio file name is: " + foundFile.Name);
            p = foundFile.FullName;
            break;
        }
        return p;
    }

    /// <summary>
    /// Yields a single two-second wait and then finishes; it does no other work.
    /// </summary>
    IEnumerator Delay()
    {
        yield return new WaitForSeconds(2.0f);
    }

    private void ShareVid()
    {
        {
            string path = getPath();
            string audioPath = getAudioPath();
            Debug.Log("path===  " + path);
            AndroidJavaClass intentClass = new AndroidJavaClass("android.content.Intent");
            AndroidJavaObject intentObject = new AndroidJavaObject("android.content.Intent");
            intentObject.Call<AndroidJavaObject>("setAction", intentClass.GetStatic<string>("ACTION_SEND"));

            AndroidJavaClass uriClass = new AndroidJavaClass("android.net.Uri");
            AndroidJavaObject uriObject = uriClass.CallStatic<AndroidJavaObject>("parse", "file://" + path);
            intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_STREAM"), uriObject);
            intentObject.Call<AndroidJavaObject>("setType", "video/*");
            intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_TEXT"), string.Empty);
            AndroidJavaClass unity = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            AndroidJavaObject currentActivity = unity.GetStatic<AndroidJavaObject>("currentActivity");
            // Wraps the send intent in a system chooser so the user picks the target app; the
            // EXTRA_TEXT attached above is empty.
            AndroidJavaObject jChooser = intentClass.CallStatic<AndroidJavaObject>("createChooser", intentObject, "ZentaRen");
            currentActivity.Call("startActivity", jChooser);
        }   
       
    }
}
