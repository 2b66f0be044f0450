// Plain stand-in for the Google Analytics V4 plugin: it prints the screens and events it logs.
using UnityEngine;

public class GoogleAnalyticsV4 : MonoBehaviour
{
    public static GoogleAnalyticsV4 instance;

    public string androidTrackingCode;
    public string IOSTrackingCode;
    public string otherTrackingCode;
    public string productName;
    public string bundleIdentifier;
    public string bundleVersion;
    public int dispatchPeriod;
    public int sampleFrequency;
    public long sessionTimeout;

    static GoogleAnalyticsV4()
    {
        Engine.OnReset += () => instance = null;
    }

    void Awake()
    {
        instance = this;
    }

    /// <summary>
    /// Only logs; the real plugin sends the screen view to Google Analytics.
    /// </summary>
    public void LogScreen(string title)
    {
        Debug.Log("GoogleAnalyticsV4 screen: " + title);
    }

    public void LogEvent(string eventCategory, string eventAction, string eventLabel, long value)
    {
        Debug.Log("GoogleAnalyticsV4 event: " + eventCategory + " / " + eventAction + " / " + eventLabel + " / " + value);
    }
}
