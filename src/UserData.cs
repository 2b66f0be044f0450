/*
 * A plain record of analytics fields for a device event. The six-argument constructor fills the
 * device, platform, event kind, trigger name, count and tracker id, leaving userId, dateTime and
 * timeStamp at their defaults.
 */
using UnityEngine;

public class UserData
{
    public string userId;
    public string deviceId;
    public string plateform;
    public string instalation;
    public string triggerName;
    public string dateTime;
    public double timeStamp;
    public int count;
    public string trackerid;

    public UserData()
    {

    }

    public UserData(string deviceId , string plateform , string instalation , string triggerName , int count,string trackerid)
    {
        this.deviceId = deviceId;
        this.plateform = plateform;
        this.instalation = instalation;
        this.triggerName = triggerName;
        this.count = count;
        this.trackerid = trackerid;
    }
}
