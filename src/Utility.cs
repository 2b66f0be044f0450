/*
 * Static helpers: toggling a MeshRenderer, placing content over a trigger from its JSON size
 * details, adding a scheme to URLs, opening Android's insert-contact screen prefilled from a
 * card's fields, and moving content with its optional controls between the fullscreen placeholder
 * and the default trackable handler.
 */
using System.Text.RegularExpressions;
using UnityEngine;

public static class Utility
{
    public static void DisableMeshRenderer(bool disable, GameObject content)
    {
        MeshRenderer meshRenderer = content.GetComponent<MeshRenderer>();
        if (meshRenderer)
        {
            meshRenderer.enabled = !disable;
        }
    }

    /// <summary>
    /// Copies the size details into an AspectRatioController if one is present, then sets the
    /// content's local x and z from the content rectangle's centre; local y is kept.
    /// </summary>
    public static void setScaleAndPositionValues(JsonResponse response, GameObject content)
    {
        // A null response or null location falls back to a new SizeDetails, so the method runs on
        // its default values instead of throwing.
        JsonResponse.SizeDetails location = response != null ? response.location : null;
        if (location == null)
        {
            location = new JsonResponse.SizeDetails();
        }

        AspectRatioController aspectRatio = content.GetComponent<AspectRatioController>();
        if (aspectRatio)
        {
            aspectRatio.contentWidth = location.width;
            aspectRatio.contentHeight = location.height;
            aspectRatio.triggerWidth = location.cWidth;
            aspectRatio.triggerHeight = location.cheight;
        }

        // The trigger is one unit wide in its own space, centred on its origin; x / y are the
        // content's top-left corner in the trigger's pixels, y counted downwards.
        Vector3 position = content.transform.localPosition;
        position.x = 0f;
        position.z = 0f;
        // A zero trigger width or height would divide by zero, so x and z stay 0 and the content
        // sits at the trigger's centre.
        if (location.cWidth != 0 && location.cheight != 0)
        {
            // Both axes divide by cWidth because the trigger is one unit wide, so pixels convert
            // at one scale. Example: trigger 1000 × 800, content 200 × 100 at (100, 50) gives x =
            // 200 / 1000 − 0.5 = −0.3 and z = (400 − 50 − 50) / 1000 = 0.3.
            position.x = (location.x + location.width / 2f) / location.cWidth - 0.5f;
            position.z = (location.cheight / 2f - location.y - location.height / 2f) / location.cWidth;
        }
        content.transform.localPosition = position;
    }

    public static string ValidateUrl(string url)
    {
        if (string.IsNullOrEmpty(url))
        {
            return url;
        }

        url = url.Trim();
        // Any leading letters followed by a colon count as a scheme, so a host followed by a port,
        // such as host:8080, is also returned unchanged.
        if (Regex.IsMatch(url, @"^[A-Za-z][A-Za-z0-9+\-]*:"))
        {
            return url;
        }
        return "http://" + url;
    }

    /// <summary>
    /// Opens Android's insert-contact screen through JNI with an ACTION_INSERT intent of
    /// raw-contact type, so it works only in the Android player. Empty fields are left out of the
    /// intent.
    /// </summary>
    public static void LaunchContactsActivity(string phone, string email, string twitter, string linkedin, string website, string firstName, string lastName, string company)
    {
        using (AndroidJavaObject intent = new AndroidJavaObject("android.content.Intent", "android.intent.action.INSERT"))
        {
            intent.Call<AndroidJavaObject>("setType", "vnd.android.cursor.dir/raw_contact");

            // Null name parts become empty and the result is trimmed, so a missing first or last
            // name leaves no stray space.
            string name = ((firstName ?? "") + " " + (lastName ?? "")).Trim();
            PutExtra(intent, "name", name);
            PutExtra(intent, "phone", phone);
            PutExtra(intent, "email", email);
            PutExtra(intent, "company", company);

            string notes = string.Empty;
            // Links go into notes one per line in the order website, linkedin, twitter; with only
            // twitter and website set, notes is the website, a newline, then twitter.
            foreach (string link in new string[] { website, linkedin, twitter })
            {
                if (!string.IsNullOrEmpty(link))
                {
                    notes += (notes.Length > 0 ? "\n" : "") + link;
                }
            }
            PutExtra(intent, "notes", notes);

            using (AndroidJavaClass unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
            {
                AndroidJavaObject currentActivity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
                currentActivity.Call("startActivity", intent);
            }
        }
    }

    /// <summary>
    /// Skipping null or empty values keeps blank fields off the contact form.
    /// </summary>
    static void PutExtra(AndroidJavaObject intent, string key, string value)
    {
        if (!string.IsNullOrEmpty(value))
        {
            intent.Call<AndroidJavaObject>("putExtra", key, value);
        }
    }

    /// <summary>
    /// Moves content, and any controls given, under the fullscreen placeholder; OnMarkerState moves
    /// them under the default trackable handler instead. With worldPositionStays true they keep
    /// their world pose, with false their local values.
    /// </summary>
    public static void OnFullScreenState(Transform content, bool worldPositionStays = true, GameObject playPause = null, GameObject muteUnmute = null)
    {
        MoveContent(ApplicationManager.Instance.FullscreenPlaceholder, content, worldPositionStays, playPause, muteUnmute);
    }

    public static void OnMarkerState(Transform content, bool worldPositionStays = true, GameObject playPause = null, GameObject muteUnmute = null)
    {
        MoveContent(ApplicationManager.Instance.DefaultEventTrackableHandler.transform, content, worldPositionStays, playPause, muteUnmute);
    }

    static void MoveContent(Transform parent, Transform content, bool worldPositionStays, GameObject playPause, GameObject muteUnmute)
    {
        content.SetParent(parent, worldPositionStays);
        foreach (GameObject control in new GameObject[] { playPause, muteUnmute })
        {
            // Controls already inside content travel with it, so only those outside are
            // reparented, and null controls are skipped.
            if (control && !control.transform.IsChildOf(content))
            {
                control.transform.SetParent(parent, worldPositionStays);
            }
        }
    }
}
