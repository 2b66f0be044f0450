/*
 * Opens a support e-mail draft through a mailto link whose body lists the app name, version,
 * device model and OS; the text is URL-escaped with spaces written as %20 rather than +.
 */
using System;
using UnityEngine;

public class Helper : MonoBehaviour
{
    public void SendMail(string emailID)
    {
        string subject = MyEscapeURL("Issue Report");
        string body = MyEscapeURL("\n\n________\n\nApp Name: " + Application.productName + "\n\nApp Version: " + Application.version + "\n\nDevice Model: " + SystemInfo.deviceModel + "\n\nDevice OS: " + SystemInfo.operatingSystem + "\n\n________");
        print(body);
        Application.OpenURL("mailto:" + emailID + "?subject=" + subject + "&body=" + body);
    }

    private string MyEscapeURL(string url)
    {
        return WWW.EscapeURL(url).Replace("+", "%20");
    }
}
