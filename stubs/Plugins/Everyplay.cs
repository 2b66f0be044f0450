// Plain stand-in for the Everyplay screen recorder: a session's files are placeholders, as on a device without the recorder.
using System;
using System.IO;
using System.Text;
using UnityEngine;

public static class Everyplay
{
    public static event Action RecordingStarted;
    public static event Action RecordingStopped;
    public static event Action<Texture2D, bool> ThumbnailTextureReady;

    static bool recording;
    static bool faceCamSession;
    static int session;
    static int targetFPS = 30;
    static Texture2D thumbnailTarget;

    static Everyplay()
    {
        Engine.OnReset += () =>
        {
            RecordingStarted = null;
            RecordingStopped = null;
            ThumbnailTextureReady = null;
            recording = false;
            faceCamSession = false;
            targetFPS = 30;
            thumbnailTarget = null;
        };
    }

    static string SessionsPath
    {
        get { return Path.Combine(Application.temporaryCachePath, "sessions"); }
    }

    public static void StartRecording()
    {
        if (recording)
        {
            return;
        }
        if (Directory.Exists(SessionsPath))
        {
            Directory.Delete(SessionsPath, true);
        }
        session++;
        recording = true;
        Debug.Log("Everyplay: recording session " + session + " at " + targetFPS + " fps");
        if (RecordingStarted != null)
        {
            RecordingStarted();
        }
    }

    public static void StopRecording()
    {
        if (!recording)
        {
            return;
        }
        recording = false;
        string folder = Path.Combine(SessionsPath, session.ToString());
        Directory.CreateDirectory(folder);
        // Writes two short text files in place of a recording; the real Everyplay plugin captures
        // the screen's video and audio.
        File.WriteAllBytes(Path.Combine(folder, "screen-0.mp4"), Encoding.ASCII.GetBytes("mp4 " + session));
        File.WriteAllBytes(Path.Combine(folder, "audio-0.m4a"), Encoding.ASCII.GetBytes("m4a " + session));
        Debug.Log("Everyplay: session saved in " + folder);
        if (RecordingStopped != null)
        {
            RecordingStopped();
        }
    }

    public static bool IsRecording()
    {
        return recording;
    }

    public static void SetTargetFPS(int fps)
    {
        targetFPS = fps;
    }

    public static void SetThumbnailTargetTexture(Texture2D texture)
    {
        thumbnailTarget = texture;
    }

    public static void TakeThumbnail()
    {
        if (thumbnailTarget != null && ThumbnailTextureReady != null)
        {
            // Returns the target texture as it was set; the real plugin first draws a thumbnail of
            // the recording into it.
            ThumbnailTextureReady(thumbnailTarget, Screen.height >= Screen.width);
        }
    }

    public static void FaceCamRequestRecordingPermission()
    {
        Debug.Log("Everyplay: face cam permission requested");
    }

    public static bool FaceCamIsSessionRunning()
    {
        return faceCamSession;
    }

    public static void FaceCamStartSession()
    {
        faceCamSession = true;
        Debug.Log("Everyplay: face cam session started");
    }

    public static void FaceCamStopSession()
    {
        faceCamSession = false;
        Debug.Log("Everyplay: face cam session stopped");
    }

    /// <summary>
    /// Only logs; the real plugin opens its own view.
    /// </summary>
    public static void Show()
    {
        Debug.Log("Everyplay: show");
    }

    public static void PlayLastRecording()
    {
        Debug.Log("Everyplay: play last recording " + session);
    }
}
